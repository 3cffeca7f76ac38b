using UnityEngine;

/// <summary>
/// Holds state shared between screens. Values live only in this in-memory object and go back to
/// their defaults when the app restarts.
/// </summary>
public class GamePropertyManager {
    /// <summary>
    /// Менеджер, который хранит действия, корорые перед этим выполнялись.
    /// </summary>
    private static GamePropertyManager instance;
	
    /// <summary>
    /// Якорные позиции элемента прокрутки с уровнями.
    /// </summary>
    private Vector2 levelsAnchoredPosition = new Vector2(0, 0);

    /// <summary>
    /// Последний сыгранный уровень.
    /// </summary>
    private int playedLevel = 1;

    /// <summary>
    /// Показывать экран о разблокировке новых уровней.
    /// </summary>
    private bool isNeedToShowAccessMenu = false;

    /// <summary>
    /// Экземпляр менеджера.
    /// </summary>
    public static GamePropertyManager Instance {
        get {
            if (instance == null) {
                // Created on first access and then reused, so all screens read and write the same
                // values.
                instance = new GamePropertyManager();
            }

            return instance;
        }
    }

    #region свойства

    /// <summary>
    /// Starts at (0, 0) until a screen stores the level list's scroll position. The value is stored
    /// as given.
    /// </summary>
    public Vector2 LevelsAnchoredPosition {
        get {
            return levelsAnchoredPosition;
        }
        set {
            levelsAnchoredPosition = value;
        }
    }

    public bool IsNeedToShowAccessMenu
    {
        get {
            return isNeedToShowAccessMenu;
        }
        set {
            isNeedToShowAccessMenu = value;
        }
    }

    /// <summary>
    /// Starts at 1 until a level is played. The setter accepts any int.
    /// </summary>
    public int PlayedLevel {
        get {
            return playedLevel;
        }
        set {
            playedLevel = value;
        }
    }
    
    #endregion свойства
}
