/*
 * Specs for the field, dungeon, inventory, equipment-check and love-check scenes. WithBars adds
 * the top bar, WithEquipment adds the equipment rows and the hero, and WithSwordEffect rebuilds
 * the sword effect template. The field places three monsters side by side, each with its own hit
 * box, HP labels and gold animation.
 */
using UnityEngine;

namespace Host
{
	internal static partial class Scenes
	{
		/// <summary>
		/// The order sets position: entry i is placed at x = (i - 1) * 300.
		/// </summary>
		static readonly string[] FIELD_MONSTERS = { "monster1", "monster2", "monster3" };

		static Spec FieldScene()
		{
			// In the field, the equipment parts live under the upgrade popup, hence the prefix.
			Spec spec = WithEquipment(new Spec(), "mPopupEquipUpgrade/").Length("mPopupFieldItem/mGoldUp/mProcessObjects", 1).Length("mPopupFieldItem/mGoldUp/mCompleteObjects", 1);
			foreach (string button in new string[] { "mBtnResponseSpeed", "mBtnGoldUp" }) {
				// Spec steps change the same object, which is why the returned value can be
				// ignored in this loop. Each button's name and value labels go into a hidden,
				// tweened message object.
				spec.Add<UIButton>(button).Add<TweenAlpha>(button + "/mObjectMessage").Inactive(button + "/mObjectMessage")
					.Move(button + "/mLabelName", button + "/mObjectMessage").Move(button + "/mLabelValue", button + "/mObjectMessage");
			}
			for (int i = 0; i < FIELD_MONSTERS.Length; i++) {
				string name = FIELD_MONSTERS[i];
				// monster1 gets x = -300, monster2 x = 0 and monster3 x = 300. name and x are
				// declared inside the loop, so each Do lambda keeps its own values; a lambda
				// reading i would see 3.
				float x = (i - 1) * 300f;
				spec.Child(name).Attach<FieldMonster>(name)
					.Add<SkeletonAnimation>(name + "/mSpineObject").Add<MeshRenderer>(name + "/mSpineObject").Add<BoxCollider2D>(name + "/mMonsterObject")
					.Add<TweenAlpha>(name + "/mGoldAnim").Add<TweenPosition>(name + "/mGoldAnim")
					.Move(name + "/mSpineObject", name + "/mMonsterObject").Move(name + "/mProgressHp", name + "/mMonsterObject").Move(name + "/mLabelHp", name + "/mMonsterObject")
					.Move(name + "/mLabelLevel", name + "/mMonsterObject").Move(name + "/mLableGold", name + "/mGoldAnim")
					.Inactive(name + "/mGoldAnim", name + "/mSpriteCircleBack", name + "/mSpriteCircleFront")
					.Do(root => SceneBuilder.At(root, name).transform.localPosition = new Vector3(x, 0f));
			}
			// Hiding the two popups comes after all per-monster steps.
			return WithSwordEffect(WithBars(spec, false)).Inactive("mPopupEquipUpgrade", "mPopupFieldItem");
		}

		static Spec DungeonScene()
		{
			// Only the boss's spine monster gets a collider; the effect object only renders.
			return WithSwordEffect(WithBars(new Spec(), false))
				.Length("mParticles", 3)
				.Add<SkeletonAnimation>("mBossMonster/mSpineMonster", "mBossMonster/mSpineEffect")
				.Add<MeshRenderer>("mBossMonster/mSpineMonster", "mBossMonster/mSpineEffect")
				.Add<BoxCollider2D>("mBossMonster/mSpineMonster");
		}

		static Spec InventoryScene()
		{
			// Equip items go into mEquipItemLayouts and the buy items into tab 0. Tab 1 gets a
			// grid with a prefab quest item, and tab 2 gets the ending count and the nine star
			// sprites.
			return WithEquipment(WithBars(new Spec(), false), "")
				.Length("mEquipItems", 6).Length("mTabButtons", 3).Length("mTabContents", 3).Length("mSpriteHappyEndingStars", 9)
				.Move("mEquipItems", "mEquipItemLayouts").Move("mEquipBuyItems", "mTabContents/0")
				.Move("mLabelHappEndingCount", "mTabContents/2").Move("mSpriteHappyEndingStars", "mTabContents/2")
				.Child("mTabContents/1/mGrid").Add<UIGrid>("mTabContents/1/mGrid").Attach<GridItem>("mTabContents/1/mGrid")
				.Attach<InventoryQuestItem>("mTabContents/1/mGrid/mPrefebItem")
				.Prefab("mTabContents/1/mGrid/mPrefebItem");
		}

		/// <summary>
		/// Same equipment parts as the inventory, at the root, without the tabs.
		/// </summary>
		static Spec EquipCheckScene() { return WithEquipment(WithBars(new Spec(), false), ""); }

		static Spec LoveCheckScene()
		{
			return WithBars(new Spec(), false).Length("mChInfos", 3)
				.Add<UISprite>("mChInfos/0/mProgressLove", "mChInfos/1/mProgressLove", "mChInfos/2/mProgressLove");
		}

		/// <summary>The equipment rows (named by category), the hero (bare at first), the buy popup and its particle, under prefix.</summary>
		static Spec WithEquipment(Spec spec, string prefix)
		{
			// Six slots, matching the Length of mSpriteEquip below. An empty prefix addresses the
			// parts at the scene root.
			for (int i = 0; i < 6; i++) {
				spec.Inactive(prefix + "mHeroLayout/mSpriteEquip/" + i);
			}
			return spec.Length(prefix + "mEquipBuyItems", 6).Length(prefix + "mHeroLayout/mSpriteEquip", 6)
				.Inactive(prefix + "mEquipBuyLayout", prefix + "mParticle");
		}

		/// <summary>The sword effect template: its sprite on the animation's own object.</summary>
		static Spec WithSwordEffect(Spec spec)
		{
			// Prefab comes after Do, so the template is marked as a prefab only once its sprite
			// has moved onto mAnim's object.
			return spec.Attach<SwordEffect>("mPrefebSwordEffect")
				.Do(root => {
					SwordEffect effect = SceneBuilder.At(root, "mPrefebSwordEffect").GetComponent<SwordEffect>();
					Object.Destroy(effect.mSprite.gameObject);
					effect.mSprite = effect.mAnim.gameObject.AddComponent<UISprite>();
				})
				.Prefab("mPrefebSwordEffect");
		}
	}
}
