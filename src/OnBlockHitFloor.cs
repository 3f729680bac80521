/*
 * Ends the run when a block reaches the floor: every snake explodes, tweens keyed to the block
 * holder's Y stop, the death sound and camera shake play, then OnDied is broadcast.
 */
using DG.Tweening;
using UnityEngine;

public class OnBlockHitFloor : MonoBehaviour
{
    private void Awake()
    {
        Messenger.AddListener("OnBlockHitFloor", new Callback(Execute));
    }

    private void Execute()
    {
        foreach (Snake snake in GameController.Instance.snakes)
        {
            snake.Explode();
        }

        DOTween.Kill(GameController.Instance.blockHolder.Y);
        GameController.Instance.soundManager.PlaySound("Die", 1f, 1f, false);
        GameController.Instance.gameCamera.Shake();

        Messenger.Broadcast("OnDied");
    }
}
