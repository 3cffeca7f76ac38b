using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// A child's profile with its progress in each minigame (ids are 1-based). Every change is saved through
/// GameData. Kept by reference in the JSON, so after a load currentProfile is the same object as its entry in
/// listProfiles.
/// </summary>
[JsonObject(IsReference = true)]
public class UserProfile
{
	public int id;
	public string name;
	/// <summary>The total of the best stars over all minigames.</summary>
	public int overallStars
	{
		get
		{
			int total = 0;
			foreach (MiniGameData data in listMiniGames)
			{
				foreach (int stars in data.stars.Values)
				{
					total += stars;
				}
			}
			return total;
		}
	}
	public List<MiniGameData> listMiniGames;

	/// <summary>
	/// Made here and not in a constructor: the JSON reader would add the loaded entries to lists made there.
	/// </summary>
	public void CreateProfile()
	{
		listMiniGames = new List<MiniGameData>();
		for (int i = 0; i < GameSettings.miniGameCount; i++)
		{
			MiniGameData data = new MiniGameData();
			data.stars = new Dictionary<string, int>();
			data.lastStars = new Dictionary<string, int>();
			listMiniGames.Add(data);
		}
	}

	public int GetBonusesAmount(int minigameId)
	{
		return listMiniGames[minigameId - 1].bonuses;
	}

	public void OnBonusCollected(int minigameId, int bonusValue)
	{
		listMiniGames[minigameId - 1].bonuses += bonusValue;
		GameData.Instance.Save();
	}

	/// <summary>The best stars of the symbol, 0 while it is not done.</summary>
	public int GetStarsAmount(int minigameId, string symbolId)
	{
		int stars;
		listMiniGames[minigameId - 1].stars.TryGetValue(symbolId, out stars);
		return stars;
	}

	public int GetStarsOfLastPlayedSymbol(int minigameId, string symbolId)
	{
		int stars;
		listMiniGames[minigameId - 1].lastStars.TryGetValue(symbolId, out stars);
		return stars;
	}

	public bool IsSymbolDone(int minigameId, string symbolId)
	{
		return listMiniGames[minigameId - 1].stars.ContainsKey(symbolId);
	}

	/// <summary>
	/// The stars come from the errors; the symbol keeps its best, and the stars gained over the best go to the
	/// bonuses. showMedal is the medal this completion reaches first, else NONE.
	/// </summary>
	public void OnSymbolMedalDone(int minigameId, string symbolId, int errorsAmount, out MiniGameData.MEDAL showMedal)
	{
		MiniGameData data = listMiniGames[minigameId - 1];
		int stars = MiniGameData.StarsForErrors(errorsAmount);
		int best = GetStarsAmount(minigameId, symbolId);
		data.lastStars[symbolId] = stars;
		if (stars > best)
		{
			data.stars[symbolId] = stars;
			data.bonuses += stars - best;
		}

		MiniGameData.MEDAL medal = data.MedalFor(GameSettings.listSymbolsInGame[minigameId - 1]);
		showMedal = MiniGameData.MEDAL.NONE;
		if (medal > data.medal)
		{
			data.medal = medal;
			showMedal = medal;
		}
		GameData.Instance.Save();
	}

	public int GetDoneSymbolCount(int minigameId)
	{
		return listMiniGames[minigameId - 1].stars.Count;
	}

	public MiniGameData.MEDAL GetCurrentMedal(int minigameId)
	{
		return listMiniGames[minigameId - 1].medal;
	}

	/// <summary>Clears the done symbols, their stars and the medal; the bonuses stay.</summary>
	public void resetMiniGameProgress(int minigameId)
	{
		MiniGameData data = listMiniGames[minigameId - 1];
		data.stars.Clear();
		data.lastStars.Clear();
		data.medal = MiniGameData.MEDAL.NONE;
		GameData.Instance.Save();
	}
}
