using System.Collections.Generic;

/// <summary>
/// One minigame's progress in a profile: the best and the last stars of each symbol done since the last reset,
/// the bonuses and the medal reached. Saved with the profile in GameData's JSON.
/// </summary>
public class MiniGameData
{
	public enum MEDAL
	{
		NONE,
		BRONZE,
		SILVER,
		GOLD
	}

	public int bonuses;
	public MEDAL medal;
	/// <summary>Best stars by symbol id; a symbol is done while it has an entry.</summary>
	public Dictionary<string, int> stars;
	public Dictionary<string, int> lastStars;

	/// <summary>No errors give 3 stars, one or two give 2, more give 1.</summary>
	public static int StarsForErrors(int errorsCount)
	{
		if (errorsCount == 0)
			return 3;
		return errorsCount <= 2 ? 2 : 1;
	}

	/// <summary>Bronze once a quarter of the minigame's symbols are done, silver at a half, gold at all.</summary>
	public MEDAL MedalFor(int symbolsCount)
	{
		int done = stars.Count;
		if (done >= symbolsCount)
			return MEDAL.GOLD;
		if (done * 2 >= symbolsCount)
			return MEDAL.SILVER;
		if (done * 4 >= symbolsCount)
			return MEDAL.BRONZE;
		return MEDAL.NONE;
	}
}
