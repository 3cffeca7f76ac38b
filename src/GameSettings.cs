/*
 * Static game-wide constants: the profile limit, the default profile name, the minigame count,
 * per-game symbol counts and praise lines by star rating.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSettings 
{
	public static bool polljoyInit  = false;
	public static int maxProfiles  = 3;
	public static string defaultUserName = "Kids";
	public static int miniGameCount = 8;
	/// <summary>
	/// Indexed by level number minus one. LockedSocialSymbol reads each level's symbol count from
	/// here.
	/// </summary>
	public static List<int> listSymbolsInGame= new List<int>() { 10, 26, 26, 26, 10, 10, 12, 9 };


	private static List<string> listTextForStar_3 = new List<string>()
	{"Excellent !!!","You rock !!!"};
	private static List<string> listTextForStar_2 = new List<string>()
	{"Well done !!","Nice work!"};
	private static List<string> listTextForStar_1 = new List<string>()
	{"Nice!","Good job!"};

	/// <summary>
	/// Keys run from 1 to 3 stars, and looking up any other key with the indexer throws.
	/// </summary>
	public static Dictionary<int, List<string>> dictTextForStars = new Dictionary<int, List<string>>()
	{
		{1, listTextForStar_1},
		{2, listTextForStar_2},
		{3, listTextForStar_3}
	};

}
