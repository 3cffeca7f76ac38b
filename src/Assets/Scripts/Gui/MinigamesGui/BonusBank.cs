/*
 * Drives a bonus counter display made of an image and a text. The image's sprite shows one of four
 * fullness levels, its alpha can be set for fading, and the text shows the amount. Sprites come
 * from a list filled in the inspector that pairs each fullness value with a sprite.
 */
using Assets.Scripts.Minigames.MinigamesController;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Gui.MinigamesGui
{
    public class BonusBank : MonoBehaviour
    {
        public enum Fullness
        {
            Empty,
            Quarter,
            Half,
            Full
        }


        [SerializeField]
        private Image _image;

        [SerializeField]
        private Text _amountTxt;

        [SerializeField]
        private List<FullnessSprite> _fullnessSprites;


        public void BonusCollected()
        {
        }

        public void SetAlpha(float a)
        {
            // Color is a struct, so the alpha is changed on a copy and then written back to the
            // image.
            var bak = _image.color;
            bak.a = a;
            _image.color = bak;
        }

        public void SetBonusAmount(int amount)
        {
            _amountTxt.text = string.Empty + amount;
        }

        public void SetFullness(Fullness fullness)
        {
            // Takes the first pair with a matching value. When no pair matches, the error is
            // logged and the current sprite is kept.
            var fullnessSprite = _fullnessSprites.Find(x => x.Fullness == fullness);
            if (fullnessSprite == null)
            {
                Debug.LogError("Can not find sprite for fullness: " + fullness);
                return;
            }

            _image.sprite = fullnessSprite.Sprite;
        }


        /// <summary>
        /// Serializable so the inspector can fill each pair, while code can only read them.
        /// </summary>
        [System.Serializable]
        private class FullnessSprite
        {
            [SerializeField]
            private BonusBank.Fullness _fullness;

            [SerializeField]
            private Sprite _sprite;


            public BonusBank.Fullness Fullness
            {
                get { return _fullness; }
            }

            public Sprite Sprite
            {
                get { return _sprite; }
            }
        }
    }
}
