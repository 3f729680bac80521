/*
 * A pickup whose level is rolled when it is created and shown in its text. A snake touching it is
 * broadcast with ON_UPGRADE_HIT_BY_SNAKE. It destroys itself below y = −3.7.
 */
using System;
using TMPro;
using UnityEngine;

public class Upgrade:MonoBehaviour {
   public const string ON_UPGRADE_HIT_BY_SNAKE = "OnUpgradeHitBySnake";

   public TextMeshPro text;

   int level;

   void Awake() {
      var percentage = UnityEngine.Random.value;

      // Chances are 30%, 25%, 20%, 15% and 10% for levels 1 to 5.
      if (percentage < 0.3f) {
         Level = 1;
      } else if (percentage < 0.55f) {
         Level = 2;
      } else if (percentage < 0.75f) {
         Level = 3;
      } else if (percentage < 0.9f) {
         Level = 4;
      } else {
         Level = 5;
      }
   }

   void Update()
   {
      // Check deadzone hit
      if (transform.position.y < -3.7f)
         Destroy(gameObject);
   }

   void OnTriggerEnter2D(Collider2D collision)
   {
      if (collision.gameObject.tag == "Snake")
      {
         var snake = collision.gameObject.GetComponent<Snake>();
         Messenger.Broadcast(ON_UPGRADE_HIT_BY_SNAKE, this, snake);
      }
   }

   public int Level {
      set {
         level = value;
         text.text = value.ToString();
      }
      get {
         return level;
      }
   }
}
