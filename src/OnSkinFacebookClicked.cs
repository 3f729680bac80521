using UnityEngine;

public class OnSkinFacebookClicked : MonoBehaviour {
   void Awake() {}

   public void Execute() {
      GameController.Instance.ui.Block();

      GameController.Instance.socialManager.OpenFaceBook();

      // The 1.5 second delay lets the app return from the opened page before the reward is
      // checked.
      DelayedCaller.DelayedCall(1.5f, () => {
         if(GameController.Instance.Data.facebookRewarded) {
            GameController.Instance.ui.DisBlock();
         } else {
            GameController.Instance.ui.skinPopupUI.Show();
            GameController.Instance.ui.skinPopupUI.OnRollFinished = skinData => { 
               GameController.Instance.ui.shopUI.UnlockFacebook(skinData);

               // Slot 1 of tier 0 is kept for the Facebook skin and is overwritten, not appended; a
               // shorter list (a new player's, perhaps with the Instagram skin) gets it inserted there.
               var ids = GameController.Instance.Data.unlockedSkins[0].ids;
               if (ids.Count > 2) ids[1] = skinData.id; else ids.Insert(1, skinData.id);
               GameController.Instance.dataManager.SavePlayerData();

               // The flag is set only after the roll ends and after the save, so it is not part of
               // that save.
               GameController.Instance.Data.facebookRewarded = true;
            };

            DelayedCaller.DelayedCall(2, GameController.Instance.ui.DisBlock);
         }
      });
   }
}
