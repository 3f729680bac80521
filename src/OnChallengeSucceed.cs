/*
 * Ends a challenge run in success. It cancels pending delayed calls, marks the game Died, clears
 * bar item modes, blocks input and shows the success panel. Snakes freeze, and blocks, stone
 * blocks, coins and upgrades are hidden, with a destroy effect for blocks. Two seconds later the
 * snakes are destroyed and DoShowResult is broadcast.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class OnChallengeSucceed : MonoBehaviour
{
    private void Awake()
    {
        Messenger.AddListener("OnChallengeSucceed", new Callback(Execute));
    }

    private void Execute()
    {
        // Pending delayed calls are killed first. The result call below is scheduled afterwards,
        // so this does not cancel it.
        DelayedCaller.KillEvery();

        GameController.Instance.currentState = GameState.Died;
        GameController.Instance.bar.ClearItemMode();

        GameController.Instance.ui.Block();
        GameController.Instance.ui.playUI.ShowSuccess();

        GameController.Instance.soundManager.PlaySound("Die", 1f, 1f, false);

        foreach (Snake snake in GameController.Instance.snakes)
        {
            snake.Status = Snake.SnakeStatus.Freeze;
        }

        foreach (var block in GameObject.FindObjectsOfType<Block>())
        {
            block.gameObject.SetActive(false);
            GameController.Instance.effectManager.PlayEffect("Destroy", block.transform.position);
        }

        foreach (var block in GameObject.FindObjectsOfType<StoneBlock>())
        {
            block.gameObject.SetActive(false);
        }

        foreach (var coin in GameObject.FindObjectsOfType<Coin>())
        {
            coin.gameObject.SetActive(false);
        }

        foreach (var upgrade in GameObject.FindObjectsOfType<Upgrade>())
        {
            upgrade.gameObject.SetActive(false);
        }

        DelayedCaller.DelayedCall(2f,
            delegate ()
            {
                foreach (Snake snake in GameController.Instance.snakes)
                {
                    GameObject.Destroy(snake.gameObject);
                }
                // A fresh list replaces the one that still refers to the destroyed snakes.
                GameController.Instance.snakes = new List<Snake>();

                Messenger.Broadcast("DoShowResult");
            }, false, true);
    }
}
