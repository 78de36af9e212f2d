/*
 * Holds the name and text labels and the next and skip buttons of a talk text box.
 */
using UnityEngine;
using GARVEVEX;


public class TextBoxLayout : MonoBehaviour
{
	public UILabel labelName;
	public UILabel labelText;
	public UIButton btnNext;
	public UIButton btnSkip;
}
