using UnityEngine;

namespace Host
{
	internal static partial class Scenes
	{
		static Spec WorldMapScene()
		{
			return TownParts.Bars(new Spec()
				.Length("mBtnTowns", 3).Length("mParticles", 3).Length("mSpriteEndingIcons", 3)
				.Inactive("mParticles/0", "mParticles/1", "mParticles/2", "mSpriteEndingIcons/0", "mSpriteEndingIcons/1", "mSpriteEndingIcons/2"), true);
		}

		/// <summary>Option (a) of scenes.md: mTalkButtons "0".."2" talk, mButtons "3".."5" dungeon, shop and field.</summary>
		static Spec TownScene()
		{
			return TownParts.Bars(new Spec()
				.Length("mButtons", 6).Length("mTalkButtons", 3).Length("mCompleteIcons", 3).Length("mQuestIcons", 3).Length("mQuestIconPositions", 3)
				.Add<Animation>("mQuestIcons/0", "mQuestIcons/1", "mQuestIcons/2")
				.Do(root => {
					for (int i = 0; i < 3; i++) {
						SceneBuilder.At(root, "mQuestIcons/" + i).transform.parent = SceneBuilder.At(root, "mQuestIconPositions/" + i).transform;
					}
				})
				.Inactive("mPopupDownload"), true);
		}

		static Spec ShopScene()
		{
			return TownParts.Bars(new Spec()
				.Attach<ShopItemLayout>("mItemScrollView/mPrefebItem1").Attach<ShopItemLayout>("mItemScrollView/mPrefebItem2")
				.Do(root => {
					ShopItemLayout item1 = SceneBuilder.At(root, "mItemScrollView/mPrefebItem1").GetComponent<ShopItemLayout>();
					Object.Destroy(item1.touchButton.gameObject);
					item1.touchButton = item1.gameObject.AddComponent<UIButton>();
					ShopItemLayout item2 = SceneBuilder.At(root, "mItemScrollView/mPrefebItem2").GetComponent<ShopItemLayout>();
					Object.Destroy(item2.touchButton.gameObject);
					item2.touchButton = null;
					TownParts.Child<UILabel>(item2.gameObject, "mLabelSold").text = "구매 완료";
				})
				.Prefab("mItemScrollView/mPrefebItem1", "mItemScrollView/mPrefebItem2")
				.Move("mLayoutBox1", "mLayout1").Move("mLayoutBox2", "mLayout1").Move("mLabelTalk", "mLayout1/mLayoutBox2").Move("mItemScrollView", "mLayout2")
				.Inactive("mLayout2", "mLayout1/mLayoutBox2", "mPopupShopBuy"), false);
		}

		static Spec QuestListScene()
		{
			Spec spec = new Spec();
			return TownParts.Bars(spec
				.Do(root => {
					GameObject grid = TownParts.Child<UIGrid>(root, "mGrid").gameObject;
					SceneBuilder.Attach(grid, typeof(GridQuestItem), "mGrid", spec);
				})
				.Attach<QuestItemLayout>("mGrid/mPrefebItem")
				.Inactive("mGrid/mPrefebItem/mSpriteCheck", "mGrid/mPrefebItem/mSpriteQuestOK", "mGrid/mPrefebItem/mBtnStory")
				.Prefab("mGrid/mPrefebItem"), false);
		}
	}

	/// <summary>Children that no field names: the top bar every such scene looks up, and the bottom bar.</summary>
	internal static class TownParts
	{
		internal static Spec Bars(Spec spec, bool bottom)
		{
			return spec.Do(root => {
				SceneBuilder.Attach(Node(root, "mTopBar"), typeof(TopBar), "mTopBar", spec);
				if (bottom) {
					Child<BottomBar>(root, "mBottomBar");
				}
			});
		}

		internal static T Child<T>(GameObject parent, string name) where T : Component { return Node(parent, name).AddComponent<T>(); }

		static GameObject Node(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}
	}
}
