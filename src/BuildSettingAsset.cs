using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The build's settings, loaded from Resources as "BuildConfigAsset": the level types (one per minigame, in level
/// order), the menu's art and extra buttons, and the Countly keys.
/// </summary>
public class BuildSettingAsset : ScriptableObject
{
	public BUILD buildType;
	public List<GameData.TYPE_LEVEL> listLockedLevelInfo;

	public GameObject background;
	public GameObject backgroundAccess;
	public GameObject personagePosition;
	public GameObject symbolsPosition;
	public GameObject personageAccessMenu;
	public GameObject personage;
	public List<GameObject> listSymbols;
	public List<Sprite> listLevelSprite;

	public string facebookURL;
	public string mailURL;
	public string webURL;

	public EXTRA_BUTTONS extraBtnRate;
	public EXTRA_BUTTONS extraBtnFacebook;
	public EXTRA_BUTTONS extraBtnTwitter;
	public AD_BUTTONS extraBtnAd;

	public string countly_app_host;
	public string countly_key_android;
}

/// <summary>The personage of the build; the fish and the mermaid get the water playlist.</summary>
public enum BUILD
{
	DOG,
	GIRL,
	BOYFISH,
	GIRLFISH,
	MERMAID
}

/// <summary>ON runs the button's action at once, ON_PARENT after the parent's swipe.</summary>
public enum EXTRA_BUTTONS
{
	OFF,
	ON,
	ON_PARENT
}

public enum AD_BUTTONS
{
	OFF,
	ON
}
