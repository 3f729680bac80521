/*
 * Holds game tuning numbers as a ScriptableObject asset; the snake and item code reads them
 * through GameController.Instance.balanceData.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BalanceData", menuName = "Data/BalanceData")]
public class BalanceData : ScriptableObject 
{
    public int defaultBlockColsAmount = 2;
	
	[Header("Bar")]
	public float barSize = 1.5f;
    /// <summary>
    /// Item offers a Bar pickup only while the bar's size is below this.
    /// </summary>
    public float barWideSize = 3f;
	
	[Header("Block Odds")]
	public float octaBlockOdds = 0.3f;
	public float itemOdds = 0.3f;
    public float stoneBlockOdds = 0.2f;
    public float stoneBlockChallengeOdds = 0.25f;

    [Header("Block")]
    public float scrollInterval = 10f;
    public float scrollIntervalMultiplier = 1.01f;
    public float initialMaximumBlockLevelMultiplier = 2f;
	public float MaximumBlockLevelMultiplier = 1.014f;
	
	[Header("Snake")]
	public int initialLevel = 1;
	public int maximumLevel = 50;
	public float initialSpeed = 8f;
	public float maximumSpeed = 16f;
	/// <summary>
	/// Snake speed is initialSpeed times this ratio to the power of the level, capped at
	/// maximumSpeed: level 10 gives 8 × 1.02^10 ≈ 9.75.
	/// </summary>
	public float additionalSpeedRatio = 1.02f;
	
	[Header("Economy")]
	public int quickItemPrice = 30;
    public int adRewardCoin = 40;
    public int shopAdRewardCoin = 20;
    public int skinPriceTier1 = 200;
    public int skinPriceTier2 = 300;
    public int skinPriceTier3 = 400;
    public int freeGiftCoin = 50;

    public int[] dailyRewardsCoin = new int[5];
}
