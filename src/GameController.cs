/*
 * Runs the game scene: it holds the balance, challenge and skin data, the prefabs and UI
 * references, and the current session's score, broken-block count, timer and coins. Update drives
 * play in two ways: it opens the quick-item popup on release, and on a timer scaled by the snake
 * level it spawns a new block line and scrolls the holder up one unit. The level, block-count and
 * coin setters feed each other, because level milestones add score and coins and every coin
 * increase also grows EarnedCoin. Initialize creates the snake list that PrimarySnake reads.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using System;

public class GameController : GameControllerBase
{

	private static GameController instance = null;
	/// <summary>
	/// Finds the controller in the scene on first use and caches it; while no GameController exists
	/// it returns null and searches again on the next call.
	/// </summary>
	public static GameController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = GameObject.FindObjectOfType<GameController>();
			}

			return instance;
		}
	}

	[Header("Data")]
	public BalanceData balanceData = null;
	public ChallengeData challengeData = null;
	/// <summary>
	/// Not serialized, so it holds only the challenge picked at run time.
	/// </summary>
	[NonSerialized]public ChallengeDataItem challengeDataItem = null;
	public SkinData[] skinDatas = null;

	[Header("Prefabs")]
	public GameObject snakePrefab;
	public GameObject itemPrefab;
	public GameObject bulletPrefab;

	[Header("Game Components")]
	public UI ui;
	public GameCamera gameCamera = null;
	public Bar bar = null;
	public BlockHolder blockHolder = null;

	[Header("Game Status")]
	public GameState currentState = GameState.Idle;
	public GameMode currentMode = GameMode.Normal;
	/// <summary>
	/// Every live snake; index 0 is the primary snake, whose level sets block lines and scroll
	/// timing.
	/// </summary>
	[NonSerialized]public List<Snake> snakes = null;
	[NonSerialized]public int lastLevel = 0;
	[NonSerialized]public int adsCounter = 0;
	[NonSerialized]public bool continued = false;

	[Header("Material")]
	public Material hitMaterial;
	/// <summary>
	/// Score, broken-block count and scroll timer use the anti-cheat obscured types, so they are
	/// not held as plain numbers in memory.
	/// </summary>
	private ObscuredInt score = 0;
	private ObscuredInt breakedBlock = 0;
	private ObscuredFloat elapsedTime = 0;
	/// <summary>
	/// Coins gained this session; it grows only through the Coin setter and Reset clears it.
	/// </summary>
	private int earnedCoin = 0;

	protected override void Initialize()
	{
		snakes = new List<Snake>();
		ui.coinUI.CurrentCoin = Data.coins;
		ui.playUI.touchListener.OnTouchDown += OnTouchListenerDowned;
	}

	protected override void DrawGamedataDebug() 
	{
		GUI.contentColor = Color.white;
		GUILayout.Label("First Played Date : " + Data.firstPlayedDate);
		GUILayout.Label("Last Played Date : " + Data.lastPlayedDate);

		// Finds the first empty slot among the first five daily rewards and shows the time left
		// until it. Slot 0 comes 24 hours after the first play, and each later slot 24 hours after
		// the previous claim.
		if (Data.dailyRewarded[0] == string.Empty) 
		{
			TimeSpan t = Utilities.ToDateTime(Data.firstPlayedDate).AddHours(24) - UnbiasedTime.Instance.Now();
			GUILayout.Label("Daily Reward 1st left time : " + string.Format("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds));
		} 
		else if (Data.dailyRewarded[1] == string.Empty) 
		{
			TimeSpan t = Utilities.ToDateTime(Data.dailyRewarded[0].ToString()).AddHours(24) - UnbiasedTime.Instance.Now();
			GUILayout.Label("Daily Reward 1st received : " + Data.dailyRewarded[0]);
			GUILayout.Label("Daily Reward 2nd left time : " + string.Format("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds));
		} 
		else if (Data.dailyRewarded[2] == string.Empty) 
		{
			TimeSpan t = Utilities.ToDateTime(Data.dailyRewarded[1].ToString()).AddHours(24) - UnbiasedTime.Instance.Now();
			GUILayout.Label("Daily Reward 2nd received : " + Data.dailyRewarded[1]);
			GUILayout.Label("Daily Reward 3rd left time : " + string.Format("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds));
		} 
		else if (Data.dailyRewarded[3] == string.Empty) 
		{
			TimeSpan t = Utilities.ToDateTime(Data.dailyRewarded[2].ToString()).AddHours(24) - UnbiasedTime.Instance.Now();
			GUILayout.Label("Daily Reward 3rd received : " + Data.dailyRewarded[2]);
			GUILayout.Label("Daily Reward 4th left time : " + string.Format("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds));
		} 
		else if (Data.dailyRewarded[4] == string.Empty) 
		{
			TimeSpan t = Utilities.ToDateTime(Data.dailyRewarded[3].ToString()).AddHours(24) - UnbiasedTime.Instance.Now();
			GUILayout.Label("Daily Reward 4th received : " + Data.dailyRewarded[3]);
			GUILayout.Label("Daily Reward 5th left time : " + string.Format("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds));
		}

		// The free gift is due 3 hours after freeGiftTime; a countdown of one minute or less,
		// including one already past, shows as zeros.
		TimeSpan fgtime = Utilities.ToDateTime(GameController.Instance.Data.freeGiftTime.ToString()).AddHours(3) - UnbiasedTime.Instance.Now(); 
		if (fgtime.TotalMinutes <= 1)
		{
			GUILayout.Label("FreeGift Left Time : " + "00:00:00");
		}
		else 
		{
			GUILayout.Label("FreeGift Left Time : " + string.Format("{0:00}:{1:00}:{2:00}", fgtime.Hours, fgtime.Minutes, fgtime.Seconds));
		}

		GUILayout.Label("Play Count : " + Data.playCount);
		GUILayout.Label("Internet Reachability : " + Application.internetReachability);
		GUILayout.Label("No Ads : " + Data.noads);
		GUILayout.Label("Reward Ads Availability : " + adsManager.GetRewardedVideoAvailable());		
	}

	/// <summary>
	/// Closes the first visible overlay in a fixed priority order, from the info popup down to
	/// challenge unlock, and plays one click. Only when none is visible does the base back-key
	/// handling run, and nothing happens while the UI is blocked.
	/// </summary>
	protected override void OnBackKeyPressed()
	{
		if (ui.IsBlocked)
		{
			return ;
		}

		if (ui.infoUI.Alpha > 0)
		{
			Instance.soundManager.PlaySound("Click");
			ui.infoUI.closeButton.OnButtonClicked();
		}
		else if (ui.continueUI.Alpha > 0)
		{
			Instance.soundManager.PlaySound("Click");
			ui.continueUI.closeButton.OnButtonClicked();
		}
		else if (ui.resultUI.Alpha > 0)
		{
			Instance.soundManager.PlaySound("Click");
			ui.resultUI.buttonHolder.homeButton.OnButtonClicked();
		}
		else if (ui.dailyRewardUI.Alpha > 0)
		{
			Instance.soundManager.PlaySound("Click");
			ui.dailyRewardUI.closeButton.OnButtonClicked();
		}
		else if(ui.skinPopupUI.Alpha > 0)
		{
			Instance.soundManager.PlaySound("Click");
			ui.skinPopupUI.closeButton.OnButtonClicked();
		}
		else if (ui.shopUI.Alpha > 0)
		{
			Instance.soundManager.PlaySound("Click");
			ui.shopUI.backButton.OnButtonClicked();
		}
		else if (ui.challengeUI.Alpha > 0)
		{
			Instance.soundManager.PlaySound("Click");
			ui.challengeUI.backButton.OnButtonClicked();
		}
		else if (ui.challengeUnlockUI.Alpha > 0)
		{
			Instance.soundManager.PlaySound("Click");
			ui.challengeUnlockUI.Hide();
		}
		else
		{
			base.OnBackKeyPressed();
		}
	}

	/// <summary>
	/// Clears the session counters, sets lastLevel back to 1 and destroys every Snake in the scene.
	/// The list is left empty, so PrimarySnake returns null until a snake is added.
	/// </summary>
	public void Reset()
	{
		// Going through the setters refreshes the UI; BreakedBlock set to 0 pays no coin because
		// the value does not increase.
		this.Score = 0;
		this.BreakedBlock = 0;
		this.elapsedTime = 0;
		this.EarnedCoin = 0;
		this.lastLevel = 1;
		this.continued = false;

		// Destroy takes effect at the end of the frame, so the fresh list is what makes the old
		// snakes invisible to PrimarySnake right away.
		foreach (Snake snake in GameObject.FindObjectsOfType<Snake>())
		{
			GameObject.Destroy(snake.gameObject);
		}

		this.snakes = new List<Snake>();
	}

	/// <summary>
	/// Clears snakes the same way as Reset, then spawns one from the prefab as the new primary
	/// snake at index 0; the counters stay untouched.
	/// </summary>
	public Snake ResetSnake()
	{
		foreach (Snake snake in GameObject.FindObjectsOfType<Snake>())
		{
			GameObject.Destroy(snake.gameObject);
		}

		this.snakes = new List<Snake>();
		Snake instantiatedSnake = GameObject.Instantiate(GameController.Instance.snakePrefab).GetComponent<Snake>();
		this.snakes.Add(instantiatedSnake);

		return instantiatedSnake;
	}

	/// <summary>
	/// Spawns an extra active snake 0.5 units above the bar and launches it at (1, 6) times its
	/// speed. It copies the primary snake's level, so at least one snake must already be in the
	/// list.
	/// </summary>
	public void AddSnake()
	{
		Snake snake = GameObject.Instantiate(GameController.Instance.snakePrefab).GetComponent<Snake>();
		snakes.Add(snake);

		soundManager.PlaySound("Shoot");
		snake.transform.parent = null;
		snake.Status = Snake.SnakeStatus.Active;
		snake.SetPosition(bar.transform.position + new Vector3(0, 0.5f, 0));
		snake.Velocity = new Vector3(1, 6) * snake.Speed;
		snake.Level = PrimarySnake.Level;
	}

	public void HideAds()
	{
		adsManager.HideBanner ();
		this.ui.homeUI.noadsButton.gameObject.SetActive (false);
		this.ui.resultUI.noadsButton.gameObject.SetActive (false);
	}

	protected override void Update()
	{
		base.Update ();

		// Nothing runs until a primary snake exists, since SnakeLevel below reads it.
		if (this.PrimarySnake == null)
		{
			return ;
		}

		if (this.currentState == GameState.Playing)
		{
			// Opens the quick-item popup on a mouse release while the bar is active and the popup
			// has been hidden for more than 0.2 s. OnTouchListenerDowned hides it on touch down,
			// and this delay stops a release right after hiding from reopening it.
			if (bar.currentState == Bar.BarState.Active && Input.GetMouseButtonUp(0) && ui.quickItemUI.Visible == false && ui.quickItemUI.ElapsedTimeSinceHidden > 0.2f)
			{
				// Shown if the player can pay, or if the player cannot pay but a rewarded video is
				// ready; otherwise the release does nothing.
				if (this.Coin >= balanceData.quickItemPrice)
				{
					ui.quickItemUI.Show();
				}
				else if (this.Coin < balanceData.quickItemPrice && adsManager.GetRewardedVideoAvailable())
				{
					ui.quickItemUI.Show();
				}
			}
				
			elapsedTime += Time.deltaTime;

			// A new line comes when the timer passes scrollInterval ×
			// scrollIntervalMultiplier^level, or at once when no blocks remain. For example, an
			// interval of 2 and a multiplier of 0.9 at level 2 give 2 × 0.81 = 1.62 s.
			if (elapsedTime > balanceData.scrollInterval * Mathf.Pow(balanceData.scrollIntervalMultiplier, SnakeLevel) || blockHolder.blocks.Count == 0)
			{
				elapsedTime = 0;
				blockHolder.CreateBlockLine(GameController.instance.SnakeLevel);
				// Scrolls the holder up one unit over one second at constant speed.
				DOTween.To(() => blockHolder.Y, x => blockHolder.Y = x, blockHolder.Y + 1, 1f).SetEase(Ease.Linear);
			}
		}
	}

	public void OnTouchListenerDowned()
	{
		if (currentState == GameState.Playing && ui.quickItemUI.Visible == true)
		{
			ui.quickItemUI.Hide();
		}
	}

	/// <summary>
	/// Reads the primary snake's level. Setting it records lastLevel and applies the level to every
	/// snake and to the UI. Each positive multiple of 5 adds 1 score and each positive multiple of
	/// 10 adds 1 coin (2 with noads), so level 10 earns both.
	/// </summary>
	public int SnakeLevel
	{
		get { 
			return PrimarySnake.Level;
		}
		set 
		{ 
			lastLevel = value; 
			foreach (Snake snake in snakes)
			{
				snake.Level = value;
			}

			GameController.Instance.ui.playUI.SetLevel(value);

			if (value > 0 && value % 5 == 0)
			{
				this.Score += 1;
			}

			if (value > 0 && value % 10 == 0)
			{
				this.Coin += Data.noads == false ? 1 : 2;
			}
		}
	}

	public int BreakedBlock
	{
		get
		{
			return breakedBlock;
		}
		set 
		{ 
			// Pays a coin (2 with noads) only when the count rises, the score is above 0 and the
			// old count is a multiple of 10. For example, 10 to 11 pays and 11 to 12 does not.
			if (value > breakedBlock && this.Score > 0 && this.breakedBlock % 10 == 0)
			{
				this.Coin += Data.noads == false ? 1 : 2;
			}
			breakedBlock = value;
		}
	}

	public int Score
	{
		get
		{
			return score;
		}
		set
		{
			score = value;
			instance.ui.playUI.SetScore(value);
		}
	}

	/// <summary>
	/// Coins live in the saved player data. Any increase is also added to EarnedCoin (5 to 8 adds
	/// 3), spending does not reduce it, and both coin displays are refreshed.
	/// </summary>
	public int Coin
	{
		get
		{
			return Data.coins;
		}
		set
		{
			if (value > Data.coins)
			{
				EarnedCoin += value - Data.coins;
			}
			Data.coins = value;
			this.ui.coinUI.SetCoin(value);
			this.ui.playUI.SetCoin(value);
		}
	}

	public int EarnedCoin
	{
		get { return earnedCoin; }
		set { earnedCoin = value; }
	}

	public Snake PrimarySnake
	{
		get
		{
			// With no snakes there is no primary snake, and callers must handle null.
			if (snakes.Count == 0)
			{
				return null;
			}

			return snakes[0];
		}
	}

	public PlayerData Data
	{
		get
		{
			// Fetched from dataManager on each access rather than cached here.
			return dataManager.GetPlayerData<PlayerData> ();
		}
	}

	/// <summary>
	/// An empty saved skin id is first replaced in the player data by the first skin's id, and an
	/// unknown id resolves to the first skin.
	/// </summary>
	public SkinData CurrentSkinData
	{
		get
		{
			if (Data.skinId == string.Empty)
			{
				Data.skinId = skinDatas[0].id;
			}
			return GetSkinDataById(Data.skinId);
		}
		set
		{
			Data.skinId = value.id;
		}
	}

	/// <summary>
	/// The tier is the index of the first unlocked list holding the current skin id, cast to
	/// SkinTier; Tier1 if no list holds it.
	/// </summary>
	public SkinTier CurrentSkinTier
	{
		get
		{
			for (int i = 0 ; i < Data.unlockedSkins.Length ; i++)
			{
				if (Data.unlockedSkins[i].Contains(CurrentSkinData.id))
				{
					return (SkinTier)i;
				}
			}

			return SkinTier.Tier1;
		}
	}

	/// <summary>
	/// Linear search by id that falls back to the first skin, never null, when nothing matches.
	/// </summary>
	public SkinData GetSkinDataById(string id)
	{
		for (int i = 0; i < skinDatas.Length ; i++)
		{
			if (skinDatas[i].id == id)
			{
				return skinDatas[i];
			}
		}
		return skinDatas[0];
	}

	/// <summary>
	/// Maps one tier's unlocked ids to skin data in stored order; an id with no match comes back as
	/// the first skin.
	/// </summary>
	public SkinData[] GetSkinDatasByTier(SkinTier tier)
	{
		List<SkinData> skindatas = new List<SkinData>();
		List<string> ids = Data.unlockedSkins [(int)tier].ToList();

		foreach (var item in ids)
		{
			skindatas.Add(GetSkinDataById(item));
		}

		return skindatas.ToArray();
	}

	public float ElapsedTime
	{
		get
		{
			return elapsedTime;
		}
	}

	/// <summary>
	/// Every skin that appears in no tier's unlocked list, in skinDatas order.
	/// </summary>
	public SkinData[] GetLockedSkinDatas()
	{
		List<SkinData> datas = new List<SkinData>();

		foreach (SkinData data in skinDatas)
		{
			if (HasSkin(data) == false)
			{
				datas.Add(data);
			}
		}

		return datas.ToArray();
	}

	public bool HasSkin(string skinId)
	{
		return HasSkin(GetSkinDataById(skinId));    
	}

	public bool HasSkin(SkinData skinData)
	{
		foreach (var item in Data.unlockedSkins)
		{
			if (item.Contains(skinData.id))
				return true;
		}
		return false;
	}
}
