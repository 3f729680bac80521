/*
 * Handles a shop purchase. With too few coins the coin display beeps. Otherwise the price is
 * logged as a coin sink and deducted, the UI is blocked and the skin roll popup shown.
 */
using UnityEngine;

public class OnShopBuyClicked : MonoBehaviour {
   void Awake() {
      Messenger.AddListener("OnShopBuyClicked", Execute);
   }

   void Execute() {
      if (GameController.Instance.Coin < GameController.Instance.ui.shopUI.CurrentTierPrice) {
         GameController.Instance.ui.coinUI.Beep();
      } else {
         GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "Coin", GameController.Instance.ui.shopUI.CurrentTierPrice, "Skin", "Skin");

         GameController.Instance.Coin -= GameController.Instance.ui.shopUI.CurrentTierPrice;

         GameController.Instance.ui.Block();

         GameController.Instance.ui.skinPopupUI.Show();
         // The rolled skin is passed on as OnSkinUnlocked.
         GameController.Instance.ui.skinPopupUI.OnRollFinished = (skinData) => {
            Messenger.Broadcast("OnSkinUnlocked", skinData);
         };

         // The UI block lifts after 2 seconds.
         DelayedCaller.DelayedCall(2, GameController.Instance.ui.DisBlock);
      }
   }
}
