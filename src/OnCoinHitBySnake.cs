/*
 * Collects a coin a snake touched: hides it, plays the coin sound and effect, and adds 2 coins, or
 * 4 when the player's noads flag is true.
 */
using UnityEngine;

public class OnCoinHitBySnake : MonoBehaviour
{
    private void Awake()
    {
        Messenger.AddListener<Coin, Snake>("OnCoinHitBySnake", new Callback<Coin, Snake>(Execute));
    }

    private void Execute(Coin coin, Snake snake)
    {
        coin.gameObject.SetActive(false);

        GameController.Instance.soundManager.PlaySound("Coin", 1f, 1f, false);
        GameController.Instance.effectManager.PlayEffect("Coin", coin.transform.position);
        GameController.Instance.Coin += (GameController.Instance.Data.noads != true) ? 2 : 4;
    }
}
