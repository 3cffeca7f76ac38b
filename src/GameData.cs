/*
 * Keeps the player's state in one lazily created object, stored as JSON in PlayerPrefs under a
 * single key. It holds profiles, the current profile, sound flags and per-level lock data. Most
 * changes call Save at once. LockedSocialSymbol tracks which symbols of a level are open and, once
 * all are open, frees the level through GameData.Instance.
 */
using UnityEngine;
using Newtonsoft.Json;
using System.Collections.Generic;
using System;

public class GameData 
{
	/// <summary>
	/// Used as the PlayerPrefs key, so a different value finds no earlier save and starts over.
	/// </summary>
	private static string version = "v_1.0.3";

	public static GameData Instance{ get{ return Get();}}

	public List<UserProfile> listProfiles;
	public UserProfile currentProfile;
	public bool musicEnabled = true;
	public bool voiceEnabled = true;
	public bool soundEnabled = true;
	public bool adExists = true;

	public List<TYPE_LEVEL> listlockedLevelInfo;
	public List<LockedSocialSymbol> listLockedSocialSymbol;

	private static GameData instance;
	private static bool isLoaded;

	public enum TYPE_LEVEL
	{
		FREE,
		LOCKED_IAP,
		LOCKED_FB_TWITTER,
		DEMO_IAP,
		DEMO_FB_TWITTER,
		DEMO_FB_TWITTER_SYMBOLS
	}


	public GameData()
	{
		listProfiles = new List<UserProfile>();
		listlockedLevelInfo = new List<TYPE_LEVEL>();
		listLockedSocialSymbol = new List<LockedSocialSymbol>();

		// Only a fresh build adds the default profile and level types. When JsonConvert runs this
		// constructor, isLoaded is true and the fields are filled from the JSON instead.
		if(!isLoaded)
		{
			addUserProfile();
			setLevelType();
		}
	}

	private void setLevelType()
	{	
		BuildSettingAsset buildSetting = Resources.Load("BuildConfigAsset") as BuildSettingAsset;
		List<TYPE_LEVEL> listLevels = new List<TYPE_LEVEL>();
		int numLevel = 1;
		foreach(TYPE_LEVEL levelType in buildSetting.listLockedLevelInfo)
		{
			listLevels.Add(levelType);
			// This check is always true for numLevel >= 1, so every build-asset entry gets a
			// LockedSocialSymbol. An entry list longer than listSymbolsInGame throws inside the
			// LockedSocialSymbol constructor.
			if(numLevel > 0 || numLevel <= GameSettings.listSymbolsInGame.Count)
			{
				LockedSocialSymbol lss = new LockedSocialSymbol(levelType, numLevel);
				listLockedSocialSymbol.Add(lss);
				numLevel++;
			}
		}
		listlockedLevelInfo = listLevels;
		Save();		
	}


	/// <summary>
	/// With no matching id the current profile stays as it was, but the data is still saved.
	/// </summary>
	public void setProfileById(int id)
	{
		foreach(UserProfile profile in listProfiles)
		{
			if(profile.id == id)
			{
				currentProfile = profile;
				Debug.Log("Profile with id = " + id + "is selected");
				break;
			}
		}

		Save();
	}


	/// <summary>
	/// Takes the lowest id from 1 to maxProfiles that is not yet in use, so ids 1 and 3 give 2.
	/// When all are taken, freeId stays 1 and the new profile shares id 1.
	/// </summary>
	public void addUserProfile()
	{
		int freeId = 1;
		List<int> listIdsProfile = new List<int>();
		foreach(UserProfile profile in listProfiles)
		{
			listIdsProfile.Add(profile.id);
		}
		for(int i = 1; i <= GameSettings.maxProfiles; i++)
		{
			if(!listIdsProfile.Contains(i))
			{
				freeId = i;
				break;
			}
		}
		addProfileToList(GameSettings.defaultUserName, freeId);
		Save();
	}


	/// <summary>
	/// An empty name falls back to the default name, and the new profile becomes the current one.
	/// </summary>
	private void addProfileToList(string name = "", int id = 1)
	{
		if ( name == string.Empty )
			name = GameSettings.defaultUserName;
		UserProfile userProfile = new UserProfile ();
		userProfile.CreateProfile ();
		userProfile.name = name;
		userProfile.id = id;
		listProfiles.Add (userProfile);
		currentProfile = userProfile;

	}
	private static GameData Get()
	{
		bool isSave = false;

		// Set before deserializing so the constructor that JsonConvert runs skips the defaults.
		// The new-data branch clears the flag before calling new GameData().
		isLoaded = true;

		if(instance == null)
		{
			string savedJson = PlayerPrefs.GetString(version, null);
			GameData data = null;

			if(savedJson != null && savedJson.Length > 0)
			{
				isLoaded = true;
				data = JsonConvert.DeserializeObject<GameData>(savedJson);
				// A null result deletes the stored key and falls through to building fresh data.
				if(data == null)
				{
					PlayerPrefs.DeleteKey(version);
					PlayerPrefs.Save();
				}
				else
				{
					instance = data;
				}
			}
			
			
			if( data == null )
			{
				isLoaded = false;
				data = new GameData();
				
				instance = data;

				isSave = true;
			}
		}
		
		if ( isSave )
			instance.Save();
		
		return instance;
	}

