/*
 * Records a newly unlocked skin: unlocks it in the open shop category, refreshes the shop, stores
 * its id under that tier in player data, counts it and saves.
 */
using UnityEngine;

public class OnSkinUnlocked : MonoBehaviour {
   void Awake() {
      Messenger.AddListener<SkinData>("OnSkinUnlocked", Execute);
   }

   void Execute(SkinData skinData) {
      // The open category's tier picks the unlockedSkins list.
      SkinTier skinTier = GameController.Instance.ui.shopUI.shopCategoryHolder.CurrentShopCategory.tier;

      GameController.Instance.ui.shopUI.shopCategoryHolder.CurrentShopCategory.UnlockSkin(skinData);

      GameController.Instance.ui.shopUI.Setup();

      GameController.Instance.Data.unlockedSkins[(int)skinTier].Add(skinData.id);
      GameController.Instance.Data.unlockedSkin++;
      GameController.Instance.dataManager.SavePlayerData();
      GameAnalyticsSDK.GameAnalytics.NewDesignEvent("SkinUnlock:" + skinData.id);
   }
}
