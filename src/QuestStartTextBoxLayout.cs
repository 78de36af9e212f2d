/*
 * Holds the name, text, quest description and button labels of the quest start text box.
 */
using UnityEngine;
using GARVEVEX;


public class QuestStartTextBoxLayout : MonoBehaviour
{
	public UILabel labelName;
	public UILabel labelText;
	public UILabel labelQuestDescription;
	public UILabel labelButton;
}
