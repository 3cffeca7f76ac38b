using System;
using UnityEngine;

namespace Assets.Scripts.Data
{
    /// <summary>
    /// Timings of a board's animations in seconds: showing and hiding a symbols board, and fading out a writing
    /// board's task.
    /// </summary>
    [Serializable]
    public class BoardAnimData
    {
        [SerializeField]
        private float _showTime = 0.5f;
        [SerializeField]
        private float _hideTime = 0.5f;
        [SerializeField]
        private float _hideTaskTime = 0.5f;

        public float ShowTime
        {
            get { return _showTime; }
        }

        public float HideTime
        {
            get { return _hideTime; }
        }

        public float HideTaskTime
        {
            get { return _hideTaskTime; }
        }
    }
}
