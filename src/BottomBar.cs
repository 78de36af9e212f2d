/*
 * Bottom bar buttons push the inventory or quest list scene onto the SceneManager, passing no
 * data.
 */
using UnityEngine;

public class BottomBar : MonoBehaviour {
	public GameObject parentGameObject{ get; set; }

	/// <summary>
	/// Raises the inventory event.
	/// </summary>
	public void onInventory() {
        Singleton<SceneManager>.Instance.pushScene ("Inventory", null);

    }


    public void onQuest() {
        Singleton<SceneManager>.Instance.pushScene("QuestList", null);
    }


}
