/*
 * Keeps event names as string constants so the code that raises an event and the code that listens
 * for it share one spelling; the class has no state or behavior.
 */
using UnityEngine;

public class GameEvent
{
	public const string DO_RESET = "DoReset";
	public const string DO_START_HOME = "DoStartHome";
	public const string DO_START_NORMAL_MODE = "DoStartNormalMode";
	public const string DO_START_CHALLENGE_MODE = "DoStartChallengeMode";
	public const string ON_DIED = "OnDied";
	public const string DO_RESTART_GAME = "DoRestartGame";
	public const string DO_SHOW_CONTINUE = "DoShowContinue";
	public const string DO_CONTINUE_GAME = "DoContinueGame";
	public const string ON_CHALLENGE_UNLOCKED = "OnChallengeUnlocked";
	public const string ON_CHALLENGE_SUCCEED = "OnChallengeSucceed";
	public const string DO_SHOW_RESULT = "DoShowResult";
}
