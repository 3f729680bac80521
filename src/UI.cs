/*
 * Extends UIBase with Inspector-assigned references to the game's screen and popup components. It
 * adds no behaviour of its own.
 */
using UnityEngine;

public class UI : UIBase
{
	[Header("UI Components")]
	public PlayUI playUI;
	public QuickItemUI quickItemUI;
	public ContinueUI continueUI;
	public ResultUI resultUI;
	public HomeUI homeUI;
	public ShopUI shopUI;
	public ChallengeUI challengeUI;
	public ChallengeIconUI challengeIconUI;
	public DailyRewardUI dailyRewardUI;
	public SkinPopupUI skinPopupUI;
	public ChallengeUnlockUI challengeUnlockUI;
	public CoinReceiverUI coinReceiverUI;
	public CoinUI coinUI;
	public InfoUI infoUI;
	public PauseUI pauseUI;
}
