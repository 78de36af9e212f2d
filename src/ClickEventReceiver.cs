/*
 * Relays this object's click, press and release callbacks to Reciver as named messages carrying
 * this object; does nothing when Reciver is unset.
 */
using UnityEngine;

public class ClickEventReceiver : MonoBehaviour {

	public GameObject Reciver;
		
	private void _SendMessage(string messageName)
	{
		if (Reciver == null) return;
			Reciver.SendMessage(messageName, gameObject);
	}

	void OnClick(){
		_SendMessage("OnClick");
	}
	
	void OnPress(bool isPressed){
		if (enabled){
			if(isPressed)
			{	
				_SendMessage("OnPress");
			}	
			else
			{
				_SendMessage("OnRelease");	
			}
		}
	}

	
}
