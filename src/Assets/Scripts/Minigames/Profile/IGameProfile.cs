namespace Assets.Scripts.Minigames.Profile
{
    /// <summary>
    /// The profile as the minigame controllers use it: bonuses, done symbols and medals of the current profile.
    /// </summary>
    public interface IGameProfile
    {
        int GetBonusesAmount(int minigameId);
        void OnBonusCollected(int minigameId, int bonusValue);
        void OnSymbolDone(int minigameId, string symbolId, int errorsAmount);
        void OnSymbolDone(int minigameId, string symbolId, out MiniGameData.MEDAL showMedal);
        int GetDoneSymbolCount(int minigameId);
        MiniGameData.MEDAL GetCurrentMedal(int minigameId);
        void ResetMiniGameProgress(int minigameId);
    }
}
