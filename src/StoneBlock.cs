/*
 * A block that takes no damage and counts down instead. Once it is below y = 1 its text shows a
 * five-second countdown timed by UnbiasedTime, and then it destroys itself. Snake hits are
 * broadcast. Hit only flashes it, plays a sound and effect, and nudges the image.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class StoneBlock : MonoBehaviour {
   public const string ON_STONEBLOCK_HIT_BY_SNAKE = "OnStoneBlockHitBySnake";

   public GameObject image;
   public SpriteRenderer imageRenderer;
   public TextMeshPro lifeText;

   Color defaultBlockColor;
   DateTime counterTime;

   bool colorOn;
   bool justColored;

   void Awake() {
      // The prefab's colour is kept to return to after a flash.
      defaultBlockColor = BlockColor;
      Reset();
   }

   public void Reset() {
      gameObject.SetActive(true);
      lifeText.gameObject.SetActive(false);
   }

   void Update() {
      // The hidden text marks a countdown not yet started, so the deadline is set once.
      if (transform.position.y < 1 && !lifeText.gameObject.activeSelf) {
         lifeText.gameObject.SetActive(true);
         counterTime = UnbiasedTime.Instance.Now().AddSeconds(5);
      }

      if (lifeText.gameObject.activeSelf) {
         var count = counterTime - UnbiasedTime.Instance.Now();
         // Shows seconds and hundredths: 3.456 s left reads 03:45.
         lifeText.text = String.Format("{0:00}:{1:00}", count.Seconds, count.Milliseconds / 10);

         if (count.TotalMilliseconds <= 0) {
            // Destroy takes effect at frame end, so the rest of this Update still runs.
            Destroy(gameObject);
         }
      }

      if (justColored) {
         justColored = false;
         return;
      }

      // Same flash cycle as a normal block, returning to the stored default colour.
      if (BlockColor == Color.white) {
         BlockColor = defaultBlockColor;
         colorOn = false;
         justColored = true;
      } else if (colorOn) {
         BlockColor = Color.white;
         colorOn = false;
         justColored = true;
      }
   }

   void OnCollisionEnter2D(Collision2D collision) {
      // Block Hit With Snake
      if (collision.gameObject.tag == "Snake") {
         var snake = collision.gameObject.GetComponent<Snake>();
         if (collision.contacts == null || collision.contacts.Length == 0) {
            Messenger.Broadcast(ON_STONEBLOCK_HIT_BY_SNAKE, this, snake, new Vector2(-999, -999), collision.rigidbody.velocity);
         } else {
            Messenger.Broadcast(ON_STONEBLOCK_HIT_BY_SNAKE, this, snake, collision.contacts[0].point, collision.rigidbody.velocity);
         }
      }

      // Block hit By Bullet
      if (collision.gameObject.tag == "Bullet") {
         var bullet = collision.gameObject.GetComponent<Bullet>();
         Destroy(bullet.gameObject);

         // Zero velocity means the image isn't nudged.
         Hit(new Vector2(transform.position.x, transform.position.y) + new Vector2(0, -0.5f), Vector2.zero);
      }
   }

   public void Hit(Vector2 contact, Vector3 velocity) {
      try {
         // Unity's equality reports a destroyed object as null, so a hit after the countdown ends
         // stops here; the catch covers the access throwing instead.
         if (gameObject == null) {
            return;
         }
      } catch (Exception) {
         return;
      }

      colorOn = true;

      GameController.Instance.soundManager.PlaySound("HitStone", 1f, 1f, true);

      GameController.Instance.effectManager.PlayEffectInstance("HitStone", new Vector3(contact.x, contact.y, 0));

      image.transform.DOKill();
      image.transform.localPosition = Vector3.zero;
      image.transform.DOLocalMove(velocity.normalized * 0.05f, 0.05f).From().SetEase(Ease.InSine);
   }

   public Color BlockColor {
      get {
         return imageRenderer.color;
      }
      set {
         imageRenderer.color = value;
      }
   }
}
