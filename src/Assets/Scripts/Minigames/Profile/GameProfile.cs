/*
 * Offers a single shared access point to the player's minigame progress: stars, bonuses, finished
 * symbols, medals and resetting a minigame. Every method reads or writes
 * `GameData.Instance.currentProfile` at the time of the call, so results follow whichever profile
 * is current then. The class keeps no progress of its own. The `OnSymbolDone` overloads all end in
 * the four-argument version, which alone reports a symbol as finished.
 */
using System.Security.Cryptography;
using UnityEngine;

namespace Assets.Scripts.Minigames.Profile
{
    public class GameProfile : IGameProfile
    {
        /// <summary>
        /// Created on the first read of `Instance` and never cleared in this class.
        /// </summary>
        private static GameProfile _instance;

        public GameProfile()
        {

        }

        /// <summary>
        /// Creates the object lazily on first access. The constructor is public, so other instances
        /// can exist, but they behave the same because none hold state.
        /// </summary>
        public static GameProfile Instance {
            get {
                if (_instance == null)
                {
                    _instance = new GameProfile();
                }
                return _instance;
            }
        }

        public int GetBonusesAmount(int minigameId)
        {
            return GameData.Instance.currentProfile.GetBonusesAmount(minigameId);
        }

        public int GetStarsAmount(int minigameId, string symbolId)
        {
            return GameData.Instance.currentProfile.GetStarsAmount(minigameId, symbolId);
        }

        public int GetStarsOfLastPlayedSymbol(int minigameId, string symbolId)
        {
            return GameData.Instance.currentProfile.GetStarsOfLastPlayedSymbol(minigameId, symbolId);
        }

        public bool IsSymbolDone(int minigameId, string symbolId)
        {
            return GameData.Instance.currentProfile.IsSymbolDone(minigameId, symbolId);
        }
        
        /// <summary>
        /// The overloads without `errorsAmount` pass 0 errors. Those without an `out` parameter
        /// discard the medal result.
        /// </summary>
        public void OnSymbolDone(int minigameId, string symbolId)
        {
            MiniGameData.MEDAL showMedal;
            this.OnSymbolDone(minigameId, symbolId, 0 ,out showMedal);
        }

        public void OnSymbolDone(int minigameId, string symbolId, int errorsAmount)
        {
            MiniGameData.MEDAL showMedal;
            this.OnSymbolDone(minigameId, symbolId, errorsAmount, out showMedal);
        }
        
        public void OnSymbolDone(int minigameId, string symbolId, out MiniGameData.MEDAL showMedal)
        {
            OnSymbolDone(minigameId, symbolId, 0, out showMedal);
        }
        
        /// <summary>
        /// Passes the call to `OnSymbolMedalDone`, which fills `showMedal`.
        /// </summary>
        public void OnSymbolDone(int minigameId, string symbolId, int errorsAmount, out MiniGameData.MEDAL showMedal)
        {
            GameData.Instance.currentProfile.OnSymbolMedalDone(minigameId, symbolId, errorsAmount, out showMedal);
        }

        public void OnBonusCollected(int minigameId, int bonusValue)
        {
            GameData.Instance.currentProfile.OnBonusCollected(minigameId, bonusValue);
        }

        public int GetDoneSymbolCount(int minigameId)
        {
            return GameData.Instance.currentProfile.GetDoneSymbolCount(minigameId);
        }

        public MiniGameData.MEDAL GetCurrentMedal(int minigameId)
        {
            return GameData.Instance.currentProfile.GetCurrentMedal(minigameId);
        }

        public void ResetMiniGameProgress(int minigameId)
        {
            GameData.Instance.currentProfile.resetMiniGameProgress(minigameId);
        }
    }
}
