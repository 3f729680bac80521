/*
 * Play from the home screen: cancels pending delayed calls, blocks input, waits 0.3 seconds, makes
 * the home UI transparent and broadcasts DoStartNormalMode.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class OnHomePlayClicked : CoroutineCommand
{
    private void Awake()
    {
        Messenger.AddListener("OnHomePlayClicked", new Callback(StartExecute));
    }

    protected override IEnumerator Execute()
    {   
        DelayedCaller.KillEvery();

        GameController.Instance.ui.Block();
        yield return new WaitForSeconds(0.3f);

        GameController.Instance.ui.homeUI.Alpha = 0f;

        Messenger.Broadcast("DoStartNormalMode");
    }
}
