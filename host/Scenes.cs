/*
 * Gives the scene builder a Spec for each scene name. Get finds a private static method named
 * after the scene plus "Scene" in any part of the partial class and invokes it; it returns null
 * when there is none, and Player.Load then reports false. Each Spec is a chain of build steps; the
 * Do steps receive the scene's root object.
 */
using System.Reflection;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The hand-written part of each scene (scenes.md): a method NameScene() a scene, in the
	/// files Scenes*.cs, asked for by name when the game loads that scene.
	/// </summary>
	internal static partial class Scenes
	{
		internal static Spec Get(string sceneName)
		{
			// Names are case-sensitive: "Base" finds BaseScene but "base" does not.
			MethodInfo method = typeof(Scenes).GetMethod(sceneName + "Scene", BindingFlags.Static | BindingFlags.NonPublic);
			return method == null ? null : (Spec)method.Invoke(null, null);
		}

		static Spec BaseScene()
		{
			// Order matters in the chain. mInputName/label is created and given a UILabel before
			// Do wires it in as the input's label. mNameInputBg is moved into mNameInput first, so
			// the later path mNameInput/mNameInputBg exists for the second Move.
			return new Spec()
				.Length("mGoldPopup/mButtons", 3).Length("mGoldPopup/mLabelGolds", 3)
				.Add<UIButton>("mGoldPopup/mButtons/0", "mGoldPopup/mButtons/1", "mGoldPopup/mButtons/2", "mIntro")
				.Add<UISprite>("mFadeInOut")
				.Child("mInputName/label").Add<UILabel>("mInputName/label")
				.Do(root => SceneBuilder.At(root, "mInputName").GetComponent<UIInput>().label = SceneBuilder.At(root, "mInputName/label").GetComponent<UILabel>())
				.Child("GoogleIABEventListener", "BecomeVideoAds").Add<GoogleIABEventListener>("GoogleIABEventListener").Add<BecomeVideoAds>("BecomeVideoAds")
				.Attach<GoldBox>("mTodayCheckPopup/mGoldBoxPrefab")
				.Prefab("mTodayCheckPopup/mGoldBoxPrefab")
				.Move("mNameInputBg", "mNameInput")
				.Move("mInputName", "mNameInput/mNameInputBg")
				.Inactive("mNameInput", "mFadeInOut", "loading", "mGoldPopup", "mPopupBoxOkCancel", "mPopupBoxOk", "heroMentLayout", "mTodayCheckPopup");
		}

		/// <summary>The plugin's example screen alone, with a viewport camera between two corner anchors.</summary>
		static Spec FenrivikExampleScene()
		{
			return new Spec()
				.Child("GoogleIABEventListener", "mViewport", "topLeft", "bottomRight")
				.Do(root => {
					UIViewport viewport = SceneBuilder.At(root, "mViewport").AddComponent<UIViewport>();
					viewport.topLeft = SceneBuilder.At(root, "topLeft").transform;
					viewport.bottomRight = SceneBuilder.At(root, "bottomRight").transform;
					// Only topLeft is repositioned, to (-288, 320); bottomRight keeps its built
					// position.
					viewport.topLeft.localPosition = new Vector3(-288f, 320f, 0f);
				})
				.Add<GoogleIABEventListener>("GoogleIABEventListener");
		}

		static Spec MainScene()
		{
			return new Spec()
				.Length("mGoldEvent/mSpriteEnable", 5).Length("mGoldEvent/mButtons", 5)
				.Do(root => {
					// Each gold button's separate mBtnGold object is destroyed and a UIButton is
					// added to the button's own object, so that object carries the UIButton that
					// Click checks.
					foreach (GoldButton button in root.GetComponent<Main>().mGoldEvent.mButtons) {
						Object.Destroy(button.mBtnGold.gameObject);
						button.mBtnGold = button.gameObject.AddComponent<UIButton>();
					}
				})
				.Inactive("mGoldEvent", "mSetting", "mCoupon", "mBonus");
		}
	}
}
