/*
 * Minigame GUI base that shows and hides its panel at once and can freeze and restore its buttons.
 * Awake caches the child buttons. Disable then switches off the ones still interactable and
 * remembers them, and Enable turns back on only those remembered. A button that was already off
 * before Disable stays off after Enable.
 */
using UnityEngine;
using System.Collections;
using System;
using Assets.Scripts.Minigames.MinigamesController;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Assets.Scripts.Gui.MinigamesGui
{
    public abstract class BaseMinigameGui : BaseGui
    {
        [SerializeField]
        protected BaseMinigameController _minigameController;

        protected List<Button> _allButtons;
        protected List<Button> _disabledButtons = new List<Button>();


        protected virtual void Awake()
        {
            if (_minigameController == null)
                throw new Exception("Minigame controller not set");

            // Captured once here, so Disable does not track buttons added later or buttons on
            // children that are inactive at this point.
            _allButtons = new List<Button>(GetComponentsInChildren<Button>());
        }


        /// <summary>
        /// Toggles the panel at once and then yields for one frame, so a coroutine waiting on this
        /// routine resumes a frame later.
        /// </summary>
        public override IEnumerator ShowRoutine()
        {
            ShowImmediatelly();
            yield return 0;
        }

        public override IEnumerator HideRoutine()
        {
            HideImmediatelly();
            yield return 0;
        }


        public override void Enable()
        {
            foreach (var button in _disabledButtons)
                button.interactable = true;

            _disabledButtons.Clear();
        }

        public override void Disable()
        {
            foreach (var button in _allButtons)
                if (button.interactable)
                {
                    _disabledButtons.Add(button);
                    button.interactable = false;
                }
        }
    }
}
