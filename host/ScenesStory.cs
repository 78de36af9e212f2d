/*
 * Specs for the talk and tutorial scenes, plus AnimationEvents. AnimationEvents replays an ending
 * animation's events: when enabled, it waits INTERVAL seconds before each name in events and sends
 * it to the nearest Scene at or above its object.
 */
using System.Collections;
using UnityEngine;

namespace Host
{
	internal static partial class Scenes
	{
		static Spec TalkScene()
		{
			Spec spec = new Spec();
			// Nine arrays of three elements each, one per choice or character slot.
			foreach (string array in new string[] { "mCharecters", "mSpriteChBg", "mSpriteChFace", "mLabelChoice", "mChoiceSprites", "mLayoutEndingChoice/buttons", "mLayoutEndingChoice/buttonLocks", "mLayoutEndingChoice/particles", "mLayoutPotionBuy/mLayouts" }) {
				spec.Length(array, 3);
			}
			// mBtnKas is moved under mIllustBg before it is hidden by the path mIllustBg/mBtnKas.
			// mEndingAnimation gets AnimationEvents and starts hidden, so its events are sent only
			// once the game activates it.
			return spec
				.Add<UIButton>("mPannelDream", "mChoiceSprites/0", "mChoiceSprites/1", "mChoiceSprites/2")
				.Add<UI2DSprite>("mPannelDream")
				.Attach<DreamMessage>("mPrefebDreamMessage")
				.Child("mPrefebDreamMessage/bg", "mPrefebDreamMessage/text").Add<UISprite>("mPrefebDreamMessage/bg").Add<UILabel>("mPrefebDreamMessage/text")
				.Prefab("mPrefebDreamMessage")
				.Add<AnimationEvents>("mEndingAnimation")
				.Move("mLabelDay", "mLabelDayBg").Move("mChoiceSprites", "mChoiceBg").Move("mLabelChoice", "mChoiceBg")
				.Move("mSpriteIllust", "mIllustBg").Move("mBtnKas", "mIllustBg")
				.Inactive("mChoiceBg", "mIllustBg", "mIllustBg/mBtnKas", "mPannelDream", "mFrontAnimation", "mEndingAnimation", "mLayoutEndingChoice", "mLayoutEndingStar", "mLayoutPotionBuy", "mQuestEndTextBox", "mLayoutEndingChoice/btnSoloEnding")
				.Inactive("mLayoutEndingChoice/buttonLocks/0", "mLayoutEndingChoice/buttonLocks/1", "mLayoutEndingChoice/buttonLocks/2", "mLayoutEndingChoice/particles/0", "mLayoutEndingChoice/particles/1", "mLayoutEndingChoice/particles/2");
		}

		static Spec TutorialScene()
		{
			return new Spec()
				.Length("mEquipItems", 6).Length("mEquipBuyItems", 6).Length("mHeroLayout/mSpriteEquip", 6)
				.Do(root => {
					Tutorial tutorial = root.GetComponent<Tutorial>();
					Object.Destroy(tutorial.mBtnArmor.gameObject);
					// The tutorial's own armor button object is destroyed; mBtnArmor then refers
					// to the button of the second buy item.
					tutorial.mBtnArmor = tutorial.mEquipBuyItems[1].mButton;
				})
				.Move("mTutorial1Arrow", "mTutorial1")
				.Move("mTutorial2Arrow1", "mTutorial2").Move("mTutorial2Arrow2", "mTutorial2").Move("mBtnInventory", "mTutorial2")
				.Move("mTutorial3Arrow", "mTutorial3").Move("mEquipItems", "mTutorial3").Move("mEquipBuyItems", "mTutorial3").Move("mHeroLayout", "mTutorial3")
				.Move("mLabelNickName", "mTutorial3").Move("mLabelAtk", "mTutorial3").Move("mLabelCha", "mTutorial3")
				.Move("mProgressBarAtk", "mTutorial3").Move("mProgressBarCha", "mTutorial3").Move("mPopupItemBuy", "mTutorial3").Move("mParticle", "mTutorial3")
				.Inactive("mTutorial2", "mTutorial3", "mTutorial1/mTutorial1Arrow", "mTutorial2/mTutorial2Arrow1", "mTutorial2/mTutorial2Arrow2", "mTutorial3/mTutorial3Arrow", "mTutorial3/mPopupItemBuy", "mTutorial3/mParticle")
				.Do(root => {
					// Runs after all Moves, so the buy items are addressed under mTutorial3. All
					// six overlays are turned off.
					for (int i = 0; i < 6; i++) {
						SceneBuilder.At(root, "mTutorial3/mEquipBuyItems/" + i + "/mOverlay").SetActive(false);
					}
				});
		}
	}

	/// <summary>
	/// The events of an animation clip: when the animation starts, its events reach the scene
	/// one after another, as the engine's animation would send them.
	/// </summary>
	internal class AnimationEvents : MonoBehaviour
	{
		/// <summary>
		/// Seconds waited before each event, the first one included. With the two default events
		/// they arrive 2 s and 4 s after enabling.
		/// </summary>
		const float INTERVAL = 2f;

		internal string[] events = { "lastEndingStart", "lastEndingStart2" };

		/// <summary>
		/// Starts again on every enable, so reactivating the object replays the events from the
		/// first.
		/// </summary>
		void OnEnable() { StartCoroutine(Play()); }

		IEnumerator Play()
		{
			foreach (string name in events) {
				yield return new WaitForSeconds(INTERVAL);
				GetComponentInParent<Scene>().SendMessage(name);
			}
		}
	}
}
