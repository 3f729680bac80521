/*
 * After sign-out, shows the info screen's sign-in button again and hides the sign-out button.
 */
using UnityEngine;

public class OnLogout : MonoBehaviour {

	void Awake ()
	{
		Messenger.AddListener ("OnLogout", Execute);
	}

	void Execute ()
	{		
		GameController.Instance.ui.infoUI.signinButton.gameObject.SetActive (true);
		GameController.Instance.ui.infoUI.signoutButton.gameObject.SetActive (false);
	}
}
