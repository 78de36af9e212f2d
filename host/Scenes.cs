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
			MethodInfo method = typeof(Scenes).GetMethod(sceneName + "Scene", BindingFlags.Static | BindingFlags.NonPublic);
			return method == null ? null : (Spec)method.Invoke(null, null);
		}

		static Spec BaseScene()
		{
			return new Spec()
				.Length("mGoldPopup/mButtons", 3).Length("mGoldPopup/mLabelGolds", 3)
				.Add<UIButton>("mGoldPopup/mButtons/0", "mGoldPopup/mButtons/1", "mGoldPopup/mButtons/2", "mIntro")
				.Add<UISprite>("mFadeInOut")
				.Do(root => {
					UIInput input = SceneBuilder.At(root, "mInputName").GetComponent<UIInput>();
					input.label = new GameObject("label").AddComponent<UILabel>();
					input.label.transform.parent = input.transform;
				})
				.Attach<GoldBox>("mTodayCheckPopup/mGoldBoxPrefab")
				.Prefab("mTodayCheckPopup/mGoldBoxPrefab")
				.Move("mNameInputBg", "mNameInput")
				.Move("mInputName", "mNameInput/mNameInputBg")
				.Inactive("mNameInput", "mFadeInOut", "loading", "mGoldPopup", "mPopupBoxOkCancel", "mPopupBoxOk", "heroMentLayout", "mTodayCheckPopup");
		}

		static Spec MainScene()
		{
			return new Spec()
				.Length("mGoldEvent/mSpriteEnable", 5).Length("mGoldEvent/mButtons", 5)
				.Inactive("mGoldEvent", "mSetting", "mCoupon", "mBonus");
		}
	}
}
