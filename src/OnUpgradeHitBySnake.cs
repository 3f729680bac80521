/*
 * Consumes an upgrade a snake touched: hides it, plays a sound and raises SnakeLevel once per
 * upgrade level, one step every 0.05 seconds starting at once.
 */
using GameAnalyticsSDK;
using UnityEngine;

public class OnUpgradeHitBySnake : MonoBehaviour
{
    private void Awake()
    {
        Messenger.AddListener<Upgrade, Snake>("OnUpgradeHitBySnake", new Callback<Upgrade, Snake>(Execute));
    }

    private void Execute(Upgrade upgrade, Snake snake)
    {
        upgrade.gameObject.SetActive(false);

        GameController.Instance.soundManager.PlaySound("Upgrade", 1f, 1f, false);

        for (int i = 0; i < upgrade.Level; i++)
        {
            DelayedCaller.DelayedCall(i * 0.05f, delegate()
            {
                GameController.Instance.SnakeLevel++;
            }, false, false);
        }

        // Scheduled for when the last step is due (Level 3: steps at 0, 0.05 and 0.1, check at
        // 0.15), then compares SnakeLevel with the challenge goal.
        DelayedCaller.DelayedCall(upgrade.Level * 0.05f, 
        delegate()
        {
            if (GameController.Instance.currentMode == GameMode.Challenge)
            {
                if (GameController.Instance.SnakeLevel >= GameController.Instance.challengeDataItem.goalLevel)
                {
                    Messenger.Broadcast("OnChallengeSucceed");
                }
            }
        }, false, false);
    }
}
