using UnityEngine;

public class OnSkinInstagramClicked : MonoBehaviour {
   void Awake() {}

   public void Execute() {
      GameController.Instance.ui.Block();

      GameController.Instance.socialManager.OpenInstaGram();

      DelayedCaller.DelayedCall(1.5f, () => {
         if(GameController.Instance.Data.instaRewarded) {
            GameController.Instance.ui.DisBlock();
         } else {
            GameController.Instance.ui.skinPopupUI.Show();
            GameController.Instance.ui.skinPopupUI.OnRollFinished = skinData => { 
               GameController.Instance.ui.shopUI.UnlockInstagram(skinData);

               // Slot 2 of tier 0 is kept for the Instagram skin and is overwritten, not appended; a
               // shorter list (a new player's holds one id) gets the id appended.
               var ids = GameController.Instance.Data.unlockedSkins[0].ids;
               if (ids.Count > 2) ids[2] = skinData.id; else ids.Add(skinData.id);
               GameController.Instance.dataManager.SavePlayerData();

               // The flag is set only after the roll ends and after the save, so it is not part of
               // that save.
               GameController.Instance.Data.instaRewarded = true;
            };

            DelayedCaller.DelayedCall(2, GameController.Instance.ui.DisBlock);
         }
      });
   }
}
