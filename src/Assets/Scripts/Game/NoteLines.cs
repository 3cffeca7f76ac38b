using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game
{
    /// <summary>The writing guide lines: one line object per height, under this object, which shows and hides them.</summary>
    public class NoteLines : MonoBehaviour
    {
        [SerializeField]
        private Sprite _lineSprite;

        private readonly List<GameObject> _lines = new List<GameObject>();

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Clear()
        {
            foreach (GameObject line in _lines)
            {
                Destroy(line);
            }
            _lines.Clear();
        }

        /// <summary>Lines at the heights given in symbol units, scaled as the symbol is.</summary>
        public void SetupLines(List<float> yPositions, float scaleY)
        {
            Clear();
            foreach (float y in yPositions)
            {
                var line = new GameObject("Line");
                line.transform.SetParent(transform, false);
                line.transform.localPosition = new Vector3(0f, y * scaleY, 0f);
                line.AddComponent<SpriteRenderer>().sprite = _lineSprite;
                _lines.Add(line);
            }
        }
    }
}
