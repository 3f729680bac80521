/*
 * Flies straight up at 18 units per second and removes itself on any collision or above y = 10.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    void Start()
    {
      GetComponent<Rigidbody2D>().velocity = new Vector2(0,18);
    }

   void Update()
   {
      if (transform.position.y > 10)
      {
         Destroy(gameObject);
      }
   }

   void OnCollisionEnter2D(Collision2D collision)
   {
      Destroy(gameObject);
   }
}
