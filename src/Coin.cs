/*
 * Reports a snake touching it through ON_COIN_HIT_BY_SNAKE without removing itself, and destroys
 * itself below y = −3.7.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
   public const string ON_COIN_HIT_BY_SNAKE = "OnCoinHitBySnake";
	
	void OnTriggerEnter2D(Collider2D collision) {
      // Block Hit With Snake
      if (collision.gameObject.tag == "Snake") {
         var snake = collision.gameObject.GetComponent<Snake>();
         Messenger.Broadcast(ON_COIN_HIT_BY_SNAKE, this, snake);
      }
   }

   void Update()
   {
      // Check deadzone hit
      if (transform.position.y < -3.7f)
         Destroy(gameObject);
   }
}
