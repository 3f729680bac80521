/*
 * Switches the current skin on OnSkinChanged, moving the shop's selected mark from the old skin's
 * item to the new one, and logs the change.
 */
using UnityEngine;

public class OnSkinChanged : MonoBehaviour {
   void Awake() {
      Messenger.AddListener<SkinData>("OnSkinChanged", Execute);
   }

   void Execute(SkinData skinData) {
      GameController.Instance.ui.shopUI.GetCurrentSkinItem().Selected = false;
      GameController.Instance.CurrentSkinData = skinData;
      GameController.Instance.ui.shopUI.GetCurrentSkinItem().Selected = true;
      GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ChangeSkin:" + skinData.id);
   }
}
