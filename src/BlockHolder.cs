/*
 * Spawns and scrolls the grid of blocks, stone blocks, upgrades and coins. Reset clears all such
 * objects from the scene and builds defaultBlockColsAmount lines, the first with a guaranteed
 * upgrade. CreateBlockLine fills one row of seven slots and stacks it one SPACING above the last
 * through cursor. Y shifts the whole holder down by SPACING per unit, bringing rows toward the
 * floor. Only square and octa blocks are listed in blocks.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlockHolder:MonoBehaviour {
   const float SPACING = 1.52f;

   public GameObject squareBlockPrefab;
   public GameObject octaBlockPrefab;
   public GameObject stoneBlockPrefab;
   public GameObject upgradePrefab;
   public GameObject coinPrefab;

   public List<Block> blocks;

   Vector3 initialPosition;

   int cursor;
   float y;

   void Awake() {
      initialPosition = transform.position;
   }

   public void Reset(int level) {
      foreach (Block block in FindObjectsOfType<Block>())
         Destroy(block.gameObject);

      foreach (StoneBlock stoneBlock in FindObjectsOfType<StoneBlock>())
         Destroy(stoneBlock.gameObject);

      foreach (Coin coin in FindObjectsOfType<Coin>())
         Destroy(coin.gameObject);
      
      foreach (Upgrade upgrade in FindObjectsOfType<Upgrade>())
         Destroy(upgrade.gameObject);

      blocks = new List<Block>();

      cursor = 0;

      transform.position = initialPosition;

      CreateBlockLine(level, true);
      // The forced-upgrade line is built first and sits lowest.
      for (var i = 1; i < GameController.Instance.balanceData.defaultBlockColsAmount; i++) {
         CreateBlockLine(level);
      }

      // With 5 lines Y becomes 5, moving the holder 7.6 down, so line k sits (k − 5) × 1.52 from
      // the starting height.
      Y = GameController.Instance.balanceData.defaultBlockColsAmount;
   }

   public void CreateBlockLine(int level, bool forceUpgrade = false) {
      Snake primarySnake    = GameController.Instance.PrimarySnake;
      BalanceData balanceData = GameController.Instance.balanceData;


      List<string> slots = new List<string>() {
         "None",
         "None",
         "None",
         "None",
         "None",
         "None",
         "None"
      };

      var upgradeAdded = false;
      var coinAdded = false;

      var blockCounter = 0;

      // The bound is re-rolled on every check, so two blocks are always placed. From there the
      // loop goes on with chance 4/5, 3/5, 2/5, then 1/5, stopping at six, which always leaves a
      // free slot.
      while(blockCounter < UnityEngine.Random.Range(2, 7)) {
         var slot = UnityEngine.Random.Range(0, 7);
         // Retries until a free column turns up; fewer than seven are filled, so one exists.
         while (slots[slot] != "None") {
            slot = UnityEngine.Random.Range(0, 7);
         }

         slots[slot] = "SquareBlock";

         blockCounter++;
      }

      // Test For octablock change
      if (UnityEngine.Random.value < GameController.Instance.balanceData.octaBlockOdds) {
         // At least two squares exist, so this search ends; the stone search below also ends,
         // since one octa swap still leaves a square.
         while (true) {
            var slot = UnityEngine.Random.Range(0, 7);
            if (slots[slot] == "SquareBlock") {
               slots[slot] = "OctaBlock";
               break;
            }
         }
      }

      // Test For stoneBlock change
      if (UnityEngine.Random.value < (GameController.Instance.currentMode == GameMode.Normal?GameController.Instance.balanceData.stoneBlockOdds:GameController.Instance.balanceData.stoneBlockChallengeOdds)) {
         while (true) {
            var slot = UnityEngine.Random.Range(0, 7);
            if (slots[slot] == "SquareBlock") {
               slots[slot] = "StoneBlock";
               break;
            }
         }
      }

      for (int i = 0; i < 7; i++) {
         if (slots[i] != "None")
            continue;

         // Check Force Upgrade
         if (forceUpgrade && !upgradeAdded) {
            slots[i] = "Upgrade";
            upgradeAdded = true;

            continue;
         }

         // Check Item
         if (UnityEngine.Random.value < GameController.Instance.balanceData.itemOdds) {
            // Items split 60% upgrade and 40% coin, at most one of each per line; rolling a kind
            // already placed leaves the slot empty.
            if (UnityEngine.Random.value < 0.6f) {
               if (upgradeAdded)
                  continue;

               slots[i] = "Upgrade";
               upgradeAdded = true;
            } else {
               if (coinAdded)
                  continue;

               slots[i] = "Coin";
               coinAdded = true;
            }
         }
      }

      for (int i = 0; i < 7; i++) {
         if (slots[i] == "SquareBlock") {
            var block = Instantiate(squareBlockPrefab).GetComponent<Block>();
            // Life is drawn from level up to level × initialMaximumBlockLevelMultiplier ×
            // MaximumBlockLevelMultiplier^level. With level 2, 1.5 and 1.1 that gives 2 to about
            // 3.63, before MathUtils.ToInt.
            block.Life = MathUtils.ToInt(UnityEngine.Random.Range(level, level * balanceData.initialMaximumBlockLevelMultiplier * Mathf.Pow(balanceData.MaximumBlockLevelMultiplier, level)));
            block.transform.parent = transform;
            block.transform.localPosition = new Vector3(i * SPACING, cursor * SPACING, 0);
            this.blocks.Add(block);
         }

         if (slots[i] == "OctaBlock") {
            var block = Instantiate(octaBlockPrefab).GetComponent<Block>();
            block.Life = MathUtils.ToInt(UnityEngine.Random.Range(level, level * balanceData.initialMaximumBlockLevelMultiplier * Mathf.Pow(balanceData.MaximumBlockLevelMultiplier, level)));
            block.transform.parent = transform;
            block.transform.localPosition = new Vector3(i * SPACING, cursor * SPACING, 0);
            this.blocks.Add(block);
         }

         if (slots[i] == "StoneBlock") {
            // Stone blocks aren't added to blocks.
            var stoneBlock = Instantiate(stoneBlockPrefab).GetComponent<StoneBlock>();
            stoneBlock.transform.parent = transform;
            stoneBlock.transform.localPosition = new Vector3(i * SPACING, cursor * SPACING, 0);
         }

         if (slots[i] == "Upgrade") {
            var upgrade = Instantiate(upgradePrefab).GetComponent<Upgrade>();
            upgrade.transform.parent = transform;
            upgrade.transform.localPosition = new Vector3(i * SPACING, cursor * SPACING, 0);
         }

         if (slots[i] == "Coin") {
            var coin = Instantiate(coinPrefab).GetComponent<Coin>();
            coin.transform.parent = transform;
            coin.transform.localPosition = new Vector3(i * SPACING, cursor * SPACING, 0);
         }
      }

      // The next line sits one SPACING higher.
      cursor++;
   }

   public float Y {
      get {
         return y;
      }
      set {
         y = value;
         // Positive values move the holder down from its starting position.
         transform.position = new Vector3(initialPosition.x, initialPosition.y + (value * -SPACING), initialPosition.z);
      }
   }
}
