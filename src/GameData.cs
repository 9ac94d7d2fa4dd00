/*
 * Holds the player's persistent progress (coins, best score, upgrades, characters, challenges,
 * boosters, daily rewards and settings) in one serializable GameInfo object behind a lazily
 * created single GameData instance. Load reads that object from a binary file in the persistent
 * data folder, and Save writes it back. Save refuses to write until Load has run. Gameplay events
 * such as OnEndGame, BuyUpgrade and CompleteChallenge update the counters, feed them to the
 * character challenges through ReportCharacterChallengeAction, and often save straight away. Many
 * setters only change memory and rely on a later Save.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class GameData
{
	/// <summary>
	/// Created on first GetInstance call and reused afterwards.
	/// </summary>
	private static GameData g_instance;
	/// <summary>
	/// Assigned only inside Load, so Save has no path to write to before Load.
	/// </summary>
	private string fileName;
	private bool loaded;
	/// <summary>
	/// Kept outside GameInfo, so it lasts for the running session only and is never written to the
	/// save file.
	/// </summary>
	private bool challengePlayed;
	
	private GameInfo data = new GameInfo();

	/// <summary>
	/// Price of the next upgrade, indexed by the count already bought: with 3 bought, the next
	/// costs upgradesPrices[3] = 50.
	/// </summary>
	private int[] upgradesPrices = new int[24] { 15, 20, 30, 50, 70, 90, 110, 130, 150, 170, 190,
												210, 230, 250, 280, 310, 330, 350, 370, 390, 410, 430, 450, 470};
	
	/// <summary>
	/// Upgrades in purchase order; the first upgradesPurchased entries are the ones owned, and the
	/// array length caps the purchase count.
	/// </summary>
	private IUpgrade[] upgrades = new IUpgrade[24] {
		new UpgradeWater(),						new UpgradeLighthouse1(),				new UpgradePedestal(1),					new UpgradeSparrow1(), 	new UpgradeClouds(), 				new UpgradeAerostat(),		new UpgradeLighthouse2(),
		new UpgradeBoat1(), 					new UpgradeAirship(), 					new UpgradePedestal(2),					new UpgradeBird1(), 	new UpgradeLighthouse3(), 			new UpgradeMoon(), 			new UpgradeFish(),
		new UpgradeFog(), 						new UpgradeSparrow2(), 					new UpgradeBird2(), 					new UpgradeSaturn(),	new UpgradeShark(),					new UpgradePedestal(3),		new UpgradeLighthouse4(),
		new UpgradeBoat2(), 					new UpgradeSpaceStation(), 				new UpgradePedestal(4)};

	//challenges
	CharacterChallengeBase[] characterChallenges = new CharacterChallengeBase[30]{
		null,																											new CharacterChallengeCompleteChallenge(1),		new CharacterChallengeHeight(50), 				new CharacterChallengePerfectLandings(10),		new CharacterChallengeUpgrades(3),
		new CharacterChallengeCompleteChallenge(5),										new CharacterChallengePlayChallenge(30),		new CharacterChallengePerfectLandings(20),		new CharacterChallengePlayEndlessMode(30),		new CharacterChallengeHeight(100),
		new CharacterChallengePerfectLandings(30),										new CharacterChallengeCompleteChallenge(20),	new CharacterChallengePlayEndlessMode(100), 	new CharacterChallengePlayChallenge(100),		new CharacterChallengeHeight(150),
		new CharacterChallengePlayChallenge(200),										new CharacterChallengeUpgrades(10), 			new CharacterChallengePlayEndlessMode(200),		new CharacterChallengeUpgrades(20),				new CharacterChallengeHeight(250),
		new CharacterChallengeCompleteChallenge(new Challenges().all.Length),			new CharacterChallengePlayEndlessMode(250),		new CharacterChallengeHeight(300), 				new CharacterChallengePlayChallenge(70),		new CharacterChallengeUpgrades(22),
		new CharacterChallengeHeight(350),												new CharacterChallengePlayEndlessMode(300),		new CharacterChallengePlayChallenge(150), 		new CharacterChallengeHeight(450),				new CharacterChallengeUpgrades(24)};
	
	/// <summary>
	/// Everything stored in the save file. Fields marked OptionalField may be absent from older
	/// files without making deserialization fail.
	/// </summary>
	[Serializable]
	private class GameInfo
	{
		public int currentSpecialFigureId;
		public List<int> unlockedFigures;
		public bool nightMode = true;
		public bool vibrationEnabled = true;
		
		public List<int> challengesCompleted;
		public int bestScore;
		public int coins;
		public bool soundOn = true;
		public bool needShowTutorial = true;
		public bool needShowRate = true;
		public int gameplaysBeforeShowRate = 20;
		public int giftsTaken = 0;
		public DateTime nextGiftTime = DateTime.Now.Add(TimeSpan.FromMinutes(0.2));
		public int gamesPlayed;
		public int gameplaysBeforeGift;
		public DateTime lastShowGiftTime = DateTime.Now;
		public int currentBall;
		public int upgradesPurchased;
		[OptionalField]
		public int challengesPlayed;
		public bool hasAds = true;
		
		//daily challenges
		[OptionalField]
		public DateTime nextDailyChallengeTime = DateTime.Now;
		[OptionalField]
		public List<bool> dailyChallengesCompleted = new List<bool>{false, false, false};
		[OptionalField]
		public List<int> dailyChallengesIDs = new List<int>{-1, -1, -1};
		
		[OptionalField]
		public bool noNeedAskPermissionForNotify;
		[OptionalField]
		public bool needSheduleLocalNotifications;
		
		//boosters
		[OptionalField]
		public int boosterRainbow = 3;
		[OptionalField]
		public int boosterDrop = 3;
		[OptionalField]
		public int boosterRotate = 3;
		
		//daily rewards
		[OptionalField]
		public List<DateTime> visitDates = new List<DateTime>();
		[OptionalField]
		public int dailyRewards;
		[OptionalField]
		public int visitDaysInARow;
		[OptionalField]
		public DateTime nextDailyRewardTime;
		
		//midle challenges
		[OptionalField]
		public List<int> mirrorChallengesCompleted = new List<int>();
		
		//special challenges
		[OptionalField]
		public List<int> specialChallengesCompleted = new List<int>();
		
		//paid characters
		[OptionalField]
		public bool paidCharacter = false;
		[OptionalField]
		public List<int> unlockedFiguresPaid = new List<int>();
		
		[OptionalField]
		public DateTime nextUpgradeTime = DateTime.Now;
		
		public GameInfo()
		{
			unlockedFigures = new List<int>{0};
			challengesCompleted = new List<int>{};
		}
		
		/// <summary>
		/// Runs before BinaryFormatter fills in the stored fields, and field initializers do not
		/// run on deserialization. Every field present in the file overwrites these values, while
		/// optional fields missing from an older file keep them. Any exception here is swallowed.
		/// </summary>
		[OnDeserializing]
		private void SetDefaultValues(StreamingContext sc)
		{
			try
			{
				unlockedFigures = new List<int>{0};
				
				nextDailyChallengeTime = DateTime.Now;
				dailyChallengesCompleted = new List<bool>{false, false, false};
				Challenges cs = new Challenges();
				// Picks one random index into each of the three daily challenge pools.
				dailyChallengesIDs = new List<int>{Random.Range(0, cs.daylyChallenes1.Length),
												   Random.Range(0, cs.daylyChallenes2.Length),
												   Random.Range(0, cs.daylyChallenes3.Length)};
				
				noNeedAskPermissionForNotify = false;
				needSheduleLocalNotifications = false;
				
				boosterRainbow = 3;
				boosterDrop = 3;
				boosterRotate = 3;

				visitDates = new List<DateTime>();
				dailyRewards = 0;
				visitDaysInARow = 0;
				// Midnight at the start of tomorrow.
				nextDailyRewardTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day) + new TimeSpan(1, 0, 0, 0);
				
				mirrorChallengesCompleted = new List<int>();
				
				specialChallengesCompleted = new List<int>();
				
				paidCharacter = false;
				unlockedFiguresPaid = new List<int>();
				
				nextUpgradeTime = DateTime.Now;
			}
			catch(Exception){}
		}
	}

	/// <summary>
	/// Limits deserialization to GameInfo and the list, array and DateTime types it uses. Any other
	/// type name throws, which Load catches and logs, and loaded then stays false.
	/// </summary>
	private sealed class SaveDataBinder : SerializationBinder
	{
		private static readonly Type[] allowedTypes = new Type[] {
			typeof(GameInfo), typeof(List<int>), typeof(List<bool>), typeof(List<DateTime>),
			typeof(DateTime), typeof(int[]), typeof(bool[]), typeof(DateTime[])};

		public override Type BindToType(string assemblyName, string typeName)
		{
			// Tries the assembly-qualified name first, then the bare type name.
			Type type = Type.GetType(typeName + ", " + assemblyName) ?? Type.GetType(typeName);
			if(type == null || Array.IndexOf(allowedTypes, type) < 0)
				throw new SerializationException("Unexpected type in save file: " + typeName);
			return type;
		}
	}

	/// <summary>
	/// Returns -1 once all 24 prices are used up; HasNewUpgrade treats that -1 as no upgrade left.
	/// </summary>
	public int GetNextUpgradePrice()
	{
		if(data.upgradesPurchased >= upgradesPrices.Length)
			return -1;
		return upgradesPrices[data.upgradesPurchased];
	}

	public bool HasNewUpgrade()
	{
		return GetNextUpgradePrice()!=-1;
	}

	public bool EnoughCoinsForUpgrade()
	{
		if(data.upgradesPurchased >= upgrades.Length)
			return false;
		return data.coins >= GetNextUpgradePrice();
	}

	/// <summary>
	/// Same as EnoughCoinsForUpgrade, with an added time gate: when the cooldown constant is on, a
	/// nextUpgradeTime still in the future blocks the purchase.
	/// </summary>
	public bool CanBuyUpgrade()
	{
		if(data.upgradesPurchased >= upgrades.Length)
			return false;
		if(Constants.AB_UPGRADES_COOLDOWN && data.nextUpgradeTime>DateTime.Now)
			return false;
		return data.coins >= GetNextUpgradePrice();
	}
	
	public static GameData GetInstance()
	{
		if(g_instance == null)
		{
			g_instance = new GameData();
		}
		return g_instance;
	}

	public int GetBestScore()
	{
		return data.bestScore;
	}

	/// <summary>
	/// Negative amounts spend coins, and the total is floored at 0: 10 coins plus -15 gives 0.
	/// </summary>
	public void AddCoins(int amount)
	{
		data.coins += amount;
		if(data.coins < 0)
			data.coins = 0;
	}
	
	public void Load()
	{
		// Set only when the file is missing or was read, so an unreadable file is never overwritten
		// by Save.
		try
		{
			fileName = Application.persistentDataPath + "/tower21.secret";
			if(File.Exists(fileName))
			{
				// The binder restricts which types the file may create.
				BinaryFormatter bf = new BinaryFormatter();
				bf.Binder = new SaveDataBinder();
				FileStream file = File.Open (fileName, FileMode.Open);
				try
				{
					data = (GameInfo)bf.Deserialize (file);
					loaded = true;
				}
				catch(Exception ex)
				{
					// On a failed read, data keeps its fresh defaults and loaded stays false.
					Debug.LogError("data doesn't exist, load first." + ex.Message);
				}
				file.Close();
			}
			else
			{
				Debug.Log("gamedata file doesn't exist");
				loaded = true;
			}
		}
		catch(Exception ex)
		{
			Debug.LogError("Load error: " + ex.Message);
		}
		
		// Fresh GameInfo objects start with the IDs -1, -1, -1, so new players get a random daily
		// set here. A file that lacked these fields already received random IDs in
		// SetDefaultValues.
		if(data.dailyChallengesIDs[0] == -1)
		{
			data.dailyChallengesCompleted = new List<bool>{false, false, false};
			Challenges cs = new Challenges();
			data.dailyChallengesIDs = new List<int>{Random.Range(0, cs.daylyChallenes1.Length),
													Random.Range(0, cs.daylyChallenes2.Length),
													Random.Range(0, cs.daylyChallenes3.Length)};
		}
	}
	
	/// <summary>
	/// Moves the next refresh 24 hours from now, clears all three completion flags and draws new
	/// pool indices. It does not save by itself.
	/// </summary>
	public void GenerateNewDaylyChallenges()
	{
		data.nextDailyChallengeTime = DateTime.Now + new TimeSpan(1, 0, 0, 0);
		data.dailyChallengesCompleted = new List<bool>{false, false, false};
		
		Challenges cs = new Challenges();
		data.dailyChallengesIDs = new List<int>{Random.Range(0, cs.daylyChallenes1.Length),
												Random.Range(0, cs.daylyChallenes2.Length),
												Random.Range(0, cs.daylyChallenes3.Length)};
		if(data.needSheduleLocalNotifications)
			DNUtils.SheduleLocalNotifications();
	}
	
	public void Save()
	{
		// Refuses until Load has run and read or missed the file, so default data never replaces
		// the saved file.
		if(!loaded)
		{
			Debug.LogWarning("Try to save, but data is not loaded");
			return;
		}
		try
		{
			// Writes with no binder; the restriction applies only when reading.
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Create (fileName);
			bf.Serialize(file, data);
			file.Close();
		}
		catch(Exception ex)
		{
			Debug.LogError("Save Error: " + ex.Message);
		}
	}

	public bool OnEndGame(int score)
	{
		// Any finished game clears the tutorial flag.
		OnTutorialShow();
		
		int oldRecord = data.bestScore;
		data.bestScore = Math.Max(score, data.bestScore);

		data.gamesPlayed++;

		// The first scoring game never counts as a record: with an old best of 0, a score of 12
		// gives false, and a later 15 over 12 gives true.
		bool recordBeaten = score > oldRecord && oldRecord != 0;
		data.gameplaysBeforeShowRate--;
		// In this method's calls the int argument is the running total of games, not the score.
		ReportCharacterChallengeAction(CharacterChallengeAction.endGameInEndlessMode, data.gamesPlayed);
		AchievementsManager.GetInstance().ReportScore(score);
		
		StatisticsManager.GetInstance().Report("end game", score);
		
		GameAnalyticsSDK.Events.GA_Progression.NewEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "game_in_endless_mode", score);
		Save();
		
		return recordBeaten;
	}

	public int GetCoins()
	{
		return data.coins;
	}

	public void SetSound(bool sound_on)
	{
		data.soundOn = sound_on;
	}

	public bool IsSoundOn()
	{
		return data.soundOn;
	}

	public void OnRateClick()
	{
		data.needShowRate = false;
		Save();
	}
	
	public bool NeedShowRate()
	{
		return data.needShowRate;
	}

	public bool NeedShowTutorial()
	{
		return data.needShowTutorial;
	}

	public void SetNeedShowTutorial()
	{
		data.needShowTutorial = true;
	}

	public void OnTutorialShow()
	{
		data.needShowTutorial = false;
	}

	public int GetChallengesCompleted()
	{
		// Sums the normal, mirror and special lists; this total is the value reported to the
		// completeChallenge character challenges.
		return data.challengesCompleted.Count + data.mirrorChallengesCompleted.Count + data.specialChallengesCompleted.Count;
	}

	public bool IsChallengeCompleted(int num, ChallengeType challenge_type)
	{
		switch(challenge_type)
		{
		case ChallengeType.normal:
			return data.challengesCompleted.Contains(num);
		case ChallengeType.special:
			return data.specialChallengesCompleted.Contains(num);
		}
		// Types other than normal and special are looked up in the normal list.
		return data.challengesCompleted.Contains(num);
	}

	//returns true when all daily challenges are completed
	public bool CompleteChallenge(int number, bool daily, ChallengeType challenge_type)
	{
		// Daily completions ignore challenge_type, and number indexes the three daily slots 0 to
		// 2. Finishing the third slot reports the action, then draws a fresh daily set, which
		// clears the flags, and saves.
		if(daily)
		{
			data.dailyChallengesCompleted[number] = true;
			bool complete = data.dailyChallengesCompleted[0] && data.dailyChallengesCompleted[1] && data.dailyChallengesCompleted[2];
			if(complete)
			{
				ReportCharacterChallengeAction(CharacterChallengeAction.completeAllDailyChallenges);
				GenerateNewDaylyChallenges();
			}
			Save();
			return complete;
		}

		switch(challenge_type)
		{
		case ChallengeType.normal:
			// Repeat completions are ignored, so nothing is reported or saved twice. Types other
			// than normal and special change nothing, and the non-daily path always returns false.
			if(!data.challengesCompleted.Contains(number))
			{
				data.challengesCompleted.Add(number);
				ReportCharacterChallengeAction(CharacterChallengeAction.completeChallenge, GetChallengesCompleted());
				Save();
			}
			break;
		case ChallengeType.special:
			if(!data.specialChallengesCompleted.Contains(number))
			{
				data.specialChallengesCompleted.Add(number);
				ReportCharacterChallengeAction(CharacterChallengeAction.completeChallenge, GetChallengesCompleted());
				Save();
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// Does not save; the counter is written by the next Save call.
	/// </summary>
	public void OnPlayChallenge()
	{
		challengePlayed = true;
		data.challengesPlayed++;
		
		ReportCharacterChallengeAction(CharacterChallengeAction.playChallenge, data.challengesPlayed);
	}

	public bool ChallengePlayed()
	{
		return challengePlayed;
	}

	/// <summary>
	/// Returns the lowest normal index not yet completed, or the total count when every one is
	/// done: with 40 challenges all complete, it returns 40.
	/// </summary>
	public int GetFirstUncompletedChallenge()
	{
		int length = new Challenges().all.Length;
		for(int i=0;i<length;i++)
		{
			if(!IsChallengeCompleted(i, ChallengeType.normal))
				return i;
		}
		return length;
	}

	public int GetUpgradesPurchased()
	{
		return data.upgradesPurchased;
	}

	public void SetUpgradesPurchased(int value)
	{
		// Clamps to 0..Length, so a value of 25 is stored as 24, all bought.
		if(value >= upgrades.Length)
			value = upgrades.Length;
		if(value < 0)
			value = 0;
		data.upgradesPurchased = value;
	}

	public IUpgrade BuyUpgrade()
	{
		// The price is read before the count is increased, so the upgrade is charged at its own
		// price. Starting from 2 bought, this pays 30, sets the count to 3, returns upgrades[2]
		// and sets a 5-minute cooldown from times[3]. Coin and cooldown checks live in
		// CanBuyUpgrade, not here.
		if(data.upgradesPurchased < upgrades.Length)
		{
			data.coins -= GetNextUpgradePrice();
			data.upgradesPurchased++;
			
			StatisticsManager.GetInstance().Report("buy upgrade", data.upgradesPurchased);
			ReportCharacterChallengeAction(CharacterChallengeAction.buyUpgrade, GetUpgradesPurchased());
			
			SheduleNextUpgadeTime();
			
			Save();
			return upgrades[data.upgradesPurchased - 1];
		}
		return null;
	}
	
	public void ApplyUpgrades()
	{
		// Applies owned upgrades in purchase order.
		for(int i=0;i<data.upgradesPurchased && i<upgrades.Length;i++)
		{
			upgrades[i].Apply();
		}
	}

	//set night/day
	public void ApplyNightToUpgrades(bool night)
	{
		for(int i=0;i<data.upgradesPurchased;i++)
		{
			upgrades[i].OnChangeNightMode(night);
		}
	}

	public void ResetAll()
	{
		// Active only in debug builds; it replaces memory but does not save.
		if(!Constants.DEBUG_MODE)
			return;
		data = new GameInfo();
	}

	public int GamesPlayed()
	{
		return data.gamesPlayed;
	}

	public void SetVibrationEnabled(bool enabled)
	{
		data.vibrationEnabled = enabled;
	}

	public bool IsVibrationEnabled()
	{
		return data.vibrationEnabled;
	}

	public bool IsNightMode()
	{
		return data.nightMode;
	}

	public void SetNightMode(bool night_mode)
	{
		data.nightMode = night_mode;
		// Relies on a scene object named ClearCamera being present.
		Camera cam = GameObject.Find("ClearCamera").GetComponent<Camera>();
		if(night_mode)
		{
			cam.backgroundColor = Constants.NIGHT_COLOR;
		}
		else
		{
			cam.backgroundColor = Color.white;
		}
	}
	
	public int GetSpecialFigureID()
	{
		return data.currentSpecialFigureId;
	}
	
	public bool HasUnlockedSpecialFigures()
	{
		// Fresh data starts with figure 0 unlocked, so this is true unless the list is emptied.
		return data.unlockedFigures.Count != 0;
	}
	
	public int GetCharactersUnlocked()
	{
		return data.unlockedFigures.Count;
	}
	
	public int GetPaidCharactersUnlocked()
	{
		return data.unlockedFiguresPaid.Count;
	}
	
	/// <summary>
	/// Free and paid characters use separate id lists, so the same id can mean different
	/// characters.
	/// </summary>
	public bool IsCharacterUnlocked(int id, bool paid)
	{
		if(paid)
			return data.unlockedFiguresPaid.Contains(id);
		return data.unlockedFigures.Contains(id);
	}
	
	public void SetCurrentCharacter(int id, bool paid)
	{
		data.currentSpecialFigureId = id;
		data.paidCharacter = paid;
		Save();
	}
	
	public int GetCurrentCharacterID()
	{
		return data.currentSpecialFigureId;
	}
	
	public bool IsPaidCharacter()
	{
		return data.paidCharacter;
	}
	
	public bool HasNewUnplayedCharacter()
	{
		return false;
	}
	
	/// <summary>
	/// Unlocks at most one character per call: the lowest-index completed challenge whose character
	/// is still locked. It then pushes the unlock screen for that id.
	/// </summary>
	public bool CheckNewCharacterUnlocked()
	{
		for(int i=1;i<characterChallenges.Length;i++)
		{
			CharacterChallengeBase ch = characterChallenges[i];
			if(ch.IsCompleted() && !IsCharacterUnlocked(i, false))
			{
				UnlockNewCharacter(i, false);
				CharacterUnlockedState state = DNStateManager.GetInstance().PushState(States.CHARACTER_UNLOCK_STATE) as CharacterUnlockedState;
				state.SetNumber(i);
				return true;
			}
		}
		return false;
	}
	
	public void UnlockNewCharacter(int id, bool paid)
	{
		// Adding an id already in the list does nothing, so saving and statistics happen once per
		// character.
		if(!paid)
		{
			if(!data.unlockedFigures.Contains(id))
			{
				data.unlockedFigures.Add(id);
				StatisticsManager.GetInstance().Report("unlock_character", id);
				Save();
			}
		}
		else
		{
			if(!data.unlockedFiguresPaid.Contains(id))
			{
				data.unlockedFiguresPaid.Add(id);
				StatisticsManager.GetInstance().Report("unlock_character_paid", id);
				Save();
			}
		}
	}
	
	/// <summary>
	/// The parameter data shadows the GameInfo field inside this method. Completed challenges stop
	/// receiving actions.
	/// </summary>
	public void ReportCharacterChallengeAction(CharacterChallengeAction action, int data = 0)
	{
		foreach(CharacterChallengeBase ch in characterChallenges)
		{
			if(ch==null)
				continue;
			if(!ch.IsCompleted())
				ch.ReportAction(action, data);
		}
	}
	
	public string GetCharacterChallengeDesctiption(int number)
	{
		// Indices 30 and above have no challenge and return placeholder text.
		if(number >= characterChallenges.Length)
			return "coming soon";
		return characterChallenges[number].GetDescription();
	}
	
	public string GetCharacterChallengeProgress(int number)
	{
		if(number >= characterChallenges.Length)
			return "coming soon";
		return characterChallenges[number].GetProgressString();
	}
	
	public int GetChallengesPlayed()
	{
		return data.challengesPlayed;
	}
	
	public void UnlockAllCharacters()
	{
		// Unlocks free ids 0 up to the number of special shapes minus one, saving after each new
		// one.
		for(int i=0;i<Shapes.GetInstantce().specialShapes.Count;i++)
		{
			UnlockNewCharacter(i, false);
		}
	}
	
	public void RemoveAds()
	{
		// Changes memory only; it is persisted by the next Save.
		data.hasAds = false;
		AdsManger.GetInstance().HideBanner();
	}
	
	public bool IsDaylyChallengeCompleted(int num)
	{
		return data.dailyChallengesCompleted[num];
	}
	
	public string GetTimeBeforeDaylyChallenges()
	{
		TimeSpan dt = data.nextDailyChallengeTime - DateTime.Now;
		// Shows only the hours, minutes and seconds of the remaining time, so whole days are
		// dropped. When the time has passed, the negative parts show as 00.
		return To2DigitsString(dt.Hours)+ ":"  + To2DigitsString(dt.Minutes) + ":" + To2DigitsString(dt.Seconds);
	}
	
	/// <summary>
	/// Pads to two digits and clamps negatives: 7 gives "07", -3 gives "00", and 123 stays "123".
	/// </summary>
	public static string To2DigitsString(int value)
	{
		if(value < 0)
			return "00";
		if(value < 10)
			return "0" + value;
		return value.ToString();
	}
	
	public bool IsDaylyChallengesAvailable()
	{
		return data.nextDailyChallengeTime <= DateTime.Now;
	}
	
	public ChallengeBase GetDaylyChallenge(int number)
	{
		Challenges all = new Challenges();
		ChallengeBase[][] challenges = new ChallengeBase[3][] {all.daylyChallenes1, all.daylyChallenes2, all.daylyChallenes3};
		// number 0 to 2 picks the pool, and the stored ID picks the challenge within it.
		return challenges[number][data.dailyChallengesIDs[number]];
	}
	
	public bool NeedAskPermissionForNotify()
	{
		return !data.noNeedAskPermissionForNotify;
	}
	
	public void OnShowAskPermissionForNotify()
	{
		data.noNeedAskPermissionForNotify = true;
	}
	
	public void NeedSheduleLocalNotifications()
	{
		data.needSheduleLocalNotifications = true;
	}
	
	public void OnVisitGame()
	{
		// The stored visits include a time of day, so they are compared against midnights. If
		// today is the 10th, a last visit on the 9th at 15:00 adds 1 to the streak. A last visit
		// on the 7th at 20:00 is before the 8th's midnight, so the streak resets. Visits on the
		// 8th or earlier today leave the streak unchanged.
		DateTime today = DateTime.Today;
		if(data.visitDates.Count > 0)
		{
			DateTime yesterday = today - new TimeSpan(1,0,0,0);
			DateTime yesterday2 = today - new TimeSpan(2,0,0,0);
			DateTime lastVisitDay = data.visitDates[data.visitDates.Count - 1];
			if(lastVisitDay > yesterday && lastVisitDay < today)
			{
				//yesterday, +1
				data.visitDaysInARow++;
			}
			else if(lastVisitDay < yesterday2)
			{
				//not played more two days ago
				data.visitDaysInARow = 1;
				BreakDailyRewardsChain();
			}
		}
		else
		{
			data.visitDaysInARow = 1;
		}
		// Every call appends a visit, including repeat visits on the same day.
		data.visitDates.Add(DateTime.Now);
	}
	
	public void CheckDaylyReward()
	{
		if(data.gamesPlayed==0)
			return;
		// Offers a reward while the streak exceeds the rewards already taken: with a streak of 3
		// and 2 rewards taken, reward number 2 is shown. Nothing is offered before the first game.
		if(data.visitDaysInARow >= data.dailyRewards+1)
		{
			DailyRewardState state = DNStateManager.GetInstance().PushState(States.DAILY_REWARD_STATE) as DailyRewardState;
			state.SetNumber(data.dailyRewards);
		}
	}
	
	public string GetTimeBeforeNextDailyReward()
	{
		// Counts down to the next local midnight, independent of the stored nextDailyRewardTime.
		DateTime dt = DateTime.Today + new TimeSpan(1,0,0,0,0);
		TimeSpan span = dt - DateTime.Now;
		int hours = span.Hours;
		int minutes = span.Minutes;
		int seconds = span.Seconds;
		return To2DigitsString(hours) + ":" + To2DigitsString(minutes) + ":" + To2DigitsString(seconds);
	}
	
	public DateTime GetNextDailyRewardTime()
	{
		return data.nextDailyRewardTime;
	}
	
	public void OnGetDailyReward()
	{
		data.nextDailyRewardTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day) + new TimeSpan(1, 0, 0, 0);
		data.dailyRewards++;
		// After the fifth reward, the counter goes back to 0 and the streak to 1, starting the
		// cycle again.
		if(data.dailyRewards == 5)
		{
			BreakDailyRewardsChain();
			data.visitDaysInARow = 1;
		}
	}
	
	public void BreakDailyRewardsChain()
	{
		data.dailyRewards = 0;
	}
	
	public DateTime GetNextUpgradeTime()
	{
		return data.nextUpgradeTime;
	}
	
	public bool IsNextUpgradeAvailableByTime()
	{
		return data.nextUpgradeTime < DateTime.Now;
	}
	
	public void SheduleNextUpgadeTime()
	{
		// Minutes of cooldown, indexed by the number already bought; from 18 purchases on, the
		// cooldown is 360. After the 5th purchase it is times[5] = 20 minutes.
		int[] times = new int[18]{ 0, 1, 2, 5, 10, 20, 30, 60, 90, 120, 150, 180, 210, 240, 270, 300, 330, 360};
		int timeM = times.Length > data.upgradesPurchased ? times[data.upgradesPurchased] : 360;
		data.nextUpgradeTime = DateTime.Now + new TimeSpan(0, timeM, 0);
	}
	
	public int GetRainbowBoosters()
	{
		return data.boosterRainbow;
	}
	
	/// <summary>
	/// Booster counts start at 3. These changes are not saved until the next Save call.
	/// </summary>
	public void SpentRainbowBooster()
	{
		data.boosterRainbow--;
	}
	
	public int GetDropBoosters()
	{
		return data.boosterDrop;
	}
	
	public void SpentDropBooster()
	{
		data.boosterDrop--;
	}
	
	public int GetRotateBoosters()
	{
		return data.boosterRotate;
	}
	
	public void SpentRotateBooster()
	{
		data.boosterRotate--;
	}

	public void AddBoosters(int rainbow, int drop, int rotate)
	{
		data.boosterRainbow += rainbow;
		data.boosterDrop += drop;
		data.boosterRotate += rotate;
	}
}
