/*
 * Steepens a colliding snake's heading by adding 0.1 to its vertical direction; the Velocity
 * setter renormalizes, so speed is unchanged.
 */
using UnityEngine;

public class SideBlocker : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag != "Snake")
            return;

        Snake s = collision.gameObject.GetComponent<Snake>();
        if (s.Velocity.y > 0)
            s.Velocity = s.Velocity + new Vector2(0, 0.1f);
        else
            s.Velocity = s.Velocity + new Vector2(0, -0.1f);
    }
}
