/*
 * Prefab paths of the game's states, one constant per screen, passed to DNStateManager calls such
 * as ChangeState and PushState. Each path is lowercase and lives under prefabs/states.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Because these are const, each path is copied into every caller at compile time, so editing one
/// requires rebuilding the code that uses it.
/// </summary>
internal class States
{
	/// <summary>
	/// CheatState uses this path and MAIN_MENU_STATE to rebuild the state stack.
	/// </summary>
	public const string PLAY_STATE = "prefabs/states/playstate";
	public const string MAIN_MENU_STATE = "prefabs/states/mainmenustate";
	public const string OPTIONS_STATE = "prefabs/states/optionsstate";
	public const string LOSE_STATE = "prefabs/states/losestate";
	public const string CREDITS_STATE = "prefabs/states/creditsstate";
	public const string PAUSE_STATE = "prefabs/states/pausestate";
	public const string GIFT_STATE = "prefabs/states/giftstate";
	public const string CONTINUE_FOR_ADS_STATE = "prefabs/states/continueforadsstate";
	
	public const string QUIT_STATE = "prefabs/states/quitstate";
	public const string RATE_STATE = "prefabs/states/ratestate";
	public const string SELECT_CHALLENGE_STATE = "prefabs/states/selectchallengestate";
	public const string SELECT_CHARACTER_STATE = "prefabs/states/selectcharacterstate";
	public const string MESSAGE_STATE = "prefabs/states/messagestate";
	public const string CHALLENGE_DESCRIPTION_STATE = "prefabs/states/challengedescriptionstate";
	public const string CHARACTER_DESCRIPTION_STATE = "prefabs/states/characterdescriptionstate";
	public const string TAP_TO_CONTINUE_STATE = "prefabs/states/taptocontinuestate";
	public const string TUTORIAL_ANIMATION_STATE = "prefabs/states/tutorialanimationstate";
	public const string FORCED_BUY_FIRST_UPGRADE_STATE = "prefabs/states/forcedbuyfirstupgradestate";
	public const string CHARACTER_UNLOCK_STATE = "prefabs/states/characterunlockstate";
	public const string WANT_TO_BE_NOTIFIED_STATE = "prefabs/states/wanttobenotifiedstate";
	public const string CHEAT_STATE = "prefabs/states/cheatstate";
	public const string BOOSTERS_STATE = "prefabs/states/boostersstate";
	public const string DAILY_CHALLENGE_REWARD_STATE = "prefabs/states/dailychallengerewardstate";
	public const string DAILY_REWARD_STATE = "prefabs/states/dailyrewardstate";
	public const string BOOSTERS_SHOP_STATE = "prefabs/states/boostersshopstate";
	public const string COINS_SHOP_STATE = "prefabs/states/coinsshopstate";
	public const string FORCE_SHOW_CHALLENGES_STATE = "prefabs/states/forceshowchallengesstate";
	
}
