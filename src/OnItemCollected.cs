/*
 * Applies a collected power-up to the bar and snakes. Any running mode is cancelled and cleared
 * before the new one starts. The Bar, Fever and Shoot modes each schedule their own revert; Snake
 * adds a snake with no timer.
 */
using DG.Tweening;
using UnityEngine;

public class OnItemCollected : MonoBehaviour
{
    private void Awake()
    {
        Messenger.AddListener<Item>("OnItemCollected", new Callback<Item>(Execute));
    }

    private void Execute(Item item)
    {
        Bar bar = GameController.Instance.bar;
        GameController.Instance.soundManager.PlaySound("Item", 1f, 1f, false);
        GameController.Instance.effectManager.PlayEffect("Sparkling", GameController.Instance.bar.transform.position);

        GameObject.Destroy(item.gameObject);

        // The sound, effect and item removal happen in any state, but the item's effect applies
        // only while Playing.
        if (GameController.Instance.currentState != GameState.Playing)
        {
            return;
        }

        // Revert timers are owned by the bar (wide bar) or by this component (Fever, Shoot).
        // Killing both keeps an older timer from ending the new mode early.
        DelayedCaller.KillOf(bar);
        DelayedCaller.KillOf(this);

        bar.ClearItemMode();
        foreach (Snake snake in GameController.Instance.snakes)
        {
            snake.FeverMode = false;
        }

        bar.Blink();

        switch(item.itemType){
            case Item.ItemType.Bar:
                DOTween.To(() => bar.Size, (x) => bar.Size = x, GameController.Instance.balanceData.barWideSize, 0.3f)
                            .SetEase(Ease.OutSine);

                // Owned by the bar, so a later pickup through either this handler or the quick
                // item handler cancels it.
                DelayedCaller.DelayedCall(bar, 20f, delegate()
                {
                    DOTween.To(() => bar.Size, (x) => bar.Size = x, GameController.Instance.balanceData.barSize, 0.3f)
                            .SetEase(Ease.InSine);
                }, false, false);
                break;
            case Item.ItemType.Fever:
                foreach (Snake snake in GameController.Instance.snakes)
                {
                    snake.FeverMode = true;
                }
                
                DelayedCaller.DelayedCall(this, 15f, delegate()
                {
                    foreach (Snake snake in GameController.Instance.snakes)
                    {
                        snake.FeverMode = false;
                    }
                }, false, false);
                break;
            
            case Item.ItemType.Shoot:
                GameController.Instance.bar.ShootMode = true;

                DelayedCaller.DelayedCall(this, 15f, delegate()
                {
                    GameController.Instance.bar.ShootMode = false;
                }, false, false);
                break;
            case Item.ItemType.Snake:
                GameController.Instance.AddSnake();
                break;
        }
    }
}
