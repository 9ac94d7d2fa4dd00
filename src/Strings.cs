/*
 * Holds the game's on-screen text as one set of string keys and ten lookup tables, one per
 * language, plus a check that a font can draw all of that text. The public string constants are
 * the keys. Each static dictionary maps those keys to the text for one language, so a lookup needs
 * a table and a key. PrintAllStrings walks every table and gathers each distinct character of
 * every value, plus a fixed seed set. It then logs which of those characters the given Unity font
 * lacks. Nothing here chooses a language.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every member is a const or a static field or method, so no instance state exists even though the
/// class is not marked static. The keys are const, so uses of them are compiled into the using code
/// as literal strings. Reading a constant therefore never runs the dictionary initializers. Those
/// run only when a static field or PrintAllStrings is first touched.
/// </summary>
class Strings
{
	/// <summary>
	/// Each key constant's value is the text looked up in the tables, and for most keys that value
	/// spells the constant's own name, e.g. TRY_CHALLENGES is the string "TRY_CHALLENGES". If two
	/// constants used in one table had the same value, they would be one key, and that table's
	/// initializer would throw on the repeated Add. Values must therefore stay distinct.
	/// </summary>
	public const string TRY_CHALLENGES = "TRY_CHALLENGES";
	/// <summary>
	/// Maps to "STARS" in eng and in eight other tables; only rus holds a translated word for it.
	/// </summary>
	public const string COINS_SHOP_HEADER = "COINS_SHOP_HEADER";
	/// <summary>
	/// The text varies widely in length between tables, from "BOOSTER" in de and it to
	/// "IMPULSIONADORES" in pt, so a label showing it has to allow for the longest.
	/// </summary>
	public const string BOOSTERS_SHOP_HEADER = "BOOSTERS_SHOP_HEADER";
	/// <summary>
	/// MIRROR_CHALLENGES, NORMAL_CHALLENGES and SPECIAL_CHALLENGES form a set of three short
	/// labels, lowercase in eng ("mirrored", "normal", "special"), and every table has all three.
	/// </summary>
	public const string MIRROR_CHALLENGES = "MIRROR_CHALLENGES";
	public const string NORMAL_CHALLENGES = "NORMAL_CHALLENGES";
	public const string BOOSTERS_HEADER = "BOOSTERS_HEADER";
	/// <summary>
	/// Maps to "day" in eng, ch_simple, jp and ch_traditional, and to a word in the language of the
	/// table in the other six.
	/// </summary>
	public const string DAY = "DAY";
	/// <summary>
	/// DAILY_REWARD and NEXT_DAILY_REWARD carry the English texts "DAILY REWARD" and "next reward
	/// in:" in every table except rus, so switching language changes these two only when rus is
	/// chosen.
	/// </summary>
	public const string DAILY_REWARD = "DAILY_REWARD";
	public const string NEXT_DAILY_REWARD = "NEXT_DAILY_REWARD";
	public const string CLAIM = "CLAIM";
	public const string SHAPES = "SHAPES";
	/// <summary>
	/// NOTIFY_ABOUT_REWARDS asks about daily rewards and WANT_TO_BE_NOTIFIED about challenges. Both
	/// are questions in every table: fr puts a no-break space before the question mark, es opens
	/// with ¿, and the CJK tables use the full-width ？.
	/// </summary>
	public const string NOTIFY_ABOUT_REWARDS = "NOTIFY_ABOUT_REWARDS";
	public const string MISSION_SHAPES = "MISSION_SHAPES";
	public const string STARS_SHOP = "STARS_SHOP";
	public const string SPECIAL_CHALLENGES = "SPECIAL_CHALLENGES";
	/// <summary>
	/// Has non-empty text only in eng ("Reward") and rus. The other eight tables map it to an empty
	/// string, so a label showing it there has no visible text.
	/// </summary>
	public const string REWARD = "REWARD";
	/// <summary>
	/// The key's value is the constant's name exactly as spelled. Any data holding the raw key
	/// string must use that same spelling for a lookup to match.
	/// </summary>
	public const string DAYLI_CHALLENGES = "DAYLI_CHALLENGES";
	/// <summary>
	/// The texts for this key speak of a shape, e.g. eng "New shape unlocked!". CHARACTERS_HEADER
	/// likewise maps to "SPECIAL SHAPES" in eng.
	/// </summary>
	public const string NEW_CHARACTER_UNLOCKED = "NEW_CHARACTER_UNLOCKED";
	/// <summary>
	/// In eng this key maps to itself, so English shows the key text "EQUIP". The other nine tables
	/// hold a translated word.
	/// </summary>
	public const string EQUIP = "EQUIP";
	public const string CHARACTERS_HEADER = "CHARACTERS_HEADER";
	/// <summary>
	/// PERFECT_1 through PERFECT_4 are four separate keys, with eng texts "Good!", "Perfect!",
	/// "Amazing!" and "Superb!". No PERFECT_0 or PERFECT_5 entry exists, so a key built from a
	/// number must keep the suffix between 1 and 4.
	/// </summary>
	public const string PERFECT_1 = "PERFECT_1";
	public const string PERFECT_2 = "PERFECT_2";
	public const string PERFECT_3 = "PERFECT_3";
	public const string PERFECT_4 = "PERFECT_4";
	public const string BUY_FIRST_UPGRADE = "BUY_FIRST_UPGRADE";
	public const string RULES_TEXT = "RULES_TEXT";
	public const string UPGRADE_COMPLETED = "UPGRADE_COMPLETED";		
	/// <summary>
	/// BEST_SCORE is a short label ("BEST" in eng) and NEW_BEST_SCORE an exclamation. In fr, pt and
	/// es the label grows to two words, such as "MELHOR RESULTADO".
	/// </summary>
	public const string BEST_SCORE = "BEST_SCORE";
	public const string NEW_BEST_SCORE = "NEW_BEST_SCORE";	
	/// <summary>
	/// Maps to itself in eng, de, it, pt and es, so those five show "TUTORIAL". rus, ch_simple, fr,
	/// jp and ch_traditional hold their own word.
	/// </summary>
	public const string TUTORIAL = "TUTORIAL";
	/// <summary>
	/// The three tap prompts follow one pattern within each table, e.g. eng "Tap to play", "Tap to
	/// continue" and "Tap to restart", differing only in the last word.
	/// </summary>
	public const string TAP_TO_PLAY = "TAP_TO_PLAY";
	public const string TAP_TO_CONTINUE = "TAP_TO_CONTINUE";
	public const string TAP_TO_RESTART = "TAP_TO_RESTART";
	/// <summary>
	/// Maps to itself only in eng. The other nine tables hold a translated word, from "设置" in
	/// ch_simple to "EINSTELLUNGEN" in de.
	/// </summary>
	public const string SETTINGS = "SETTINGS";
	public const string NO_ADS = "NO_ADS";
	public const string SHARE_NEW_BEST_MESSAGE = "SHARE_NEW_BEST_MESSAGE";	
	public const string WANT_TO_BE_NOTIFIED = "WANT_TO_BE_NOTIFIED";
	/// <summary>
	/// The text is a confirmation question, e.g. eng "Are you sure you want to exit?", not the word
	/// quit itself.
	/// </summary>
	public const string QUIT = "QUIT";
	public const string YES = "YES";
	public const string NO = "NO";
	/// <summary>
	/// Maps to itself in fr, de, it, jp, pt, es and ch_traditional, so those show "OK". eng has
	/// "Ok", rus "Ок" in Cyrillic letters, and ch_simple "好".
	/// </summary>
	public const string OK = "OK";
	public const string FREE_COINS = "FREE_COINS";
	/// <summary>
	/// Maps to itself in eng, fr and de. it shows "IN PAUSA", and the other tables hold their own
	/// word.
	/// </summary>
	public const string PAUSE = "PAUSE";
	/// <summary>
	/// The eng text is "Second chance?", and no table's text names an ad. Finding where it is shown
	/// needs a search by key, not by wording.
	/// </summary>
	public const string CONTINUE_FOR_AD = "CONTINUE_FOR_AD";
	public const string FREE_GIFT = "FREE_GIFT";
	public const string UNLOCK_NEW_BALL = "UNLOCK_NEW_BALL";
	public const string EARN_COINS_FOR_AD = "EARN_COINS_FOR_AD";	
	public const string RATE_US = "RATE_US";
	/// <summary>
	/// Entry order varies between tables: ch_simple and every table after it list CHALLENGE_FAILED
	/// before CHALLENGE_COMPLETED. Order inside a dictionary initializer has no effect on lookups.
	/// </summary>
	public const string CHALLENGE_COMPLETED = "CHALLENGE_COMPLETED";
	public const string CHALLENGE_FAILED = "CHALLENGE_FAILED";
	public const string CHALLENGE = "CHALLENGE";
	/// <summary>
	/// Maps to itself in eng and de. The de table also uses this constant as the value of
	/// TRY_CHALLENGES, so both keys show "CHALLENGES" there.
	/// </summary>
	public const string CHALLENGES = "CHALLENGES";
	/// <summary>
	/// The % marker is present in every table. CHARACTER_CHALLENGE_HEIGHT has the same text as this
	/// key in eight tables. In ch_simple and ch_traditional the two differ only by a trailing full
	/// stop: "高度达到%" here versus "高度达到%。".
	/// </summary>
	public const string CHALLENGE_REACH_GOAL = "CHALLENGE_REACH_GOAL";
	/// <summary>
	/// The value is "CHALLENGE_PERFECT_LANDINGS", without the CONDITION part of the constant's
	/// name, so raw key string and constant name do not match. The tables use the constant, so
	/// lookups through it still find the entry.
	/// </summary>
	public const string CHALLENGE_CONDITION_PERFECT_LANDINGS = "CHALLENGE_PERFECT_LANDINGS";
	/// <summary>
	/// Every CHALLENGE_CONDITION_* text starts with "- " in all ten tables, so each reads as a
	/// dash-led line.
	/// </summary>
	public const string CHALLENGE_CONDITION_HIGH_GRAVITY = "CHALLENGE_CONDITION_HIGH_GRAVITY";
	public const string CHALLENGE_CONDITION_LOW_GRAVITY = "CHALLENGE_CONDITION_LOW_GRAVITY";
	public const string CHALLENGE_CONDITION_REBOUND = "CHALLENGE_CONDITION_REBOUND";
	public const string CHALLENGE_CONDITION_SUPER_REBOUND = "CHALLENGE_CONDITION_SUPER_REBOUND";	
	public const string CHALLENGE_CONDITION_SLICK = "CHALLENGE_CONDITION_SLICK";
	public const string CHALLENGE_CONDITION_ROCK = "CHALLENGE_CONDITION_ROCK";
	/// <summary>
	/// % marks a shape count. fr puts a no-break space before the colon, and ch_traditional uses a
	/// full-width colon. Each is a distinct character the font must hold.
	/// </summary>
	public const string CHALLENGE_CONDITION_FIGURES_LIMITED = "CHALLENGE_CONDITION_FIGURES_LIMITED";
	/// <summary>
	/// % marks the least number of shapes to use, e.g. eng "- Use at least % shapes.".
	/// FIGURES_LIMITED gives an upper count instead.
	/// </summary>
	public const string CHALLENGE_CONDITION_MIN_FIGURES = "CHALLENGE_CONDITION_MIN_FIGURES";
	public const string CHALLENGE_CONDITION_NO_TIME_TO_AIM = "CHALLENGE_CONDITION_NO_TIME_TO_AIM";
	public const string CHALLENGE_CONDITION_ROTATION = "CHALLENGE_CONDITION_ROTATION";
	public const string CHALLENGE_CONDITION_SMALL = "CHALLENGE_CONDITION_SMALL";
	public const string CHALLENGE_CONDITION_BIG = "CHALLENGE_CONDITION_BIG";
	public const string CHALLENGE_CONDITION_WIND = "CHALLENGE_CONDITION_WIND";
	public const string CHALLENGE_CONDITION_RANDOM_ROTATION = "CHALLENGE_CONDITION_RANDOM_ROTATION";	
	/// <summary>
	/// The six CHARACTER_CHALLENGE_* texts each hold a % count, e.g. eng "Complete % challenges."
	/// and "Buy % upgrades.". They are written as goal sentences, without the leading dash of the
	/// condition lines.
	/// </summary>
	public const string CHARACTER_CHALLENGE_CHALLENGES = "CHARACTER_CHALLENGE_CHALLENGES";
	public const string CHARACTER_CHALLENGE_PERFECT_LANDINGS = "CHARACTER_CHALLENGE_PERFECT_LANDINGS";
	public const string CHARACTER_CHALLENGE_ENDLESS_MODE = "CHARACTER_CHALLENGE_ENDLESS_MODE";
	public const string CHARACTER_CHALLENGE_PLAY_CHALLENGE = "CHARACTER_CHALLENGE_PLAY_CHALLENGE";
	public const string CHARACTER_CHALLENGE_HEIGHT = "CHARACTER_CHALLENGE_HEIGHT";
	public const string CHARACTER_CHALLENGE_UPGRADES = "CHARACTER_CHALLENGE_UPGRADES";	
	public const string NEW_DAILY_CHALLENGES_AVAILABLE_MESSAGE = "NEW_DAILY_CHALLENGES_AVAILABLE_MESSAGE";
	/// <summary>
	/// RATE_TEXT and RATE_YES use the two-character marker %@ instead of a lone %, while RATE_NO
	/// and RATE_LATER have no marker. %@ begins with the same % character the other texts use.
	/// </summary>
	public const string RATE_TEXT = "RATE_TEXT";
	public const string RATE_YES = "RATE_YES";
	public const string RATE_NO = "RATE_NO";
	public const string RATE_LATER = "RATE_LATER";
	public const string EMPTY = "";

    /// <summary>
    /// Each brace pair in the initializer becomes a call to Add. A repeated key therefore throws
    /// ArgumentException while the static fields initialize, after which Strings fails with
    /// TypeInitializationException on every later use of its static fields or methods. Keys compare
    /// with the default ordinal, case-sensitive string comparer. Reading an absent key with the
    /// indexer throws KeyNotFoundException, while TryGetValue returns false. The //-- lines only
    /// group entries.
    /// </summary>
    public static Dictionary<string, string> eng = new Dictionary<string, string>()
    {
		{ TRY_CHALLENGES, "TRY CHALLENGES" },
		//--
		{ COINS_SHOP_HEADER, "STARS" },
		{ CLAIM, "claim" },
		{ SHAPES, "shapes" },
		{ NOTIFY_ABOUT_REWARDS, "Notify about new daily rewards?" },
		{ MISSION_SHAPES, "mission shapes" },
		{ STARS_SHOP, "Stars shop" },

		{ SPECIAL_CHALLENGES, "special" },
		{ MIRROR_CHALLENGES, "mirrored" },
		{ NORMAL_CHALLENGES, "normal" },
		//--
		{ BOOSTERS_SHOP_HEADER, "BOOSTERS" },
		{ DAY, "day" },
        { DAILY_REWARD, "DAILY REWARD" },
		{ NEXT_DAILY_REWARD, "next reward in:" },
		{ REWARD, "Reward" },
		//--
		{ DAYLI_CHALLENGES, "Daily challenges" },
		//--
		{ NEW_CHARACTER_UNLOCKED, "New shape unlocked!" },
		{ EQUIP, EQUIP },
        { CHARACTERS_HEADER, "SPECIAL SHAPES" },
        { PERFECT_1, "Good!" },
        { PERFECT_2, "Perfect!" },
        { PERFECT_3, "Amazing!" },
        { PERFECT_4, "Superb!" },
        { BUY_FIRST_UPGRADE, "Upgrade" },
        { RULES_TEXT, "Build the tower" },
		{ UPGRADE_COMPLETED, "Upgrade completed!" },
		{ NO_ADS, "NO ADS" },
		{ CONTINUE_FOR_AD, "Second chance?" },
		{ FREE_COINS, "FREE COINS!" },
        { BEST_SCORE, "BEST" },
        { NEW_BEST_SCORE, "NEW BEST SCORE!" },
        { TUTORIAL, TUTORIAL },
        { TAP_TO_PLAY, "Tap to play" },
		{ TAP_TO_CONTINUE, "Tap to continue" },
		{ TAP_TO_RESTART, "Tap to restart" },
		{ SETTINGS, SETTINGS },
		{ SHARE_NEW_BEST_MESSAGE, "I just scored % points in #PerfectTower!" },
		{ WANT_TO_BE_NOTIFIED, "Notify about new challenges?" },
		{ QUIT, "Are you sure you want to exit?" },
		{ YES, "Yes" },
		{ NO, "No" },
		{ OK, "Ok" },
		{ PAUSE, PAUSE },
		{ FREE_GIFT, "FREE GIFT!" },
		{ UNLOCK_NEW_BALL, "NEW BALL!" },
		{ EARN_COINS_FOR_AD, "EARN COINS" },
		{ RATE_US, "Like the game? Rate us!" },
		{ EMPTY, EMPTY },
		{ CHALLENGE_COMPLETED, "Challenge completed!" },
		{ CHALLENGE_FAILED, "Challenge failed" },
		{ CHALLENGE, "Challenge" },
		{ CHALLENGES, CHALLENGES },
		{ CHALLENGE_REACH_GOAL, "Reach the height of %." },
		{ CHALLENGE_CONDITION_HIGH_GRAVITY, "- High gravity." },
		{ CHALLENGE_CONDITION_LOW_GRAVITY, "- Low gravity." },
		{ CHALLENGE_CONDITION_REBOUND, "- Bouncing shapes." },
		{ CHALLENGE_CONDITION_SUPER_REBOUND, "- Super bouncing shapes." },
		{ CHALLENGE_CONDITION_SLICK, "- Slippery shapes." },
		{ CHALLENGE_CONDITION_ROCK, "- Jiggling shapes." },
		{ CHALLENGE_CONDITION_ROTATION, "- Rotating shapes." },
		{ CHALLENGE_CONDITION_FIGURES_LIMITED, "- Shapes limit: %." },
		{ CHALLENGE_CONDITION_MIN_FIGURES, "- Use at least % shapes." },
		{ CHALLENGE_CONDITION_NO_TIME_TO_AIM, "- No time to aim." },
		{ CHALLENGE_CONDITION_PERFECT_LANDINGS, "- Perform at least % perfect landings." },
		{ CHALLENGE_CONDITION_SMALL, "- Small shapes." },
		{ CHALLENGE_CONDITION_BIG, "- Large shapes." },
		{ CHALLENGE_CONDITION_WIND, "- Windy weather." },
		{ CHALLENGE_CONDITION_RANDOM_ROTATION, "- Random rotation." },
		{ CHARACTER_CHALLENGE_CHALLENGES, "Complete % challenges." },
		{ CHARACTER_CHALLENGE_PERFECT_LANDINGS, "Perform % perfect landings in a row." },
		{ CHARACTER_CHALLENGE_ENDLESS_MODE, "Play % times in endless mode." },
		{ CHARACTER_CHALLENGE_PLAY_CHALLENGE, "Play % challenges." },
		{ CHARACTER_CHALLENGE_HEIGHT, "Reach the height of %." },
		{ CHARACTER_CHALLENGE_UPGRADES, "Buy % upgrades." },
		{ RATE_TEXT, "If you enjoy %@, would you mind taking a moment to rate it?" },
		{ RATE_YES, "Rate %@" },
		{ RATE_NO, "No, Thanks" },
		{ RATE_LATER, "Remind me later" }
	};

    /// <summary>
    /// Cyrillic text, so every Cyrillic letter used here needs a glyph in the font, which
    /// PrintAllStrings checks. Along with eng it is the only table with non-empty REWARD text. It
    /// is also the only one translating COINS_SHOP_HEADER, DAILY_REWARD and NEXT_DAILY_REWARD. Its
    /// entries follow the order of eng, which has no effect on lookups.
    /// </summary>
    public static Dictionary<string, string> rus = new Dictionary<string, string>()
    {
		{ TRY_CHALLENGES, "Попробуйте испытания." },
		//--
		{ COINS_SHOP_HEADER, "ЗВЕЗДЫ" },
		{ CLAIM, "забрать" },
		{ SHAPES, "фигуры" },
		{ NOTIFY_ABOUT_REWARDS, "Сообщать о новых ежедневных наградах?" },
		{ MISSION_SHAPES, "фигуры для миссий" },
		{ STARS_SHOP, "Магазин монет" },

		{ SPECIAL_CHALLENGES, "специальные" },
		{ MIRROR_CHALLENGES, "отраженные" },
		{ NORMAL_CHALLENGES, "обычные" },
		//--
		{ BOOSTERS_SHOP_HEADER, "УСИЛИТЕЛИ" },
		{ DAY, "день" },
        { DAILY_REWARD, "ЕЖЕДНЕВНАЯ НАГРАДА" },
		{ NEXT_DAILY_REWARD, "следующая награда:" },
		{ REWARD, "Награда" },
		//--
		{ DAYLI_CHALLENGES, "ЕЖЕДНЕВНЫЕ ИСПЫТАНИЯ" },
		//--
		{ NEW_CHARACTER_UNLOCKED, "Открыта новая фигура!" },
		{ EQUIP, "ИСПОЛЬЗОВАТЬ" },
        { CHARACTERS_HEADER, "СПЕЦИАЛЬНЫЕ ФИГУРЫ" },
        { PERFECT_1, "Хорошо!" },
        { PERFECT_2, "Отлично!" },
        { PERFECT_3, "Великолепно!" },
        { PERFECT_4, "Супер!" },
        { BUY_FIRST_UPGRADE, "Купите улучшение" },
        { RULES_TEXT, "Постройте башню" },
        { UPGRADE_COMPLETED, "Улучшение выполнено!" },
		{ NO_ADS, "БЕЗ РЕКЛАМЫ" },
		{ CONTINUE_FOR_AD, "Второй шанс?" },
		{ FREE_COINS, "МОНЕТКИ БЕСПЛАТНО!" },
        { BEST_SCORE, "РЕКОРД" },
        { NEW_BEST_SCORE, "Новый рекорд!" },
        { TUTORIAL, "ОБУЧЕНИЕ" },
        { TAP_TO_PLAY, "Коснитесь, чтобы играть" },
        { TAP_TO_CONTINUE, "Коснитесь, чтобы продолжить" },
        { TAP_TO_RESTART, "Коснитесь, чтобы начать заново" },
        { SETTINGS, "НАСТРОЙКИ" },   
        { SHARE_NEW_BEST_MESSAGE, "Я набрал % очков в #PerfectTower!" },
		{ WANT_TO_BE_NOTIFIED, "Хотите получать сообщения о новых испытаниях?" },
		{ QUIT, "Вы действительно хотите выйти?" },
		{ YES, "Да" },
		{ NO, "Нет" },
		{ OK, "Ок" },
		{ PAUSE, "ПАУЗА" },
		{ FREE_GIFT, "Бесплатный подарок!" },
		{ UNLOCK_NEW_BALL, "НОВЫЙ МЯЧ!" },
		{ EARN_COINS_FOR_AD, "ЗАРАБОТАЙТЕ МОНЕТЫ" },
		{ RATE_US, "Понравилась игра? Оцените нас!" },
		{ EMPTY, EMPTY },
		{ CHALLENGE_COMPLETED, "Испытание пройдено!" },
		{ CHALLENGE_FAILED, "Испытание провалено" },
		{ CHALLENGE, "Испытание" },
		{ CHALLENGES, "ИСПЫТАНИЯ" },
		{ CHALLENGE_REACH_GOAL, "Достигните высоты %." },
		{ CHALLENGE_CONDITION_HIGH_GRAVITY, "- Высокая гравитация." },
		{ CHALLENGE_CONDITION_LOW_GRAVITY, "- Низкая гравитация." },
		{ CHALLENGE_CONDITION_REBOUND, "- Упругие фигуры." },
		{ CHALLENGE_CONDITION_SUPER_REBOUND, "- Очень упругие фигуры." },
		{ CHALLENGE_CONDITION_SLICK, "- Скользкие фигуры." },
		{ CHALLENGE_CONDITION_ROCK, "- Покачивающаяся фигуры." },
		{ CHALLENGE_CONDITION_ROTATION, "- Вращающиеся фигуры." },
		{ CHALLENGE_CONDITION_FIGURES_LIMITED, "- Не больше % фигур." },
		{ CHALLENGE_CONDITION_MIN_FIGURES, "- Используйте не меньше % фигур." },
		{ CHALLENGE_CONDITION_NO_TIME_TO_AIM, "- Нет времени на прицеливание." },
		{ CHALLENGE_CONDITION_PERFECT_LANDINGS, "- Сделайте % идеальных приземлений." },
		{ CHALLENGE_CONDITION_SMALL, "- Маленькие фигуры." },
		{ CHALLENGE_CONDITION_BIG, "- Большие фигуры." },
		{ CHALLENGE_CONDITION_WIND, "- Ветеряная погода." },
		{ CHALLENGE_CONDITION_RANDOM_ROTATION, "- Случайный угол поворота." },
		{ CHARACTER_CHALLENGE_CHALLENGES, "Пройдите % испытаний." },
		{ CHARACTER_CHALLENGE_PERFECT_LANDINGS, "Сделайте % идеальных приземлений подряд." },
		{ CHARACTER_CHALLENGE_ENDLESS_MODE, "Сыграйте в бесконечном режиме % раз." },
		{ CHARACTER_CHALLENGE_PLAY_CHALLENGE, "Сыграйте % испытаний." },
		{ CHARACTER_CHALLENGE_HEIGHT, "Достигните высоты %." },
		{ CHARACTER_CHALLENGE_UPGRADES, "Купите улучшение % раз." },
		{ RATE_TEXT, "Если Вам нравится %@, пожалуйста, поставьте свою оценку." },
		{ RATE_YES, "Оценить %@" },
		{ RATE_NO, "Нет, спасибо" },
		{ RATE_LATER, "Напомнить позже" }
	};
    
    /// <summary>
    /// Mixes Chinese text with English values for COINS_SHOP_HEADER, BOOSTERS_SHOP_HEADER, DAY,
    /// DAILY_REWARD and NEXT_DAILY_REWARD, and an empty REWARD. Punctuation is mostly full-width
    /// (！, ？, 。). Those characters differ from their ASCII look-alikes and need their own glyphs.
    /// From NEW_CHARACTER_UNLOCKED on, entries follow a different order than eng, e.g.
    /// DAYLI_CHALLENGES comes after EQUIP. A Dictionary does not depend on that order.
    /// </summary>
    public static Dictionary<string, string> ch_simple = new Dictionary<string, string>()
    {
        { TRY_CHALLENGES, "挑战" },
        //--
        { COINS_SHOP_HEADER, "STARS" },
        { CLAIM, "领取"},
        { SHAPES, "形状" },
        { NOTIFY_ABOUT_REWARDS, "有新的每日奖励时需要提醒吗？" },
        { MISSION_SHAPES, "任务形状"},
        { STARS_SHOP, "星星商店"},

        { SPECIAL_CHALLENGES, "特殊" },
        { MIRROR_CHALLENGES, "镜像" },
        { NORMAL_CHALLENGES, "普通" },
        //--
        { BOOSTERS_SHOP_HEADER, "BOOSTERS" },
		{ DAY, "day" },
        { DAILY_REWARD, "DAILY REWARD" },
        { NEXT_DAILY_REWARD, "next reward in:" },
        { REWARD, ""},
        //--
        { NEW_CHARACTER_UNLOCKED, "新的形状已解锁！" },
        { EQUIP, "装备" },
		{ DAYLI_CHALLENGES, "每日挑战" },
        { CHARACTERS_HEADER, "特殊形状" },
        { PERFECT_1, "很好！" },
        { PERFECT_2, "完美！" },
        { PERFECT_3, "真棒！" },
        { PERFECT_4, "太厉害了！" },
        { BUY_FIRST_UPGRADE, "升级" },
        { RULES_TEXT, "搭建高塔" },
        { UPGRADE_COMPLETED, "升级完成！" },
        { NO_ADS, "无广告" },
        { CONTINUE_FOR_AD, "接着玩？" },
        { FREE_COINS, "免费金币" },
        { BEST_SCORE, "最高分" },
        { NEW_BEST_SCORE, "新高分！" },
        { TUTORIAL, "新手教学" },
        { TAP_TO_PLAY, "点击开始游戏" },
        { TAP_TO_CONTINUE, "点击继续游戏" },
        { TAP_TO_RESTART, "点击重新开始" },
        { SETTINGS, "设置" },
        { SHARE_NEW_BEST_MESSAGE, "我刚刚在#PerfectTower中获得了高分%！" },
        { WANT_TO_BE_NOTIFIED, "有新的挑战时需要提醒吗？" },
        { QUIT, "确定要退出吗？" },
        { YES, "是" },
        { NO, "否" },
        { OK, "好" },
        { PAUSE, "暂停" },
		{ FREE_GIFT, "免费礼物！" },
        { UNLOCK_NEW_BALL, "新的球！" },
        { EARN_COINS_FOR_AD, "获取金币" },
        { RATE_US, "喜欢这款游戏吗？给我们个好评吧！" },
        { EMPTY, EMPTY },
        { CHALLENGE_FAILED, "挑战失败" },
        { CHALLENGE_COMPLETED, "挑战成功！" },
        { CHALLENGE, "挑战" },
        { CHALLENGES, "挑战" },
        { CHALLENGE_REACH_GOAL, "高度达到%" },
        { CHALLENGE_CONDITION_HIGH_GRAVITY, "- 超重力。" },
        { CHALLENGE_CONDITION_LOW_GRAVITY, "- 低重力。" },
        { CHALLENGE_CONDITION_REBOUND, "- 弹力的形状。" },
        { CHALLENGE_CONDITION_SUPER_REBOUND, "- 超弹力的形状。" },
        { CHALLENGE_CONDITION_SLICK, "- 光滑的形状。" },
        { CHALLENGE_CONDITION_ROCK, "- 抖动的形状。" },
        { CHALLENGE_CONDITION_ROTATION, "- 旋转的形状。" },
        { CHALLENGE_CONDITION_FIGURES_LIMITED, "- 形状限制: %。" },
        { CHALLENGE_CONDITION_MIN_FIGURES, "- 使用至少%种形状。" },
        { CHALLENGE_CONDITION_NO_TIME_TO_AIM, "- 不定时。" },
        { CHALLENGE_CONDITION_PERFECT_LANDINGS, "- 完成至少%次完美落地。" },
        { CHALLENGE_CONDITION_SMALL, "- 小形状。" },
        { CHALLENGE_CONDITION_BIG, "- 大形状。" },
        { CHALLENGE_CONDITION_WIND, "- 大风天气。" },
        { CHALLENGE_CONDITION_RANDOM_ROTATION, "- 随机旋转." },
        { CHARACTER_CHALLENGE_CHALLENGES, "完成%次挑战。" },
        { CHARACTER_CHALLENGE_PERFECT_LANDINGS, "连续完成%次完美落地。" },
        { CHARACTER_CHALLENGE_ENDLESS_MODE, "在无尽模式进行%次游戏。" },
        { CHARACTER_CHALLENGE_PLAY_CHALLENGE, "进行%次挑战。" },
        { CHARACTER_CHALLENGE_HEIGHT, "高度达到%。" },
        { CHARACTER_CHALLENGE_UPGRADES, "购买%升级。" },
        { RATE_TEXT, "如果你喜欢%@, 是否抽时间给我一个好评呢? " },
        { RATE_YES, "评价%@" },
        { RATE_LATER, "稍后提醒" },
        { RATE_NO, "不，谢谢" }
    };

	public static Dictionary<string, string> fr = new Dictionary<string, string>()
    {
        { TRY_CHALLENGES, "DÉFIS" },
        //--
        { COINS_SHOP_HEADER, "STARS" },
        { CLAIM, "réclamé"},
        { SHAPES, "formes" },
        { NOTIFY_ABOUT_REWARDS, "Notifications concernant les récompenses du jour\u00A0?" },
        { MISSION_SHAPES, "formes des missions"},
        { STARS_SHOP, "Boutique d'étoiles"},

        { SPECIAL_CHALLENGES, "spécial" },
        { MIRROR_CHALLENGES, "en miroir" },
        { NORMAL_CHALLENGES, "normal" },
        //--
        { BOOSTERS_SHOP_HEADER, "BOOSTERS" },
		{ DAY, "jour" },
        { DAILY_REWARD, "DAILY REWARD" },
        { NEXT_DAILY_REWARD, "next reward in:" },
        { REWARD, ""},
        //--
        { NEW_CHARACTER_UNLOCKED, "Déblocage d'une nouvelle forme\u00A0!" },
        { EQUIP, "ÉQUIPER" },
		{ DAYLI_CHALLENGES, "Défis quotidiens" },
        { CHARACTERS_HEADER, "FORMES SPÉCIALES" },
        { PERFECT_1, "Bien\u00A0!" },
        { PERFECT_2, "Parfait\u00A0!" },
        { PERFECT_3, "Génial\u00A0!" },
        { PERFECT_4, "Super !" },
        { BUY_FIRST_UPGRADE, "Mise à niveau" },
        { RULES_TEXT, "Construit la tour" },
        { UPGRADE_COMPLETED, "Mise à niveau terminée\u00A0!" },
        { NO_ADS, "AUCUNE PUBLICITÉ" },
        { CONTINUE_FOR_AD, "Deuxième chance\u00A0?" },
        { FREE_COINS, "PIÈCES GRATUITES\u00A0!" },
        { BEST_SCORE, "MEILLEUR SCORE" },
        { NEW_BEST_SCORE, "NOUVEAU MEILLEUR SCORE\u00A0!" },
        { TUTORIAL, "TUTORIEL" },
        { TAP_TO_PLAY, "Tapoter pour jouer" },
        { TAP_TO_CONTINUE, "Tapoter pour continuer" },
        { TAP_TO_RESTART, "Tapoter pour commencer" },
        { SETTINGS, "PARAMÈTRES" },
        { SHARE_NEW_BEST_MESSAGE, "Je viens de marquer % points dans #PerfectTower\u00A0!" },
        { WANT_TO_BE_NOTIFIED, "Veux-tu recevoir des notifications au sujet des défis\u00A0?" },
        { QUIT, "Veux-tu vraiment quitter cette page\u00A0?" },
        { YES, "Oui" },
        { NO, "Non" },
        { OK, OK },
        { PAUSE, PAUSE },
		{ FREE_GIFT, "CADEAU GRATUIT\u00A0!" },
        { UNLOCK_NEW_BALL, "NOUVELLE BALLE\u00A0!" },
        { EARN_COINS_FOR_AD, "GAGNER DES PIÈCES" },
        { RATE_US, "Tu aimes ce jeu\u00A0? Alors, donne-lui une note\u00A0!" },
        { EMPTY, EMPTY },
        { CHALLENGE_FAILED, "Défi raté" },
        { CHALLENGE_COMPLETED, "Défi réussi\u00A0!" },
        { CHALLENGE, "Défi" },
        { CHALLENGES, "DÉFIS" },
        { CHALLENGE_REACH_GOAL, "Atteint la hauteur de %." },
        { CHALLENGE_CONDITION_HIGH_GRAVITY, "- Forte gravité." },
        { CHALLENGE_CONDITION_LOW_GRAVITY, "- Faible gravité." },
        { CHALLENGE_CONDITION_REBOUND, "- Formes rebondissantes." },
        { CHALLENGE_CONDITION_SUPER_REBOUND, "- Grosses formes rebondissantes." },
        { CHALLENGE_CONDITION_SLICK, "- Formes glissantes." },
        { CHALLENGE_CONDITION_ROCK, "- Formes gélatineuses." },
        { CHALLENGE_CONDITION_ROTATION, "- Formes pivotantes." },
        { CHALLENGE_CONDITION_FIGURES_LIMITED, "- Limite des formes\u00A0: %." },
        { CHALLENGE_CONDITION_MIN_FIGURES, "- Utilise au moins % formes." },
        { CHALLENGE_CONDITION_NO_TIME_TO_AIM, "- Pas le temps de viser." },
        { CHALLENGE_CONDITION_PERFECT_LANDINGS, "- Réussi au moins % réceptions parfaites." },
        { CHALLENGE_CONDITION_SMALL, "- Petites formes." },
        { CHALLENGE_CONDITION_BIG, "- Grandes formes." },
        { CHALLENGE_CONDITION_WIND, "- Temps venteux." },
        { CHALLENGE_CONDITION_RANDOM_ROTATION, "- Rotation aléatoire." },
        { CHARACTER_CHALLENGE_CHALLENGES, "Termine % défis." },
        { CHARACTER_CHALLENGE_PERFECT_LANDINGS, "Réussi % réceptions parfaites à la suite." },
        { CHARACTER_CHALLENGE_ENDLESS_MODE, "Jour % fois en mode infini." },
        { CHARACTER_CHALLENGE_PLAY_CHALLENGE, "Tente % défis." },
        { CHARACTER_CHALLENGE_HEIGHT, "Atteint la hauteur de %." },
        { CHARACTER_CHALLENGE_UPGRADES, "Achète % mises à niveau." },
        { RATE_TEXT, "Si tu aimes %@, pourrais-tu prendre un moment pour le noter\u00A0?" },
        { RATE_YES, "Donne une note à %@" },
        { RATE_LATER, "Me le rappeler plus tard" },
        { RATE_NO, "Non, merci." }
    };

    /// <summary>
    /// TRY_CHALLENGES takes the constant CHALLENGES as its value, so German shows the key text
    /// "CHALLENGES". That matches the CHALLENGES entry, which also maps to itself. TUTORIAL, OK and
    /// PAUSE map to themselves as well. The umlauts and ß in texts such as "Große" appear in no
    /// other table, so this table alone brings those letters into the font check.
    /// </summary>
    public static Dictionary<string, string> de = new Dictionary<string, string>()
    {
        { TRY_CHALLENGES, CHALLENGES },
        //--
        { COINS_SHOP_HEADER, "STARS" },
        { CLAIM, "Erhalten"},
        { SHAPES, "Formen" },
        { NOTIFY_ABOUT_REWARDS, "Über neue tägliche Belohnungen informieren?" },
        { MISSION_SHAPES, "Missionsformen"},
        { STARS_SHOP, "Sterneshop"},

        { SPECIAL_CHALLENGES, "Spezial" },
        { MIRROR_CHALLENGES, "Gespiegelt" },
        { NORMAL_CHALLENGES, "Normal" },
        //--
        { BOOSTERS_SHOP_HEADER, "BOOSTER" },
        { DAY, "tag" },
        { DAILY_REWARD, "DAILY REWARD" },
        { NEXT_DAILY_REWARD, "next reward in:" },
        { REWARD, ""},
        //--
        { NEW_CHARACTER_UNLOCKED, "Neue Form freigeschaltet!" },
        { EQUIP, "AUSRÜSTEN" },
        { DAYLI_CHALLENGES, "Tägliche Challenges" },
        { CHARACTERS_HEADER, "SONDERFORMEN" },
        { PERFECT_1, "Gut!" },
        { PERFECT_2, "Perfekt!" },
        { PERFECT_3, "Wunderbar!" },
        { PERFECT_4, "Herausragend!" },
        { BUY_FIRST_UPGRADE, "Upgrade" },
        { RULES_TEXT, "Baue den Turm" },
        { UPGRADE_COMPLETED, "Upgrade abgeschlossen!" },
        { NO_ADS, "KEINE WERBUNG" },
        { CONTINUE_FOR_AD, "Zweite Chance?" },
        { FREE_COINS, "GRATIS-MÜNZEN!" },
        { BEST_SCORE, "BESTPUNKTZAHL" },
        { NEW_BEST_SCORE, "NEUE BESTPUNKTZAHL!" },
        { TUTORIAL, TUTORIAL },
        { TAP_TO_PLAY, "Tippen zum Spielen" },
        { TAP_TO_CONTINUE, "Tippen zum Fortfahren" },
        { TAP_TO_RESTART, "Tippen zum Neustarten" },
        { SETTINGS, "EINSTELLUNGEN" },
        { SHARE_NEW_BEST_MESSAGE, "Ich habe gerade % Punkte in #PerfectTower erreicht!" },
        { WANT_TO_BE_NOTIFIED, "Über neue Challenges benachrichtigen?" },
        { QUIT, "Willst du wirklich gehen?" },
        { YES, "Ja" },
        { NO, "Nein" },
        { OK, OK },
        { PAUSE, PAUSE },
		{ FREE_GIFT, "GRATIS-GESCHENK!" },
        { UNLOCK_NEW_BALL, "NEUER BALL!" },
        { EARN_COINS_FOR_AD, "MÜNZEN VERDIENEN" },
        { RATE_US, "Dir gefällt das Spiel? Bewerte uns!" },
        { EMPTY, EMPTY },
        { CHALLENGE_FAILED, "Challenge fehlgeschlagen" },
        { CHALLENGE_COMPLETED, "Challenge abgeschlossen!" },
        { CHALLENGE, "Challenge" },
        { CHALLENGES, CHALLENGES },
        { CHALLENGE_REACH_GOAL, "Erreiche eine Höhe von %."},
        { CHALLENGE_CONDITION_HIGH_GRAVITY, "- Hohe Schwerkraft." },
        { CHALLENGE_CONDITION_LOW_GRAVITY, "- Niedrige Schwerkraft." },
        { CHALLENGE_CONDITION_REBOUND, "- Hüpfende Formen." },
        { CHALLENGE_CONDITION_SUPER_REBOUND, "- Super-hüpfende Formen." },
        { CHALLENGE_CONDITION_SLICK, "- Schlüpfrige Formen." },
        { CHALLENGE_CONDITION_ROCK, "- Schüttelnde Formen." },
        { CHALLENGE_CONDITION_ROTATION, "- Drehende Formen." },
        { CHALLENGE_CONDITION_FIGURES_LIMITED, "- Formenlimit: %." },
        { CHALLENGE_CONDITION_MIN_FIGURES, "- Verwende mindestens % Formen." },
        { CHALLENGE_CONDITION_NO_TIME_TO_AIM, "- Keine Zeit zum Zielen" },
        { CHALLENGE_CONDITION_PERFECT_LANDINGS, "- Führe mindestens % perfekte Landungen durch." },
        { CHALLENGE_CONDITION_SMALL, "- Kleine Formen." },
        { CHALLENGE_CONDITION_BIG, "- Große Formen." },
        { CHALLENGE_CONDITION_WIND, "- Windiges Wetter." },
        { CHALLENGE_CONDITION_RANDOM_ROTATION, "- Zufällige Drehung." },
        { CHARACTER_CHALLENGE_CHALLENGES, "Schließe % Herausforderungen ab." },
        { CHARACTER_CHALLENGE_PERFECT_LANDINGS, "Schaffe % perfekte Landungen nacheinander." },
        { CHARACTER_CHALLENGE_ENDLESS_MODE, "Spiele % Mal im Endlosmodus." },
        { CHARACTER_CHALLENGE_PLAY_CHALLENGE, "Spiele % Herausforderungen." },
        { CHARACTER_CHALLENGE_HEIGHT, "Erreiche eine Höhe von %." },
        { CHARACTER_CHALLENGE_UPGRADES, "Kaufe % Upgrades." },
        { RATE_TEXT, "Wenn %@ dir gefallen hat, könntest du es dann kurz bewerten? " },
        { RATE_YES, "%@ bewerten" },
        { RATE_LATER, "Später erinnern" },
        { RATE_NO, "Nein danke" }
    };

    /// <summary>
    /// TUTORIAL and OK map to themselves, and PAUSE is "IN PAUSA". Texts use accented vowels such
    /// as à, è and ì, and the ASCII apostrophe in "l'altezza" and "c'è". DAY is "giorno", one of
    /// the six tables with a translated word for it.
    /// </summary>
    public static Dictionary<string, string> it = new Dictionary<string, string>()
    {
        { TRY_CHALLENGES, "SFIDE" },
        //--
        { COINS_SHOP_HEADER, "STARS" },
        { CLAIM, "riscatta"},
        { SHAPES, "forme" },
        { NOTIFY_ABOUT_REWARDS, "Vuoi ricevere notifiche sulle nuove ricompense giornaliere?" },
        { MISSION_SHAPES, "forme missione"},
        { STARS_SHOP, "Negozio stelle"},

        { SPECIAL_CHALLENGES, "speciale" },
        { MIRROR_CHALLENGES, "speculare" },
        { NORMAL_CHALLENGES, "normale" },
        //--
        { BOOSTERS_SHOP_HEADER, "BOOSTER" },
		{ DAY, "giorno" },
        { DAILY_REWARD, "DAILY REWARD" },
        { NEXT_DAILY_REWARD, "next reward in:" },
        { REWARD, ""},
        //--
        { NEW_CHARACTER_UNLOCKED, "Nuova forma sbloccata!" },
        { EQUIP, "EQUIPAGGIA" },
        { DAYLI_CHALLENGES, "Sfide giornaliere" },
        { CHARACTERS_HEADER, "FORME SPECIALI" },
        { PERFECT_1, "Ottimo!" },
        { PERFECT_2, "Perfetto!" },
        { PERFECT_3, "Fantastico!" },
        { PERFECT_4, "Incredibile!" },
        { BUY_FIRST_UPGRADE, "Potenzia" },
        { RULES_TEXT, "Costruisci la torre" },
        { UPGRADE_COMPLETED, "Potenziamento completato!" },
        { NO_ADS, "NO PUBBLICITÀ" },
        { CONTINUE_FOR_AD, "Seconda possibilità?" },
        { FREE_COINS, "MONETE GRATIS!" },
        { BEST_SCORE, "RECORD" },
        { NEW_BEST_SCORE, "NUOVO RECORD!" },
        { TUTORIAL, TUTORIAL },
        { TAP_TO_PLAY, "Tocca per giocare" },
        { TAP_TO_CONTINUE, "Tocca per continuare" },
        { TAP_TO_RESTART, "Tocca per riavviare" },
        { SETTINGS, "IMPOSTAZIONI" },
        { SHARE_NEW_BEST_MESSAGE, "Ho appena messo a segno % punti in #PerfectTower!" },
        { WANT_TO_BE_NOTIFIED, "Vuoi ricevere notifiche sulle nuove sfide?" },
        { QUIT, "Vuoi uscire?" },
        { YES, "Sì" },
        { NO, "No" },
        { OK, OK },
        { PAUSE, "IN PAUSA" },
		{ FREE_GIFT, "REGALO GRATIS!" },
        { UNLOCK_NEW_BALL, "NUOVA PALLA!" },
        { EARN_COINS_FOR_AD, "GUADAGNA MONETE" },
        { RATE_US, "Ti piace il gioco? Valutalo!" },
        { EMPTY, EMPTY },
        { CHALLENGE_FAILED, "Sfida non completata" },
        { CHALLENGE_COMPLETED, "Sfida completata!" },
        { CHALLENGE, "Sfida" },
        { CHALLENGES, "SFIDE" },
        { CHALLENGE_REACH_GOAL, "Raggiungi l'altezza di %." },
        { CHALLENGE_CONDITION_HIGH_GRAVITY, "- Alta gravità." },
        { CHALLENGE_CONDITION_LOW_GRAVITY, "- Scarsa gravità." },
        { CHALLENGE_CONDITION_REBOUND, "- Forme saltellanti." },
        { CHALLENGE_CONDITION_SUPER_REBOUND, "- Forme super saltellanti." },
        { CHALLENGE_CONDITION_SLICK, "- Forme scivolose." },
        { CHALLENGE_CONDITION_ROCK, "- Forme tremolanti." },
        { CHALLENGE_CONDITION_ROTATION, "- Forme rotanti." },
        { CHALLENGE_CONDITION_FIGURES_LIMITED, "- Limite delle forme: %." },
        { CHALLENGE_CONDITION_MIN_FIGURES, "- Usa almeno % forme." },
        { CHALLENGE_CONDITION_NO_TIME_TO_AIM, "- Non c'è tempo per mirare." },
        { CHALLENGE_CONDITION_PERFECT_LANDINGS, "- Effettua almeno % atterraggi perfetti." },
        { CHALLENGE_CONDITION_SMALL, "- Forme piccole." },
        { CHALLENGE_CONDITION_BIG, "- Forme grandi." },
        { CHALLENGE_CONDITION_WIND, "- Condizioni ventose." },
        { CHALLENGE_CONDITION_RANDOM_ROTATION, "- Rotazione casuale." },
        { CHARACTER_CHALLENGE_CHALLENGES, "Completa % sfide." },
        { CHARACTER_CHALLENGE_PERFECT_LANDINGS, "Effettua % atterraggi perfetti di fila." },
        { CHARACTER_CHALLENGE_ENDLESS_MODE, "Gioca % volte in modalità infinita." },
        { CHARACTER_CHALLENGE_PLAY_CHALLENGE, "Completa % sfide." },
        { CHARACTER_CHALLENGE_HEIGHT, "Raggiungi l'altezza di %."},
        { CHARACTER_CHALLENGE_UPGRADES, "Compra % potenziamenti." },
        { RATE_TEXT, "Se %@ ti piace, che ne diresti di valutarlo?" },
        { RATE_YES, "Valuta %@" },
        { RATE_LATER, "Ricordamelo dopo" },
        { RATE_NO, "No, grazie" }
    };

    /// <summary>
    /// Japanese text mixing hiragana, katakana and kanji, with English values for
    /// COINS_SHOP_HEADER, BOOSTERS_SHOP_HEADER, DAY, DAILY_REWARD and NEXT_DAILY_REWARD. OK maps to
    /// itself and REWARD is empty. Most punctuation is full-width (！, ？, 。), but
    /// CHALLENGE_CONDITION_FIGURES_LIMITED uses an ASCII colon and full stop.
    /// </summary>
    public static Dictionary<string, string> jp = new Dictionary<string, string>()
    {
        { TRY_CHALLENGES, "チャレンジ" },
        //--
        { COINS_SHOP_HEADER, "STARS" },
        { CLAIM, "受け取る"},
        { SHAPES, "シェイプ" },
        { NOTIFY_ABOUT_REWARDS, "新しいデイリー報酬について通知を受け取りますか？" },
        { MISSION_SHAPES, "ミッションシェイプ"},
        { STARS_SHOP, "スターショップ"},

        { SPECIAL_CHALLENGES, "スペシャル" },
        { MIRROR_CHALLENGES, "ミラー" },
        { NORMAL_CHALLENGES, "ノーマル" },
        //--
        { BOOSTERS_SHOP_HEADER, "BOOSTERS" },
        { DAY, "day" },
        { DAILY_REWARD, "DAILY REWARD" },
        { NEXT_DAILY_REWARD, "next reward in:" },
        { REWARD, ""},
        //--
        { NEW_CHARACTER_UNLOCKED, "新しいシェイプがアンロックされました！" },
        { EQUIP, "装備する" },
        { DAYLI_CHALLENGES, "デイリーチャレンジ"},
        { CHARACTERS_HEADER, "スペシャルシェイプ" },
        { PERFECT_1, "グッド！" },
        { PERFECT_2, "パーフェクト！" },
        { PERFECT_3, "すごい！" },
        { PERFECT_4, "みごと！" },
        { BUY_FIRST_UPGRADE, "アップグレード" },
        { RULES_TEXT, "タワーを建てる" },
        { UPGRADE_COMPLETED, "アップグレード完了！" },
        { NO_ADS, "広告なし" },
        { CONTINUE_FOR_AD, "セカンドチャンス？" },
        { FREE_COINS, "無料コイン！" },
        { BEST_SCORE, "ベストスコア" },
        { NEW_BEST_SCORE, "新ベストスコア！" },
        { TUTORIAL, "チュートリアル" },
        { TAP_TO_PLAY, "タップしてプレイします" },
        { TAP_TO_CONTINUE, "タップして続行します" },
        { TAP_TO_RESTART, "タップしてリスタートします" },
        { SETTINGS, "設定" },
        { SHARE_NEW_BEST_MESSAGE, "たった今、#PerfectTowerで%ポイントをスコアしました！" },
        { WANT_TO_BE_NOTIFIED, "新しいチャレンジについて通知を受け取りますか？" },
        { QUIT, "本当に終了しますか？" },
        { YES, "はい" },
        { NO, "いいえ" },
        { OK, OK },
        { PAUSE, "一時停止" },
		{ FREE_GIFT, "無料ギフト！" },
        { UNLOCK_NEW_BALL, "新しいボール！" },
        { EARN_COINS_FOR_AD, "コインを獲得する" },
        { RATE_US, "ゲームを気に入っていただけましたか？評価お願いします！" },
        { EMPTY, EMPTY },
        { CHALLENGE_FAILED, "チャレンジ失敗" },
        { CHALLENGE_COMPLETED, "チャレンジクリア！" },
        { CHALLENGE, "チャレンジ" },
        { CHALLENGES, "チャレンジ" },
        { CHALLENGE_REACH_GOAL, "高さ%に達する。" },
        { CHALLENGE_CONDITION_HIGH_GRAVITY, "- 高重力。" },
        { CHALLENGE_CONDITION_LOW_GRAVITY, "- 低重力。" },
        { CHALLENGE_CONDITION_REBOUND, "- 飛び跳ねるシェイプ。" },
        { CHALLENGE_CONDITION_SUPER_REBOUND, "- 超飛び跳ねるシェイプ。" },
        { CHALLENGE_CONDITION_SLICK, "- 滑りやすいシェイプ。" },
        { CHALLENGE_CONDITION_ROCK, "- 揺れ動くシェイプ。" },
        { CHALLENGE_CONDITION_ROTATION, "- 回転するシェイプ。" },
        { CHALLENGE_CONDITION_FIGURES_LIMITED, "- シェイプリミット: %." },
        { CHALLENGE_CONDITION_MIN_FIGURES, "- 少なくとも%個のシェイプを使用する。" },
        { CHALLENGE_CONDITION_NO_TIME_TO_AIM, "- 狙いを定める時間なし。" },
        { CHALLENGE_CONDITION_PERFECT_LANDINGS, "- 少なくとも完璧な着地を%回行う。" },
        { CHALLENGE_CONDITION_SMALL, "- 小さなシェイプ。" },
        { CHALLENGE_CONDITION_BIG, "- 大きなシェイプ。" },
        { CHALLENGE_CONDITION_WIND, "- 強風。" },
        { CHALLENGE_CONDITION_RANDOM_ROTATION, "- ランダム回転" },
        { CHARACTER_CHALLENGE_CHALLENGES, "チャレンジを%回クリアする。" },
        { CHARACTER_CHALLENGE_PERFECT_LANDINGS, "完璧な着地を%回連続で行う。" },
        { CHARACTER_CHALLENGE_ENDLESS_MODE, "エンドレスモードで%回プレイする。" },
        { CHARACTER_CHALLENGE_PLAY_CHALLENGE, "チャレンジを%回プレイする。" },
        { CHARACTER_CHALLENGE_HEIGHT, "高さ%に達する。" },
        { CHARACTER_CHALLENGE_UPGRADES, "アップグレードを%個購入する。" },
        { RATE_TEXT, "%@を気に入ってくださったら、少しだけ時間をとって評価していただけますか？" },
        { RATE_YES, "%@を評価する" },
        { RATE_LATER, "後でリマインドする" },
        { RATE_NO, "いいえ、結構です" }
    };

    /// <summary>
    /// BOOSTERS_SHOP_HEADER is "IMPULSIONADORES", the longest value for that key in any table.
    /// TUTORIAL and OK map to themselves. Letters such as ã, õ, ç, á and Ú in texts like
    /// "Notificações" and "ANÚNCIOS" join the character set through this table.
    /// </summary>
    public static Dictionary<string, string> pt = new Dictionary<string, string>()
    {
        { TRY_CHALLENGES, "DESAFIOS" },
        //--
        { COINS_SHOP_HEADER, "STARS" },
        { CLAIM, "reclamar"},
        { SHAPES, "formas" },
        { NOTIFY_ABOUT_REWARDS, "Notificações sobre novas recompensas diárias?" },
        { MISSION_SHAPES, "formas de missão"},
        { STARS_SHOP, "Loja de estrelas"},

        { SPECIAL_CHALLENGES, "especiais" },
        { MIRROR_CHALLENGES, "espelhadas" },
        { NORMAL_CHALLENGES, "normais" },
        //--
        { BOOSTERS_SHOP_HEADER, "IMPULSIONADORES" },
		{ DAY, "dia" },
        { DAILY_REWARD, "DAILY REWARD" },
        { NEXT_DAILY_REWARD, "next reward in:" },
        { REWARD, ""},
        //--
        { NEW_CHARACTER_UNLOCKED, "Nova forma desbloqueada!" },
        { EQUIP, "EQUIPAR" },
		{ DAYLI_CHALLENGES, "Desafios diários" },
        { CHARACTERS_HEADER, "FORMAS ESPECIAIS" },
        { PERFECT_1, "Boa!" },
        { PERFECT_2, "Perfeito!" },
        { PERFECT_3, "Espantoso!" },
        { PERFECT_4, "Magnífico!" },
        { BUY_FIRST_UPGRADE, "Melhorar" },
        { RULES_TEXT, "Construir a torre" },
        { UPGRADE_COMPLETED, "Melhoria terminada!" },
        { NO_ADS, "SEM ANÚNCIOS" },
        { CONTINUE_FOR_AD, "Segunda oportunidade?" },
        { FREE_COINS, "MOEDAS GRÁTIS!" },
        { BEST_SCORE, "MELHOR RESULTADO" },
        { NEW_BEST_SCORE, "NOVO MELHOR RESULTADO!" },
        { TUTORIAL, TUTORIAL },
        { TAP_TO_PLAY, "Toca para jogar" },
        { TAP_TO_CONTINUE, "Toca para continuar" },
        { TAP_TO_RESTART, "Toca para recomeçar" },
        { SETTINGS, "DEFINIÇÕES" },
        { SHARE_NEW_BEST_MESSAGE, "Marquei % pontos no #PerfectTower!" },
        { WANT_TO_BE_NOTIFIED, "Notificações sobre novos desafios?" },
        { QUIT, "Tens a certeza de que queres sair?" },
        { YES, "Sim" },
        { NO, "Não" },
        { OK, OK },
        { PAUSE, "PAUSA" },
		{ FREE_GIFT, "OFERTA GRÁTIS!" },
        { UNLOCK_NEW_BALL, "NOVA BOLA!" },
        { EARN_COINS_FOR_AD, "GANHA MOEDAS" },
        { RATE_US, "Gostas do jogo? Avalia-nos!" },
        { EMPTY, EMPTY },
        { CHALLENGE_FAILED, "Desafio fracassado" },
        { CHALLENGE_COMPLETED, "Desafio Ultrapassado!" },
        { CHALLENGE, "Desafio" },
        { CHALLENGES, "DESAFIOS" },
        { CHALLENGE_REACH_GOAL, "Chega a uma altura de %." },
        { CHALLENGE_CONDITION_HIGH_GRAVITY, "- Gravidade elevada." },
        { CHALLENGE_CONDITION_LOW_GRAVITY, "- Gravidade reduzida." },
        { CHALLENGE_CONDITION_REBOUND, "- Formas saltitantes." },
        { CHALLENGE_CONDITION_SUPER_REBOUND, "- Formas supersaltitantes." },
        { CHALLENGE_CONDITION_SLICK, "- Formas deslizantes." },
        { CHALLENGE_CONDITION_ROCK, "- Formas mexidas." },
        { CHALLENGE_CONDITION_ROTATION, "- Formas rotativas." },
        { CHALLENGE_CONDITION_FIGURES_LIMITED, "- Limite de formas: %." },
        { CHALLENGE_CONDITION_MIN_FIGURES, "- Usa pelo menos % formas." },
        { CHALLENGE_CONDITION_NO_TIME_TO_AIM, "- Sem tempo para fazer pontaria." },
        { CHALLENGE_CONDITION_PERFECT_LANDINGS, "- Faz pelo menos % aterragens perfeitas." },
        { CHALLENGE_CONDITION_SMALL, "- Formas pequenas." },
        { CHALLENGE_CONDITION_BIG, "- Formas grandes." },
        { CHALLENGE_CONDITION_WIND, "- Tempo ventoso." },
        { CHALLENGE_CONDITION_RANDOM_ROTATION, "- Rotação aleatória." },
        { CHARACTER_CHALLENGE_CHALLENGES, "Ultrapassa % desafios." },
        { CHARACTER_CHALLENGE_PERFECT_LANDINGS, "Faz % aterragens perfeitas de seguida." },
        { CHARACTER_CHALLENGE_ENDLESS_MODE, "Joga % vezes no modo contínuo." },
        { CHARACTER_CHALLENGE_PLAY_CHALLENGE, "Trava % desafios." },
        { CHARACTER_CHALLENGE_HEIGHT, "Chega a uma altura de %." },
        { CHARACTER_CHALLENGE_UPGRADES, "Compra % melhorias." },
        { RATE_TEXT, "Se gostas do %@, poderias gastar uns momentos para avaliá-lo?" },
        { RATE_YES, "Avalia o %@" },
        { RATE_LATER, "Lembrar-me depois" },
        { RATE_NO, "Não, obrigado" }
    };

    /// <summary>
    /// Opens questions and exclamations with ¿ and ¡, e.g. "¿Segunda oportunidad?", so both
    /// inverted marks join the character set, and ñ comes in through "pequeñas". TUTORIAL and OK
    /// map to themselves, and DAY is "dia".
    /// </summary>
    public static Dictionary<string, string> es = new Dictionary<string, string>()
    {
        { TRY_CHALLENGES, "DESAFÍOS" },
        //--
        { COINS_SHOP_HEADER, "STARS" },
        { CLAIM, "reclamar"},
        { SHAPES, "formas" },
        { NOTIFY_ABOUT_REWARDS, "¿Notificar sobre nuevas recompensas diarias?" },
        { MISSION_SHAPES, "formas de misión"},
        { STARS_SHOP, "Tienda de Estrellas"},

        { SPECIAL_CHALLENGES, "especial" },
        { MIRROR_CHALLENGES, "en espejo" },
        { NORMAL_CHALLENGES, "normal" },
        //--
        { BOOSTERS_SHOP_HEADER, "AMPLIFICADOR" },
		{ DAY, "dia" },
        { DAILY_REWARD, "DAILY REWARD" },
        { NEXT_DAILY_REWARD, "next reward in:" },
        { REWARD, ""},
        //--
        { NEW_CHARACTER_UNLOCKED, "¡Nueva forma desbloqueada!" },
        { EQUIP, "EQUIPAR" },
		{ DAYLI_CHALLENGES, "Desafíos diarios" },
        { CHARACTERS_HEADER, "FORMAS ESPECIALES" },
        { PERFECT_1, "¡Bien!" },
        { PERFECT_2, "¡Perfecto!" },
        { PERFECT_3, "¡Fabuloso!" },
        { PERFECT_4, "¡Magnífico!" },
        { BUY_FIRST_UPGRADE, "Mejora" },
        { RULES_TEXT, "Construye la torre" },
        { UPGRADE_COMPLETED, "¡Mejora completada!" },
        { NO_ADS, "SIN ANUNCIOS" },
        { CONTINUE_FOR_AD, "¿Segunda oportunidad?" },
        { FREE_COINS, "¡MONEDAS GRATIS!" },
        { BEST_SCORE, "MEJOR PUNTUACIÓN" },
        { NEW_BEST_SCORE, "¡NUEVA MEJOR PUNTUACIÓN!" },
        { TUTORIAL, TUTORIAL },
        { TAP_TO_PLAY, "Toca para jugar" },
        { TAP_TO_CONTINUE, "Toca para continuar" },
        { TAP_TO_RESTART, "Toca para reiniciar" },
        { SETTINGS, "AJUSTES" },
        { SHARE_NEW_BEST_MESSAGE, "¡Acabo de lograr % puntos en #PerfectTower!" },
        { WANT_TO_BE_NOTIFIED, "¿Notificar sobre nuevos desafíos?" },
        { QUIT, "¿Seguro que quieres salir?" },
        { YES, "Sí" },
        { NO, "No" },
        { OK, OK },
        { PAUSE, "PAUSA" },
		{ FREE_GIFT, "¡REGALO GRATIS!" },
        { UNLOCK_NEW_BALL, "¡NUEVA BOLA!" },
        { EARN_COINS_FOR_AD, "GANA MONEDAS" },
        { RATE_US, "¿Te gusta el juego? ¡Califícanos!" },
        { EMPTY, EMPTY },
        { CHALLENGE_FAILED, "Desafío fallido" },
        { CHALLENGE_COMPLETED, "¡Desafío completado!" },
        { CHALLENGE, "Desafío" },
        { CHALLENGES, "DESAFÍOS" },
        { CHALLENGE_REACH_GOAL, "Alcanza la altura de %." },
        { CHALLENGE_CONDITION_HIGH_GRAVITY, "- Gravedad alta." },
        { CHALLENGE_CONDITION_LOW_GRAVITY, "- Gravedad baja." },
        { CHALLENGE_CONDITION_REBOUND, "- Formas rebotadoras." },
        { CHALLENGE_CONDITION_SUPER_REBOUND, "- Formas súper rebotadoras." },
        { CHALLENGE_CONDITION_SLICK, "- Formas resbaladizas." },
        { CHALLENGE_CONDITION_ROCK, "- Formas movedizas." },
        { CHALLENGE_CONDITION_ROTATION, "- Formas giratorias." },
        { CHALLENGE_CONDITION_FIGURES_LIMITED, "- Límite de formas: %." },
        { CHALLENGE_CONDITION_MIN_FIGURES, "- Usa al menos % formas." },
        { CHALLENGE_CONDITION_NO_TIME_TO_AIM, "- No hay tiempo para apuntar." },
        { CHALLENGE_CONDITION_PERFECT_LANDINGS, "- Realiza al menos % aterrizajes perfectos." },
        { CHALLENGE_CONDITION_SMALL, "- Formas pequeñas." },
        { CHALLENGE_CONDITION_BIG, "- Formas grandes." },
        { CHALLENGE_CONDITION_WIND, "- Clima ventoso." },
        { CHALLENGE_CONDITION_RANDOM_ROTATION, "- Rotación aleatoria." },
        { CHARACTER_CHALLENGE_CHALLENGES, "Completa % desafíos." },
        { CHARACTER_CHALLENGE_PERFECT_LANDINGS, "Realiza % aterrizajes perfectos consecutivos." },
        { CHARACTER_CHALLENGE_ENDLESS_MODE, "Juega % veces en modo infinito." },
        { CHARACTER_CHALLENGE_PLAY_CHALLENGE, "Juega % desafíos." },
        { CHARACTER_CHALLENGE_HEIGHT, "Alcanza la altura de %." },
        { CHARACTER_CHALLENGE_UPGRADES, "Compra % mejoras." },
        { RATE_TEXT, "Si te gusta %@, ¿no te tomarías un momento para calificarlo?" },
        { RATE_YES, "Califica a %@" },
        { RATE_LATER, "Recordarme más tarde" },
        { RATE_NO, "No, gracias" }
    };

	/// <summary>
	/// Uses traditional characters, which differ from ch_simple for many words (挑战 there, 挑戰 here),
	/// so the two tables add separate glyphs to the font check. OK maps to itself and REWARD is
	/// empty. FIGURES_LIMITED uses a full-width colon, and SHARE_NEW_BEST_MESSAGE puts spaces
	/// around its % marker ("獲得 % 分").
	/// </summary>
	public static Dictionary<string, string> ch_traditional = new Dictionary<string, string>()
    {
        { TRY_CHALLENGES, "挑戰" },
        //--
        { COINS_SHOP_HEADER, "STARS" },
        { CLAIM, "領取"},
        { SHAPES, "圖形" },
        { NOTIFY_ABOUT_REWARDS, "要接收新每日獎勵通知嗎？" },
        { MISSION_SHAPES, "任務圖形"},
        { STARS_SHOP, "星星商店"},

        { SPECIAL_CHALLENGES, "特別" },
        { MIRROR_CHALLENGES, "鏡像" },
        { NORMAL_CHALLENGES, "平常" },
        //--
        { BOOSTERS_SHOP_HEADER, "BOOSTERS" },
		{ DAY, "day" },
        { DAILY_REWARD, "DAILY REWARD" },
        { NEXT_DAILY_REWARD, "next reward in:" },
        { REWARD, ""},
        //--
        { NEW_CHARACTER_UNLOCKED, "已解鎖新圖形！" },
        { EQUIP, "裝配" },
		{ DAYLI_CHALLENGES, "每日挑戰" },
        { CHARACTERS_HEADER, "特別圖形" },
        { PERFECT_1, "很好！" },
        { PERFECT_2, "完美！" },
        { PERFECT_3, "超棒的！" },
        { PERFECT_4, "棒極了！" },
        { BUY_FIRST_UPGRADE, "升級" },
        { RULES_TEXT, "建塔" },
        { UPGRADE_COMPLETED, "升級已完成！" },
        { NO_ADS, "無廣告" },
        { CONTINUE_FOR_AD, "再來一次？" },
        { FREE_COINS, "免費金幣！" },
        { BEST_SCORE, "最高分數" },
        { NEW_BEST_SCORE, "打破新紀錄！" },
        { TUTORIAL, "教學" },
        { TAP_TO_PLAY, "點一下以開始玩" },
        { TAP_TO_CONTINUE, "點一下以繼續" },
        { TAP_TO_RESTART, "點一下以重新開始" },
        { SETTINGS, "設定" },
        { SHARE_NEW_BEST_MESSAGE, "我剛剛在 #PerfectTower 獲得 % 分！" },
        { WANT_TO_BE_NOTIFIED, "是否要收到關於新挑戰的通知？" },
        { QUIT, "您確定要退出嗎？" },
        { YES, "是" },
        { NO, "否" },
        { OK, OK },
        { PAUSE, "暫停" },
		{ FREE_GIFT, "免費禮物！" },
        { UNLOCK_NEW_BALL, "新球！" },
        { EARN_COINS_FOR_AD, "賺取金幣" },
        { RATE_US, "喜歡這個遊戲嗎？請給我們評價！" },
        { EMPTY, EMPTY },
        { CHALLENGE_FAILED, "挑戰失敗" },
        { CHALLENGE_COMPLETED, "挑戰完成！" },
        { CHALLENGE, "挑戰" },
        { CHALLENGES, "挑戰" },
        { CHALLENGE_REACH_GOAL, "達到%的高度" },
        { CHALLENGE_CONDITION_HIGH_GRAVITY, "- 高重力。" },
        { CHALLENGE_CONDITION_LOW_GRAVITY, "- 低重力。" },
        { CHALLENGE_CONDITION_REBOUND, "- 彈力十足的圖形。" },
        { CHALLENGE_CONDITION_SUPER_REBOUND, "- 彈力超強的圖形。" },
        { CHALLENGE_CONDITION_SLICK, "- 滑溜溜的圖形。" },
        { CHALLENGE_CONDITION_ROCK, "- 晃動的圖形。" },
        { CHALLENGE_CONDITION_ROTATION, "- 旋轉中的圖形。" },
        { CHALLENGE_CONDITION_FIGURES_LIMITED, "- 圖形限制：%。" },
        { CHALLENGE_CONDITION_MIN_FIGURES, "- 使用至少%個圖形。" },
        { CHALLENGE_CONDITION_NO_TIME_TO_AIM, "- 無時間瞄準。" },
        { CHALLENGE_CONDITION_PERFECT_LANDINGS, "- 做出至少% 次完美著陸。" },
        { CHALLENGE_CONDITION_SMALL, "- 小圖形" },
        { CHALLENGE_CONDITION_BIG, "- 大圖形。" },
        { CHALLENGE_CONDITION_WIND, "- 刮風。" },
        { CHALLENGE_CONDITION_RANDOM_ROTATION, "- 隨機旋轉。" },
        { CHARACTER_CHALLENGE_CHALLENGES, "完成%個挑戰。" },
        { CHARACTER_CHALLENGE_PERFECT_LANDINGS, "做出連續%次完美著陸。" },
        { CHARACTER_CHALLENGE_ENDLESS_MODE, "在無限模式中玩%次。" },
        { CHARACTER_CHALLENGE_PLAY_CHALLENGE, "玩%個挑戰。" },
        { CHARACTER_CHALLENGE_HEIGHT, "達到%的高度。" },
        { CHARACTER_CHALLENGE_UPGRADES, "購買%個升級道具。" },
        { RATE_TEXT, "若您喜歡%@，可以花點時間給它評價嗎？" },
        { RATE_YES, "給予%@評價" },
        { RATE_LATER, "稍後提醒我" },
        { RATE_NO, "不，謝謝" }
    };

	/// <summary>
	/// Reports every character that the ten tables and a seed set need, and which of them the given
	/// font cannot supply. It only reads the tables and writes to the Unity log, returning nothing
	/// and changing no state. A null font gets through the scan and then fails at the first
	/// HasCharacter call, because the set is never empty at that point.
	/// </summary>
	public static void PrintAllStrings(Font font)
	{
		// Seeds the set with the ten digits, space, colon, brackets, slash, plus, equals, x, and
		// the dollar and euro signs. These get checked even if no table value contains them.
		HashSet<char> chars = new HashSet<char>
		{
			'0', '1', '2', '3', '4', '5', '6', '7', '8', '9', ' ', ':', '(', ')',
			'x', '[', ']', '/', '+', '=', '$', '€'
		};

		// Lists all ten tables. A table left out of this array would never be scanned, so its
		// characters would never be tested against the font. The order only affects which table
		// first adds a character several of them share.
		Dictionary<string, string>[] langs = { eng, rus, pt, fr, ch_simple, es, de, jp, it, ch_traditional };
		foreach (Dictionary<string, string> lang in langs)
		{
			// Only values are scanned, not keys. An entry mapped to its own constant, such as eng
			// EQUIP, still contributes the key's letters because that text is also the value.
			foreach (KeyValuePair<string, string> pair in lang)
			{
				string s = pair.Value;
				// Walks the string one UTF-16 code unit at a time. Every character in these tables
				// is a single unit. A character outside the Basic Multilingual Plane would enter
				// the set as two surrogate halves, each tested on its own.
				for (int i = 0; i < s.Length; i++)
				{
					char ch = s[i];
					// HashSet.Add ignores a character already present. Example: eng PERFECT_1
					// "Good!" adds G, o, d and !, and the second o changes nothing.
					chars.Add(ch);
				}
			}
		}

		// Both result strings start empty and grow by concatenation: allChars collects every set
		// member, and missingChars only those the font lacks.
		string allChars = string.Empty;
        string missingChars = string.Empty;
		// A HashSet does not promise any enumeration order, so the printed characters need not be
		// sorted or match the order in which they were added.
		foreach (char ch in chars)
		{
			allChars += ch;
			// What counts as missing is whatever font.HasCharacter reports for this font, checked
			// one character at a time.
			if (!font.HasCharacter(ch))
              missingChars += ch;
		}

       // The error is logged only when at least one character is missing. Example: a font lacking
       // ¿ and 戰 would log "missing characters: ¿戰", in set enumeration order.
       if (missingChars.Length > 0)
         Debug.LogError("missing characters: " + missingChars);
		// The full character list is logged in every case, after the error line if there is one.
		Debug.Log(allChars);
	}
}
