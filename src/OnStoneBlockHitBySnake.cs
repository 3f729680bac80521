/*
 * Damages a stone block a snake struck with snake.Level hits without holding the snake. One hit
 * lands at once and the rest are spread over (Level / Speed) * 0.33 seconds in a coroutine. All
 * running hit sequences stop on the OnDelayedCallerKilleveryCalled message.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnStoneBlockHitBySnake : MonoBehaviour
{
    private void Awake()
    {
        Messenger.AddListener<StoneBlock, Snake, Vector2, Vector2>("OnStoneBlockHitBySnake", new Callback<StoneBlock, Snake, Vector2, Vector2>(Execute));
        Messenger.AddListener("OnDelayedCallerKilleveryCalled", new Callback(() =>
        {
            StopAllCoroutines();
        }));
    }

    private void Execute(StoneBlock stoneBlock, Snake snake, Vector2 contact, Vector2 velocity)
    {
        StartCoroutine(ExecuteCoroutine(stoneBlock, snake, contact, velocity));
    }

    private IEnumerator ExecuteCoroutine(StoneBlock stoneBlock, Snake snake, Vector2 contact, Vector2 velocity)
    {
        Vector3 lastVelocity = snake.LastVelocity;
        stoneBlock.Hit(contact, lastVelocity);

        float currentTime = Time.time;
        float elapsedTime = 0;
        float duration = (snake.Level / snake.Speed) * 0.33f;
        float durationPerHit = duration / (snake.Level - 1);
        int damage = snake.Level - 1;

        while (damage > 0)
        {
            // Elapsed time is summed across frames, so a frame longer than one hit interval lands
            // several hits. Level 4 with Speed 2 gives 0.22 s per hit; Level 1 lands only the
            // first hit.
            while (elapsedTime > durationPerHit)
            {
                elapsedTime -= durationPerHit;
                damage -= 1;
                stoneBlock.Hit(contact, lastVelocity);
            }
            yield return new WaitForEndOfFrame();
            elapsedTime += Time.time - currentTime;
            currentTime = Time.time;
        }
    }
}
