/*
 * Moves a horizontal paddle under the pointer and bounces snakes off it. Update follows a mouse
 * drag in world space and eases X toward a clamped target, but only while the state is Active.
 * FixedUpdate drives shoot mode's flicker and bullets. Trigger contacts redirect snakes and
 * broadcast collected items. Size keeps sprite and collider widths equal.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;

public class Bar:MonoBehaviour {
   public const string ON_ITEM_COLLECTED = "OnItemCollected";

   public BarState currentState = BarState.Inactive;

   bool shootMode;

   SpriteRenderer spriteRenderer;
   BoxCollider2D boxCollider;

   Vector3 initialPosition;
   float pressedBarX;
   float pressedMouseX;
   float target;
   int counter;
   bool pressed;

   public GameObject guide;

   void Awake() {
      spriteRenderer = GetComponent<SpriteRenderer>();
      boxCollider = GetComponent<BoxCollider2D>();
      initialPosition = transform.position;
   }

   public void Reset() {
      currentState = BarState.Inactive;
      spriteRenderer.color = Color.white;
      X = 0;
      counter = 0;
      Size = GameController.Instance.balanceData.barSize;
      guide.SetActive(false);
   }

   public void ClearItemMode() {
      // Stops a Blink fade where it is without completing it; setting ShootMode below restores
      // white at full alpha.
      spriteRenderer.DOKill(false);
      DelayedCaller.KillOf(this);
      Size = GameController.Instance.balanceData.barSize;
      ShootMode = false;
   }

   public void AddSnake(Snake snake) {
      snake.transform.parent = transform;
      snake.transform.localPosition = new Vector3(0, 0.5f, 0);
   }

   void Update() {
      Vector3 point = GameController.Instance.gameCamera.CameraComponent.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1));

      if (Input.GetMouseButtonDown(0)) {
         // A press while the quick item panel is open is ignored: pressed and the drag anchor stay
         // as they were and the rest of this Update is skipped.
         if(GameController.Instance.ui.quickItemUI.Visible) {
            return;
         }

         pressed = true;

         // The drag is relative: the bar moves by the pointer's offset from this press, not to the
         // pointer itself.
         pressedBarX = X;
         pressedMouseX = point.x;
      } if (Input.GetMouseButtonUp(0)) {
         pressed = false;
      }

      if (currentState != BarState.Active || !pressed)
         return;

      var distance = (point.x - pressedMouseX);

      distance *= 1.5f;

      target = pressedBarX + distance;

      // The bar's centre stays within ±(5.4 − Size/2); a 2-wide bar gets a limit of 4.4.
      var barXLim = 5.4f - Size / 2f;

      if(target < -barXLim) {
         // Re-anchoring at the wall lets a drag back the other way move the bar at once instead of
         // first undoing the overshoot.
         pressedMouseX = point.x;
         pressedBarX = -barXLim;
         target = -barXLim;
      }

      if (target > barXLim) {
         pressedMouseX = point.x;
         pressedBarX = barXLim;
         target = barXLim;
      }

      // 1 at 60 fps and 2 at 30 fps; there 0.95 × 2 exceeds 1, Mathf.Lerp clamps it, and the bar
      // lands on the target.
      float fpsMultiplier = Time.deltaTime / (1 / 60f);

      X = Mathf.Lerp(X, target, 0.95f * fpsMultiplier);
   }

   void FixedUpdate() {
      counter++;

      if (ShootMode) {
         if (spriteRenderer.color == Color.yellow) {
            spriteRenderer.color = Color.white;
         } else {
            spriteRenderer.color = Color.yellow;
         }

         // One bullet every fifth fixed step, 1 unit above the bar.
         if (counter % 5 == 0)
            Instantiate(GameController.Instance.bulletPrefab).transform.position = transform.position + new Vector3(0, 1, 0);
      }
   }

   void OnTriggerEnter2D(Collider2D collision) {
      // Ball Hit With Snake
      if (collision.gameObject.tag == "Snake") {
         var snake = collision.GetComponent<Snake>();

         // The direction runs from a point Size/2 below the bar's centre to the snake, so a hit
         // farther from the middle sends the snake off at a wider angle.
         snake.Velocity = snake.transform.position - (transform.position + new Vector3(0, -Size * 0.5f, 0));

         GameController.Instance.soundManager.PlaySound("Bounce", 1f, 1f, false);

         // The zero-length tween snaps the bar 0.2 down, then the second eases it back over 0.15
         // s.
         transform.DOLocalMoveY(initialPosition.y - 0.2f, 0).SetEase(Ease.InSine);
         transform.DOLocalMoveY(initialPosition.y, 0.15f).SetEase(Ease.OutSine);
      }

      if (collision.gameObject.tag == "Item") {
         var item = collision.GetComponent<Item>();

         Messenger.Broadcast(ON_ITEM_COLLECTED, item);

         transform.DOLocalMoveY(initialPosition.y - 0.2f, 0).SetEase(Ease.InSine);
         transform.DOLocalMoveY(initialPosition.y, 0.15f).SetEase(Ease.OutSine);
      }
   }

   public void Blink() {
      spriteRenderer.color = Color.white;

      // Ten yoyo loops of 0.05 s make five fade-out, fade-in cycles over 0.5 s, ending opaque.
      spriteRenderer.DOFade(0, 0.05f).SetLoops(10, LoopType.Yoyo);
   }

   public float Size {
      get {
         return spriteRenderer.size.x;
      }
      set {
         spriteRenderer.size = new Vector2(value, 0.35f);
         boxCollider.size = new Vector2(value, 0.35f);
      }
   }

   public bool Pressed {
      get {
         return pressed;
      }
   }

   public bool ShootMode {
      get { 
         return shootMode;
      }
      set {
         // Resetting to white on every change clears yellow left by the flicker and alpha left by
         // a killed fade.
         spriteRenderer.color = Color.white;
         shootMode = value;
      }
   }

   public float X {
      get {
         return transform.position.x;
      }
      set {
         transform.position = new Vector3(value, transform.position.y, transform.position.z);
      }
   }

   public enum BarState {
      Active,
      Inactive
   }
}
