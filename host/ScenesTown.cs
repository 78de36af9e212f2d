/*
 * Specs for the world map, town, shop and quest-list scenes. All go through WithBars, which always
 * adds the top bar and adds the bottom bar only when bottom is true (the world map and the town).
 * Prefab templates are marked after their Do steps have changed them.
 */
using UnityEngine;

namespace Host
{
	internal static partial class Scenes
	{
		static Spec WorldMapScene()
		{
			// Three towns, each with a particle and an ending icon that start hidden.
			return WithBars(new Spec()
				.Length("mBtnTowns", 3).Length("mParticles", 3).Length("mSpriteEndingIcons", 3)
				.Inactive("mParticles/0", "mParticles/1", "mParticles/2", "mSpriteEndingIcons/0", "mSpriteEndingIcons/1", "mSpriteEndingIcons/2"), true);
		}

		/// <summary>mButtons named by the action their sprites show (dungeon, girl1-3, shop, field): "3", "0", "1", "2", "4", "5". mTalkButtons is never read.</summary>
		static Spec TownScene()
		{
			return WithBars(new Spec()
				.Length("mButtons", 6).Length("mCompleteIcons", 3).Length("mQuestIcons", 3).Length("mQuestIconPositions", 3)
				.Add<Animation>("mQuestIcons/0", "mQuestIcons/1", "mQuestIcons/2")
				.Do(root => {
					for (int i = 0; i < 3; i++) {
						// Each quest icon is put under the position object with the same index.
						SceneBuilder.At(root, "mQuestIcons/" + i).transform.parent = SceneBuilder.At(root, "mQuestIconPositions/" + i).transform;
					}
					UIButton[] buttons = root.GetComponent<Town>().mButtons;
					for (int i = 0; i < buttons.Length; i++) {
						// Button i is renamed to character i of "301245": [0] becomes "3", [1]
						// "0", [2] "1", [3] "2", [4] "4", [5] "5". The string must be as long as
						// mButtons, here 6.
						buttons[i].name = "301245"[i].ToString();
					}
				})
				.Inactive("mPopupDownload"), true);
		}

		static Spec ShopScene()
		{
			// Item 1 gets its UIButton on its own object. Item 2's touch button is destroyed and
			// left null, and it gets a mLabelSold child with its text set. mLabelTalk is moved
			// after mLayoutBox2, so the path mLayout1/mLayoutBox2 exists.
			return WithBars(new Spec()
				.Attach<ShopItemLayout>("mItemScrollView/mPrefebItem1").Attach<ShopItemLayout>("mItemScrollView/mPrefebItem2")
				.Do(root => {
					ShopItemLayout item1 = SceneBuilder.At(root, "mItemScrollView/mPrefebItem1").GetComponent<ShopItemLayout>();
					Object.Destroy(item1.touchButton.gameObject);
					item1.touchButton = item1.gameObject.AddComponent<UIButton>();
					ShopItemLayout item2 = SceneBuilder.At(root, "mItemScrollView/mPrefebItem2").GetComponent<ShopItemLayout>();
					Object.Destroy(item2.touchButton.gameObject);
					item2.touchButton = null;
					SceneBuilder.Child(item2.gameObject, "mLabelSold").AddComponent<UILabel>().text = "구매 완료";
				})
				.Prefab("mItemScrollView/mPrefebItem1", "mItemScrollView/mPrefebItem2")
				.Move("mLayoutBox1", "mLayout1").Move("mLayoutBox2", "mLayout1").Move("mLabelTalk", "mLayout1/mLayoutBox2").Move("mItemScrollView", "mLayout2")
				.Inactive("mLayout2", "mLayout1/mLayoutBox2", "mPopupShopBuy"), false);
		}

		static Spec QuestListScene()
		{
			// The template item's check, OK sprite and story button start hidden, so copies made
			// from the prefab start that way too.
			return WithBars(new Spec()
				.Child("mGrid").Add<UIGrid>("mGrid").Attach<GridQuestItem>("mGrid")
				.Attach<QuestItemLayout>("mGrid/mPrefebItem")
				.Inactive("mGrid/mPrefebItem/mSpriteCheck", "mGrid/mPrefebItem/mSpriteQuestOK", "mGrid/mPrefebItem/mBtnStory")
				.Prefab("mGrid/mPrefebItem"), false);
		}

		/// <summary>The top bar that every such scene looks up, and the bottom bar of the world map and the town.</summary>
		static Spec WithBars(Spec spec, bool bottom)
		{
			// Child creates mTopBar before Attach refers to it. Both branches return the same Spec
			// object.
			spec.Child("mTopBar").Attach<TopBar>("mTopBar");
			return bottom ? spec.Child("mBottomBar").Add<BottomBar>("mBottomBar") : spec;
		}
	}
}
