/*
 * Kills a snake that entered the dead zone: it is held, exploded and destroyed with sound and
 * shake, then removed from the snake list.
 */
using UnityEngine;

public class OnDeadzoneHitBySnake : MonoBehaviour
{
    private void Awake()
    {
        Messenger.AddListener<Snake>("OnDeadzoneHitBySnake", new Callback<Snake>(Execute));
    }

    private void Execute(Snake snake)
    {
        snake.Status = Snake.SnakeStatus.Hold;
        snake.Explode();

        GameController.Instance.soundManager.PlaySound("Die", 1f, 1f, false);
        GameController.Instance.gameCamera.Shake();
        Object.Destroy(snake.gameObject);

        GameController.Instance.snakes.Remove(snake);

        // OnDied fires only when the last snake is gone, so with several snakes the run continues.
        if (GameController.Instance.snakes.Count == 0)
        {
            Messenger.Broadcast("OnDied");
        }
    }
}
