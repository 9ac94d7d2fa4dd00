/*
 * Holds the game's global settings in one static class. These include feature flags, z depths for
 * layering scene objects, fixed world positions for scenery, GUI and field sizes, colors, store
 * and leaderboard identifiers, audio volume, prices, tags and coin rewards. Const fields are fixed
 * at compile time. The static non-readonly fields can be reassigned at runtime, and those without
 * initializers stay zero until something sets them.
 */
using UnityEngine;

class Constants {
    //Game settings 
	public static bool AB_CHALLENGE_WIND = false;
    /// <summary>
    /// These flags are mutable statics, so runtime code can switch them.
    /// </summary>
    public static bool AB_CHALLENGE_RANDOM_ROTATED = false;
    public static bool AB_EXPLAIN_MONEY_FOR_PERFECTS = false;
    public static bool AB_UPGRADES_COOLDOWN = false;

    public const int PERFECTS_IN_A_ROW_FOR_BURNING = 4;
    public const float SMALL_SHAPES_SCALE = 0.45f;
    public const float BIG_SHAPES_SCALE = 1.3f;

    //depth params
    public const float FOG_Z = 0.3f;
    /// <summary>
    /// Z values set draw depth among sprites, and several share a value: MOON_Z and AEROSTAT_Z are
    /// both 0.25, while WATER_Z and BOAT_Z are both 0.
    /// </summary>
    public const float GOAL_LINE_Z = 0.1f;
    public const float AIM_Z = 0.15f;
    public const float AEROSTAT_Z = 0.25f;
    public const float MOON_Z = 0.25f;
    public const float LIGHTHOUSE_Z = 0.2f;
    public const float WATER_BACK_Z = 0.1f;
    public const float BOAT_Z = 0.0f;
    public const float WATER_FRONT_Z = -0.1f;
    public const float WATER_Z = 0.0f;
    public const float FISH_Z = -0.01f;
    public const float WATER_SPLASH_Z = -0.2f;
    public const float CLOUD_Z = 0.24f;
    public const float SHARK_Z = -0.02f;
    public const float BIRD_Z = 0.2f;
    public const float SPARROW_Z = -0.2f;

    //objects positions
    public const float MOON_X = -350.0f;
    public const float MOON_Y = 2400.0f;
    public const float STATION_X = -207.0f;
    public const float STATION_Y = 4324.0f;
    public const float SATURN_X = 350.0f;
    public const float SATURN_Y = 3500.0f;
    public const float AEROSTAT_X = 350;
    public const float AEROSTAT_Y = 1200;

    //gui params
    public const float CONTINUE_WITH_ADS_TIMER = 5;
    public const float TIME_BONUS_VALUE = 6.5f;
    public const float DISTANCE_TO_HIGHLIGHT = 170;
    /// <summary>
    /// This is the square of DISTANCE_TO_HIGHLIGHT (170 * 170 = 28900), so the two must change
    /// together.
    /// </summary>
    public const float DISTANCE_TO_HIGHLIGHT_SQR = 28900;
    public const float HIDE_OBJECTS_TIME = 0.3f;
    public const float ENEMY_RADIUS = 75;
    public const float COIN_RADIUS = 30;
    public const float MAGNET_DISTANCE = 35;
    
    //Game field params
    public const float TOP_FIELD_POSITION = 225;
    public const float BOTTOM_FIELD_POSITION = -380;
    public const float FIELD_WIDTH = 1000;
    public const float FIELD_HEIGHT = 550;

    //share params
	public const int SHARE_IMAGE_WIDTH = 500;
	/// <summary>
	/// Has no initializer, so it stays 0 until assigned at runtime.
	/// </summary>
	public static int SHARE_IMAGE_HEIGHT;

    public static Color NIGHT_COLOR = new Color(0.17f, 0.17f, 0.17f);
	/// <summary>
	/// Built from a packed RGB value through DNUtils.ToUnityColor during static initialization;
	/// CharacterButton uses it to tint free character 0 in day mode.
	/// </summary>
	public static Color DAY_GRAY_COLOR = DNUtils.ToUnityColor(0x7D97A1);

    public static Vector3 BIRD_POSITION = new Vector3(600, 900, 0.2f);
    public static float BOAT_Y = -530;

    public static bool LONG_DEVICE = false;

	//Animation
	public const float TRANSITION_TIME = 0.25f;

	public const float ASSETS_WIDTH = 1000;
	public const float ASSETS_HEIGHT = 1333;
    /// <summary>
    /// SCREEN_HEIGHT, ASPECT_RATIO and H_DIFF are 0 until assigned; the edge-sticker animators
    /// shift GUI elements by H_DIFF.
    /// </summary>
    public static float SCREEN_HEIGHT;
    public static float ASPECT_RATIO;
    public static float H_DIFF;
	public const float BANNER_SIZE = 100;

    /// <summary>
    /// Debug and gameplay switches are mutable statics, read wherever they are referenced.
    /// </summary>
    public static bool DEBUG_MODE = false;
    public static bool FORBID_TETRIS_SHAPES = false;
    public static bool PERMANENT_HIGH_GRAVITY = false;
    public static int SPECIAL_SHAPES_PERCENTAGE = 15;

    public static Color FINISH_COLOR = new Color(0, 0.88f, 0.76f, 0.9f);
    public static Color START_COLOR = new Color(0.8f, 0.61f, 1.0f, 0.9f);
    /// <summary>
    /// White with zero alpha.
    /// </summary>
    public static Color TRANSPARENT_COLOR = new Color(1, 1, 1, 0);

	public const string IOS_LEADERBOARD_ID = "com.garlarix.perfecttower.bestscore";
	public const string LEADERBOARD_ID_ANDROID = "YOUR_ANDROID_LEADERBOARD_ID";

	public const string ANDROID_RATE_URL = "https://play.google.com/store/apps/details?id=com.garlarix.perfecttower";
	public const string ANDROID_DOWNLOAD_URL = "https://play.google.com/store/apps/details?id=com.garlarix.perfecttower";
	public const string IOS_DOWNLOAD_URL = "https://itunes.apple.com/app/idYOUR_IOS_APP_ID";
	public const string IOS_APP_ID = "YOUR_IOS_APP_ID";

	public const float MUSIC_VOLUME = 0.4f;

    public const int BALL_PRICE = 300;
    public const int ADS_AMOUNT = 25;
	public const string CLOCK_TAG = "Clock";
	public const string ENEMY_TAG = "Enemy";
	public const string HERO_TAG = "Player";
    public const string COIN_TAG = "Coin";
	public const string FINISH_TAG = "LevelEnd";
    public const string FINISH_ANIM_TAG = "FinishAnim";

    public const int COINS_PER_GOAL = 5;
    public const int COINS_PER_GOAL_STEP = 2;
    public const int COINS_PER_CHALLENGE = 20;

    public const string COINS_PACK_1 = "com.garlarix.starspack1";
    public const string COINS_PACK_2 = "com.garlarix.starspack2";
    public const string COINS_PACK_3 = "com.garlarix.starspack3";
    public const string COINS_PACK_4 = "com.garlarix.starspack4";
    public const string REMOVE_ADS_ID = "com.garlarix.perfecttower.removeads";

    public const int PACK_VALUE_1 = 300;
    public const int PACK_VALUE_2 = 1100;
    public const int PACK_VALUE_3 = 1800;
    public const int PACK_VALUE_4 = 4000;
}
