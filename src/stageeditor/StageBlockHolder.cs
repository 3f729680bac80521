/*
 * Edits 50 stages, each a 7-by-8 grid of block cells, and saves them to a text file. Awake fills
 * every stage with empty cells, Start replaces them from savedata.data when the file exists, and
 * Setup rebuilds the scene items for one stage. Each frame, Update maps the mouse to a cell and
 * places, renumbers or removes a block there, keeping the cell's type, number and item in step.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

namespace stageeditor
{
    [System.Serializable]
    public class BlockInfo
    {
        public BlockType blockType;
        /// <summary>
        /// The scene object drawn for this cell, assigned by Setup or when a block is placed.
        /// </summary>
        public StageEditorItem item;
        /// <summary>
        /// New cells and freshly placed blocks both start at 5.
        /// </summary>
        public int num = 5;
    }

    [System.Serializable]
    public class StageInfo
    {
        /// <summary>
        /// Indexed [column, row], with 7 columns and 8 rows; the constructor fills every cell so
        /// none is null.
        /// </summary>
        public BlockInfo[,] blocks = new BlockInfo[7,8];
        public StageInfo()
        {
            for (int x = 0; x < 7 ; x++)
            {
                for (int y = 0; y < 8 ; y++)
                {
                    blocks[x, y] = new BlockInfo();
                }
            }
        }
    }

    [System.Serializable]
    public class SaveData
    {
        public List<StageInfo> stageInfos;
    }

    public class StageBlockHolder : MonoBehaviour
    {
        public StageInfo currentStageInfo = new StageInfo();

        private const float SPACING = 1.52f;
        /// <summary>
        /// Always 50 stages, created in Awake before Start reads the file.
        /// </summary>
        private List<StageInfo> stageInfos = new List<StageInfo>();

        public int currentStage = 0;
        public GameObject cursorObject;
        public GameObject holder;
        public ItemChooser itemChooser;

        public GameObject squarePrefab;
        public GameObject octaPrefab;
        public GameObject coinPrefab;
        public GameObject upgradePrefab;

        void Awake()
        {
            for (int i = 0 ; i < 50 ; i++)
            {
                stageInfos.Add(new StageInfo());
            }
        }

        void Start()
        {
            // Without a save file every stage stays empty.
            if (File.Exists("savedata.data") == false)
            {
                Setup(stageInfos[0]);
                return;
            }

            string file = File.ReadAllText("savedata.data");

            // Each stage ends with '&' and each cell with '/', and a stage holds 56 JSON cells
            // column by column. The trailing '&' makes 50 stages split into 51 pieces, so the last
            // piece is skipped; the empty piece after the 56th cell is never read either.
            string[] stages = file.Split(new char[] { '&' } );

            for (int i = 0 ; i < stages.Length - 1 ; i++)
            {
                string[] cells = stages[i].Split(new char[] { '/' });
                int cell = 0;
                for (int ix = 0; ix < 7; ix++)
                {
                    for (int iy = 0; iy < 8; iy++)
                    {
                        // The parsed cell replaces the one the constructor made.
                        BlockInfo info = JsonUtility.FromJson<BlockInfo>(cells[cell]);
                        stageInfos[i].blocks[ix, iy] = info;

                        cell++;
                    }
                }
            }

            Setup(stageInfos[0]);
        }

        public void PrevStage()
        {
            // Wraps below 0 to the last stage, 49.
            currentStage--;
            if (currentStage == -1)
            {
                currentStage = 49;
            }
            Setup(stageInfos[currentStage]);
        }

        public void NextStage()
        {
            currentStage++;
            // Wraps past 49 back to stage 0.
            if (currentStage == 50)
            {
                currentStage = 0;
            }
            Setup(stageInfos[currentStage]);
        }

        /// <summary>
        /// Writes all 50 stages, empty ones included, in the format Start reads; the relative path
        /// resolves against the working directory.
        /// </summary>
        public void SaveData()
        {
            string saveFile = string.Empty;
            foreach (var item in stageInfos)
            {
                // Same order as loading: x outer, y inner.
                for (int ix = 0 ; ix < 7 ; ix++)
                {
                    for (int iy = 0 ; iy < 8 ; iy++)
                    {
                        saveFile += JsonUtility.ToJson(item.blocks[ix, iy]) + "/";
                    }
                }
                saveFile += "&";
            }

            File.WriteAllText("savedata.data", saveFile);
        }

        public void Setup(StageInfo stageInfo)
        {
            // Destroys all items first, so only the shown stage has items in the scene.
            ClearHolder();
            currentStageInfo = stageInfo;
            for (int ix = 0 ; ix < 7 ; ix++)
            {
                for (int iy = 0 ; iy < 8 ; iy++)
                {
                    if (stageInfo.blocks[ix, iy].blockType != BlockType.None)
                    {
                        StageEditorItem item = GetItemByType(stageInfo.blocks[ix, iy].blockType);
                        item.transform.parent = holder.transform;
                        // Columns run right and rows run down, 1.52 units apart, so cell (2, 3)
                        // sits at (3.04, -4.56).
                        item.transform.localPosition = new Vector2(SPACING * ix, -SPACING * iy);

                        item.SetNumber(stageInfo.blocks[ix, iy].num);
                        // Keeping the reference lets Update replace or delete this item later.
                        stageInfo.blocks[ix, iy].item = item;
                    }
                }
            }
        }

        public void ClearHolder()
        {
            // Finds items anywhere in the scene, not only those under holder.
            StageEditorItem[] items = FindObjectsOfType<StageEditorItem>();
            for (int i = 0 ; i < items.Length ; i++)
            {
                Destroy(items[i].gameObject);
            }
        }

        void Update()
        {
            float px = (Input.mousePosition.x / Screen.width);
            float py = 1f - (Input.mousePosition.y / Screen.height);

            // Column = floor(px × 7) and row = floor(py × 12.8), with py measured from the top;
            // 50% across and 30% down gives (3, 3). InsideArea keeps px ≤ 0.99 and py < 0.625,
            // which holds the column to 0–6 and the row to 0–7, so the indexing below stays in
            // range.
            int x = Mathf.FloorToInt(px * 0.7f * 10f);
            int y = Mathf.FloorToInt(py * 0.8f * 16f);
            if (InsideArea == false)
            {
                return;
            }
            SetCursor(x, y);

            if (Input.GetMouseButtonDown(0)) //set block
            {
                // Placing over a block destroys its item first, and the new block always starts at
                // 5.
                if (currentStageInfo.blocks[x,y].item != null)
                {
                    Destroy(currentStageInfo.blocks[x,y].item.gameObject);
                }

                StageEditorItem item = GetItemByType(itemChooser.currentChooserItem.blockType);
                item.transform.parent = holder.transform;
                item.transform.localPosition = new Vector2(SPACING * x, -SPACING * y);

                currentStageInfo.blocks[x,y].item = item;
                currentStageInfo.blocks[x,y].num = 5;
                currentStageInfo.blocks[x,y].blockType = item.blockType;
                FindObjectOfType<SoundManager>().PlaySound("Click");
            }

            // Plus and minus change the number by one, with no bound, and only on cells that have
            // an item.
            if (Input.GetKeyDown(KeyCode.Plus) || Input.GetKeyDown(KeyCode.KeypadPlus)) //add number
            {
                if (currentStageInfo.blocks[x, y].item != null)
                {
                    currentStageInfo.blocks[x,y].num++;
                    currentStageInfo.blocks[x,y].item.SetNumber(currentStageInfo.blocks[x,y].num);
                }
            }

            if (Input.GetKeyDown(KeyCode.Minus) || Input.GetKeyDown(KeyCode.KeypadMinus)) //minus number
            {
                if (currentStageInfo.blocks[x, y].item != null)
                {
                    currentStageInfo.blocks[x,y].num--;
                    currentStageInfo.blocks[x,y].item.SetNumber(currentStageInfo.blocks[x,y].num);
                }
            }

            // Empties the cell: it destroys the item, clears the reference and sets the type to
            // None, which Setup and saving treat as empty.
            if (Input.GetKeyDown(KeyCode.Delete) || Input.GetKeyDown(KeyCode.Backspace) || Input.GetMouseButtonDown(1)) //delete block
            {
                if (currentStageInfo.blocks[x,y].item != null)
                {
                    Destroy(currentStageInfo.blocks[x, y].item.gameObject);

                    currentStageInfo.blocks[x, y].item = null;
                    currentStageInfo.blocks[x, y].blockType = BlockType.None;

                    FindObjectOfType<SoundManager>().PlaySound("Click");
                }
            }
        }

        /// <summary>
        /// Spawns an item for the four placeable types; any other type, None included, gives null.
        /// </summary>
        public StageEditorItem GetItemByType(BlockType blockType)
        {
            if (blockType == BlockType.Square)
            {
                return Instantiate(squarePrefab).GetComponent<StageEditorItem>();   
            }
            if (blockType == BlockType.Octa)
            {
                return Instantiate(octaPrefab).GetComponent<StageEditorItem>();
            }
            if (blockType == BlockType.Coin)
            {
                return Instantiate(coinPrefab).GetComponent<StageEditorItem>();
            }
            if (blockType == BlockType.Upgrade)
            {
                return Instantiate(upgradePrefab).GetComponent<StageEditorItem>();
            }

            return null;
        }

        /// <summary>
        /// True only inside 1–99% of the width, and from 1% down to just under 62.5% of the height
        /// measured from the top.
        /// </summary>
        public bool InsideArea
        {
            get
            {
                float px = (Input.mousePosition.x / Screen.width);
                float py = 1f - (Input.mousePosition.y / Screen.height);

                if (px < 0.01f)
                {
                    return false;
                }
                if (px > 0.99f)
                {
                    return false;
                }
                if (py < 0.01f)
                {
                    return false;
                }
                if (py >= 0.625f)
                {
                    return false;
                }
                return true;
            }
        }

        private void SetCursor(int x, int y)
        {
            // Uses the same spacing as the blocks, so the cursor sits exactly on the cell.
            cursorObject.transform.localPosition = new Vector2(x * SPACING, -SPACING * y);
        }
    }
}
