/*
 * Maps a block level to a color, using a table built on first use by blending between consecutive
 * color stops.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenuAttribute(fileName = "BlockColorData", menuName = "Data/BlockColorData")]
public class BlockColorData : ScriptableObject
{
	public BlockColorSet[] colorSet;
	private List<Color> colorTable;
	
	public Color GetColor(int level)
	{
		if(colorTable == null || colorTable.Count == 0)
		{
			colorTable = new List<Color>();
            for (int i = 1; i < colorSet.Length; i++)
			{
				// Stops at levels 0 and 10 add ten entries, with t = 0, 0.1 … 0.9.
				int count = colorSet[i].level - colorSet[i-1].level;
				for (int j = 0; j < count; j++)
					colorTable.Add(Color.Lerp(colorSet[i-1].color, colorSet[i].color, (float)j / count));
			}
		}
		
		// Levels beyond the table reuse its last color.
		if(level < colorTable.Count)
			return colorTable[level];
		else
			return colorTable[colorTable.Count - 1];
	}
}

[System.Serializable]
public class BlockColorSet
{
	public int level;
	public Color color = Color.black;
}
