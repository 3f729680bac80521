/*
 * After sign-in, resubmits the saved best score to the social manager and swaps the info screen's
 * sign-in button for the sign-out button.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class OnLogin : MonoBehaviour
{
	void Awake ()
	{
		Messenger.AddListener ("OnLogin", Execute);
	}

	void Execute ()
	{
		GameController.Instance.socialManager.ReportScore (GameController.Instance.Data.bestScore);

		GameController.Instance.ui.infoUI.signinButton.gameObject.SetActive (false);
		GameController.Instance.ui.infoUI.signoutButton.gameObject.SetActive (true);
	}
}
