/*
 * Holds references to a coin background sprite and a coin text label.
 */
using UnityEngine;

public class getCoin : MonoBehaviour {
	
	public UISprite coinBg;
	public UILabel cointText;
	
	
	void Start () {
				
	}
	

	void Update () {
	
	}
}
