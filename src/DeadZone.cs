/*
 * Reports snakes that fall into the bottom zone and destroys any item that reaches it.
 */
using UnityEngine;

public class DeadZone : MonoBehaviour {
   public const string ON_DEADZONE_HIT_BY_SNAKE = "OnDeadzoneHitBySnake";
   void OnTriggerEnter2D(Collider2D collision) {
      if (collision.gameObject.tag == "Snake") {
         var snake = collision.gameObject.GetComponent<Snake>();

         // Outside Playing, a snake falling in is ignored.
         if (GameController.Instance.currentState == GameState.Playing) {
            Messenger.Broadcast(ON_DEADZONE_HIT_BY_SNAKE, snake);
         }
      }

      if (collision.gameObject.tag == "Item") {
         var item = collision.GetComponent<Item>();
         Destroy(item.gameObject);
      }
   }
}
