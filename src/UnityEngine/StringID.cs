/*
 * Declares a fixed table of text keys: every field after NONE holds a string identical to its own
 * name, and the entries array at the end gathers those values into one list. No method runs here;
 * all work happens in static field initializers, which the runtime completes before any field of
 * the class is first read. The fields are mutable public statics rather than const or readonly, so
 * callers fetch the current value at run time and any code can assign a new one. Apart from NONE,
 * the keys and the array follow ordinal character order, comparing character codes one by one.
 */
using UnityEngine;

namespace UnityEngine {
	/// <summary>
	/// Being static, the class has no instances and cannot be derived from, so every key is reached
	/// as StringID.NAME. Because it sits in namespace UnityEngine, any file that already imports
	/// that namespace can use it without another using directive.
	/// </summary>
	public static class StringID
	{
		/// <summary>
		/// NONE holds string.Empty, not null, so == finds it equal to any empty string built
		/// elsewhere. It is the only field whose value differs from its own name. It is declared
		/// outside the alphabetical run that follows and is left out of entries, so a scan of
		/// entries never yields it.
		/// </summary>
		public static string NONE = string.Empty;
		/// <summary>
		/// From here on, each field is initialized to a literal equal to its own identifier,
		/// spelling included. Renaming the field alone keeps the old text, and editing the literal
		/// alone changes what callers receive while the name stays. Keeping both identical means a
		/// search for either one also finds the other. This first key becomes entries[0].
		/// </summary>
		public static string ANCIENT_INFO_CELL_BUTTON_MAX_LEVEL = "ANCIENT_INFO_CELL_BUTTON_MAX_LEVEL";
		/// <summary>
		/// The fields are static rather than const, so a switch case label or an attribute argument
		/// cannot name them. Compare keys with == or Equals instead; both test the characters
		/// exactly and are case-sensitive.
		/// </summary>
		public static string ANCIENT_INFO_CELL_BUTTON_UNLOCK = "ANCIENT_INFO_CELL_BUTTON_UNLOCK";
		public static string ANCIENT_INFO_CELL_BUTTON_UPGRADE = "ANCIENT_INFO_CELL_BUTTON_UPGRADE";
		/// <summary>
		/// LEVEL_TITLE precedes LEVEL_TITLE_MAX because, in ordinal order, a string sorts before
		/// any longer string that begins with it. The same prefix rule places every bare key ahead
		/// of its suffixed variants throughout the class. In entries these two sit at indices 3 and
		/// 4, and NEXT_LEVEL_TITLE follows at 5.
		/// </summary>
		public static string ANCIENT_INFO_CELL_LEVEL_TITLE = "ANCIENT_INFO_CELL_LEVEL_TITLE";
		public static string ANCIENT_INFO_CELL_LEVEL_TITLE_MAX = "ANCIENT_INFO_CELL_LEVEL_TITLE_MAX";
		public static string ANCIENT_INFO_CELL_NEXT_LEVEL_TITLE = "ANCIENT_INFO_CELL_NEXT_LEVEL_TITLE";
		/// <summary>
		/// The three NOT_ENOUGH_TOKENS keys share one prefix and differ only in their last part.
		/// MESSAGE, OK_BUTTON, TITLE is plain alphabetical order, since those parts start with M, O
		/// and T. The first of them is entries[6], right after the six INFO_CELL keys.
		/// </summary>
		public static string ANCIENT_NOT_ENOUGH_TOKENS_POPUP_MESSAGE = "ANCIENT_NOT_ENOUGH_TOKENS_POPUP_MESSAGE";
		public static string ANCIENT_NOT_ENOUGH_TOKENS_POPUP_OK_BUTTON = "ANCIENT_NOT_ENOUGH_TOKENS_POPUP_OK_BUTTON";
		public static string ANCIENT_NOT_ENOUGH_TOKENS_POPUP_TITLE = "ANCIENT_NOT_ENOUGH_TOKENS_POPUP_TITLE";
		/// <summary>
		/// ANCIENT_SCREEN_STANDARD sorts after ANCIENT_NOT_ENOUGH because S follows N, and before
		/// ANCIENT_TOKEN because S precedes T. To keep the order the rest of the list follows, a
		/// new ANCIENT_ key goes wherever a character-by-character comparison places it.
		/// </summary>
		public static string ANCIENT_SCREEN_STANDARD = "ANCIENT_SCREEN_STANDARD";
		public static string ANCIENT_TOKEN_UPGRADE_UNLOCKED = "ANCIENT_TOKEN_UPGRADE_UNLOCKED";
		/// <summary>
		/// The LOCKED_MESSAGE and LOCKED_TITLE keys form a pair, like several below. Nothing in the
		/// class ties pair members together, so adding or removing one leaves the other untouched.
		/// </summary>
		public static string ANCIENT_UNIT_POPUP_LOCKED_MESSAGE = "ANCIENT_UNIT_POPUP_LOCKED_MESSAGE";
		public static string ANCIENT_UNIT_POPUP_LOCKED_TITLE = "ANCIENT_UNIT_POPUP_LOCKED_TITLE";
		/// <summary>
		/// SELECT comes before SELECT_UNIT by the prefix rule, and LOCKED comes before SELECT
		/// because L precedes S. Each of these four keys is an independent string; the shared
		/// ANCIENT_UNIT_SCREEN_ prefix exists only in the text and forms no hierarchy.
		/// </summary>
		public static string ANCIENT_UNIT_SCREEN_LOCKED = "ANCIENT_UNIT_SCREEN_LOCKED";
		public static string ANCIENT_UNIT_SCREEN_SELECT = "ANCIENT_UNIT_SCREEN_SELECT";
		public static string ANCIENT_UNIT_SCREEN_SELECT_UNIT = "ANCIENT_UNIT_SCREEN_SELECT_UNIT";
		public static string ANCIENT_UNIT_SCREEN_TITLE = "ANCIENT_UNIT_SCREEN_TITLE";
		/// <summary>
		/// The AUTHENTICATION_ERROR keys use the spelling MISSMATCH in both name and value. A key
		/// assembled elsewhere with any other spelling equals neither of these strings, because the
		/// comparison is an exact character match.
		/// </summary>
		public static string AUTHENTICATION_ERROR_ACCOUNT_ALREADY_USED = "AUTHENTICATION_ERROR_ACCOUNT_ALREADY_USED";
		public static string AUTHENTICATION_ERROR_ACCOUNT_ALREADY_USED_BUTTON = "AUTHENTICATION_ERROR_ACCOUNT_ALREADY_USED_BUTTON";
		public static string AUTHENTICATION_ERROR_MISSMATCH = "AUTHENTICATION_ERROR_MISSMATCH";
		public static string AUTHENTICATION_ERROR_MISSMATCH_BUTTON = "AUTHENTICATION_ERROR_MISSMATCH_BUTTON";
		public static string AUTHENTICATION_ERROR_TITLE = "AUTHENTICATION_ERROR_TITLE";
		/// <summary>
		/// BOOSTER_WATCH_VIDEO is the only key under its prefix. It sorts before BOX_TYPE because
		/// the third characters compare O against X.
		/// </summary>
		public static string BOOSTER_WATCH_VIDEO = "BOOSTER_WATCH_VIDEO";
		/// <summary>
		/// In BOX_TYPE1_NAME through BOX_TYPE4_NAME, the digit is joined to TYPE with no
		/// underscore, so text built from a number must match that layout exactly. For 3 the
		/// matching value is BOX_TYPE3_NAME, while BOX_TYPE_3_NAME matches none of them. Only the
		/// numbers 1 to 4 are declared.
		/// </summary>
		public static string BOX_TYPE1_NAME = "BOX_TYPE1_NAME";
		public static string BOX_TYPE2_NAME = "BOX_TYPE2_NAME";
		public static string BOX_TYPE3_NAME = "BOX_TYPE3_NAME";
		public static string BOX_TYPE4_NAME = "BOX_TYPE4_NAME";
		/// <summary>
		/// The BP_ keys sort after BOX_ because P follows O in the second character, and BP_BOOSTER
		/// precedes BP_VIDEO because B precedes V. Each BOOSTER_SHOP key has a matching
		/// VIDEO_BOOSTER_SHOP key with the same BODY and TITLE endings.
		/// </summary>
		public static string BP_BOOSTER_SHOP_BODY = "BP_BOOSTER_SHOP_BODY";
		public static string BP_BOOSTER_SHOP_TITLE = "BP_BOOSTER_SHOP_TITLE";
		public static string BP_VIDEO_BOOSTER_SHOP_BODY = "BP_VIDEO_BOOSTER_SHOP_BODY";
		public static string BP_VIDEO_BOOSTER_SHOP_TITLE = "BP_VIDEO_BOOSTER_SHOP_TITLE";
		/// <summary>
		/// The BUY_ANCIENT_UNIT_SCREEN keys share no leading prefix with the ANCIENT_ group, so
		/// ordinal order files them under B, far from the keys whose names they resemble.
		/// </summary>
		public static string BUY_ANCIENT_UNIT_SCREEN_CONTINUE_BUTTON = "BUY_ANCIENT_UNIT_SCREEN_CONTINUE_BUTTON";
		public static string BUY_ANCIENT_UNIT_SCREEN_PROGRESS_BAR_INFO = "BUY_ANCIENT_UNIT_SCREEN_PROGRESS_BAR_INFO";
		/// <summary>
		/// CANCEL_PURCHASE_BUTTON and CONFIRM_PURCHASE_BUTTON are separated by the whole
		/// CELEBRATION_ run, because ordinal order compares from the first character and CA &lt; CE
		/// &lt; CO.
		/// </summary>
		public static string CANCEL_PURCHASE_BUTTON = "CANCEL_PURCHASE_BUTTON";
		/// <summary>
		/// Singular and plural forms such as CELEBRATION_ANCIENTTOKEN and CELEBRATION_ANCIENTTOKENS
		/// are distinct strings, and choosing between them is left to callers. The plural sorts
		/// between the singular and the _DESCRIPTION variant: S has code 83 and underscore has 95,
		/// so TOKENS comes before TOKEN_DESCRIPTION.
		/// </summary>
		public static string CELEBRATION_ANCIENTTOKEN = "CELEBRATION_ANCIENTTOKEN";
		public static string CELEBRATION_ANCIENTTOKENS = "CELEBRATION_ANCIENTTOKENS";
		public static string CELEBRATION_ANCIENTTOKEN_DESCRIPTION = "CELEBRATION_ANCIENTTOKEN_DESCRIPTION";
		/// <summary>
		/// ANCIENTUNLOCK and ANCIENTUNLOCKS form a singular and plural pair with no _DESCRIPTION
		/// key, unlike the ANCIENTTOKEN trio just above. Appending _DESCRIPTION to these two
		/// produces a string that is not declared here.
		/// </summary>
		public static string CELEBRATION_ANCIENTUNLOCK = "CELEBRATION_ANCIENTUNLOCK";
		public static string CELEBRATION_ANCIENTUNLOCKS = "CELEBRATION_ANCIENTUNLOCKS";
		/// <summary>
		/// CELEBRATION_BP_BOOSTER repeats the singular, plural and description layout. Its BP part
		/// is followed by an underscore, whereas ANCIENTTOKEN is written as one word, so these
		/// names are not built by a single joining rule.
		/// </summary>
		public static string CELEBRATION_BP_BOOSTER = "CELEBRATION_BP_BOOSTER";
		public static string CELEBRATION_BP_BOOSTERS = "CELEBRATION_BP_BOOSTERS";
		public static string CELEBRATION_BP_BOOSTER_DESCRIPTION = "CELEBRATION_BP_BOOSTER_DESCRIPTION";
		/// <summary>
		/// The GOLD trio follows the same singular, plural, description order. CELEBRATION_GOLD
		/// sorts after BP_BOOSTER_DESCRIPTION because G follows B, and before ISLANDUNLOCK because
		/// G precedes I.
		/// </summary>
		public static string CELEBRATION_GOLD = "CELEBRATION_GOLD";
		public static string CELEBRATION_GOLDS = "CELEBRATION_GOLDS";
		public static string CELEBRATION_GOLD_DESCRIPTION = "CELEBRATION_GOLD_DESCRIPTION";
		/// <summary>
		/// CELEBRATION_ISLANDUNLOCK and CELEBRATION_LEVEL_UP are single keys, with no plural or
		/// description form.
		/// </summary>
		public static string CELEBRATION_ISLANDUNLOCK = "CELEBRATION_ISLANDUNLOCK";
		public static string CELEBRATION_LEVEL_UP = "CELEBRATION_LEVEL_UP";
		/// <summary>
		/// MANACHARGE sorts before MAXHP because, at the third letter of that part, N (78) precedes
		/// X (88). The MANACHARGE trio ends with its _DESCRIPTION key before MAXHP begins.
		/// </summary>
		public static string CELEBRATION_MANACHARGE = "CELEBRATION_MANACHARGE";
		public static string CELEBRATION_MANACHARGES = "CELEBRATION_MANACHARGES";
		public static string CELEBRATION_MANACHARGE_DESCRIPTION = "CELEBRATION_MANACHARGE_DESCRIPTION";
		/// <summary>
		/// CELEBRATION_MAXHP has only a name key and a description key, with no plural. MAXHP
		/// precedes MAXMANA because H precedes M.
		/// </summary>
		public static string CELEBRATION_MAXHP = "CELEBRATION_MAXHP";
		public static string CELEBRATION_MAXHP_DESCRIPTION = "CELEBRATION_MAXHP_DESCRIPTION";
		public static string CELEBRATION_MAXMANA = "CELEBRATION_MAXMANA";
		/// <summary>
		/// CELEBRATION_MAXMANA_CAPACITY sits between MAXMANA and MAXMANA_DESCRIPTION. It extends
		/// MAXMANA, so it follows it, and after the shared MAXMANA_ prefix C precedes D. As a
		/// result, its own description key falls before the plain MAXMANA description.
		/// </summary>
		public static string CELEBRATION_MAXMANA_CAPACITY = "CELEBRATION_MAXMANA_CAPACITY";
		public static string CELEBRATION_MAXMANA_CAPACITY_DESCRIPTION = "CELEBRATION_MAXMANA_CAPACITY_DESCRIPTION";
		public static string CELEBRATION_MAXMANA_DESCRIPTION = "CELEBRATION_MAXMANA_DESCRIPTION";
		/// <summary>
		/// CELEBRATION_MYSTERY_BOX sorts after all MAXMANA keys because Y follows A in the second
		/// letter of that part. It has no plural or description variant.
		/// </summary>
		public static string CELEBRATION_MYSTERY_BOX = "CELEBRATION_MYSTERY_BOX";
		/// <summary>
		/// The POWERCHARGE keys mirror the MANACHARGE trio. CELEBRATION_PRIZE_ follows them
		/// because, after the shared P, O precedes R.
		/// </summary>
		public static string CELEBRATION_POWERCHARGE = "CELEBRATION_POWERCHARGE";
		public static string CELEBRATION_POWERCHARGES = "CELEBRATION_POWERCHARGES";
		public static string CELEBRATION_POWERCHARGE_DESCRIPTION = "CELEBRATION_POWERCHARGE_DESCRIPTION";
		/// <summary>
		/// The three PRIZE_YOU_HAVE keys differ only in their final word, EARNED, RECEIVED and
		/// UNLOCKED, and appear in that alphabetical order.
		/// </summary>
		public static string CELEBRATION_PRIZE_YOU_HAVE_EARNED = "CELEBRATION_PRIZE_YOU_HAVE_EARNED";
		public static string CELEBRATION_PRIZE_YOU_HAVE_RECEIVED = "CELEBRATION_PRIZE_YOU_HAVE_RECEIVED";
		public static string CELEBRATION_PRIZE_YOU_HAVE_UNLOCKED = "CELEBRATION_PRIZE_YOU_HAVE_UNLOCKED";
		/// <summary>
		/// CELEBRATION_SKILL precedes the SKINTOKEN keys because L precedes N at the fourth letter.
		/// In this group the description key is built on the plural,
		/// CELEBRATION_SKINTOKENS_DESCRIPTION, so appending _DESCRIPTION to the singular name does
		/// not give a declared value.
		/// </summary>
		public static string CELEBRATION_SKILL = "CELEBRATION_SKILL";
		public static string CELEBRATION_SKINTOKEN = "CELEBRATION_SKINTOKEN";
		public static string CELEBRATION_SKINTOKENS = "CELEBRATION_SKINTOKENS";
		public static string CELEBRATION_SKINTOKENS_DESCRIPTION = "CELEBRATION_SKINTOKENS_DESCRIPTION";
		/// <summary>
		/// TAP_TO_CONTINUE precedes TAP_TO_OPEN because C precedes O. Keys ending in
		/// TAP_TO_CONTINUE also exist under GAMEOVER_, STORYFRAME_ and TUT_; each is a separate
		/// string that changes independently.
		/// </summary>
		public static string CELEBRATION_TAP_TO_CONTINUE = "CELEBRATION_TAP_TO_CONTINUE";
		public static string CELEBRATION_TAP_TO_OPEN = "CELEBRATION_TAP_TO_OPEN";
		public static string CELEBRATION_TITAN_POWER_CAPACITY = "CELEBRATION_TITAN_POWER_CAPACITY";
		public static string CELEBRATION_TITAN_POWER_CAPACITY_DESCRIPTION = "CELEBRATION_TITAN_POWER_CAPACITY_DESCRIPTION";
		/// <summary>
		/// CELEBRATION_TOURNAMENT, its description and TOURNAMENT_ENDED show the prefix rule: the
		/// bare key comes first, then the longer keys ordered by the character after the shared
		/// underscore, D before E.
		/// </summary>
		public static string CELEBRATION_TOURNAMENT = "CELEBRATION_TOURNAMENT";
		public static string CELEBRATION_TOURNAMENT_DESCRIPTION = "CELEBRATION_TOURNAMENT_DESCRIPTION";
		public static string CELEBRATION_TOURNAMENT_ENDED = "CELEBRATION_TOURNAMENT_ENDED";
		/// <summary>
		/// CELEBRATION_TUTORIAL is a single key between the TOURNAMENT and XP_BOOSTER groups. It
		/// follows TOURNAMENT because, after the shared T, O precedes U.
		/// </summary>
		public static string CELEBRATION_TUTORIAL = "CELEBRATION_TUTORIAL";
		/// <summary>
		/// The XP_BOOSTER trio closes the CELEBRATION_ run with the same singular, plural,
		/// description layout as BP_BOOSTER.
		/// </summary>
		public static string CELEBRATION_XP_BOOSTER = "CELEBRATION_XP_BOOSTER";
		public static string CELEBRATION_XP_BOOSTERS = "CELEBRATION_XP_BOOSTERS";
		public static string CELEBRATION_XP_BOOSTER_DESCRIPTION = "CELEBRATION_XP_BOOSTER_DESCRIPTION";
		/// <summary>
		/// The CONFIRM_PURCHASE keys have no link in code to CANCEL_PURCHASE_BUTTON. BUTTON
		/// precedes POPUP_BODY and POPUP_TITLE because B precedes P after PURCHASE_.
		/// </summary>
		public static string CONFIRM_PURCHASE_BUTTON = "CONFIRM_PURCHASE_BUTTON";
		public static string CONFIRM_PURCHASE_POPUP_BODY = "CONFIRM_PURCHASE_POPUP_BODY";
		public static string CONFIRM_PURCHASE_POPUP_TITLE = "CONFIRM_PURCHASE_POPUP_TITLE";
		/// <summary>
		/// CURRENCY_GOLD_NAME and CURRENCY_TOKEN_NAME are followed by CURRENTLY_UPGRADE because,
		/// after the shared CURREN, C (67) precedes T (84).
		/// </summary>
		public static string CURRENCY_GOLD_NAME = "CURRENCY_GOLD_NAME";
		public static string CURRENCY_TOKEN_NAME = "CURRENCY_TOKEN_NAME";
		public static string CURRENTLY_UPGRADE = "CURRENTLY_UPGRADE";
		public static string DAILY_CHALLENGE_CLAIM = "DAILY_CHALLENGE_CLAIM";
		public static string DAILY_CHALLENGE_DOUBLE_UP = "DAILY_CHALLENGE_DOUBLE_UP";
		public static string DAILY_CHALLENGE_FACEBOOK_LOGGED_IN = "DAILY_CHALLENGE_FACEBOOK_LOGGED_IN";
		public static string DAILY_CHALLENGE_FACEBOOK_LOGIN = "DAILY_CHALLENGE_FACEBOOK_LOGIN";
		public static string DAILY_CHALLENGE_TITLE = "DAILY_CHALLENGE_TITLE";
		/// <summary>
		/// The DESTRUCTABLE_STAT_TYPE keys come in sets of three per stat word, ending in
		/// DESCRIPTION, GAIN and NAME in that order. For a stat word W the three values are
		/// DESTRUCTABLE_STAT_TYPE_W_DESCRIPTION, DESTRUCTABLE_STAT_TYPE_W_GAIN and
		/// DESTRUCTABLE_STAT_TYPE_W_NAME. For ATTACKSPEED that yields exactly the three strings
		/// declared here.
		/// </summary>
		public static string DESTRUCTABLE_STAT_TYPE_ATTACKSPEED_DESCRIPTION = "DESTRUCTABLE_STAT_TYPE_ATTACKSPEED_DESCRIPTION";
		public static string DESTRUCTABLE_STAT_TYPE_ATTACKSPEED_GAIN = "DESTRUCTABLE_STAT_TYPE_ATTACKSPEED_GAIN";
		public static string DESTRUCTABLE_STAT_TYPE_ATTACKSPEED_NAME = "DESTRUCTABLE_STAT_TYPE_ATTACKSPEED_NAME";
		/// <summary>
		/// HEADCOUNT precedes HEALTH because D precedes L after the shared HEA. None of the stat
		/// words in this group contains an inner underscore, so the stat word is always the text
		/// between DESTRUCTABLE_STAT_TYPE_ and the last underscore.
		/// </summary>
		public static string DESTRUCTABLE_STAT_TYPE_HEADCOUNT_DESCRIPTION = "DESTRUCTABLE_STAT_TYPE_HEADCOUNT_DESCRIPTION";
		public static string DESTRUCTABLE_STAT_TYPE_HEADCOUNT_GAIN = "DESTRUCTABLE_STAT_TYPE_HEADCOUNT_GAIN";
		public static string DESTRUCTABLE_STAT_TYPE_HEADCOUNT_NAME = "DESTRUCTABLE_STAT_TYPE_HEADCOUNT_NAME";
		public static string DESTRUCTABLE_STAT_TYPE_HEALTH_DESCRIPTION = "DESTRUCTABLE_STAT_TYPE_HEALTH_DESCRIPTION";
		public static string DESTRUCTABLE_STAT_TYPE_HEALTH_GAIN = "DESTRUCTABLE_STAT_TYPE_HEALTH_GAIN";
		public static string DESTRUCTABLE_STAT_TYPE_HEALTH_NAME = "DESTRUCTABLE_STAT_TYPE_HEALTH_NAME";
		/// <summary>
		/// MANACOST precedes MANAPRATTACK because C precedes P after MANA, and both precede
		/// MOVEMENTSPEED because A precedes O at the second letter. MANAPRATTACK is used exactly as
		/// written in both name and value.
		/// </summary>
		public static string DESTRUCTABLE_STAT_TYPE_MANACOST_DESCRIPTION = "DESTRUCTABLE_STAT_TYPE_MANACOST_DESCRIPTION";
		public static string DESTRUCTABLE_STAT_TYPE_MANACOST_GAIN = "DESTRUCTABLE_STAT_TYPE_MANACOST_GAIN";
		public static string DESTRUCTABLE_STAT_TYPE_MANACOST_NAME = "DESTRUCTABLE_STAT_TYPE_MANACOST_NAME";
		public static string DESTRUCTABLE_STAT_TYPE_MANAPRATTACK_DESCRIPTION = "DESTRUCTABLE_STAT_TYPE_MANAPRATTACK_DESCRIPTION";
		public static string DESTRUCTABLE_STAT_TYPE_MANAPRATTACK_GAIN = "DESTRUCTABLE_STAT_TYPE_MANAPRATTACK_GAIN";
		public static string DESTRUCTABLE_STAT_TYPE_MANAPRATTACK_NAME = "DESTRUCTABLE_STAT_TYPE_MANAPRATTACK_NAME";
		public static string DESTRUCTABLE_STAT_TYPE_MOVEMENTSPEED_DESCRIPTION = "DESTRUCTABLE_STAT_TYPE_MOVEMENTSPEED_DESCRIPTION";
		public static string DESTRUCTABLE_STAT_TYPE_MOVEMENTSPEED_GAIN = "DESTRUCTABLE_STAT_TYPE_MOVEMENTSPEED_GAIN";
		public static string DESTRUCTABLE_STAT_TYPE_MOVEMENTSPEED_NAME = "DESTRUCTABLE_STAT_TYPE_MOVEMENTSPEED_NAME";
		/// <summary>
		/// RANGE and VILLAGEDAMAGE finish the group. Eight stat words appear, each with exactly the
		/// three endings, so the group holds twenty-four keys.
		/// </summary>
		public static string DESTRUCTABLE_STAT_TYPE_RANGE_DESCRIPTION = "DESTRUCTABLE_STAT_TYPE_RANGE_DESCRIPTION";
		public static string DESTRUCTABLE_STAT_TYPE_RANGE_GAIN = "DESTRUCTABLE_STAT_TYPE_RANGE_GAIN";
		public static string DESTRUCTABLE_STAT_TYPE_RANGE_NAME = "DESTRUCTABLE_STAT_TYPE_RANGE_NAME";
		public static string DESTRUCTABLE_STAT_TYPE_VILLAGEDAMAGE_DESCRIPTION = "DESTRUCTABLE_STAT_TYPE_VILLAGEDAMAGE_DESCRIPTION";
		public static string DESTRUCTABLE_STAT_TYPE_VILLAGEDAMAGE_GAIN = "DESTRUCTABLE_STAT_TYPE_VILLAGEDAMAGE_GAIN";
		public static string DESTRUCTABLE_STAT_TYPE_VILLAGEDAMAGE_NAME = "DESTRUCTABLE_STAT_TYPE_VILLAGEDAMAGE_NAME";
		/// <summary>
		/// DOUBLE_UP_GAME_OVER sorts after the DESTRUCTABLE_ keys because O follows E at the second
		/// letter. Apart from DAILY_CHALLENGE_DOUBLE_UP, no other key contains the text DOUBLE_UP.
		/// </summary>
		public static string DOUBLE_UP_GAME_OVER = "DOUBLE_UP_GAME_OVER";
		/// <summary>
		/// The six EMOTES_ keys run in plain alphabetical order of their last part. WELL_PLAYED
		/// precedes WOW because E precedes O; the underscore inside WELL_PLAYED is never reached by
		/// the comparison.
		/// </summary>
		public static string EMOTES_GOOD_LUCK = "EMOTES_GOOD_LUCK";
		public static string EMOTES_GREETINGS = "EMOTES_GREETINGS";
		public static string EMOTES_OOPS = "EMOTES_OOPS";
		public static string EMOTES_THANK_YOU = "EMOTES_THANK_YOU";
		public static string EMOTES_WELL_PLAYED = "EMOTES_WELL_PLAYED";
		public static string EMOTES_WOW = "EMOTES_WOW";
		/// <summary>
		/// The ERROR_POPUP_NOT_ENOUGH_CURRENCY keys are a different set from the
		/// NOT_ENOUGH_CURRENCY_POPUP keys further down. Their values differ, so code must name the
		/// set it means.
		/// </summary>
		public static string ERROR_POPUP_NOT_ENOUGH_CURRENCY_BODY = "ERROR_POPUP_NOT_ENOUGH_CURRENCY_BODY";
		public static string ERROR_POPUP_NOT_ENOUGH_CURRENCY_OK = "ERROR_POPUP_NOT_ENOUGH_CURRENCY_OK";
		public static string ERROR_POPUP_NOT_ENOUGH_CURRENCY_TITLE = "ERROR_POPUP_NOT_ENOUGH_CURRENCY_TITLE";
		public static string FACEBOOK_BUTTON_LOGIN = "FACEBOOK_BUTTON_LOGIN";
		public static string FACEBOOK_BUTTON_LOGOUT = "FACEBOOK_BUTTON_LOGOUT";
		public static string FACEBOOK_FAILED_TO_CONNECT_DESCRIPTION = "FACEBOOK_FAILED_TO_CONNECT_DESCRIPTION";
		public static string FACEBOOK_FAILED_TO_CONNECT_TITLE = "FACEBOOK_FAILED_TO_CONNECT_TITLE";
		public static string FADE_LOADING = "FADE_LOADING";
		/// <summary>
		/// FRONT_SCREEN_PLAY_BUTTON and FRONT_SCREEN_TITAN_SELECT_BUTTON are ordered by P against
		/// T.
		/// </summary>
		public static string FRONT_SCREEN_PLAY_BUTTON = "FRONT_SCREEN_PLAY_BUTTON";
		public static string FRONT_SCREEN_TITAN_SELECT_BUTTON = "FRONT_SCREEN_TITAN_SELECT_BUTTON";
		/// <summary>
		/// GAMEOVER_TAP_TO_CONTINUE has no underscore after GAME, so it sorts ahead of every GAME_
		/// key: O (79) precedes underscore (95). Despite the similar names, it and the GAME_OVER_
		/// keys are unrelated strings.
		/// </summary>
		public static string GAMEOVER_TAP_TO_CONTINUE = "GAMEOVER_TAP_TO_CONTINUE";
		public static string GAME_IN_PROGRESS_DESCRIPTION = "GAME_IN_PROGRESS_DESCRIPTION";
		public static string GAME_IN_PROGRESS_TITLE = "GAME_IN_PROGRESS_TITLE";
		/// <summary>
		/// The GAME_OVER_ keys run BP_ACTIVE, DEFEAT, the three SCREEN_ keys (GOLD, MMR, TOKENS),
		/// VICTORY and WINSTREAK, each placed by its first differing letter.
		/// </summary>
		public static string GAME_OVER_BP_ACTIVE = "GAME_OVER_BP_ACTIVE";
		public static string GAME_OVER_DEFEAT = "GAME_OVER_DEFEAT";
		public static string GAME_OVER_SCREEN_GOLD_EARNED = "GAME_OVER_SCREEN_GOLD_EARNED";
		public static string GAME_OVER_SCREEN_MMR_EARNED = "GAME_OVER_SCREEN_MMR_EARNED";
		public static string GAME_OVER_SCREEN_TOKENS_EARNED = "GAME_OVER_SCREEN_TOKENS_EARNED";
		public static string GAME_OVER_VICTORY = "GAME_OVER_VICTORY";
		public static string GAME_OVER_WINSTREAK = "GAME_OVER_WINSTREAK";
		/// <summary>
		/// GAME_TIP numbers span 0 to 14, but there is no field for 4 or 9. Building "GAME_TIP_" +
		/// i for i from 0 to 14 gives thirteen declared values and two, GAME_TIP_4 and GAME_TIP_9,
		/// that match nothing here. Ordinal order also places GAME_TIP_10 through GAME_TIP_14
		/// between GAME_TIP_1 and GAME_TIP_2, because '1' precedes '2' and the following digit is
		/// compared only after that.
		/// </summary>
		public static string GAME_TIP_0 = "GAME_TIP_0";
		public static string GAME_TIP_1 = "GAME_TIP_1";
		public static string GAME_TIP_10 = "GAME_TIP_10";
		public static string GAME_TIP_11 = "GAME_TIP_11";
		public static string GAME_TIP_12 = "GAME_TIP_12";
		public static string GAME_TIP_13 = "GAME_TIP_13";
		public static string GAME_TIP_14 = "GAME_TIP_14";
		public static string GAME_TIP_2 = "GAME_TIP_2";
		public static string GAME_TIP_3 = "GAME_TIP_3";
		public static string GAME_TIP_5 = "GAME_TIP_5";
		public static string GAME_TIP_6 = "GAME_TIP_6";
		public static string GAME_TIP_7 = "GAME_TIP_7";
		public static string GAME_TIP_8 = "GAME_TIP_8";
		/// <summary>
		/// GOOGLE_PLAY_BUTTON_LOGIN and GOOGLE_PLAY_BUTTON_LOGOUT use the same LOGIN and LOGOUT
		/// endings as the FACEBOOK_BUTTON pair, but the two pairs are independent strings.
		/// </summary>
		public static string GOOGLE_PLAY_BUTTON_LOGIN = "GOOGLE_PLAY_BUTTON_LOGIN";
		public static string GOOGLE_PLAY_BUTTON_LOGOUT = "GOOGLE_PLAY_BUTTON_LOGOUT";
		/// <summary>
		/// IAP_COINTIER and IAP_RUNETIER each run from 1 to 4, with the digit joined directly to
		/// TIER, so coin tier 2 is IAP_COINTIER2_TITLE. COIN keys precede RUNE keys, and both
		/// precede IAP_SHOP_, because C &lt; R &lt; S.
		/// </summary>
		public static string IAP_COINTIER1_TITLE = "IAP_COINTIER1_TITLE";
		public static string IAP_COINTIER2_TITLE = "IAP_COINTIER2_TITLE";
		public static string IAP_COINTIER3_TITLE = "IAP_COINTIER3_TITLE";
		public static string IAP_COINTIER4_TITLE = "IAP_COINTIER4_TITLE";
		public static string IAP_RUNETIER1_TITLE = "IAP_RUNETIER1_TITLE";
		public static string IAP_RUNETIER2_TITLE = "IAP_RUNETIER2_TITLE";
		public static string IAP_RUNETIER3_TITLE = "IAP_RUNETIER3_TITLE";
		public static string IAP_RUNETIER4_TITLE = "IAP_RUNETIER4_TITLE";
		/// <summary>
		/// IAP_SHOP_RETRY is the bare key, so by the prefix rule it precedes IAP_SHOP_RETRY_MESSAGE
		/// and IAP_SHOP_RETRY_TITLE.
		/// </summary>
		public static string IAP_SHOP_RETRY = "IAP_SHOP_RETRY";
		public static string IAP_SHOP_RETRY_MESSAGE = "IAP_SHOP_RETRY_MESSAGE";
		public static string IAP_SHOP_RETRY_TITLE = "IAP_SHOP_RETRY_TITLE";
		/// <summary>
		/// The INGAME_ keys sort by the word after the prefix: ATTEMPT, DISCONNECT, IMMUNE, LOCAL,
		/// NOT, NO_, RETRY, SURRENDER, WARNING. INGAME_NOT_ENOUGH_MANA precedes
		/// INGAME_NO_ENEMY_TARGETS because, after the shared NO, T (84) precedes underscore (95).
		/// </summary>
		public static string INGAME_ATTEMPT_RECONNECT = "INGAME_ATTEMPT_RECONNECT";
		public static string INGAME_DISCONNECT_DIALOG_BUTTON = "INGAME_DISCONNECT_DIALOG_BUTTON";
		public static string INGAME_DISCONNECT_DIALOG_DESCRIPTION = "INGAME_DISCONNECT_DIALOG_DESCRIPTION";
		public static string INGAME_DISCONNECT_DIALOG_TITLE = "INGAME_DISCONNECT_DIALOG_TITLE";
		public static string INGAME_IMMUNE = "INGAME_IMMUNE";
		public static string INGAME_LOCAL_USERNAME = "INGAME_LOCAL_USERNAME";
		public static string INGAME_NOT_ENOUGH_MANA = "INGAME_NOT_ENOUGH_MANA";
		public static string INGAME_NO_ENEMY_TARGETS = "INGAME_NO_ENEMY_TARGETS";
		public static string INGAME_NO_FRIENDLY_TARGETS = "INGAME_NO_FRIENDLY_TARGETS";
		/// <summary>
		/// INGAME_NO_TARGETS comes after NO_ENEMY_TARGETS and NO_FRIENDLY_TARGETS because, at that
		/// position, T follows E and F. The three are separate strings, and this class defines no
		/// fallback among them.
		/// </summary>
		public static string INGAME_NO_TARGETS = "INGAME_NO_TARGETS";
		public static string INGAME_RETRY_DIALOG_BUTTON = "INGAME_RETRY_DIALOG_BUTTON";
		public static string INGAME_RETRY_DIALOG_DESCRIPTION = "INGAME_RETRY_DIALOG_DESCRIPTION";
		public static string INGAME_RETRY_DIALOG_TITLE = "INGAME_RETRY_DIALOG_TITLE";
		/// <summary>
		/// In the SURRENDER_DIALOG keys, BUTTON_NO comes before BUTTON_YES, and both come before
		/// DESCRIPTION and TITLE because B precedes D and T.
		/// </summary>
		public static string INGAME_SURRENDER_DIALOG_BUTTON_NO = "INGAME_SURRENDER_DIALOG_BUTTON_NO";
		public static string INGAME_SURRENDER_DIALOG_BUTTON_YES = "INGAME_SURRENDER_DIALOG_BUTTON_YES";
		public static string INGAME_SURRENDER_DIALOG_DESCRIPTION = "INGAME_SURRENDER_DIALOG_DESCRIPTION";
		public static string INGAME_SURRENDER_DIALOG_TITLE = "INGAME_SURRENDER_DIALOG_TITLE";
		public static string INGAME_WARNING_BAD_CONNECTION = "INGAME_WARNING_BAD_CONNECTION";
		/// <summary>
		/// ISLAND_OUTFIT_UNLOCKED and UNLOCKED_INFO precede UNLOCK_BUTTON because, after UNLOCK, E
		/// (69) precedes underscore (95). For the same reason, NOT_AVAILABLE precedes
		/// NOT_AVAILABLE_INFO by the prefix rule.
		/// </summary>
		public static string ISLAND_OUTFIT_INFO = "ISLAND_OUTFIT_INFO";
		public static string ISLAND_OUTFIT_MASTERY = "ISLAND_OUTFIT_MASTERY";
		public static string ISLAND_OUTFIT_NOT_AVAILABLE = "ISLAND_OUTFIT_NOT_AVAILABLE";
		public static string ISLAND_OUTFIT_NOT_AVAILABLE_INFO = "ISLAND_OUTFIT_NOT_AVAILABLE_INFO";
		public static string ISLAND_OUTFIT_PROGRESS_INFO = "ISLAND_OUTFIT_PROGRESS_INFO";
		public static string ISLAND_OUTFIT_TITLE = "ISLAND_OUTFIT_TITLE";
		public static string ISLAND_OUTFIT_UNLOCKED = "ISLAND_OUTFIT_UNLOCKED";
		public static string ISLAND_OUTFIT_UNLOCKED_INFO = "ISLAND_OUTFIT_UNLOCKED_INFO";
		public static string ISLAND_OUTFIT_UNLOCK_BUTTON = "ISLAND_OUTFIT_UNLOCK_BUTTON";
		/// <summary>
		/// The LEADERBOARD_TAB_BUTTON_ keys precede the LEADERBOARD_TOP_CELL_ keys because A
		/// precedes O. Inside each group the endings (COUNTRY, WEEKLY, WORLD; and
		/// COUNTRY_DESCRIPTION, RATING, WORLD_DESCRIPTION) follow alphabetical order.
		/// </summary>
		public static string LEADERBOARD_CELL_RANK = "LEADERBOARD_CELL_RANK";
		public static string LEADERBOARD_TAB_BUTTON_COUNTRY = "LEADERBOARD_TAB_BUTTON_COUNTRY";
		public static string LEADERBOARD_TAB_BUTTON_WEEKLY = "LEADERBOARD_TAB_BUTTON_WEEKLY";
		public static string LEADERBOARD_TAB_BUTTON_WORLD = "LEADERBOARD_TAB_BUTTON_WORLD";
		public static string LEADERBOARD_TOP_CELL_COUNTRY_DESCRIPTION = "LEADERBOARD_TOP_CELL_COUNTRY_DESCRIPTION";
		public static string LEADERBOARD_TOP_CELL_RATING = "LEADERBOARD_TOP_CELL_RATING";
		public static string LEADERBOARD_TOP_CELL_WORLD_DESCRIPTION = "LEADERBOARD_TOP_CELL_WORLD_DESCRIPTION";
		/// <summary>
		/// LEVEL_UP_REWARDS_LOCK_TEXT and LEVEL_UP_REWARDS_LOCK_TITLE come before
		/// LEVEL_UP_REWARD_CELL_TITLE because, after REWARD, S precedes underscore.
		/// MAX_REWARD_CELL_TITLE leads the group because M precedes R.
		/// </summary>
		public static string LEVEL_UP_MAX_REWARD_CELL_TITLE = "LEVEL_UP_MAX_REWARD_CELL_TITLE";
		public static string LEVEL_UP_REWARDS_LOCK_TEXT = "LEVEL_UP_REWARDS_LOCK_TEXT";
		public static string LEVEL_UP_REWARDS_LOCK_TITLE = "LEVEL_UP_REWARDS_LOCK_TITLE";
		public static string LEVEL_UP_REWARD_CELL_TITLE = "LEVEL_UP_REWARD_CELL_TITLE";
		/// <summary>
		/// The LOADSCENE_ keys sort as AUTHENTICATING, CHECKING_ASSETS, LOADING_ASSETS and
		/// STATIC_DATA. This is alphabetical order only and says nothing about any sequence of
		/// steps.
		/// </summary>
		public static string LOADSCENE_AUTHENTICATING = "LOADSCENE_AUTHENTICATING";
		public static string LOADSCENE_CHECKING_ASSETS = "LOADSCENE_CHECKING_ASSETS";
		public static string LOADSCENE_LOADING_ASSETS = "LOADSCENE_LOADING_ASSETS";
		public static string LOADSCENE_STATIC_DATA = "LOADSCENE_STATIC_DATA";
		/// <summary>
		/// LOBBY_SCREEN_LOOKING_FOR_OPPONENT_STATUS falls between LOADSCENE and LOGIN because A
		/// &lt; B &lt; G at the third letter.
		/// </summary>
		public static string LOBBY_SCREEN_LOOKING_FOR_OPPONENT_STATUS = "LOBBY_SCREEN_LOOKING_FOR_OPPONENT_STATUS";
		/// <summary>
		/// LOGIN_SCREEN_FACEBOOK and LOGIN_SCREEN_GUEST are independent of FACEBOOK_BUTTON_LOGIN,
		/// so changing one value leaves the others as they are.
		/// </summary>
		public static string LOGIN_SCREEN_FACEBOOK = "LOGIN_SCREEN_FACEBOOK";
		public static string LOGIN_SCREEN_GUEST = "LOGIN_SCREEN_GUEST";
		/// <summary>
		/// MANA_BUNDLE is the bare key and leads its group. The sized variants come in BODY and
		/// TITLE pairs ordered LARGE, MEDIUM, ONE, SMALL, which is alphabetical rather than by
		/// size, so a position in entries says nothing about bundle size.
		/// </summary>
		public static string MANA_BUNDLE = "MANA_BUNDLE";
		public static string MANA_BUNDLE_LARGE_BODY = "MANA_BUNDLE_LARGE_BODY";
		public static string MANA_BUNDLE_LARGE_TITLE = "MANA_BUNDLE_LARGE_TITLE";
		public static string MANA_BUNDLE_MEDIUM_BODY = "MANA_BUNDLE_MEDIUM_BODY";
		public static string MANA_BUNDLE_MEDIUM_TITLE = "MANA_BUNDLE_MEDIUM_TITLE";
		public static string MANA_BUNDLE_ONE_BODY = "MANA_BUNDLE_ONE_BODY";
		public static string MANA_BUNDLE_ONE_TITLE = "MANA_BUNDLE_ONE_TITLE";
		public static string MANA_BUNDLE_SMALL_BODY = "MANA_BUNDLE_SMALL_BODY";
		public static string MANA_BUNDLE_SMALL_TITLE = "MANA_BUNDLE_SMALL_TITLE";
		/// <summary>
		/// MANA_CLOSE_TEXT, MANA_TUTORIAL_BODY1 and MANA_TUTORIAL_TITLE follow the bundles because
		/// B &lt; C &lt; T. BODY1 carries its digit with no underscore.
		/// </summary>
		public static string MANA_CLOSE_TEXT = "MANA_CLOSE_TEXT";
		public static string MANA_TUTORIAL_BODY1 = "MANA_TUTORIAL_BODY1";
		public static string MANA_TUTORIAL_TITLE = "MANA_TUTORIAL_TITLE";
		/// <summary>
		/// MAX_UPGRADE sorts after every MANA_ key because X (88) follows N (78) at the third
		/// letter.
		/// </summary>
		public static string MAX_UPGRADE = "MAX_UPGRADE";
		public static string MINI_MSYTERYBOX_LABEL = "MINI_MSYTERYBOX_LABEL";
		/// <summary>
		/// The MYSTERYBOX_ keys, written without an inner underscore, come before the MYSTERY_BOX_
		/// keys because B (66) precedes underscore (95). Both prefixes exist side by side as
		/// separate sets.
		/// </summary>
		public static string MYSTERYBOX_REWARDS_POPUP_DESCRIPTION = "MYSTERYBOX_REWARDS_POPUP_DESCRIPTION";
		public static string MYSTERYBOX_REWARDS_POPUP_ITEM_RANDOM = "MYSTERYBOX_REWARDS_POPUP_ITEM_RANDOM";
		public static string MYSTERYBOX_REWARDS_POPUP_ITEM_RUNE = "MYSTERYBOX_REWARDS_POPUP_ITEM_RUNE";
		public static string MYSTERYBOX_REWARDS_POPUP_ITEM_TOKENS = "MYSTERYBOX_REWARDS_POPUP_ITEM_TOKENS";
		public static string MYSTERYBOX_REWARDS_POPUP_LEFT_TITLE = "MYSTERYBOX_REWARDS_POPUP_LEFT_TITLE";
		public static string MYSTERYBOX_REWARDS_POPUP_RIGHT_TITLE = "MYSTERYBOX_REWARDS_POPUP_RIGHT_TITLE";
		/// <summary>
		/// Each of MYSTERYBOX_SHOP_BUNDLE_1 to _3 has a DESCRIPTION key and a NAME key, with the
		/// digit set off by underscores, so bundle 2's name is MYSTERYBOX_SHOP_BUNDLE_2_NAME.
		/// HEADER and REWARDS_BUTTON follow because B precedes H and R.
		/// </summary>
		public static string MYSTERYBOX_SHOP_BUNDLE_1_DESCRIPTION = "MYSTERYBOX_SHOP_BUNDLE_1_DESCRIPTION";
		public static string MYSTERYBOX_SHOP_BUNDLE_1_NAME = "MYSTERYBOX_SHOP_BUNDLE_1_NAME";
		public static string MYSTERYBOX_SHOP_BUNDLE_2_DESCRIPTION = "MYSTERYBOX_SHOP_BUNDLE_2_DESCRIPTION";
		public static string MYSTERYBOX_SHOP_BUNDLE_2_NAME = "MYSTERYBOX_SHOP_BUNDLE_2_NAME";
		public static string MYSTERYBOX_SHOP_BUNDLE_3_DESCRIPTION = "MYSTERYBOX_SHOP_BUNDLE_3_DESCRIPTION";
		public static string MYSTERYBOX_SHOP_BUNDLE_3_NAME = "MYSTERYBOX_SHOP_BUNDLE_3_NAME";
		public static string MYSTERYBOX_SHOP_HEADER = "MYSTERYBOX_SHOP_HEADER";
		public static string MYSTERYBOX_SHOP_REWARDS_BUTTON = "MYSTERYBOX_SHOP_REWARDS_BUTTON";
		/// <summary>
		/// The MYSTERY_BOX_CLAIM_POPUP keys run MESSAGE, OK_BUTTON, TITLE, the same endings as the
		/// ANCIENT_NOT_ENOUGH_TOKENS popup keys.
		/// </summary>
		public static string MYSTERY_BOX_CLAIM_POPUP_MESSAGE = "MYSTERY_BOX_CLAIM_POPUP_MESSAGE";
		public static string MYSTERY_BOX_CLAIM_POPUP_OK_BUTTON = "MYSTERY_BOX_CLAIM_POPUP_OK_BUTTON";
		public static string MYSTERY_BOX_CLAIM_POPUP_TITLE = "MYSTERY_BOX_CLAIM_POPUP_TITLE";
		/// <summary>
		/// NEXT_LEVEL_UPGRADE precedes the NOTIFICATION_ keys because E precedes O. NONE, declared
		/// at the top, would fall between them if it were part of this run.
		/// </summary>
		public static string NEXT_LEVEL_UPGRADE = "NEXT_LEVEL_UPGRADE";
		/// <summary>
		/// The NOTIFICATION_ keys precede the NOT_ENOUGH_ keys because, after NOT, I (73) comes
		/// before underscore (95). Within NOTIFICATION_, DAILYCHALLENGE, POPUP and TOURNAMENT_24
		/// sort as D &lt; P &lt; T.
		/// </summary>
		public static string NOTIFICATION_DAILYCHALLENGE_REMINDER_TEXT = "NOTIFICATION_DAILYCHALLENGE_REMINDER_TEXT";
		public static string NOTIFICATION_DAILYCHALLENGE_REMINDER_TITLE = "NOTIFICATION_DAILYCHALLENGE_REMINDER_TITLE";
		public static string NOTIFICATION_POPUP_MESSAGE = "NOTIFICATION_POPUP_MESSAGE";
		public static string NOTIFICATION_POPUP_NO_BUTTON = "NOTIFICATION_POPUP_NO_BUTTON";
		public static string NOTIFICATION_POPUP_TITLE = "NOTIFICATION_POPUP_TITLE";
		public static string NOTIFICATION_POPUP_YES_BUTTON = "NOTIFICATION_POPUP_YES_BUTTON";
		/// <summary>
		/// In NOTIFICATION_TOURNAMENT_24 the number 24 is only text inside the key; nothing in this
		/// class reads it as a value.
		/// </summary>
		public static string NOTIFICATION_TOURNAMENT_24_TEXT = "NOTIFICATION_TOURNAMENT_24_TEXT";
		public static string NOTIFICATION_TOURNAMENT_24_TITLE = "NOTIFICATION_TOURNAMENT_24_TITLE";
		/// <summary>
		/// NOT_ENOUGH_CURRENCY_POPUP_BODY_BUY precedes BODY_YOU_NEED because B precedes Y, and
		/// CANCEL and TITLE follow.
		/// </summary>
		public static string NOT_ENOUGH_CURRENCY_POPUP_BODY_BUY = "NOT_ENOUGH_CURRENCY_POPUP_BODY_BUY";
		public static string NOT_ENOUGH_CURRENCY_POPUP_BODY_YOU_NEED = "NOT_ENOUGH_CURRENCY_POPUP_BODY_YOU_NEED";
		public static string NOT_ENOUGH_CURRENCY_POPUP_CANCEL = "NOT_ENOUGH_CURRENCY_POPUP_CANCEL";
		public static string NOT_ENOUGH_CURRENCY_POPUP_TITLE = "NOT_ENOUGH_CURRENCY_POPUP_TITLE";
		/// <summary>
		/// POPOUP_RETRY and POPUP_OK differ at the fourth letter, O (79) against U (85), so
		/// POPOUP_RETRY comes first. Name and value both keep POPOUP as written, so the string
		/// POPUP_RETRY matches neither key.
		/// </summary>
		public static string POPOUP_RETRY = "POPOUP_RETRY";
		public static string POPUP_OK = "POPUP_OK";
		public static string PRIVACY_BUTTON = "PRIVACY_BUTTON";
		/// <summary>
		/// The PROFILE_POPUP keys sort LEVEL_UP_REWARDS_TAB, NEXT_LEVEL, UPGRADES_TAB, because L
		/// &lt; N &lt; U.
		/// </summary>
		public static string PROFILE_POPUP_LEVEL_UP_REWARDS_TAB = "PROFILE_POPUP_LEVEL_UP_REWARDS_TAB";
		public static string PROFILE_POPUP_NEXT_LEVEL = "PROFILE_POPUP_NEXT_LEVEL";
		public static string PROFILE_POPUP_UPGRADES_TAB = "PROFILE_POPUP_UPGRADES_TAB";
		/// <summary>
		/// PURCHASE_ANCIENT leads its group because A comes first. PURCHASE_CANCELED_ERROR precedes
		/// PURCHASE_CANCELED_ERROR_MESSAGE by the prefix rule, and REMOVE_ADS closes the group.
		/// </summary>
		public static string PURCHASE_ANCIENT_UPGRADE_NOT_ENOUGH_COINS = "PURCHASE_ANCIENT_UPGRADE_NOT_ENOUGH_COINS";
		public static string PURCHASE_CANCELED_ERROR = "PURCHASE_CANCELED_ERROR";
		public static string PURCHASE_CANCELED_ERROR_MESSAGE = "PURCHASE_CANCELED_ERROR_MESSAGE";
		public static string PURCHASE_REMOVE_ADS = "PURCHASE_REMOVE_ADS";
		/// <summary>
		/// QUIT_POPUP_DESCRIPTION and QUIT_POPUP_TITLE are the only keys beginning with Q.
		/// </summary>
		public static string QUIT_POPUP_DESCRIPTION = "QUIT_POPUP_DESCRIPTION";
		public static string QUIT_POPUP_TITLE = "QUIT_POPUP_TITLE";
		/// <summary>
		/// REMOVES_ADS and PURCHASE_REMOVE_ADS are separate strings with different text.
		/// REMOVES_ADS sorts before RENAME_ because M precedes N.
		/// </summary>
		public static string REMOVES_ADS = "REMOVES_ADS";
		/// <summary>
		/// The RENAME_POPUP_ keys include two VALIDATE_ entries, NAME_VALIDATE and PROFANITY,
		/// ordered N &lt; P. DEFAULT_EMPTY is an ordinary key whose value is its own name, not
		/// string.Empty as with NONE.
		/// </summary>
		public static string RENAME_POPUP_CANCEL = "RENAME_POPUP_CANCEL";
		public static string RENAME_POPUP_DEFAULT_EMPTY = "RENAME_POPUP_DEFAULT_EMPTY";
		public static string RENAME_POPUP_MESSAGE = "RENAME_POPUP_MESSAGE";
		public static string RENAME_POPUP_OK = "RENAME_POPUP_OK";
		public static string RENAME_POPUP_TITLE = "RENAME_POPUP_TITLE";
		public static string RENAME_POPUP_VALIDATE_NAME_VALIDATE = "RENAME_POPUP_VALIDATE_NAME_VALIDATE";
		public static string RENAME_POPUP_VALIDATE_PROFANITY = "RENAME_POPUP_VALIDATE_PROFANITY";
		/// <summary>
		/// Several SERVER_ keys come as a bare key plus a _MESSAGE form, for example SERVER_TIMEOUT
		/// and SERVER_TIMEOUT_MESSAGE, with the bare one first by the prefix rule. The
		/// SERVER_ERROR_MATCH_ keys fall between SERVER_ERROR and SERVER_ERROR_MESSAGE because,
		/// after M, A precedes E.
		/// </summary>
		public static string SERVER_COULD_NOT_CONNECT = "SERVER_COULD_NOT_CONNECT";
		public static string SERVER_COULD_NOT_CONNECT_MESSAGE = "SERVER_COULD_NOT_CONNECT_MESSAGE";
		public static string SERVER_ERROR = "SERVER_ERROR";
		public static string SERVER_ERROR_MATCH_NOT_STARTED_MATCH_MESSAGE = "SERVER_ERROR_MATCH_NOT_STARTED_MATCH_MESSAGE";
		public static string SERVER_ERROR_MATCH_NOT_STARTED_MATCH_TITLE = "SERVER_ERROR_MATCH_NOT_STARTED_MATCH_TITLE";
		public static string SERVER_ERROR_MESSAGE = "SERVER_ERROR_MESSAGE";
		/// <summary>
		/// SERVER_RUNNING_OLD_VERION and its _MESSAGE form keep the spelling VERION in both name
		/// and value, so the key text is exactly what appears here.
		/// </summary>
		public static string SERVER_RUNNING_OLD_VERION = "SERVER_RUNNING_OLD_VERION";
		public static string SERVER_RUNNING_OLD_VERION_MESSAGE = "SERVER_RUNNING_OLD_VERION_MESSAGE";
		/// <summary>
		/// SERVER_SETTINGS_UPDATED puts MESSAGE before TITLE purely because M precedes T.
		/// </summary>
		public static string SERVER_SETTINGS_UPDATED_MESSAGE = "SERVER_SETTINGS_UPDATED_MESSAGE";
		public static string SERVER_SETTINGS_UPDATED_TITLE = "SERVER_SETTINGS_UPDATED_TITLE";
		public static string SERVER_TIMEOUT = "SERVER_TIMEOUT";
		public static string SERVER_TIMEOUT_MESSAGE = "SERVER_TIMEOUT_MESSAGE";
		/// <summary>
		/// SERVER_UPDATE_APP has a bare form plus _BUTTON and _MESSAGE forms. It closes the SERVER_
		/// run before SETTINGS_ because R precedes T at the third letter.
		/// </summary>
		public static string SERVER_UPDATE_APP = "SERVER_UPDATE_APP";
		public static string SERVER_UPDATE_APP_BUTTON = "SERVER_UPDATE_APP_BUTTON";
		public static string SERVER_UPDATE_APP_MESSAGE = "SERVER_UPDATE_APP_MESSAGE";
		/// <summary>
		/// The SETTINGS_POPUP_ keys sort MUSIC, NOTIFICATIONS, SOUND_EFFECTS, because M &lt; N &lt;
		/// S.
		/// </summary>
		public static string SETTINGS_POPUP_MUSIC = "SETTINGS_POPUP_MUSIC";
		public static string SETTINGS_POPUP_NOTIFICATIONS = "SETTINGS_POPUP_NOTIFICATIONS";
		public static string SETTINGS_POPUP_SOUND_EFFECTS = "SETTINGS_POPUP_SOUND_EFFECTS";
		/// <summary>
		/// SHOP_CURENT_BOOST precedes SHOP_CURRENCY_BUY because, after CUR, E (69) precedes R (82).
		/// SHOP_CURRENCY_BUY precedes SHOP_CURRENTLY_OWNED because, after CURREN, C precedes T.
		/// SHOP_POPUP_CURENCY_TAB likewise keeps its spelling in both name and value.
		/// </summary>
		public static string SHOP_CONSUMABLES_LOCK_TEXT = "SHOP_CONSUMABLES_LOCK_TEXT";
		public static string SHOP_CONSUMABLES_LOCK_TITLE = "SHOP_CONSUMABLES_LOCK_TITLE";
		public static string SHOP_CURENT_BOOST = "SHOP_CURENT_BOOST";
		public static string SHOP_CURRENCY_BUY = "SHOP_CURRENCY_BUY";
		public static string SHOP_CURRENTLY_OWNED = "SHOP_CURRENTLY_OWNED";
		/// <summary>
		/// The four SHOP_DIVIDER_ keys sort BOOSTERS, MANA_CHARGES, TITAN_POWER_CHARGES,
		/// VIDEO_BOOSTERS. Their position in entries follows only the alphabet.
		/// </summary>
		public static string SHOP_DIVIDER_BOOSTERS = "SHOP_DIVIDER_BOOSTERS";
		public static string SHOP_DIVIDER_MANA_CHARGES = "SHOP_DIVIDER_MANA_CHARGES";
		public static string SHOP_DIVIDER_TITAN_POWER_CHARGES = "SHOP_DIVIDER_TITAN_POWER_CHARGES";
		public static string SHOP_DIVIDER_VIDEO_BOOSTERS = "SHOP_DIVIDER_VIDEO_BOOSTERS";
		/// <summary>
		/// The SHOP_FACEBOOK_CELL_ keys end in BUTTON, TEXT and TITLE, with TEXT before TITLE
		/// because E precedes I.
		/// </summary>
		public static string SHOP_FACEBOOK_CELL_BUTTON = "SHOP_FACEBOOK_CELL_BUTTON";
		public static string SHOP_FACEBOOK_CELL_TEXT = "SHOP_FACEBOOK_CELL_TEXT";
		public static string SHOP_FACEBOOK_CELL_TITLE = "SHOP_FACEBOOK_CELL_TITLE";
		/// <summary>
		/// SHOP_OTHER_CURRENCY_PACKS, the SHOP_POPUP_ tabs and SHOP_PURCHASE_CURRENCY end the SHOP_
		/// run in O &lt; P order, with POPUP before PURCHASE because O precedes U.
		/// </summary>
		public static string SHOP_OTHER_CURRENCY_PACKS = "SHOP_OTHER_CURRENCY_PACKS";
		public static string SHOP_POPUP_BOOSTS_TAB = "SHOP_POPUP_BOOSTS_TAB";
		public static string SHOP_POPUP_CURENCY_TAB = "SHOP_POPUP_CURENCY_TAB";
		public static string SHOP_PURCHASE_CURRENCY = "SHOP_PURCHASE_CURRENCY";
		/// <summary>
		/// SKILL_ titles and descriptions do not pair one to one. Several titles, such as the
		/// SMALL, MEDIUM and LARGE unit health titles, have no description of their own, while
		/// SKILL_INCREASE_HEALTH_DESCRIPTION has no matching title. Deriving a description key from
		/// a title key by swapping the ending therefore gives undeclared strings for those keys.
		/// </summary>
		public static string SKILL_INCREASE_ARCANE_DAMAGE_DESCRIPTION = "SKILL_INCREASE_ARCANE_DAMAGE_DESCRIPTION";
		public static string SKILL_INCREASE_ARCANE_DAMAGE_TITLE = "SKILL_INCREASE_ARCANE_DAMAGE_TITLE";
		public static string SKILL_INCREASE_DAMAGE_DESCRIPTION = "SKILL_INCREASE_DAMAGE_DESCRIPTION";
		public static string SKILL_INCREASE_DAMAGE_TITLE = "SKILL_INCREASE_DAMAGE_TITLE";
		/// <summary>
		/// There is no DURATION title to go with SKILL_INCREASE_DURATION_DESCRIPTION. The FREEZE,
		/// RAGE and SANDSTORM duration titles sit elsewhere in this run, spread out by the
		/// alphabet.
		/// </summary>
		public static string SKILL_INCREASE_DURATION_DESCRIPTION = "SKILL_INCREASE_DURATION_DESCRIPTION";
		public static string SKILL_INCREASE_FREEZE_DURATION_TITLE = "SKILL_INCREASE_FREEZE_DURATION_TITLE";
		public static string SKILL_INCREASE_HEALTH_DESCRIPTION = "SKILL_INCREASE_HEALTH_DESCRIPTION";
		public static string SKILL_INCREASE_LARGE_UNIT_HEALTH_TITLE = "SKILL_INCREASE_LARGE_UNIT_HEALTH_TITLE";
		public static string SKILL_INCREASE_LIFE_DESCRIPTION = "SKILL_INCREASE_LIFE_DESCRIPTION";
		public static string SKILL_INCREASE_LIFE_TITLE = "SKILL_INCREASE_LIFE_TITLE";
		public static string SKILL_INCREASE_MANA_CRYSTAL_DESCRIPTION = "SKILL_INCREASE_MANA_CRYSTAL_DESCRIPTION";
		public static string SKILL_INCREASE_MANA_CRYSTAL_TITLE = "SKILL_INCREASE_MANA_CRYSTAL_TITLE";
		public static string SKILL_INCREASE_MEDIUM_UNIT_HEALTH_TITLE = "SKILL_INCREASE_MEDIUM_UNIT_HEALTH_TITLE";
		public static string SKILL_INCREASE_RAGE_DURATION_TITLE = "SKILL_INCREASE_RAGE_DURATION_TITLE";
		public static string SKILL_INCREASE_SANDSTORM_DURATION_TITLE = "SKILL_INCREASE_SANDSTORM_DURATION_TITLE";
		public static string SKILL_INCREASE_SMALL_UNIT_HEALTH_TITLE = "SKILL_INCREASE_SMALL_UNIT_HEALTH_TITLE";
		public static string SKILL_INCREASE_STARTING_MANA_DESCRIPTION = "SKILL_INCREASE_STARTING_MANA_DESCRIPTION";
		public static string SKILL_INCREASE_STARTING_MANA_TITLE = "SKILL_INCREASE_STARTING_MANA_TITLE";
		public static string SKILL_OVERCHARGE_DAMAGE_DESCRIPTION = "SKILL_OVERCHARGE_DAMAGE_DESCRIPTION";
		public static string SKILL_OVERCHARGE_DAMAGE_TITLE = "SKILL_OVERCHARGE_DAMAGE_TITLE";
		/// <summary>
		/// SKILL_REDUCE_LARGE_UNIT_COST_TITLE lacks the MANA_ that the MEDIUM and SMALL variants
		/// contain, so the three titles do not share one pattern.
		/// SKILL_REDUCE_MANA_COST_DESCRIPTION sorts between LARGE and MEDIUM because MA precedes
		/// ME.
		/// </summary>
		public static string SKILL_REDUCE_LARGE_UNIT_COST_TITLE = "SKILL_REDUCE_LARGE_UNIT_COST_TITLE";
		public static string SKILL_REDUCE_MANA_COST_DESCRIPTION = "SKILL_REDUCE_MANA_COST_DESCRIPTION";
		public static string SKILL_REDUCE_MEDIUM_UNIT_MANA_COST_TITLE = "SKILL_REDUCE_MEDIUM_UNIT_MANA_COST_TITLE";
		public static string SKILL_REDUCE_SMALL_UNIT_MANA_COST_TITLE = "SKILL_REDUCE_SMALL_UNIT_MANA_COST_TITLE";
		public static string SKILL_SIEGE_DAMAGE_DESCRIPTION = "SKILL_SIEGE_DAMAGE_DESCRIPTION";
		public static string SKILL_SIEGE_DAMAGE_TITLE = "SKILL_SIEGE_DAMAGE_TITLE";
		/// <summary>
		/// The SKILL_TREE_ keys follow SKILL_SIEGE_ because S precedes T. Within the group,
		/// BLOCKER, INFO, LEVEL, LOCKED, NONE_SELECTED and POPUP_TITLE follow letter order, with
		/// LEVEL before LOCKED because E precedes O.
		/// </summary>
		public static string SKILL_TREE_BLOCKER_TEXT = "SKILL_TREE_BLOCKER_TEXT";
		public static string SKILL_TREE_BLOCKER_TITLE = "SKILL_TREE_BLOCKER_TITLE";
		public static string SKILL_TREE_INFO_BODY = "SKILL_TREE_INFO_BODY";
		public static string SKILL_TREE_INFO_TITLE = "SKILL_TREE_INFO_TITLE";
		public static string SKILL_TREE_LEVEL = "SKILL_TREE_LEVEL";
		public static string SKILL_TREE_LOCKED = "SKILL_TREE_LOCKED";
		public static string SKILL_TREE_NONE_SELECTED = "SKILL_TREE_NONE_SELECTED";
		public static string SKILL_TREE_POPUP_TITLE = "SKILL_TREE_POPUP_TITLE";
		/// <summary>
		/// SKIN_n_NAME keys cover 0 to 20 except 14. In ordinal order SKIN_1_NAME comes after
		/// SKIN_19_NAME and before SKIN_20_NAME, because after SKIN_1 the underscore (95) follows
		/// every digit (48 to 57).
		/// </summary>
		public static string SKIN_0_NAME = "SKIN_0_NAME";
		public static string SKIN_10_NAME = "SKIN_10_NAME";
		public static string SKIN_11_NAME = "SKIN_11_NAME";
		public static string SKIN_12_NAME = "SKIN_12_NAME";
		public static string SKIN_13_NAME = "SKIN_13_NAME";
		public static string SKIN_15_NAME = "SKIN_15_NAME";
		public static string SKIN_16_NAME = "SKIN_16_NAME";
		public static string SKIN_17_NAME = "SKIN_17_NAME";
		public static string SKIN_18_NAME = "SKIN_18_NAME";
		public static string SKIN_19_NAME = "SKIN_19_NAME";
		public static string SKIN_1_NAME = "SKIN_1_NAME";
		public static string SKIN_20_NAME = "SKIN_20_NAME";
		public static string SKIN_2_NAME = "SKIN_2_NAME";
		public static string SKIN_3_NAME = "SKIN_3_NAME";
		public static string SKIN_4_NAME = "SKIN_4_NAME";
		public static string SKIN_5_NAME = "SKIN_5_NAME";
		public static string SKIN_6_NAME = "SKIN_6_NAME";
		public static string SKIN_7_NAME = "SKIN_7_NAME";
		public static string SKIN_8_NAME = "SKIN_8_NAME";
		public static string SKIN_9_NAME = "SKIN_9_NAME";
		/// <summary>
		/// SLIDEIN_DAILY_COMPLETE puts MESSAGE before TITLE, and the group sorts after SKIN_
		/// because L follows K.
		/// </summary>
		public static string SLIDEIN_DAILY_COMPLETE_MESSAGE = "SLIDEIN_DAILY_COMPLETE_MESSAGE";
		public static string SLIDEIN_DAILY_COMPLETE_TITLE = "SLIDEIN_DAILY_COMPLETE_TITLE";
		/// <summary>
		/// SPELLS_INFO_AMOUNT_TITLE precedes every SPELL_ key because, after SPELL, S precedes
		/// underscore.
		/// </summary>
		public static string SPELLS_INFO_AMOUNT_TITLE = "SPELLS_INFO_AMOUNT_TITLE";
		/// <summary>
		/// SPELL_n keys exist for 0 to 17 except 5 and 15, each with a DESCRIPTION key and a NAME
		/// key. For 17 the description key is spelled SPELL_17_DESCRIPTON in both name and value,
		/// so "SPELL_" + n + "_DESCRIPTION" matches a declared value for every declared n except
		/// 17.
		/// </summary>
		public static string SPELL_0_DESCRIPTION = "SPELL_0_DESCRIPTION";
		public static string SPELL_0_NAME = "SPELL_0_NAME";
		public static string SPELL_10_DESCRIPTION = "SPELL_10_DESCRIPTION";
		public static string SPELL_10_NAME = "SPELL_10_NAME";
		public static string SPELL_11_DESCRIPTION = "SPELL_11_DESCRIPTION";
		public static string SPELL_11_NAME = "SPELL_11_NAME";
		public static string SPELL_12_DESCRIPTION = "SPELL_12_DESCRIPTION";
		public static string SPELL_12_NAME = "SPELL_12_NAME";
		public static string SPELL_13_DESCRIPTION = "SPELL_13_DESCRIPTION";
		public static string SPELL_13_NAME = "SPELL_13_NAME";
		public static string SPELL_14_DESCRIPTION = "SPELL_14_DESCRIPTION";
		public static string SPELL_14_NAME = "SPELL_14_NAME";
		public static string SPELL_16_DESCRIPTION = "SPELL_16_DESCRIPTION";
		public static string SPELL_16_NAME = "SPELL_16_NAME";
		public static string SPELL_17_DESCRIPTON = "SPELL_17_DESCRIPTON";
		public static string SPELL_17_NAME = "SPELL_17_NAME";
		public static string SPELL_1_DESCRIPTION = "SPELL_1_DESCRIPTION";
		public static string SPELL_1_NAME = "SPELL_1_NAME";
		public static string SPELL_2_DESCRIPTION = "SPELL_2_DESCRIPTION";
		public static string SPELL_2_NAME = "SPELL_2_NAME";
		public static string SPELL_3_DESCRIPTION = "SPELL_3_DESCRIPTION";
		public static string SPELL_3_NAME = "SPELL_3_NAME";
		public static string SPELL_4_DESCRIPTION = "SPELL_4_DESCRIPTION";
		public static string SPELL_4_NAME = "SPELL_4_NAME";
		public static string SPELL_6_DESCRIPTION = "SPELL_6_DESCRIPTION";
		public static string SPELL_6_NAME = "SPELL_6_NAME";
		public static string SPELL_7_DESCRIPTION = "SPELL_7_DESCRIPTION";
		public static string SPELL_7_NAME = "SPELL_7_NAME";
		public static string SPELL_8_DESCRIPTION = "SPELL_8_DESCRIPTION";
		public static string SPELL_8_NAME = "SPELL_8_NAME";
		public static string SPELL_9_DESCRIPTION = "SPELL_9_DESCRIPTION";
		public static string SPELL_9_NAME = "SPELL_9_NAME";
		/// <summary>
		/// SPELL_SCREEN_STANDARD comes after SPELL_9_NAME because S (83) follows every digit. It
		/// shares its SCREEN_STANDARD ending with ANCIENT_SCREEN_STANDARD and UNIT_SCREEN_STANDARD,
		/// but each is a separate string.
		/// </summary>
		public static string SPELL_SCREEN_STANDARD = "SPELL_SCREEN_STANDARD";
		/// <summary>
		/// The STORYFRAME_ keys sort before STORYLINE_ because F precedes L. Their TAP_TO_CONTINUE
		/// key is distinct from the CELEBRATION_ and GAMEOVER_ keys with the same ending.
		/// </summary>
		public static string STORYFRAME_TAP_TO_CONTINUE = "STORYFRAME_TAP_TO_CONTINUE";
		public static string STORYFRAME_TOURNAMENT_DESCRIPTION = "STORYFRAME_TOURNAMENT_DESCRIPTION";
		/// <summary>
		/// Numbers 1 to 11 each have four STORYLINE keys, combining DESCRIPTION or TITLE with LOST
		/// or WON, so number n's winning title is STORYLINE_n_TITLE_WON. Number 12 has only
		/// STORYLINE_12_DESCRIPTION and STORYLINE_12_TITLE, so appending _WON or _LOST to those
		/// gives undeclared text. Numbers 10, 11 and 12 sort before 1 because 0, 1 and 2 precede
		/// underscore.
		/// </summary>
		public static string STORYLINE_10_DESCRIPTION_LOST = "STORYLINE_10_DESCRIPTION_LOST";
		public static string STORYLINE_10_DESCRIPTION_WON = "STORYLINE_10_DESCRIPTION_WON";
		public static string STORYLINE_10_TITLE_LOST = "STORYLINE_10_TITLE_LOST";
		public static string STORYLINE_10_TITLE_WON = "STORYLINE_10_TITLE_WON";
		public static string STORYLINE_11_DESCRIPTION_LOST = "STORYLINE_11_DESCRIPTION_LOST";
		public static string STORYLINE_11_DESCRIPTION_WON = "STORYLINE_11_DESCRIPTION_WON";
		public static string STORYLINE_11_TITLE_LOST = "STORYLINE_11_TITLE_LOST";
		public static string STORYLINE_11_TITLE_WON = "STORYLINE_11_TITLE_WON";
		public static string STORYLINE_12_DESCRIPTION = "STORYLINE_12_DESCRIPTION";
		public static string STORYLINE_12_TITLE = "STORYLINE_12_TITLE";
		public static string STORYLINE_1_DESCRIPTION_LOST = "STORYLINE_1_DESCRIPTION_LOST";
		public static string STORYLINE_1_DESCRIPTION_WON = "STORYLINE_1_DESCRIPTION_WON";
		public static string STORYLINE_1_TITLE_LOST = "STORYLINE_1_TITLE_LOST";
		public static string STORYLINE_1_TITLE_WON = "STORYLINE_1_TITLE_WON";
		public static string STORYLINE_2_DESCRIPTION_LOST = "STORYLINE_2_DESCRIPTION_LOST";
		public static string STORYLINE_2_DESCRIPTION_WON = "STORYLINE_2_DESCRIPTION_WON";
		public static string STORYLINE_2_TITLE_LOST = "STORYLINE_2_TITLE_LOST";
		public static string STORYLINE_2_TITLE_WON = "STORYLINE_2_TITLE_WON";
		public static string STORYLINE_3_DESCRIPTION_LOST = "STORYLINE_3_DESCRIPTION_LOST";
		public static string STORYLINE_3_DESCRIPTION_WON = "STORYLINE_3_DESCRIPTION_WON";
		public static string STORYLINE_3_TITLE_LOST = "STORYLINE_3_TITLE_LOST";
		public static string STORYLINE_3_TITLE_WON = "STORYLINE_3_TITLE_WON";
		public static string STORYLINE_4_DESCRIPTION_LOST = "STORYLINE_4_DESCRIPTION_LOST";
		public static string STORYLINE_4_DESCRIPTION_WON = "STORYLINE_4_DESCRIPTION_WON";
		public static string STORYLINE_4_TITLE_LOST = "STORYLINE_4_TITLE_LOST";
		public static string STORYLINE_4_TITLE_WON = "STORYLINE_4_TITLE_WON";
		public static string STORYLINE_5_DESCRIPTION_LOST = "STORYLINE_5_DESCRIPTION_LOST";
		public static string STORYLINE_5_DESCRIPTION_WON = "STORYLINE_5_DESCRIPTION_WON";
		public static string STORYLINE_5_TITLE_LOST = "STORYLINE_5_TITLE_LOST";
		public static string STORYLINE_5_TITLE_WON = "STORYLINE_5_TITLE_WON";
		public static string STORYLINE_6_DESCRIPTION_LOST = "STORYLINE_6_DESCRIPTION_LOST";
		public static string STORYLINE_6_DESCRIPTION_WON = "STORYLINE_6_DESCRIPTION_WON";
		public static string STORYLINE_6_TITLE_LOST = "STORYLINE_6_TITLE_LOST";
		public static string STORYLINE_6_TITLE_WON = "STORYLINE_6_TITLE_WON";
		public static string STORYLINE_7_DESCRIPTION_LOST = "STORYLINE_7_DESCRIPTION_LOST";
		public static string STORYLINE_7_DESCRIPTION_WON = "STORYLINE_7_DESCRIPTION_WON";
		public static string STORYLINE_7_TITLE_LOST = "STORYLINE_7_TITLE_LOST";
		public static string STORYLINE_7_TITLE_WON = "STORYLINE_7_TITLE_WON";
		public static string STORYLINE_8_DESCRIPTION_LOST = "STORYLINE_8_DESCRIPTION_LOST";
		public static string STORYLINE_8_DESCRIPTION_WON = "STORYLINE_8_DESCRIPTION_WON";
		public static string STORYLINE_8_TITLE_LOST = "STORYLINE_8_TITLE_LOST";
		public static string STORYLINE_8_TITLE_WON = "STORYLINE_8_TITLE_WON";
		public static string STORYLINE_9_DESCRIPTION_LOST = "STORYLINE_9_DESCRIPTION_LOST";
		public static string STORYLINE_9_DESCRIPTION_WON = "STORYLINE_9_DESCRIPTION_WON";
		public static string STORYLINE_9_TITLE_LOST = "STORYLINE_9_TITLE_LOST";
		public static string STORYLINE_9_TITLE_WON = "STORYLINE_9_TITLE_WON";
		/// <summary>
		/// TITAN_0 to TITAN_4 each have a DESCRIPTION key and a NAME key. Digits sort before
		/// letters, so these come ahead of TITAN_BUNDLE_.
		/// </summary>
		public static string TITAN_0_DESCRIPTION = "TITAN_0_DESCRIPTION";
		public static string TITAN_0_NAME = "TITAN_0_NAME";
		public static string TITAN_1_DESCRIPTION = "TITAN_1_DESCRIPTION";
		public static string TITAN_1_NAME = "TITAN_1_NAME";
		public static string TITAN_2_DESCRIPTION = "TITAN_2_DESCRIPTION";
		public static string TITAN_2_NAME = "TITAN_2_NAME";
		public static string TITAN_3_DESCRIPTION = "TITAN_3_DESCRIPTION";
		public static string TITAN_3_NAME = "TITAN_3_NAME";
		public static string TITAN_4_DESCRIPTION = "TITAN_4_DESCRIPTION";
		public static string TITAN_4_NAME = "TITAN_4_NAME";
		/// <summary>
		/// The TITAN_BUNDLE_ keys use the same sizes as MANA_BUNDLE (LARGE, MEDIUM, ONE, SMALL),
		/// but there is no bare TITAN_BUNDLE key to match MANA_BUNDLE.
		/// </summary>
		public static string TITAN_BUNDLE_LARGE_BODY = "TITAN_BUNDLE_LARGE_BODY";
		public static string TITAN_BUNDLE_LARGE_TITLE = "TITAN_BUNDLE_LARGE_TITLE";
		public static string TITAN_BUNDLE_MEDIUM_BODY = "TITAN_BUNDLE_MEDIUM_BODY";
		public static string TITAN_BUNDLE_MEDIUM_TITLE = "TITAN_BUNDLE_MEDIUM_TITLE";
		public static string TITAN_BUNDLE_ONE_BODY = "TITAN_BUNDLE_ONE_BODY";
		public static string TITAN_BUNDLE_ONE_TITLE = "TITAN_BUNDLE_ONE_TITLE";
		public static string TITAN_BUNDLE_SMALL_BODY = "TITAN_BUNDLE_SMALL_BODY";
		public static string TITAN_BUNDLE_SMALL_TITLE = "TITAN_BUNDLE_SMALL_TITLE";
		/// <summary>
		/// The TITAN_POWER_ keys parallel MANA_CLOSE_TEXT and the MANA_TUTORIAL_ keys. The TITAN
		/// forms add POWER to each name, so moving from one set to the other means changing that
		/// part as well.
		/// </summary>
		public static string TITAN_POWER_CLOSE_TEXT = "TITAN_POWER_CLOSE_TEXT";
		public static string TITAN_POWER_TUTORIAL_BODY1 = "TITAN_POWER_TUTORIAL_BODY1";
		public static string TITAN_POWER_TUTORIAL_TITLE = "TITAN_POWER_TUTORIAL_TITLE";
		/// <summary>
		/// The TITAN_SELECTOR_ keys sort SELECT_TEXT, SPECIAL_UNITS, UNLOCK_TO_BUY, because SE &lt;
		/// SP and S &lt; U.
		/// </summary>
		public static string TITAN_SELECTOR_SELECT_TEXT = "TITAN_SELECTOR_SELECT_TEXT";
		public static string TITAN_SELECTOR_SPECIAL_UNITS = "TITAN_SELECTOR_SPECIAL_UNITS";
		public static string TITAN_SELECTOR_UNLOCK_TO_BUY = "TITAN_SELECTOR_UNLOCK_TO_BUY";
		/// <summary>
		/// The TOURNAMENT_ keys run from END_POPUP to UNLOCK_TAP in letter order. The
		/// TOURNAMENT_PLACEMENT_ keys sort FIRST, FORTH_OR_MORE, SECOND, THIRD, so their order in
		/// entries does not follow placement. FORTH keeps its spelling in both name and value.
		/// </summary>
		public static string TOURNAMENT_END_POPUP_BODY1 = "TOURNAMENT_END_POPUP_BODY1";
		public static string TOURNAMENT_END_POPUP_CLOSE_TEXT = "TOURNAMENT_END_POPUP_CLOSE_TEXT";
		public static string TOURNAMENT_END_POPUP_TITLE = "TOURNAMENT_END_POPUP_TITLE";
		public static string TOURNAMENT_LOCKED_DESCRIPTION = "TOURNAMENT_LOCKED_DESCRIPTION";
		public static string TOURNAMENT_LOCKED_TITLE = "TOURNAMENT_LOCKED_TITLE";
		public static string TOURNAMENT_MIN_1_MATCH_WON_TO_ENTER = "TOURNAMENT_MIN_1_MATCH_WON_TO_ENTER";
		public static string TOURNAMENT_PLACEMENT_FIRST = "TOURNAMENT_PLACEMENT_FIRST";
		public static string TOURNAMENT_PLACEMENT_FORTH_OR_MORE = "TOURNAMENT_PLACEMENT_FORTH_OR_MORE";
		public static string TOURNAMENT_PLACEMENT_SECOND = "TOURNAMENT_PLACEMENT_SECOND";
		public static string TOURNAMENT_PLACEMENT_THIRD = "TOURNAMENT_PLACEMENT_THIRD";
		/// <summary>
		/// The TOURNAMENT_POPUP_TOPCELL_ keys put EDITION first, then TIMELEFT_REWARDS_BUTTON and
		/// TIMELEFT_TITLE, then TITLE, because after TI, M precedes T.
		/// </summary>
		public static string TOURNAMENT_POPUP_TOPCELL_EDITION = "TOURNAMENT_POPUP_TOPCELL_EDITION";
		public static string TOURNAMENT_POPUP_TOPCELL_TIMELEFT_REWARDS_BUTTON = "TOURNAMENT_POPUP_TOPCELL_TIMELEFT_REWARDS_BUTTON";
		public static string TOURNAMENT_POPUP_TOPCELL_TIMELEFT_TITLE = "TOURNAMENT_POPUP_TOPCELL_TIMELEFT_TITLE";
		public static string TOURNAMENT_POPUP_TOPCELL_TITLE = "TOURNAMENT_POPUP_TOPCELL_TITLE";
		/// <summary>
		/// The TOURNAMENT_REWARDS_ keys precede TOURNAMENT_REWARD_CONTAINER_TITLE because, after
		/// REWARD, S precedes underscore.
		/// </summary>
		public static string TOURNAMENT_REWARDS_DESCRIPTION = "TOURNAMENT_REWARDS_DESCRIPTION";
		public static string TOURNAMENT_REWARDS_OK = "TOURNAMENT_REWARDS_OK";
		public static string TOURNAMENT_REWARDS_RANK = "TOURNAMENT_REWARDS_RANK";
		public static string TOURNAMENT_REWARD_CONTAINER_TITLE = "TOURNAMENT_REWARD_CONTAINER_TITLE";
		public static string TOURNAMENT_START_POPUP_BODY1 = "TOURNAMENT_START_POPUP_BODY1";
		public static string TOURNAMENT_START_POPUP_CLOSE_TEXT = "TOURNAMENT_START_POPUP_CLOSE_TEXT";
		public static string TOURNAMENT_START_POPUP_TITLE = "TOURNAMENT_START_POPUP_TITLE";
		/// <summary>
		/// TOURNAMENT_TIME_LEFT_D_H_M and TOURNAMENT_TIME_LEFT_H_M_S differ only in their last
		/// letters. D precedes H, so the D_H_M form comes first.
		/// </summary>
		public static string TOURNAMENT_TIME_LEFT_D_H_M = "TOURNAMENT_TIME_LEFT_D_H_M";
		public static string TOURNAMENT_TIME_LEFT_H_M_S = "TOURNAMENT_TIME_LEFT_H_M_S";
		public static string TOURNAMENT_UNLOCK_HEADER = "TOURNAMENT_UNLOCK_HEADER";
		/// <summary>
		/// TOURNAMENT_UNLOCK_TABLET_01 to _03 use zero-padded two-digit numbers, so tablet 2 is
		/// TOURNAMENT_UNLOCK_TABLET_02 and an unpadded TABLET_2 matches nothing here. TABLET_ sorts
		/// before TAP because B precedes P.
		/// </summary>
		public static string TOURNAMENT_UNLOCK_TABLET_01 = "TOURNAMENT_UNLOCK_TABLET_01";
		public static string TOURNAMENT_UNLOCK_TABLET_02 = "TOURNAMENT_UNLOCK_TABLET_02";
		public static string TOURNAMENT_UNLOCK_TABLET_03 = "TOURNAMENT_UNLOCK_TABLET_03";
		public static string TOURNAMENT_UNLOCK_TAP = "TOURNAMENT_UNLOCK_TAP";
		/// <summary>
		/// The TUTORIAL_ keys come before the TUT_ keys because, after TUT, O (79) precedes
		/// underscore (95). Within the run, AFTER, ANCIENT, LIKE, LOADING, POPUP, RATE, SKIP, TITAN
		/// and UPGRADE follow letter order, with AFTER before ANCIENT because F precedes N.
		/// </summary>
		public static string TUTORIAL_AFTER_UPGRADE_POPUP_MESSAGE = "TUTORIAL_AFTER_UPGRADE_POPUP_MESSAGE";
		public static string TUTORIAL_ANCIENT_UNIT_UNLOCK_CLOSE_TEXT = "TUTORIAL_ANCIENT_UNIT_UNLOCK_CLOSE_TEXT";
		public static string TUTORIAL_ANCIENT_UNIT_UNLOCK_TEXT = "TUTORIAL_ANCIENT_UNIT_UNLOCK_TEXT";
		public static string TUTORIAL_ANCIENT_UNIT_UNLOCK_TITLE = "TUTORIAL_ANCIENT_UNIT_UNLOCK_TITLE";
		public static string TUTORIAL_LIKE_FACEBOOK_PAGE_BTN = "TUTORIAL_LIKE_FACEBOOK_PAGE_BTN";
		public static string TUTORIAL_LIKE_FACEBOOK_PAGE_CANCEL = "TUTORIAL_LIKE_FACEBOOK_PAGE_CANCEL";
		public static string TUTORIAL_LIKE_FACEBOOK_PAGE_MESSAGE = "TUTORIAL_LIKE_FACEBOOK_PAGE_MESSAGE";
		public static string TUTORIAL_LIKE_FACEBOOK_PAGE_TITLE = "TUTORIAL_LIKE_FACEBOOK_PAGE_TITLE";
		public static string TUTORIAL_LOADING_SCREEN_FIRST_TIME_MESSAGE = "TUTORIAL_LOADING_SCREEN_FIRST_TIME_MESSAGE";
		public static string TUTORIAL_LOADING_SCREEN_FIRST_TIME_TITLE = "TUTORIAL_LOADING_SCREEN_FIRST_TIME_TITLE";
		public static string TUTORIAL_POPUP_FB_LOGIN_BODY1 = "TUTORIAL_POPUP_FB_LOGIN_BODY1";
		public static string TUTORIAL_POPUP_FB_LOGIN_BUTTON = "TUTORIAL_POPUP_FB_LOGIN_BUTTON";
		public static string TUTORIAL_POPUP_FB_LOGIN_CLOSE_TEXT = "TUTORIAL_POPUP_FB_LOGIN_CLOSE_TEXT";
		public static string TUTORIAL_POPUP_FB_LOGIN_TITLE = "TUTORIAL_POPUP_FB_LOGIN_TITLE";
		public static string TUTORIAL_RATE_APP_BTN = "TUTORIAL_RATE_APP_BTN";
		public static string TUTORIAL_RATE_APP_CANCEL = "TUTORIAL_RATE_APP_CANCEL";
		public static string TUTORIAL_RATE_APP_MESSAGE = "TUTORIAL_RATE_APP_MESSAGE";
		public static string TUTORIAL_RATE_APP_TITLE = "TUTORIAL_RATE_APP_TITLE";
		/// <summary>
		/// TUTORIAL_SKIP precedes TUTORIAL_SKIP_DESCRIPTION by the prefix rule.
		/// </summary>
		public static string TUTORIAL_SKIP = "TUTORIAL_SKIP";
		public static string TUTORIAL_SKIP_DESCRIPTION = "TUTORIAL_SKIP_DESCRIPTION";
		public static string TUTORIAL_TITAN_UNLOCK_POPUP_BODY = "TUTORIAL_TITAN_UNLOCK_POPUP_BODY";
		public static string TUTORIAL_TITAN_UNLOCK_POPUP_BUTTON = "TUTORIAL_TITAN_UNLOCK_POPUP_BUTTON";
		public static string TUTORIAL_TITAN_UNLOCK_POPUP_TITLE = "TUTORIAL_TITAN_UNLOCK_POPUP_TITLE";
		public static string TUTORIAL_UPGRADE_POPUP_MESSAGE = "TUTORIAL_UPGRADE_POPUP_MESSAGE";
		public static string TUTORIAL_UPGRADE_POPUP_OK_BUTTON = "TUTORIAL_UPGRADE_POPUP_OK_BUTTON";
		public static string TUTORIAL_UPGRADE_POPUP_TITLE = "TUTORIAL_UPGRADE_POPUP_TITLE";
		/// <summary>
		/// TUT_n_AI_NAME exists for every n from 0 to 11, but TUT_n_STORY_m_FOCUS_TEXT exists only
		/// for a few pairs: n = 0 with m in 0, 2, 3, 5, 7, 8, 11; n = 1 with m in 2, 4, 8, 10; and
		/// n = 4 with m in 0 and 1. Any other combination built from that pattern has no field
		/// here.
		/// </summary>
		public static string TUT_0_AI_NAME = "TUT_0_AI_NAME";
		public static string TUT_0_STORY_0_FOCUS_TEXT = "TUT_0_STORY_0_FOCUS_TEXT";
		public static string TUT_0_STORY_11_FOCUS_TEXT = "TUT_0_STORY_11_FOCUS_TEXT";
		public static string TUT_0_STORY_2_FOCUS_TEXT = "TUT_0_STORY_2_FOCUS_TEXT";
		public static string TUT_0_STORY_3_FOCUS_TEXT = "TUT_0_STORY_3_FOCUS_TEXT";
		public static string TUT_0_STORY_5_FOCUS_TEXT = "TUT_0_STORY_5_FOCUS_TEXT";
		public static string TUT_0_STORY_7_FOCUS_TEXT = "TUT_0_STORY_7_FOCUS_TEXT";
		public static string TUT_0_STORY_8_FOCUS_TEXT = "TUT_0_STORY_8_FOCUS_TEXT";
		/// <summary>
		/// TUT_10_AI_NAME and TUT_11_AI_NAME sit after every TUT_0_ key and before TUT_1_AI_NAME,
		/// because after TUT_1 the digits 0 and 1 precede underscore.
		/// </summary>
		public static string TUT_10_AI_NAME = "TUT_10_AI_NAME";
		public static string TUT_11_AI_NAME = "TUT_11_AI_NAME";
		public static string TUT_1_AI_NAME = "TUT_1_AI_NAME";
		public static string TUT_1_STORY_10_FOCUS_TEXT = "TUT_1_STORY_10_FOCUS_TEXT";
		public static string TUT_1_STORY_2_FOCUS_TEXT = "TUT_1_STORY_2_FOCUS_TEXT";
		public static string TUT_1_STORY_4_FOCUS_TEXT = "TUT_1_STORY_4_FOCUS_TEXT";
		public static string TUT_1_STORY_8_FOCUS_TEXT = "TUT_1_STORY_8_FOCUS_TEXT";
		public static string TUT_2_AI_NAME = "TUT_2_AI_NAME";
		public static string TUT_3_AI_NAME = "TUT_3_AI_NAME";
		public static string TUT_4_AI_NAME = "TUT_4_AI_NAME";
		public static string TUT_4_STORY_0_FOCUS_TEXT = "TUT_4_STORY_0_FOCUS_TEXT";
		public static string TUT_4_STORY_1_FOCUS_TEXT = "TUT_4_STORY_1_FOCUS_TEXT";
		public static string TUT_5_AI_NAME = "TUT_5_AI_NAME";
		public static string TUT_6_AI_NAME = "TUT_6_AI_NAME";
		public static string TUT_7_AI_NAME = "TUT_7_AI_NAME";
		public static string TUT_8_AI_NAME = "TUT_8_AI_NAME";
		public static string TUT_9_AI_NAME = "TUT_9_AI_NAME";
		/// <summary>
		/// TUT_TAP_TO_CONTINUE closes the TUT_ run because T follows every digit.
		/// </summary>
		public static string TUT_TAP_TO_CONTINUE = "TUT_TAP_TO_CONTINUE";
		/// <summary>
		/// UNIT_n keys each have a DESCRIPTION key and a NAME key for n from 0 to 31 except 18, 19,
		/// 22 and 28, giving twenty-eight numbers. Ordinal sorting places UNIT_1_ after UNIT_17_,
		/// UNIT_2_ after UNIT_29_, and UNIT_3_ after UNIT_31_.
		/// </summary>
		public static string UNIT_0_DESCRIPTION = "UNIT_0_DESCRIPTION";
		public static string UNIT_0_NAME = "UNIT_0_NAME";
		public static string UNIT_10_DESCRIPTION = "UNIT_10_DESCRIPTION";
		public static string UNIT_10_NAME = "UNIT_10_NAME";
		public static string UNIT_11_DESCRIPTION = "UNIT_11_DESCRIPTION";
		public static string UNIT_11_NAME = "UNIT_11_NAME";
		public static string UNIT_12_DESCRIPTION = "UNIT_12_DESCRIPTION";
		public static string UNIT_12_NAME = "UNIT_12_NAME";
		public static string UNIT_13_DESCRIPTION = "UNIT_13_DESCRIPTION";
		public static string UNIT_13_NAME = "UNIT_13_NAME";
		public static string UNIT_14_DESCRIPTION = "UNIT_14_DESCRIPTION";
		public static string UNIT_14_NAME = "UNIT_14_NAME";
		public static string UNIT_15_DESCRIPTION = "UNIT_15_DESCRIPTION";
		public static string UNIT_15_NAME = "UNIT_15_NAME";
		public static string UNIT_16_DESCRIPTION = "UNIT_16_DESCRIPTION";
		public static string UNIT_16_NAME = "UNIT_16_NAME";
		public static string UNIT_17_DESCRIPTION = "UNIT_17_DESCRIPTION";
		public static string UNIT_17_NAME = "UNIT_17_NAME";
		public static string UNIT_1_DESCRIPTION = "UNIT_1_DESCRIPTION";
		public static string UNIT_1_NAME = "UNIT_1_NAME";
		public static string UNIT_20_DESCRIPTION = "UNIT_20_DESCRIPTION";
		public static string UNIT_20_NAME = "UNIT_20_NAME";
		public static string UNIT_21_DESCRIPTION = "UNIT_21_DESCRIPTION";
		public static string UNIT_21_NAME = "UNIT_21_NAME";
		public static string UNIT_23_DESCRIPTION = "UNIT_23_DESCRIPTION";
		public static string UNIT_23_NAME = "UNIT_23_NAME";
		public static string UNIT_24_DESCRIPTION = "UNIT_24_DESCRIPTION";
		public static string UNIT_24_NAME = "UNIT_24_NAME";
		public static string UNIT_25_DESCRIPTION = "UNIT_25_DESCRIPTION";
		public static string UNIT_25_NAME = "UNIT_25_NAME";
		public static string UNIT_26_DESCRIPTION = "UNIT_26_DESCRIPTION";
		public static string UNIT_26_NAME = "UNIT_26_NAME";
		public static string UNIT_27_DESCRIPTION = "UNIT_27_DESCRIPTION";
		public static string UNIT_27_NAME = "UNIT_27_NAME";
		public static string UNIT_29_DESCRIPTION = "UNIT_29_DESCRIPTION";
		public static string UNIT_29_NAME = "UNIT_29_NAME";
		public static string UNIT_2_DESCRIPTION = "UNIT_2_DESCRIPTION";
		public static string UNIT_2_NAME = "UNIT_2_NAME";
		public static string UNIT_30_DESCRIPTION = "UNIT_30_DESCRIPTION";
		public static string UNIT_30_NAME = "UNIT_30_NAME";
		public static string UNIT_31_DESCRIPTION = "UNIT_31_DESCRIPTION";
		public static string UNIT_31_NAME = "UNIT_31_NAME";
		public static string UNIT_3_DESCRIPTION = "UNIT_3_DESCRIPTION";
		public static string UNIT_3_NAME = "UNIT_3_NAME";
		public static string UNIT_4_DESCRIPTION = "UNIT_4_DESCRIPTION";
		public static string UNIT_4_NAME = "UNIT_4_NAME";
		public static string UNIT_5_DESCRIPTION = "UNIT_5_DESCRIPTION";
		public static string UNIT_5_NAME = "UNIT_5_NAME";
		public static string UNIT_6_DESCRIPTION = "UNIT_6_DESCRIPTION";
		public static string UNIT_6_NAME = "UNIT_6_NAME";
		public static string UNIT_7_DESCRIPTION = "UNIT_7_DESCRIPTION";
		public static string UNIT_7_NAME = "UNIT_7_NAME";
		public static string UNIT_8_DESCRIPTION = "UNIT_8_DESCRIPTION";
		public static string UNIT_8_NAME = "UNIT_8_NAME";
		public static string UNIT_9_DESCRIPTION = "UNIT_9_DESCRIPTION";
		public static string UNIT_9_NAME = "UNIT_9_NAME";
		/// <summary>
		/// The UNIT_DESCRIPTION_CELL_ keys follow all numbered UNIT_ keys because D (68) comes
		/// after every digit. Their endings HEALTH, MANA_COST and SIEGE_DAMAGE sort H &lt; M &lt;
		/// S.
		/// </summary>
		public static string UNIT_DESCRIPTION_CELL_HEALTH = "UNIT_DESCRIPTION_CELL_HEALTH";
		public static string UNIT_DESCRIPTION_CELL_MANA_COST = "UNIT_DESCRIPTION_CELL_MANA_COST";
		public static string UNIT_DESCRIPTION_CELL_SIEGE_DAMAGE = "UNIT_DESCRIPTION_CELL_SIEGE_DAMAGE";
		/// <summary>
		/// The UNIT_OR_SPELL_SELECT_POPUP_ tabs run ANCIENTS, SPELLS, UNITS, because A &lt; S &lt;
		/// U.
		/// </summary>
		public static string UNIT_OR_SPELL_SELECT_POPUP_ANCIENTS_TAB = "UNIT_OR_SPELL_SELECT_POPUP_ANCIENTS_TAB";
		public static string UNIT_OR_SPELL_SELECT_POPUP_SPELLS_TAB = "UNIT_OR_SPELL_SELECT_POPUP_SPELLS_TAB";
		public static string UNIT_OR_SPELL_SELECT_POPUP_UNITS_TAB = "UNIT_OR_SPELL_SELECT_POPUP_UNITS_TAB";
		/// <summary>
		/// UNIT_SCREEN_STANDARD follows UNIT_OR_ because S follows O. UNLOCK_ANCIENT_ follows it
		/// because, after UN, L follows I.
		/// </summary>
		public static string UNIT_SCREEN_STANDARD = "UNIT_SCREEN_STANDARD";
		public static string UNLOCK_ANCIENT_HANDHOLDING_POPUP_MESSAGE = "UNLOCK_ANCIENT_HANDHOLDING_POPUP_MESSAGE";
		public static string UNLOCK_ANCIENT_HANDHOLDING_POPUP_OK_BUTTON = "UNLOCK_ANCIENT_HANDHOLDING_POPUP_OK_BUTTON";
		public static string UNLOCK_ANCIENT_HANDHOLDING_POPUP_TITLE = "UNLOCK_ANCIENT_HANDHOLDING_POPUP_TITLE";
		/// <summary>
		/// The UPGRADES_ keys come before the UPGRADE_ keys because S precedes underscore.
		/// UPGRADES_LIST_USE precedes UPGRADES_LIST_USES by the prefix rule, and the two are
		/// separate singular and plural strings.
		/// </summary>
		public static string UPGRADES_LIST_HP = "UPGRADES_LIST_HP";
		public static string UPGRADES_LIST_MP = "UPGRADES_LIST_MP";
		public static string UPGRADES_LIST_USE = "UPGRADES_LIST_USE";
		public static string UPGRADES_LIST_USES = "UPGRADES_LIST_USES";
		public static string UPGRADES_TUTORIAL_LOCK_TEXT = "UPGRADES_TUTORIAL_LOCK_TEXT";
		public static string UPGRADES_TUTORIAL_LOCK_TITLE = "UPGRADES_TUTORIAL_LOCK_TITLE";
		/// <summary>
		/// UPGRADE_ANCIENT_POPUP_BUTTON_SKIP precedes BUTTON_SKIP_AFTER_ANIMATION by the prefix
		/// rule, and TITLE precedes TITLE_UPGRADED in the same way.
		/// </summary>
		public static string UPGRADE_ANCIENT_POPUP_BUTTON_SKIP = "UPGRADE_ANCIENT_POPUP_BUTTON_SKIP";
		public static string UPGRADE_ANCIENT_POPUP_BUTTON_SKIP_AFTER_ANIMATION = "UPGRADE_ANCIENT_POPUP_BUTTON_SKIP_AFTER_ANIMATION";
		public static string UPGRADE_ANCIENT_POPUP_DETAILS_TITLE = "UPGRADE_ANCIENT_POPUP_DETAILS_TITLE";
		public static string UPGRADE_ANCIENT_POPUP_TITLE = "UPGRADE_ANCIENT_POPUP_TITLE";
		public static string UPGRADE_ANCIENT_POPUP_TITLE_UPGRADED = "UPGRADE_ANCIENT_POPUP_TITLE_UPGRADED";
		/// <summary>
		/// UPGRADE_DESCRIPTION_TUTORIAL_LOCKED and UPGRADE_LOCKED are separate strings; the first
		/// sorts under D and the second under L.
		/// </summary>
		public static string UPGRADE_DESCRIPTION_TUTORIAL_LOCKED = "UPGRADE_DESCRIPTION_TUTORIAL_LOCKED";
		public static string UPGRADE_HITPOINTS_DESCRIPTION = "UPGRADE_HITPOINTS_DESCRIPTION";
		public static string UPGRADE_HITPOINTS_NAME = "UPGRADE_HITPOINTS_NAME";
		public static string UPGRADE_LOCKED = "UPGRADE_LOCKED";
		/// <summary>
		/// The UPGRADE_MANACHARGECAPACITY_ keys precede the UPGRADE_MANA_ keys because, after MANA,
		/// C (67) precedes underscore (95). Like the other keys here, they come as DESCRIPTION and
		/// NAME pairs.
		/// </summary>
		public static string UPGRADE_MANACHARGECAPACITY_DESCRIPTION = "UPGRADE_MANACHARGECAPACITY_DESCRIPTION";
		public static string UPGRADE_MANACHARGECAPACITY_NAME = "UPGRADE_MANACHARGECAPACITY_NAME";
		public static string UPGRADE_MANA_DESCRIPTION = "UPGRADE_MANA_DESCRIPTION";
		public static string UPGRADE_MANA_NAME = "UPGRADE_MANA_NAME";
		public static string UPGRADE_NEXT_LEVEL = "UPGRADE_NEXT_LEVEL";
		public static string UPGRADE_POWERCHARGECAPACITY_DESCRIPTION = "UPGRADE_POWERCHARGECAPACITY_DESCRIPTION";
		public static string UPGRADE_POWERCHARGECAPACITY_NAME = "UPGRADE_POWERCHARGECAPACITY_NAME";
		public static string WELCOME_POPUP_LEFT_TEXT = "WELCOME_POPUP_LEFT_TEXT";
		public static string WELCOME_POPUP_LEFT_TITLE = "WELCOME_POPUP_LEFT_TITLE";
		public static string WELCOME_POPUP_RIGHT_TEXT = "WELCOME_POPUP_RIGHT_TEXT";
		public static string WELCOME_POPUP_RIGHT_TITLE = "WELCOME_POPUP_RIGHT_TITLE";
		public static string WELCOME_POPUP_TITLE = "WELCOME_POPUP_TITLE";
		public static string WELCOME_POPUP_TOP_TEXT = "WELCOME_POPUP_TOP_TEXT";
		public static string WELCOME_POPUP_TOP_TITLE = "WELCOME_POPUP_TOP_TITLE";
		/// <summary>
		/// The XP_ keys end the run: XP_BOOSTER_SHOP_ comes before XP_VIDEO_BOOSTER_SHOP_ because B
		/// precedes V, the same layout as the BP_ shop keys. XP_VIDEO_BOOSTER_SHOP_TITLE is the
		/// last element of entries, at entries.Length - 1.
		/// </summary>
		public static string XP_BOOSTER_SHOP_BODY = "XP_BOOSTER_SHOP_BODY";
		public static string XP_BOOSTER_SHOP_TITLE = "XP_BOOSTER_SHOP_TITLE";
		public static string XP_VIDEO_BOOSTER_SHOP_BODY = "XP_VIDEO_BOOSTER_SHOP_BODY";
		public static string XP_VIDEO_BOOSTER_SHOP_TITLE = "XP_VIDEO_BOOSTER_SHOP_TITLE";
		/// <summary>
		/// The array comes after every field because C# runs static field initializers in textual
		/// order: each element reads a field that is already assigned, whereas an array moved above
		/// the fields would fill with nulls. Elements copy the references held at that moment, so
		/// assigning a field later leaves the array unchanged, and writing an element leaves the
		/// field unchanged. It lists every key except NONE in declaration order, so
		/// Array.BinarySearch with StringComparer.Ordinal can search it; a culture-aware comparer
		/// is not assured to agree with that order. Nothing links the fields to this list, so a new
		/// key needs an entry here too.
		/// </summary>
		public static string[] entries = new string[] {
			ANCIENT_INFO_CELL_BUTTON_MAX_LEVEL,
			ANCIENT_INFO_CELL_BUTTON_UNLOCK,
			ANCIENT_INFO_CELL_BUTTON_UPGRADE,
			ANCIENT_INFO_CELL_LEVEL_TITLE,
			ANCIENT_INFO_CELL_LEVEL_TITLE_MAX,
			ANCIENT_INFO_CELL_NEXT_LEVEL_TITLE,
			ANCIENT_NOT_ENOUGH_TOKENS_POPUP_MESSAGE,
			ANCIENT_NOT_ENOUGH_TOKENS_POPUP_OK_BUTTON,
			ANCIENT_NOT_ENOUGH_TOKENS_POPUP_TITLE,
			ANCIENT_SCREEN_STANDARD,
			ANCIENT_TOKEN_UPGRADE_UNLOCKED,
			ANCIENT_UNIT_POPUP_LOCKED_MESSAGE,
			ANCIENT_UNIT_POPUP_LOCKED_TITLE,
			ANCIENT_UNIT_SCREEN_LOCKED,
			ANCIENT_UNIT_SCREEN_SELECT,
			ANCIENT_UNIT_SCREEN_SELECT_UNIT,
			ANCIENT_UNIT_SCREEN_TITLE,
			AUTHENTICATION_ERROR_ACCOUNT_ALREADY_USED,
			AUTHENTICATION_ERROR_ACCOUNT_ALREADY_USED_BUTTON,
			AUTHENTICATION_ERROR_MISSMATCH,
			AUTHENTICATION_ERROR_MISSMATCH_BUTTON,
			AUTHENTICATION_ERROR_TITLE,
			BOOSTER_WATCH_VIDEO,
			BOX_TYPE1_NAME,
			BOX_TYPE2_NAME,
			BOX_TYPE3_NAME,
			BOX_TYPE4_NAME,
			BP_BOOSTER_SHOP_BODY,
			BP_BOOSTER_SHOP_TITLE,
			BP_VIDEO_BOOSTER_SHOP_BODY,
			BP_VIDEO_BOOSTER_SHOP_TITLE,
			BUY_ANCIENT_UNIT_SCREEN_CONTINUE_BUTTON,
			BUY_ANCIENT_UNIT_SCREEN_PROGRESS_BAR_INFO,
			CANCEL_PURCHASE_BUTTON,
			CELEBRATION_ANCIENTTOKEN,
			CELEBRATION_ANCIENTTOKENS,
			CELEBRATION_ANCIENTTOKEN_DESCRIPTION,
			CELEBRATION_ANCIENTUNLOCK,
			CELEBRATION_ANCIENTUNLOCKS,
			CELEBRATION_BP_BOOSTER,
			CELEBRATION_BP_BOOSTERS,
			CELEBRATION_BP_BOOSTER_DESCRIPTION,
			CELEBRATION_GOLD,
			CELEBRATION_GOLDS,
			CELEBRATION_GOLD_DESCRIPTION,
			CELEBRATION_ISLANDUNLOCK,
			CELEBRATION_LEVEL_UP,
			CELEBRATION_MANACHARGE,
			CELEBRATION_MANACHARGES,
			CELEBRATION_MANACHARGE_DESCRIPTION,
			CELEBRATION_MAXHP,
			CELEBRATION_MAXHP_DESCRIPTION,
			CELEBRATION_MAXMANA,
			CELEBRATION_MAXMANA_CAPACITY,
			CELEBRATION_MAXMANA_CAPACITY_DESCRIPTION,
			CELEBRATION_MAXMANA_DESCRIPTION,
			CELEBRATION_MYSTERY_BOX,
			CELEBRATION_POWERCHARGE,
			CELEBRATION_POWERCHARGES,
			CELEBRATION_POWERCHARGE_DESCRIPTION,
			CELEBRATION_PRIZE_YOU_HAVE_EARNED,
			CELEBRATION_PRIZE_YOU_HAVE_RECEIVED,
			CELEBRATION_PRIZE_YOU_HAVE_UNLOCKED,
			CELEBRATION_SKILL,
			CELEBRATION_SKINTOKEN,
			CELEBRATION_SKINTOKENS,
			CELEBRATION_SKINTOKENS_DESCRIPTION,
			CELEBRATION_TAP_TO_CONTINUE,
			CELEBRATION_TAP_TO_OPEN,
			CELEBRATION_TITAN_POWER_CAPACITY,
			CELEBRATION_TITAN_POWER_CAPACITY_DESCRIPTION,
			CELEBRATION_TOURNAMENT,
			CELEBRATION_TOURNAMENT_DESCRIPTION,
			CELEBRATION_TOURNAMENT_ENDED,
			CELEBRATION_TUTORIAL,
			CELEBRATION_XP_BOOSTER,
			CELEBRATION_XP_BOOSTERS,
			CELEBRATION_XP_BOOSTER_DESCRIPTION,
			CONFIRM_PURCHASE_BUTTON,
			CONFIRM_PURCHASE_POPUP_BODY,
			CONFIRM_PURCHASE_POPUP_TITLE,
			CURRENCY_GOLD_NAME,
			CURRENCY_TOKEN_NAME,
			CURRENTLY_UPGRADE,
			DAILY_CHALLENGE_CLAIM,
			DAILY_CHALLENGE_DOUBLE_UP,
			DAILY_CHALLENGE_FACEBOOK_LOGGED_IN,
			DAILY_CHALLENGE_FACEBOOK_LOGIN,
			DAILY_CHALLENGE_TITLE,
			DESTRUCTABLE_STAT_TYPE_ATTACKSPEED_DESCRIPTION,
			DESTRUCTABLE_STAT_TYPE_ATTACKSPEED_GAIN,
			DESTRUCTABLE_STAT_TYPE_ATTACKSPEED_NAME,
			DESTRUCTABLE_STAT_TYPE_HEADCOUNT_DESCRIPTION,
			DESTRUCTABLE_STAT_TYPE_HEADCOUNT_GAIN,
			DESTRUCTABLE_STAT_TYPE_HEADCOUNT_NAME,
			DESTRUCTABLE_STAT_TYPE_HEALTH_DESCRIPTION,
			DESTRUCTABLE_STAT_TYPE_HEALTH_GAIN,
			DESTRUCTABLE_STAT_TYPE_HEALTH_NAME,
			DESTRUCTABLE_STAT_TYPE_MANACOST_DESCRIPTION,
			DESTRUCTABLE_STAT_TYPE_MANACOST_GAIN,
			DESTRUCTABLE_STAT_TYPE_MANACOST_NAME,
			DESTRUCTABLE_STAT_TYPE_MANAPRATTACK_DESCRIPTION,
			DESTRUCTABLE_STAT_TYPE_MANAPRATTACK_GAIN,
			DESTRUCTABLE_STAT_TYPE_MANAPRATTACK_NAME,
			DESTRUCTABLE_STAT_TYPE_MOVEMENTSPEED_DESCRIPTION,
			DESTRUCTABLE_STAT_TYPE_MOVEMENTSPEED_GAIN,
			DESTRUCTABLE_STAT_TYPE_MOVEMENTSPEED_NAME,
			DESTRUCTABLE_STAT_TYPE_RANGE_DESCRIPTION,
			DESTRUCTABLE_STAT_TYPE_RANGE_GAIN,
			DESTRUCTABLE_STAT_TYPE_RANGE_NAME,
			DESTRUCTABLE_STAT_TYPE_VILLAGEDAMAGE_DESCRIPTION,
			DESTRUCTABLE_STAT_TYPE_VILLAGEDAMAGE_GAIN,
			DESTRUCTABLE_STAT_TYPE_VILLAGEDAMAGE_NAME,
			DOUBLE_UP_GAME_OVER,
			EMOTES_GOOD_LUCK,
			EMOTES_GREETINGS,
			EMOTES_OOPS,
			EMOTES_THANK_YOU,
			EMOTES_WELL_PLAYED,
			EMOTES_WOW,
			ERROR_POPUP_NOT_ENOUGH_CURRENCY_BODY,
			ERROR_POPUP_NOT_ENOUGH_CURRENCY_OK,
			ERROR_POPUP_NOT_ENOUGH_CURRENCY_TITLE,
			FACEBOOK_BUTTON_LOGIN,
			FACEBOOK_BUTTON_LOGOUT,
			FACEBOOK_FAILED_TO_CONNECT_DESCRIPTION,
			FACEBOOK_FAILED_TO_CONNECT_TITLE,
			FADE_LOADING,
			FRONT_SCREEN_PLAY_BUTTON,
			FRONT_SCREEN_TITAN_SELECT_BUTTON,
			GAMEOVER_TAP_TO_CONTINUE,
			GAME_IN_PROGRESS_DESCRIPTION,
			GAME_IN_PROGRESS_TITLE,
			GAME_OVER_BP_ACTIVE,
			GAME_OVER_DEFEAT,
			GAME_OVER_SCREEN_GOLD_EARNED,
			GAME_OVER_SCREEN_MMR_EARNED,
			GAME_OVER_SCREEN_TOKENS_EARNED,
			GAME_OVER_VICTORY,
			GAME_OVER_WINSTREAK,
			GAME_TIP_0,
			GAME_TIP_1,
			GAME_TIP_10,
			GAME_TIP_11,
			GAME_TIP_12,
			GAME_TIP_13,
			GAME_TIP_14,
			GAME_TIP_2,
			GAME_TIP_3,
			GAME_TIP_5,
			GAME_TIP_6,
			GAME_TIP_7,
			GAME_TIP_8,
			GOOGLE_PLAY_BUTTON_LOGIN,
			GOOGLE_PLAY_BUTTON_LOGOUT,
			IAP_COINTIER1_TITLE,
			IAP_COINTIER2_TITLE,
			IAP_COINTIER3_TITLE,
			IAP_COINTIER4_TITLE,
			IAP_RUNETIER1_TITLE,
			IAP_RUNETIER2_TITLE,
			IAP_RUNETIER3_TITLE,
			IAP_RUNETIER4_TITLE,
			IAP_SHOP_RETRY,
			IAP_SHOP_RETRY_MESSAGE,
			IAP_SHOP_RETRY_TITLE,
			INGAME_ATTEMPT_RECONNECT,
			INGAME_DISCONNECT_DIALOG_BUTTON,
			INGAME_DISCONNECT_DIALOG_DESCRIPTION,
			INGAME_DISCONNECT_DIALOG_TITLE,
			INGAME_IMMUNE,
			INGAME_LOCAL_USERNAME,
			INGAME_NOT_ENOUGH_MANA,
			INGAME_NO_ENEMY_TARGETS,
			INGAME_NO_FRIENDLY_TARGETS,
			INGAME_NO_TARGETS,
			INGAME_RETRY_DIALOG_BUTTON,
			INGAME_RETRY_DIALOG_DESCRIPTION,
			INGAME_RETRY_DIALOG_TITLE,
			INGAME_SURRENDER_DIALOG_BUTTON_NO,
			INGAME_SURRENDER_DIALOG_BUTTON_YES,
			INGAME_SURRENDER_DIALOG_DESCRIPTION,
			INGAME_SURRENDER_DIALOG_TITLE,
			INGAME_WARNING_BAD_CONNECTION,
			ISLAND_OUTFIT_INFO,
			ISLAND_OUTFIT_MASTERY,
			ISLAND_OUTFIT_NOT_AVAILABLE,
			ISLAND_OUTFIT_NOT_AVAILABLE_INFO,
			ISLAND_OUTFIT_PROGRESS_INFO,
			ISLAND_OUTFIT_TITLE,
			ISLAND_OUTFIT_UNLOCKED,
			ISLAND_OUTFIT_UNLOCKED_INFO,
			ISLAND_OUTFIT_UNLOCK_BUTTON,
			LEADERBOARD_CELL_RANK,
			LEADERBOARD_TAB_BUTTON_COUNTRY,
			LEADERBOARD_TAB_BUTTON_WEEKLY,
			LEADERBOARD_TAB_BUTTON_WORLD,
			LEADERBOARD_TOP_CELL_COUNTRY_DESCRIPTION,
			LEADERBOARD_TOP_CELL_RATING,
			LEADERBOARD_TOP_CELL_WORLD_DESCRIPTION,
			LEVEL_UP_MAX_REWARD_CELL_TITLE,
			LEVEL_UP_REWARDS_LOCK_TEXT,
			LEVEL_UP_REWARDS_LOCK_TITLE,
			LEVEL_UP_REWARD_CELL_TITLE,
			LOADSCENE_AUTHENTICATING,
			LOADSCENE_CHECKING_ASSETS,
			LOADSCENE_LOADING_ASSETS,
			LOADSCENE_STATIC_DATA,
			LOBBY_SCREEN_LOOKING_FOR_OPPONENT_STATUS,
			LOGIN_SCREEN_FACEBOOK,
			LOGIN_SCREEN_GUEST,
			MANA_BUNDLE,
			MANA_BUNDLE_LARGE_BODY,
			MANA_BUNDLE_LARGE_TITLE,
			MANA_BUNDLE_MEDIUM_BODY,
			MANA_BUNDLE_MEDIUM_TITLE,
			MANA_BUNDLE_ONE_BODY,
			MANA_BUNDLE_ONE_TITLE,
			MANA_BUNDLE_SMALL_BODY,
			MANA_BUNDLE_SMALL_TITLE,
			MANA_CLOSE_TEXT,
			MANA_TUTORIAL_BODY1,
			MANA_TUTORIAL_TITLE,
			MAX_UPGRADE,
			MINI_MSYTERYBOX_LABEL,
			MYSTERYBOX_REWARDS_POPUP_DESCRIPTION,
			MYSTERYBOX_REWARDS_POPUP_ITEM_RANDOM,
			MYSTERYBOX_REWARDS_POPUP_ITEM_RUNE,
			MYSTERYBOX_REWARDS_POPUP_ITEM_TOKENS,
			MYSTERYBOX_REWARDS_POPUP_LEFT_TITLE,
			MYSTERYBOX_REWARDS_POPUP_RIGHT_TITLE,
			MYSTERYBOX_SHOP_BUNDLE_1_DESCRIPTION,
			MYSTERYBOX_SHOP_BUNDLE_1_NAME,
			MYSTERYBOX_SHOP_BUNDLE_2_DESCRIPTION,
			MYSTERYBOX_SHOP_BUNDLE_2_NAME,
			MYSTERYBOX_SHOP_BUNDLE_3_DESCRIPTION,
			MYSTERYBOX_SHOP_BUNDLE_3_NAME,
			MYSTERYBOX_SHOP_HEADER,
			MYSTERYBOX_SHOP_REWARDS_BUTTON,
			MYSTERY_BOX_CLAIM_POPUP_MESSAGE,
			MYSTERY_BOX_CLAIM_POPUP_OK_BUTTON,
			MYSTERY_BOX_CLAIM_POPUP_TITLE,
			NEXT_LEVEL_UPGRADE,
			NOTIFICATION_DAILYCHALLENGE_REMINDER_TEXT,
			NOTIFICATION_DAILYCHALLENGE_REMINDER_TITLE,
			NOTIFICATION_POPUP_MESSAGE,
			NOTIFICATION_POPUP_NO_BUTTON,
			NOTIFICATION_POPUP_TITLE,
			NOTIFICATION_POPUP_YES_BUTTON,
			NOTIFICATION_TOURNAMENT_24_TEXT,
			NOTIFICATION_TOURNAMENT_24_TITLE,
			NOT_ENOUGH_CURRENCY_POPUP_BODY_BUY,
			NOT_ENOUGH_CURRENCY_POPUP_BODY_YOU_NEED,
			NOT_ENOUGH_CURRENCY_POPUP_CANCEL,
			NOT_ENOUGH_CURRENCY_POPUP_TITLE,
			POPOUP_RETRY,
			POPUP_OK,
			PRIVACY_BUTTON,
			PROFILE_POPUP_LEVEL_UP_REWARDS_TAB,
			PROFILE_POPUP_NEXT_LEVEL,
			PROFILE_POPUP_UPGRADES_TAB,
			PURCHASE_ANCIENT_UPGRADE_NOT_ENOUGH_COINS,
			PURCHASE_CANCELED_ERROR,
			PURCHASE_CANCELED_ERROR_MESSAGE,
			PURCHASE_REMOVE_ADS,
			QUIT_POPUP_DESCRIPTION,
			QUIT_POPUP_TITLE,
			REMOVES_ADS,
			RENAME_POPUP_CANCEL,
			RENAME_POPUP_DEFAULT_EMPTY,
			RENAME_POPUP_MESSAGE,
			RENAME_POPUP_OK,
			RENAME_POPUP_TITLE,
			RENAME_POPUP_VALIDATE_NAME_VALIDATE,
			RENAME_POPUP_VALIDATE_PROFANITY,
			SERVER_COULD_NOT_CONNECT,
			SERVER_COULD_NOT_CONNECT_MESSAGE,
			SERVER_ERROR,
			SERVER_ERROR_MATCH_NOT_STARTED_MATCH_MESSAGE,
			SERVER_ERROR_MATCH_NOT_STARTED_MATCH_TITLE,
			SERVER_ERROR_MESSAGE,
			SERVER_RUNNING_OLD_VERION,
			SERVER_RUNNING_OLD_VERION_MESSAGE,
			SERVER_SETTINGS_UPDATED_MESSAGE,
			SERVER_SETTINGS_UPDATED_TITLE,
			SERVER_TIMEOUT,
			SERVER_TIMEOUT_MESSAGE,
			SERVER_UPDATE_APP,
			SERVER_UPDATE_APP_BUTTON,
			SERVER_UPDATE_APP_MESSAGE,
			SETTINGS_POPUP_MUSIC,
			SETTINGS_POPUP_NOTIFICATIONS,
			SETTINGS_POPUP_SOUND_EFFECTS,
			SHOP_CONSUMABLES_LOCK_TEXT,
			SHOP_CONSUMABLES_LOCK_TITLE,
			SHOP_CURENT_BOOST,
			SHOP_CURRENCY_BUY,
			SHOP_CURRENTLY_OWNED,
			SHOP_DIVIDER_BOOSTERS,
			SHOP_DIVIDER_MANA_CHARGES,
			SHOP_DIVIDER_TITAN_POWER_CHARGES,
			SHOP_DIVIDER_VIDEO_BOOSTERS,
			SHOP_FACEBOOK_CELL_BUTTON,
			SHOP_FACEBOOK_CELL_TEXT,
			SHOP_FACEBOOK_CELL_TITLE,
			SHOP_OTHER_CURRENCY_PACKS,
			SHOP_POPUP_BOOSTS_TAB,
			SHOP_POPUP_CURENCY_TAB,
			SHOP_PURCHASE_CURRENCY,
			SKILL_INCREASE_ARCANE_DAMAGE_DESCRIPTION,
			SKILL_INCREASE_ARCANE_DAMAGE_TITLE,
			SKILL_INCREASE_DAMAGE_DESCRIPTION,
			SKILL_INCREASE_DAMAGE_TITLE,
			SKILL_INCREASE_DURATION_DESCRIPTION,
			SKILL_INCREASE_FREEZE_DURATION_TITLE,
			SKILL_INCREASE_HEALTH_DESCRIPTION,
			SKILL_INCREASE_LARGE_UNIT_HEALTH_TITLE,
			SKILL_INCREASE_LIFE_DESCRIPTION,
			SKILL_INCREASE_LIFE_TITLE,
			SKILL_INCREASE_MANA_CRYSTAL_DESCRIPTION,
			SKILL_INCREASE_MANA_CRYSTAL_TITLE,
			SKILL_INCREASE_MEDIUM_UNIT_HEALTH_TITLE,
			SKILL_INCREASE_RAGE_DURATION_TITLE,
			SKILL_INCREASE_SANDSTORM_DURATION_TITLE,
			SKILL_INCREASE_SMALL_UNIT_HEALTH_TITLE,
			SKILL_INCREASE_STARTING_MANA_DESCRIPTION,
			SKILL_INCREASE_STARTING_MANA_TITLE,
			SKILL_OVERCHARGE_DAMAGE_DESCRIPTION,
			SKILL_OVERCHARGE_DAMAGE_TITLE,
			SKILL_REDUCE_LARGE_UNIT_COST_TITLE,
			SKILL_REDUCE_MANA_COST_DESCRIPTION,
			SKILL_REDUCE_MEDIUM_UNIT_MANA_COST_TITLE,
			SKILL_REDUCE_SMALL_UNIT_MANA_COST_TITLE,
			SKILL_SIEGE_DAMAGE_DESCRIPTION,
			SKILL_SIEGE_DAMAGE_TITLE,
			SKILL_TREE_BLOCKER_TEXT,
			SKILL_TREE_BLOCKER_TITLE,
			SKILL_TREE_INFO_BODY,
			SKILL_TREE_INFO_TITLE,
			SKILL_TREE_LEVEL,
			SKILL_TREE_LOCKED,
			SKILL_TREE_NONE_SELECTED,
			SKILL_TREE_POPUP_TITLE,
			SKIN_0_NAME,
			SKIN_10_NAME,
			SKIN_11_NAME,
			SKIN_12_NAME,
			SKIN_13_NAME,
			SKIN_15_NAME,
			SKIN_16_NAME,
			SKIN_17_NAME,
			SKIN_18_NAME,
			SKIN_19_NAME,
			SKIN_1_NAME,
			SKIN_20_NAME,
			SKIN_2_NAME,
			SKIN_3_NAME,
			SKIN_4_NAME,
			SKIN_5_NAME,
			SKIN_6_NAME,
			SKIN_7_NAME,
			SKIN_8_NAME,
			SKIN_9_NAME,
			SLIDEIN_DAILY_COMPLETE_MESSAGE,
			SLIDEIN_DAILY_COMPLETE_TITLE,
			SPELLS_INFO_AMOUNT_TITLE,
			SPELL_0_DESCRIPTION,
			SPELL_0_NAME,
			SPELL_10_DESCRIPTION,
			SPELL_10_NAME,
			SPELL_11_DESCRIPTION,
			SPELL_11_NAME,
			SPELL_12_DESCRIPTION,
			SPELL_12_NAME,
			SPELL_13_DESCRIPTION,
			SPELL_13_NAME,
			SPELL_14_DESCRIPTION,
			SPELL_14_NAME,
			SPELL_16_DESCRIPTION,
			SPELL_16_NAME,
			SPELL_17_DESCRIPTON,
			SPELL_17_NAME,
			SPELL_1_DESCRIPTION,
			SPELL_1_NAME,
			SPELL_2_DESCRIPTION,
			SPELL_2_NAME,
			SPELL_3_DESCRIPTION,
			SPELL_3_NAME,
			SPELL_4_DESCRIPTION,
			SPELL_4_NAME,
			SPELL_6_DESCRIPTION,
			SPELL_6_NAME,
			SPELL_7_DESCRIPTION,
			SPELL_7_NAME,
			SPELL_8_DESCRIPTION,
			SPELL_8_NAME,
			SPELL_9_DESCRIPTION,
			SPELL_9_NAME,
			SPELL_SCREEN_STANDARD,
			STORYFRAME_TAP_TO_CONTINUE,
			STORYFRAME_TOURNAMENT_DESCRIPTION,
			STORYLINE_10_DESCRIPTION_LOST,
			STORYLINE_10_DESCRIPTION_WON,
			STORYLINE_10_TITLE_LOST,
			STORYLINE_10_TITLE_WON,
			STORYLINE_11_DESCRIPTION_LOST,
			STORYLINE_11_DESCRIPTION_WON,
			STORYLINE_11_TITLE_LOST,
			STORYLINE_11_TITLE_WON,
			STORYLINE_12_DESCRIPTION,
			STORYLINE_12_TITLE,
			STORYLINE_1_DESCRIPTION_LOST,
			STORYLINE_1_DESCRIPTION_WON,
			STORYLINE_1_TITLE_LOST,
			STORYLINE_1_TITLE_WON,
			STORYLINE_2_DESCRIPTION_LOST,
			STORYLINE_2_DESCRIPTION_WON,
			STORYLINE_2_TITLE_LOST,
			STORYLINE_2_TITLE_WON,
			STORYLINE_3_DESCRIPTION_LOST,
			STORYLINE_3_DESCRIPTION_WON,
			STORYLINE_3_TITLE_LOST,
			STORYLINE_3_TITLE_WON,
			STORYLINE_4_DESCRIPTION_LOST,
			STORYLINE_4_DESCRIPTION_WON,
			STORYLINE_4_TITLE_LOST,
			STORYLINE_4_TITLE_WON,
			STORYLINE_5_DESCRIPTION_LOST,
			STORYLINE_5_DESCRIPTION_WON,
			STORYLINE_5_TITLE_LOST,
			STORYLINE_5_TITLE_WON,
			STORYLINE_6_DESCRIPTION_LOST,
			STORYLINE_6_DESCRIPTION_WON,
			STORYLINE_6_TITLE_LOST,
			STORYLINE_6_TITLE_WON,
			STORYLINE_7_DESCRIPTION_LOST,
			STORYLINE_7_DESCRIPTION_WON,
			STORYLINE_7_TITLE_LOST,
			STORYLINE_7_TITLE_WON,
			STORYLINE_8_DESCRIPTION_LOST,
			STORYLINE_8_DESCRIPTION_WON,
			STORYLINE_8_TITLE_LOST,
			STORYLINE_8_TITLE_WON,
			STORYLINE_9_DESCRIPTION_LOST,
			STORYLINE_9_DESCRIPTION_WON,
			STORYLINE_9_TITLE_LOST,
			STORYLINE_9_TITLE_WON,
			TITAN_0_DESCRIPTION,
			TITAN_0_NAME,
			TITAN_1_DESCRIPTION,
			TITAN_1_NAME,
			TITAN_2_DESCRIPTION,
			TITAN_2_NAME,
			TITAN_3_DESCRIPTION,
			TITAN_3_NAME,
			TITAN_4_DESCRIPTION,
			TITAN_4_NAME,
			TITAN_BUNDLE_LARGE_BODY,
			TITAN_BUNDLE_LARGE_TITLE,
			TITAN_BUNDLE_MEDIUM_BODY,
			TITAN_BUNDLE_MEDIUM_TITLE,
			TITAN_BUNDLE_ONE_BODY,
			TITAN_BUNDLE_ONE_TITLE,
			TITAN_BUNDLE_SMALL_BODY,
			TITAN_BUNDLE_SMALL_TITLE,
			TITAN_POWER_CLOSE_TEXT,
			TITAN_POWER_TUTORIAL_BODY1,
			TITAN_POWER_TUTORIAL_TITLE,
			TITAN_SELECTOR_SELECT_TEXT,
			TITAN_SELECTOR_SPECIAL_UNITS,
			TITAN_SELECTOR_UNLOCK_TO_BUY,
			TOURNAMENT_END_POPUP_BODY1,
			TOURNAMENT_END_POPUP_CLOSE_TEXT,
			TOURNAMENT_END_POPUP_TITLE,
			TOURNAMENT_LOCKED_DESCRIPTION,
			TOURNAMENT_LOCKED_TITLE,
			TOURNAMENT_MIN_1_MATCH_WON_TO_ENTER,
			TOURNAMENT_PLACEMENT_FIRST,
			TOURNAMENT_PLACEMENT_FORTH_OR_MORE,
			TOURNAMENT_PLACEMENT_SECOND,
			TOURNAMENT_PLACEMENT_THIRD,
			TOURNAMENT_POPUP_TOPCELL_EDITION,
			TOURNAMENT_POPUP_TOPCELL_TIMELEFT_REWARDS_BUTTON,
			TOURNAMENT_POPUP_TOPCELL_TIMELEFT_TITLE,
			TOURNAMENT_POPUP_TOPCELL_TITLE,
			TOURNAMENT_REWARDS_DESCRIPTION,
			TOURNAMENT_REWARDS_OK,
			TOURNAMENT_REWARDS_RANK,
			TOURNAMENT_REWARD_CONTAINER_TITLE,
			TOURNAMENT_START_POPUP_BODY1,
			TOURNAMENT_START_POPUP_CLOSE_TEXT,
			TOURNAMENT_START_POPUP_TITLE,
			TOURNAMENT_TIME_LEFT_D_H_M,
			TOURNAMENT_TIME_LEFT_H_M_S,
			TOURNAMENT_UNLOCK_HEADER,
			TOURNAMENT_UNLOCK_TABLET_01,
			TOURNAMENT_UNLOCK_TABLET_02,
			TOURNAMENT_UNLOCK_TABLET_03,
			TOURNAMENT_UNLOCK_TAP,
			TUTORIAL_AFTER_UPGRADE_POPUP_MESSAGE,
			TUTORIAL_ANCIENT_UNIT_UNLOCK_CLOSE_TEXT,
			TUTORIAL_ANCIENT_UNIT_UNLOCK_TEXT,
			TUTORIAL_ANCIENT_UNIT_UNLOCK_TITLE,
			TUTORIAL_LIKE_FACEBOOK_PAGE_BTN,
			TUTORIAL_LIKE_FACEBOOK_PAGE_CANCEL,
			TUTORIAL_LIKE_FACEBOOK_PAGE_MESSAGE,
			TUTORIAL_LIKE_FACEBOOK_PAGE_TITLE,
			TUTORIAL_LOADING_SCREEN_FIRST_TIME_MESSAGE,
			TUTORIAL_LOADING_SCREEN_FIRST_TIME_TITLE,
			TUTORIAL_POPUP_FB_LOGIN_BODY1,
			TUTORIAL_POPUP_FB_LOGIN_BUTTON,
			TUTORIAL_POPUP_FB_LOGIN_CLOSE_TEXT,
			TUTORIAL_POPUP_FB_LOGIN_TITLE,
			TUTORIAL_RATE_APP_BTN,
			TUTORIAL_RATE_APP_CANCEL,
			TUTORIAL_RATE_APP_MESSAGE,
			TUTORIAL_RATE_APP_TITLE,
			TUTORIAL_SKIP,
			TUTORIAL_SKIP_DESCRIPTION,
			TUTORIAL_TITAN_UNLOCK_POPUP_BODY,
			TUTORIAL_TITAN_UNLOCK_POPUP_BUTTON,
			TUTORIAL_TITAN_UNLOCK_POPUP_TITLE,
			TUTORIAL_UPGRADE_POPUP_MESSAGE,
			TUTORIAL_UPGRADE_POPUP_OK_BUTTON,
			TUTORIAL_UPGRADE_POPUP_TITLE,
			TUT_0_AI_NAME,
			TUT_0_STORY_0_FOCUS_TEXT,
			TUT_0_STORY_11_FOCUS_TEXT,
			TUT_0_STORY_2_FOCUS_TEXT,
			TUT_0_STORY_3_FOCUS_TEXT,
			TUT_0_STORY_5_FOCUS_TEXT,
			TUT_0_STORY_7_FOCUS_TEXT,
			TUT_0_STORY_8_FOCUS_TEXT,
			TUT_10_AI_NAME,
			TUT_11_AI_NAME,
			TUT_1_AI_NAME,
			TUT_1_STORY_10_FOCUS_TEXT,
			TUT_1_STORY_2_FOCUS_TEXT,
			TUT_1_STORY_4_FOCUS_TEXT,
			TUT_1_STORY_8_FOCUS_TEXT,
			TUT_2_AI_NAME,
			TUT_3_AI_NAME,
			TUT_4_AI_NAME,
			TUT_4_STORY_0_FOCUS_TEXT,
			TUT_4_STORY_1_FOCUS_TEXT,
			TUT_5_AI_NAME,
			TUT_6_AI_NAME,
			TUT_7_AI_NAME,
			TUT_8_AI_NAME,
			TUT_9_AI_NAME,
			TUT_TAP_TO_CONTINUE,
			UNIT_0_DESCRIPTION,
			UNIT_0_NAME,
			UNIT_10_DESCRIPTION,
			UNIT_10_NAME,
			UNIT_11_DESCRIPTION,
			UNIT_11_NAME,
			UNIT_12_DESCRIPTION,
			UNIT_12_NAME,
			UNIT_13_DESCRIPTION,
			UNIT_13_NAME,
			UNIT_14_DESCRIPTION,
			UNIT_14_NAME,
			UNIT_15_DESCRIPTION,
			UNIT_15_NAME,
			UNIT_16_DESCRIPTION,
			UNIT_16_NAME,
			UNIT_17_DESCRIPTION,
			UNIT_17_NAME,
			UNIT_1_DESCRIPTION,
			UNIT_1_NAME,
			UNIT_20_DESCRIPTION,
			UNIT_20_NAME,
			UNIT_21_DESCRIPTION,
			UNIT_21_NAME,
			UNIT_23_DESCRIPTION,
			UNIT_23_NAME,
			UNIT_24_DESCRIPTION,
			UNIT_24_NAME,
			UNIT_25_DESCRIPTION,
			UNIT_25_NAME,
			UNIT_26_DESCRIPTION,
			UNIT_26_NAME,
			UNIT_27_DESCRIPTION,
			UNIT_27_NAME,
			UNIT_29_DESCRIPTION,
			UNIT_29_NAME,
			UNIT_2_DESCRIPTION,
			UNIT_2_NAME,
			UNIT_30_DESCRIPTION,
			UNIT_30_NAME,
			UNIT_31_DESCRIPTION,
			UNIT_31_NAME,
			UNIT_3_DESCRIPTION,
			UNIT_3_NAME,
			UNIT_4_DESCRIPTION,
			UNIT_4_NAME,
			UNIT_5_DESCRIPTION,
			UNIT_5_NAME,
			UNIT_6_DESCRIPTION,
			UNIT_6_NAME,
			UNIT_7_DESCRIPTION,
			UNIT_7_NAME,
			UNIT_8_DESCRIPTION,
			UNIT_8_NAME,
			UNIT_9_DESCRIPTION,
			UNIT_9_NAME,
			UNIT_DESCRIPTION_CELL_HEALTH,
			UNIT_DESCRIPTION_CELL_MANA_COST,
			UNIT_DESCRIPTION_CELL_SIEGE_DAMAGE,
			UNIT_OR_SPELL_SELECT_POPUP_ANCIENTS_TAB,
			UNIT_OR_SPELL_SELECT_POPUP_SPELLS_TAB,
			UNIT_OR_SPELL_SELECT_POPUP_UNITS_TAB,
			UNIT_SCREEN_STANDARD,
			UNLOCK_ANCIENT_HANDHOLDING_POPUP_MESSAGE,
			UNLOCK_ANCIENT_HANDHOLDING_POPUP_OK_BUTTON,
			UNLOCK_ANCIENT_HANDHOLDING_POPUP_TITLE,
			UPGRADES_LIST_HP,
			UPGRADES_LIST_MP,
			UPGRADES_LIST_USE,
			UPGRADES_LIST_USES,
			UPGRADES_TUTORIAL_LOCK_TEXT,
			UPGRADES_TUTORIAL_LOCK_TITLE,
			UPGRADE_ANCIENT_POPUP_BUTTON_SKIP,
			UPGRADE_ANCIENT_POPUP_BUTTON_SKIP_AFTER_ANIMATION,
			UPGRADE_ANCIENT_POPUP_DETAILS_TITLE,
			UPGRADE_ANCIENT_POPUP_TITLE,
			UPGRADE_ANCIENT_POPUP_TITLE_UPGRADED,
			UPGRADE_DESCRIPTION_TUTORIAL_LOCKED,
			UPGRADE_HITPOINTS_DESCRIPTION,
			UPGRADE_HITPOINTS_NAME,
			UPGRADE_LOCKED,
			UPGRADE_MANACHARGECAPACITY_DESCRIPTION,
			UPGRADE_MANACHARGECAPACITY_NAME,
			UPGRADE_MANA_DESCRIPTION,
			UPGRADE_MANA_NAME,
			UPGRADE_NEXT_LEVEL,
			UPGRADE_POWERCHARGECAPACITY_DESCRIPTION,
			UPGRADE_POWERCHARGECAPACITY_NAME,
			WELCOME_POPUP_LEFT_TEXT,
			WELCOME_POPUP_LEFT_TITLE,
			WELCOME_POPUP_RIGHT_TEXT,
			WELCOME_POPUP_RIGHT_TITLE,
			WELCOME_POPUP_TITLE,
			WELCOME_POPUP_TOP_TEXT,
			WELCOME_POPUP_TOP_TITLE,
			XP_BOOSTER_SHOP_BODY,
			XP_BOOSTER_SHOP_TITLE,
			XP_VIDEO_BOOSTER_SHOP_BODY,
			XP_VIDEO_BOOSTER_SHOP_TITLE,
		};
	}
}
