/*
 * A breakable block whose Life counts hits down. Snake collisions are broadcast with the contact
 * point and snake velocity; bullets call Hit directly. Hit lowers Life, and at zero runs
 * OnDestroyActions, deactivates and broadcasts. Each hit flags a white flash that Update plays
 * out. Update also removes a block that falls below y = −3.7.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Block:MonoBehaviour {
   public enum BlockType {
      SquareBlock,
      OctaBlock
   }

   public const string ON_BLOCK_HIT_BY_SNAKE = "OnBlockHitBySnake";
   public const string ON_BLOCK_HIT_FLOOR = "OnBlockHitFloor";
   public const string ON_BLOCK_DESTROYED = "OnBlockDestroyed";
   public BlockType blockType;

   public BlockColorData blockColorData;

   public GameObject image;
   public SpriteRenderer imageRenderer;
   public TextMeshPro lifeText;
   public Action OnDestroyActions;

   public int initialLife = 5;

   int life;

   bool colorOn;
   bool justColored;

   void Awake() {
      Reset();
   }

   public void Reset() {
      gameObject.SetActive(true);
      Life = initialLife;
   }	
	
   void Update() {
      // After Hit sets colorOn, one frame turns the block white, one is skipped, then the white is
      // replaced by the Life-based colour from blockColorData. The skipped frames also skip the
      // floor check.
      if (justColored) {
         justColored = false;
         return;
      }

      if (BlockColor == Color.white) {
         BlockColor = blockColorData.GetColor(Life);
         colorOn = false;
         justColored = true;
      } else if (colorOn) {
         BlockColor = Color.white;
         colorOn = false;
         justColored = true;
      }

      // Check deadZone hit
      if (transform.position.y < -3.7f) {
         GameController.Instance.effectManager.PlayEffect("Destroy", transform.position);
         
         gameObject.SetActive(false);

         // Only a block reaching the floor during play is reported; others just vanish.
         if (GameController.Instance.currentState == GameState.Playing) {
            Messenger.Broadcast(ON_BLOCK_HIT_FLOOR);
         }
      }
   }

   void OnCollisionEnter2D(Collision2D collision) {
      // Block Hit With Snake
      if (collision.gameObject.tag == "Snake") {
         var snake = collision.gameObject.GetComponent<Snake>();
         if (collision.contacts == null || collision.contacts.Length == 0) {
            // With no contact points the position (-999, -999) is sent instead.
            Messenger.Broadcast(ON_BLOCK_HIT_BY_SNAKE, this, snake, new Vector2(-999, -999), collision.rigidbody.velocity);
         } else {
            Messenger.Broadcast(ON_BLOCK_HIT_BY_SNAKE, this, snake, collision.contacts[0].point, collision.rigidbody.velocity);
         }
      }

      // Block hit By Bullet
      if (collision.gameObject.tag == "Bullet") {
         var bullet = collision.gameObject.GetComponent<Bullet>();
         Destroy(bullet.gameObject);

         // Bullet hits use a point 0.5 below the centre and zero velocity, so the image isn't
         // nudged.
         Hit(new Vector2(transform.position.x, transform.position.y) + new Vector2(0, -0.5f), Vector2.zero);
      }
   }

   public void Hit(Vector2 contact, Vector3 velocity) {
      // Keeps a destroyed block from counting further hits.
      if (Life <= 0)
         return;

      Life--;

      // Destroy actions run before deactivation and the broadcast; the sound, flash and nudge
      // below still run on the final hit.
      if (Life == 0) {
         if (OnDestroyActions != null)
            OnDestroyActions();

         gameObject.SetActive(false);

         Messenger.Broadcast(ON_BLOCK_DESTROYED, this);

         GameController.Instance.effectManager.PlayEffect("Destroy", transform.position);
      }

      if (GameController.Instance.PrimarySnake != null && GameController.Instance.PrimarySnake.FeverMode)
         GameController.Instance.soundManager.PlaySound("Destroy", 1f, 1f, true);
      else
         GameController.Instance.soundManager.PlaySound("Hit", 1f, 1f, true);

      colorOn = true;

      GameController.Instance.effectManager.PlayEffectInstance("Hit", new Vector3(contact.x, contact.y, 0));

      image.transform.DOKill();
      image.transform.localPosition = Vector3.zero;
      // From() starts the image 0.05 along the hit direction and eases it back to centre over 0.05
      // s.
      image.transform.DOLocalMove(velocity.normalized * 0.05f, 0.05f).From().SetEase(Ease.InSine);
   }

   public int Life {
      get {
         return life;
      }
      set {
         lifeText.text = value.ToString();

         life = value;
      }
   }

   public Color BlockColor {
      get {
         return imageRenderer.color;
      }
      set {
         imageRenderer.color = value;
      }
   }

   public Color TextColor {
      get {
         return lifeText.color;
      } set {
         lifeText.color = value;
      }
   }
}
