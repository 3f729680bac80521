/*
 * Wires the previous, next and save buttons to StageBlockHolder and quits on Escape. Each frame it
 * refreshes the label showing the current stage.
 */
using UnityEngine;
using TMPro;

namespace stageeditor
{
    public class StageEditor : MonoBehaviour
    {
        public StageBlockHolder stageBlockHolder;
        public TextMeshProUGUI currentStageText;
        public UIButton prevStageButton;
        public UIButton nextStageButton;
        public UIButton saveButton;

        void Start()
        {
            nextStageButton.OnButtonClicked = () => {
                stageBlockHolder.NextStage();
            };
            prevStageButton.OnButtonClicked = () => {
                stageBlockHolder.PrevStage();
            };
            saveButton.OnButtonClicked = () => {
                stageBlockHolder.SaveData();
            };
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }

            // Stages are zero-based, so the first reads 0/49 and the last 49/49.
            currentStageText.text = "STAGE : " + stageBlockHolder.currentStage + "/49";
        }
    }
}
