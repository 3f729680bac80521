/*
 * Runs a snake's multi-hit attack on a normal block as a coroutine, one per contact. In fever mode
 * the attack is a single hit. A block with less life than the snake's level holds the snake until
 * the block's destroy actions release it. Otherwise the snake keeps moving while Level hits land
 * over a short time.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnBlockHitBySnake : MonoBehaviour
{
    private void Awake()
    {
        Messenger.AddListener<Block, Snake, Vector2, Vector2>("OnBlockHitBySnake", new Callback<Block, Snake, Vector2, Vector2>(Execute));
        // Any running hit sequence stops when this message arrives, so no further hits land after
        // it.
        Messenger.AddListener("OnDelayedCallerKilleveryCalled", new Callback(() =>
        {
            StopAllCoroutines();
        }));
    }

    private void Execute(Block block, Snake snake, Vector2 contact, Vector2 velocity)
    {
        StartCoroutine(ExecuteCoroutine(block, snake, contact, velocity));
    }

    private IEnumerator ExecuteCoroutine(Block block, Snake snake, Vector2 contact, Vector2 velocity)
    {
        Vector3 lastVelocity = snake.LastVelocity;

        if (snake.FeverMode)
        {
            block.Life = 1;

            block.Hit(contact, lastVelocity);
            snake.Velocity = lastVelocity;

            yield break;
        }

        if (block.Life < snake.Level)
        {
            snake.Status = Snake.SnakeStatus.Hold;
            snake.targetBlock = block;

            block.OnDestroyActions += () =>
            {
                snake.targetBlock = null;

                snake.Velocity = lastVelocity;
                snake.Status = Snake.SnakeStatus.Active;
            };

            block.Hit(contact, lastVelocity);

            // Level 3 with Speed 2 gives hits at 0, 0.1 and 0.2 seconds, which is Level hits in
            // all.
            for (int i = 1; i < snake.Level; i++)
            {
                yield return new WaitForSeconds(0.2f / snake.Speed);

                block.Hit(contact, lastVelocity);
            }
        } else {

            block.Hit(contact, lastVelocity);

            float currentTime = Time.time;
            float elapsedTime = 0;
            float duration = (snake.Level / snake.Speed) * 0.33f;
            // Level 4 with Speed 2 gives a duration of 0.66 s and 0.22 s per hit for 3 more hits.
            // With Level 1, damage is 0 and the loop never runs.
            float durationPerHit = duration / (snake.Level - 1);
            int damage = snake.Level - 1;

            while (damage > 0)
            {
                while (elapsedTime > durationPerHit)
                {
                    elapsedTime -= durationPerHit;
                    damage -= 1;
                    block.Hit(contact, lastVelocity);
                }
                yield return new WaitForEndOfFrame();
                elapsedTime += Time.time - currentTime;
                currentTime = Time.time;
            }
        }
    }
}
