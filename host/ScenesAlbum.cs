/*
 * Builds the album scene. It sizes the illustration buttons to Strings.IMAGES_ILLUST (13 entries)
 * and the ending buttons to 4, and gives every button a UIButton. Each illustration button also
 * gets a ClickEventReceiver whose Reciver is the scene root. Adding an illustration name adds a
 * button here without other changes.
 */
using UnityEngine;

namespace Host
{
	internal static partial class Scenes
	{
		static Spec IllustEndingScene()
		{
			return WithBars(new Spec(), false)
				.Length("object_Illust_Button", Strings.IMAGES_ILLUST.Length).Length("object_Ending_Button", 4)
				.Add<UIButton>("btn_illust", "btn_ending", "Illust_Object")
				.Do(root => {
					IllustEnding album = root.GetComponent<IllustEnding>();
					foreach (GameObject button in album.object_Illust_Button) {
						button.AddComponent<UIButton>();
						button.AddComponent<ClickEventReceiver>().Reciver = root;
					}
					foreach (GameObject button in album.object_Ending_Button) {
						button.AddComponent<UIButton>();
					}
				})
				.Move("object_Illust_Button", "list_illust").Move("list_illust", "illust").Move("object_Ending_Button", "ending")
				.Move("Illust_Sprite", "Illust_Object")
				.Inactive("Illust_Object");
		}
	}
}