	/// <summary>
	/// numLevel is 1-based, so 0 or a number past the list throws. LOCKED types count as not demo
	/// here.
	/// </summary>
	public bool isDemo(int numLevel)
	{
		 bool 	result = (listlockedLevelInfo[numLevel - 1]  == TYPE_LEVEL.DEMO_FB_TWITTER ||
		  		          listlockedLevelInfo[numLevel - 1]  == TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS ||
		 			      listlockedLevelInfo[numLevel - 1]  == TYPE_LEVEL.DEMO_IAP);

		return result;
	}

	public bool isDemoExceptSocialSymbol(int numLevel)
	{
		bool 	result = (listlockedLevelInfo[numLevel - 1]  == TYPE_LEVEL.DEMO_FB_TWITTER ||
		                 listlockedLevelInfo[numLevel - 1]  == TYPE_LEVEL.DEMO_IAP);
		return result;
	}

	public void unlockLevel(int numLevel)
	{
		listlockedLevelInfo[numLevel - 1] = GameData.TYPE_LEVEL.FREE;
		Save();
	}

	/// <summary>
	/// Only the stored JSON is deleted. An instance already loaded stays in memory, and Instance
	/// keeps returning it.
	/// </summary>
	public static void resetProgress()
	{
		PlayerPrefs.DeleteKey(version);
		PlayerPrefs.Save ();
	}
	
	public void Save()
	{
		string json = JsonConvert.SerializeObject( this );
		
		PlayerPrefs.SetString( version, json );
		PlayerPrefs.Save ();
	}
}




public class LockedSocialSymbol
{
	
	public enum TYPE_SOCIAL_SYMBOL
	{
		OPEN,
		LOCKED
	}


	public List<TYPE_SOCIAL_SYMBOL> listLockedSocialSymbol;
	public int countSymbolOpened; 
	public int _numLevel;
	private int maxUnlockSymbol = 3;
	
	/// <summary>
	/// Lets JsonConvert create saved entries without running the constructor that builds the list.
	/// </summary>
	public LockedSocialSymbol()
	{
	}

	/// <summary>
	/// Level 1 has 10 symbols. For DEMO_FB_TWITTER_SYMBOLS the first 3 are OPEN and the other 7
	/// LOCKED, and for any other type all 10 are OPEN.
	/// </summary>
	public LockedSocialSymbol(GameData.TYPE_LEVEL type, int numLevel)
	{
		_numLevel = numLevel;
		countSymbolOpened = maxUnlockSymbol;
		listLockedSocialSymbol = new List<TYPE_SOCIAL_SYMBOL>();
		for (int i = 1; i <= GameSettings.listSymbolsInGame[numLevel - 1]; i++)
		{
			if(i <= countSymbolOpened)
			{
				listLockedSocialSymbol.Add(LockedSocialSymbol.TYPE_SOCIAL_SYMBOL.OPEN);
			}
			else if(type == GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS)
			{
				listLockedSocialSymbol.Add(LockedSocialSymbol.TYPE_SOCIAL_SYMBOL.LOCKED);
			}

			else
			{
				listLockedSocialSymbol.Add(LockedSocialSymbol.TYPE_SOCIAL_SYMBOL.OPEN);
			}
		}
		 
	}

	public void unlockNextSymbols()
	{
		// Opens three more, so 3 becomes 6. Starting from 9 on a 10-symbol level, the count clamps
		// to 10 and the level is freed in GameData, which also saves.
		countSymbolOpened = countSymbolOpened + maxUnlockSymbol;
		if(countSymbolOpened >= listLockedSocialSymbol.Count)
		{
			countSymbolOpened = listLockedSocialSymbol.Count;
			GameData.Instance.unlockLevel(_numLevel);
		}
		for(int i = 1; i <= listLockedSocialSymbol.Count; i++)
		{
			if(i <= countSymbolOpened)
			{
				listLockedSocialSymbol[i - 1] = LockedSocialSymbol.TYPE_SOCIAL_SYMBOL.OPEN;
			}
		}
	}

	public TYPE_SOCIAL_SYMBOL getTypeSymbol(int numSymbol)
	{
		return listLockedSocialSymbol[numSymbol -1];
	}
}
