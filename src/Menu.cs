/*
 * Drives the main menu scene. On Start it builds the build-specific background, level images,
 * symbols and character from buildConfig, marks locked levels from GameData, restores the saved
 * level scroll position and may open the access menu for the level just played. Holding the parent
 * button for a set time opens a parent area with sound toggles, an about page and a profile editor
 * that slides between a list panel and an edit panel. A tap on a level either loads a minigame
 * scene or opens the access menu. That menu's purchase, restore and social-unlock requests go
 * through PurchaseUtil and SocialUtil, whose callbacks unlock levels, hide the waiting screen and
 * save GameData. _typePurchase, _levelNumber and _buttonAction are set by whatever opens a menu or
 * the swipe gate and are read later by the swipe handler and the store callbacks, so they must be
 * set before the action runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using SelteRio;

public class Menu : MonoBehaviour
{
    /// <summary>
    /// Per-build asset set: backgrounds, character, symbols, level sprites, URLs and extra-button
    /// switches all come from it, and its buildType picks the menu playlist.
    /// </summary>
    public BuildSettingAsset buildConfig;

    /// <summary>
    /// Hidden in Start; other scripts can toggle it through enableBlocker.
    /// </summary>
    public GameObject blocker;

    public PolljoyUtil polljoy;

    #region CANVAS
    /// <summary>
    /// Parent of the background, symbol and character instances created in SetMenu, in creation
    /// order.
    /// </summary>
    public GameObject canvas;
    /// <summary>
    /// Its CanvasGroup alpha drops to 0 while the access menu is up and returns to 1 when that menu
    /// closes; AdTurnOff deactivates it.
    /// </summary>
    public GameObject ads;
    #endregion CANVAS

    #region MENU
    public GameObject levels;
    public GameObject buttons;
    #endregion MENU

    #region PARENT_MODE
    public GameObject parentModeMenu;
    #endregion PARENT_MODE

    #region CHOOSING_PROFILE
    public GameObject choosingProfileMenu;
    #endregion CHOOSING_PROFILE

    #region ACCESS_MENU
    /// <summary>
    /// Panel for unlocking levels, shown by FadeInAccessMenu or openDemoAccessLevelMenu and hidden
    /// by CloseAccessMenu. The fade only has an effect if the panel has a CanvasGroup; without one
    /// it just appears.
    /// </summary>
    public GameObject accessMenu;
    /// <summary>
    /// checkButtonAccessAll shows exactly one of faceMainMenu and btnAccessAllMenu: the face while
    /// every level is FREE, and the all-access button otherwise.
    /// </summary>
    public GameObject faceMainMenu;
    public GameObject btnAccessAllMenu;
    /// <summary>
    /// Inside the access menu, each opener activates one of currentLevelPurchase, allAccess and
    /// currentLevelFacebook and hides the other two.
    /// </summary>
    public GameObject currentLevelPurchase;
    public GameObject allAccess;
    public GameObject currentLevelFacebook;
    /// <summary>
    /// Extra panel shown only for a DEMO_FB_TWITTER_SYMBOLS level on return from play; each
    /// access-menu open and close hides it again.
    /// </summary>
    public GameObject infoAccessPanel;
    #endregion ACCESS_MENU

    #region MAIN_MENU_OBJECTS
    /// <summary>
    /// Scrolled content holding the level items. Every level tap stores its anchoredPosition in
    /// GamePropertyManager, and Start restores it, so the grid comes back where it was.
    /// </summary>
    public RectTransform levelItemsRoot;
    /// <summary>
    /// Seconds the parent button must be held. Update opens parent mode once the accumulated time
    /// passes this value.
    /// </summary>
    public float timeParentPress = 3f;
    /// <summary>
    /// Filled index by index from buildConfig.listLevelSprite, which needs at least as many entries
    /// as this list.
    /// </summary>
    public List<Image> listLevelImage;
    /// <summary>
    /// Lock overlays indexed by level number minus one; an active overlay means the level is
    /// locked.
    /// </summary>
    public List<GameObject> listLockedLevel;
    public GameObject buttonParentMode;
    /// <summary>
    /// Hold time so far, reset to 0 when the button is released.
    /// </summary>
    float curTimeParentPress;
    #endregion MAIN_MENU_OBJECTS

    #region PARENT_MENU
    [Header("Parent menu objects")]
    public RectTransform parentChoosingProfile;
    /// <summary>
    /// Profile chooser slots. initChoosingProfiles touches every index below
    /// GameSettings.maxProfiles, so the list needs that many entries.
    /// </summary>
    public List<GameObject> listChoosingProfile;
    /// <summary>
    /// setCurrentParentMenu switches these by fixed index, so their order in the inspector must
    /// match the three TYPE_PARENT_MODE pages.
    /// </summary>
    public List<GameObject> listParentMenu;
    /// <summary>
    /// Tab buttons in the same order as listParentMenu. initParentBottomButtons caches the first
    /// Text and the first Image it finds in each one.
    /// </summary>
    public List<GameObject> listBottomButtonsParentMenu;
    /// <summary>
    /// Each sound setting has an On image and an Off image. The image that matches the current
    /// state gets spriteSoundEnabled and the other gets spriteSoundDisabled.
    /// </summary>
    public Sprite spriteSoundEnabled;
    public Sprite spriteSoundDisabled;
    /// <summary>
    /// Filled once by initParentBottomButtons; a non-zero count keeps that method from adding the
    /// labels a second time.
    /// </summary>
    List<GameObject> listTextOnBottomsBtns = new List<GameObject>();
    List<GameObject> listArrowOnBottomsBtns = new List<GameObject>();
    /// <summary>
    /// Scale for the selected tab's label; the other tabs use normalSizeTextBtn.
    /// </summary>
    Vector3 bigSizeTextBtn = new Vector3(1.25f, 1.25f, 1.25f);
    Vector3 normalSizeTextBtn = new Vector3(1f, 1f, 1f);
    public Image imageBtnMusicOn;
    public Image imageBtnMusicOff;
    public Image imageBtnVoiceOn;
    public Image imageBtnVoiceOff;
    public Image imageBtnSoundOn;
    public Image imageBtnSoundOff;
    /// <summary>
    /// Row position captured in Start. initChoosingProfiles resets to it before shifting, so
    /// repeated openings do not stack their shifts.
    /// </summary>
    Vector2 parentChoosingProfilePosition;
    #endregion PARENT_MENU

    #region PROFILE_MENU
    [Header("Profile menu objects")]
    public RectTransform menuProfileLeft;
    /// <summary>
    /// The profile editor is two side-by-side panels: the left (list) panel rests at x 0 and the
    /// right (edit) panel one panel width further right. LeftShift and RightShift slide between
    /// them.
    /// </summary>
    public RectTransform menuProfileRight;
    TYPE_PARENT_MODE typeParentMode = TYPE_PARENT_MODE.ABOUT;
    /// <summary>
    /// Width of the left panel, read in Start. It is both the slide distance and the right panel's
    /// resting x.
    /// </summary>
    float widthProfileMenu;
    /// <summary>
    /// LeftShift moves this transform but ends its loop on menuProfileLeft's position, so moving
    /// this one must also move menuProfileLeft.
    /// </summary>
    public RectTransform menuProfile;
    /// <summary>
    /// Active only while a slide is running.
    /// </summary>
    public GameObject transitionProfile;

    [Header("ListProfiles")]
    public List<GameObject> listProfiles;
    public GameObject btnAddProfile;
    public GameObject btnDelProfile;

    public GameObject deleteProfilePopup;
    public GameObject cameraPopup;
    public GameObject cameraMenu;
    /// <summary>
    /// Holds the id, name and photo of the profile shown in the edit panel. btnMakePhoto uses its
    /// id as the capture key.
    /// </summary>
    public ItemEditProfile itemEditProfile;
    public UnityCameraCapture cameraCapture;
    /// <summary>
    /// Used for any profile without a stored photo. It is cast to Texture2D wherever it is passed
    /// to setTexture, so it must be a Texture2D.
    /// </summary>
    public Texture defaultPhotoImage;
    public GameObject tapInfo;
    public RawImage faceInParentMenu;
    public RawImage faceInMainMenu;
    /// <summary>
    /// Disabled while the delete or camera popups are up, and enabled again when they close.
    /// </summary>
    public Button btnHome;
    public InputField nameProfileInputFiled;

    int countProfile = 1;
    /// <summary>
    /// The access-menu fade lasts about 1 divided by this value seconds: at 1.5 the alpha reaches 1
    /// after roughly 0.67 s.
    /// </summary>
    public float speedTransitionToAccessMenu = 1.5f;
    LoaderProfileTexture loaderProfileTexture;
    #endregion PROFILE_MENU

    #region GAME_OBJECTS
    /// <summary>
    /// A slide stops once it is within this many units of its target and then snaps exactly there,
    /// because Lerp easing only approaches the target.
    /// </summary>
    float offsetShifting = 1;
    /// <summary>
    /// The per-frame Lerp factor is deltaTime times this value. At 60 fps that is 3/60 = 0.05, so
    /// each frame covers 5% of the remaining distance.
    /// </summary>
    float speedMovingProfleMenu = 3;
    #endregion GAME_OBJECTS

    /// <summary>
    /// Shown while a store or social request is pending. The result callbacks hide it, either at
    /// once or after one second.
    /// </summary>
    public GameObject waitingScreen;
    public GameObject infoPopup;
    public Text textInfoPopup;

    /// <summary>
    /// Gate shown before paid or social actions. An upward swipe longer than swipeDistance runs the
    /// action stored in _buttonAction.
    /// </summary>
    public GameObject parentAreaAhead;
    /// <summary>
    /// Measured in Input.mousePosition units, that is screen pixels.
    /// </summary>
    public float swipeDistance = 50f;
    float swipe_start_y;
    float swipe_end_y;

    /// <summary>
    /// Product the access menu acts on. The code maps level n to TYPE_PURCHASE value n - 1 and maps
    /// it back with + 1, so the enum order must follow level order.
    /// </summary>
    private PurchaseUtil.TYPE_PURCHASE _typePurchase;
    /// <summary>
    /// Action the swipe gate runs next. The social callbacks also read it to choose which tracking
    /// events to send.
    /// </summary>
    private BUTTON_ACTION _buttonAction = BUTTON_ACTION.PURCHASE_SINGLE;
    /// <summary>
    /// 1-based level the access menu refers to.
    /// </summary>
    private int _levelNumber;

    /// <summary>
    /// SwipePointerUp dispatches on these values. The UI handlers pass them in through
    /// showParentAreaAhead or the OnExtraBtn methods.
    /// </summary>
    public enum BUTTON_ACTION
    {
        PURCHASE_SINGLE = 0,
        PURCHASE_ALL = 1,
        RESTORE_SINGLE = 2,
        RESTORE_ALL = 3,
        FACEBOOK_SINGLE = 4,
        TWITTER_SINGLE = 5,
        EXTRA_RATE = 6,
        EXTRA_FACEBOOK = 7,
        EXTRA_TWITTER = 8,
        EXTRA_AD = 9,
    }

    /// <summary>
    /// Cached in Start; every method that reads it relies on Start having run first.
    /// </summary>
    private GameData gameData;

    #region SOUND_MANAGE_BUTTONS
    /// <summary>
    /// initExtraButtons sets the visibility of these buttons from buildConfig.
    /// </summary>
    public GameObject extraBtnRate;
    public GameObject extraBtnFacebook;
    public GameObject extraBtnTwitter;
    public GameObject extraBtnAd;
    #endregion SOUND_MANAGE_BUTTONS

    /// <summary>
    /// First Animation found under the parent button in Start. The Image on the same object is the
    /// fill that Update drives.
    /// </summary>
    private Animation parentModeAnimation;
    /// <summary>
    /// Set on pointer down and cleared on pointer up; Update only counts time while it is true.
    /// </summary>
    private bool buttonParentModeIsPressed = false;

    #region BACKGROUND
    public GameObject personageAccessImage;
    public GameObject backgroundAccess;
    /// <summary>
    /// Created in SetMenu. The left and right marker objects come from the ObjectPosition component
    /// on the buildConfig marker prefabs.
    /// </summary>
    private GameObject personage;
    private GameObject leftPersonagePosition;
    private GameObject rightPersonagePosition;
    private GameObject leftSymbolPosition;
    private GameObject rightSymbolPosition;
    private List<GameObject> listSymbols = new List<GameObject>();
    /// <summary>
    /// Read-only access to the spawned symbols and the position markers.
    /// </summary>
    public List<GameObject> ListSymbols { get { return listSymbols; } }
    public GameObject LeftPersonagePosition { get { return leftPersonagePosition; } }
    public GameObject RightPersonagePosition { get { return rightPersonagePosition; } }
    public GameObject LeftSymbolPosition { get { return leftSymbolPosition; } }
    public GameObject RightSymbolPosition { get { return rightSymbolPosition; } }
    #endregion BACKGROUND

    /// <summary>
    /// Order matters here. gameData and loaderProfileTexture are set before the photo lookup that
    /// uses them, and widthProfileMenu is read before the right panel is placed at it.
    /// </summary>
    void Start()
    {
        blocker.SetActive(false);
        polljoy.ResetPollProcess();
        PurchaseUtil.Instance.InitUnibill();
        Loader.Instance.HideLoading(null);
        gameData = GameData.Instance;

        loaderProfileTexture = LoaderProfileTexture.Get();

        // Cached once, because Update reads it every frame while the button is held.
        parentModeAnimation = buttonParentMode.GetComponentInChildren<Animation>();

        parentModeMenu.SetActive(false);
        choosingProfileMenu.SetActive(false);

        accessMenu.SetActive(false);
        infoAccessPanel.SetActive(false);

        widthProfileMenu = menuProfileLeft.rect.width;
        // Places the edit panel one panel width to the right of the list panel.
        menuProfileRight.anchoredPosition = new Vector2(widthProfileMenu, 0);
        // The main-menu face shows the current profile's stored photo. If no photo is stored, the
        // image set in the scene stays.
        Texture2D profileTexture = loaderProfileTexture.getProfileTextureById(gameData.currentProfile.id.ToString());
        if (profileTexture != null) { setTexture(faceInMainMenu, profileTexture); }

        parentChoosingProfilePosition = parentChoosingProfile.anchoredPosition;

        // Restores the scroll position saved by the last level tap.
        levelItemsRoot.anchoredPosition = GamePropertyManager.Instance.LevelsAnchoredPosition;
        // Builds the scene art before the lock overlays and the access-all check are applied.
        SetMenu();
        SetLevelType();
        checkButtonAccessAll();

        initSoundButtons();
        initExtraButtons();

        // May open the access menu immediately when returning from a demo level.
        openDemoAccessLevelMenu();

        // Runs only if the scene has a PlaylistController. All playlists stop, then "menu_water"
        // starts for the BOYFISH, GIRLFISH and MERMAID builds and "menu" for every other build.
        if (FindObjectOfType<DarkTonic.MasterAudio.PlaylistController>() != null)
        {
            DarkTonic.MasterAudio.MasterAudio.StopAllPlaylists();
            switch (buildConfig.buildType)
            {
                case BUILD.BOYFISH:
                case BUILD.GIRLFISH:
                case BUILD.MERMAID:
                    {
                        DarkTonic.MasterAudio.MasterAudio.StartPlaylist("menu_water");
                    }
                    break;

                default:
                    {
                        DarkTonic.MasterAudio.MasterAudio.StartPlaylist("menu");
                    }
                    break;
            }
            
        }

        Tracking.TrackEvent("screen_main");
    }

    /// <summary>
    /// While the parent button is held and the parent menu is closed, adds frame time and sets the
    /// fill to the fraction held: with timeParentPress 3 and 1.5 s held, the fill is 0.5. Once the
    /// time passes the limit it opens parent mode. The activeSelf check then stops it from
    /// reopening every frame.
    /// </summary>
    void Update()
    {
        if (buttonParentModeIsPressed && !parentModeMenu.activeSelf)
        {
            if (curTimeParentPress <= timeParentPress)
            {
                curTimeParentPress += Time.deltaTime;
                Image parentModeImage = parentModeAnimation.GetComponent<Image>();
                parentModeImage.fillAmount = curTimeParentPress / timeParentPress;
            }
            else
            {
                goToParentMode();
            }
        }
    }

    #region BACKGROUND
    /// <summary>
    /// Clones a prefab under parent and keeps the prefab's name. It zeroes the anchored position
    /// and sizeDelta, which makes the clone exactly fill its anchors; it fills the parent when the
    /// prefab's anchors are set to stretch. The prefab needs a RectTransform.
    /// </summary>
    private GameObject setObjectOnScene(GameObject background, Transform parent)
    {
        GameObject newObject = (GameObject)Instantiate(background, new Vector3(), background.transform.rotation);
        newObject.name = background.name;
        newObject.transform.SetParent(parent);

        RectTransform newObjectRect = newObject.GetComponent<RectTransform>();
        // SetParent keeps world space by default, so the scale is reset to 1 afterwards.
        newObjectRect.localScale = new Vector3(1f, 1f, 1f);
        newObjectRect.anchoredPosition = new Vector2(0, 0);
        newObjectRect.sizeDelta = new Vector2(0, 0);

        return newObject;
    }
    
    /// <summary>
    /// Spawns the marker prefab that holds the character's left and right spots, then spawns the
    /// character at the left marker's world position.
    /// </summary>
    private void setPersonagePosition()
    {
        GameObject personagePosition = setObjectOnScene(buildConfig.personagePosition, canvas.transform);

        ObjectPosition newPositions = personagePosition.GetComponent<ObjectPosition>();
        this.leftPersonagePosition = newPositions.leftPosition;
        this.rightPersonagePosition = newPositions.rightPosition;

        personage = (GameObject)Instantiate(buildConfig.personage, new Vector3(), buildConfig.personage.transform.rotation);
        personage.transform.SetParent(canvas.transform);
        personage.transform.position = leftPersonagePosition.transform.position;
        personage.name = buildConfig.personage.name;
        // Restores the prefab's own scale, because reparenting while keeping world space can
        // change the local scale.
        personage.transform.localScale = buildConfig.personage.transform.localScale;
    }

    /// <summary>
    /// Same pattern for symbols: every symbol starts at the left symbol marker and is collected in
    /// listSymbols, which is exposed through ListSymbols.
    /// </summary>
    private void setSymbols()
    {
        GameObject symbolsPositions = setObjectOnScene(buildConfig.symbolsPosition, canvas.transform);
        ObjectPosition newPositions = symbolsPositions.GetComponent<ObjectPosition>();
        this.leftSymbolPosition = newPositions.leftPosition;
        this.rightSymbolPosition = newPositions.rightPosition;

        foreach (GameObject symbol in buildConfig.listSymbols)
        {
            GameObject newSymbol = (GameObject)Instantiate(symbol, new Vector3(), symbol.transform.rotation);
            newSymbol.transform.SetParent(canvas.transform);
            newSymbol.transform.position = leftSymbolPosition.transform.position;
            newSymbol.name = symbol.name;
            newSymbol.transform.localScale = symbol.transform.localScale;
            listSymbols.Add(newSymbol);
        }
    }

    private void setLevels()
    {
        for (int j = 0; j < listLevelImage.Count; j++)
        {
            listLevelImage[j].sprite = buildConfig.listLevelSprite[j];
        }
    }

    /// <summary>
    /// Each instance becomes the last child of its parent, and UI draws later siblings on top. So
    /// the background made first sits behind the symbols and character made after it.
    /// </summary>
    private void SetMenu()
    {
        setObjectOnScene(buildConfig.background, canvas.transform);
        setObjectOnScene(buildConfig.backgroundAccess, backgroundAccess.transform);
        setLevels();
        setSymbols();
        setPersonagePosition();
        setObjectOnScene(buildConfig.personageAccessMenu, personageAccessImage.transform);
    }

    /// <summary>
    /// Hides the overlay for FREE and the three DEMO types, which btnLevel lets the player start.
    /// Shows it for every other type, such as LOCKED_IAP and LOCKED_FB_TWITTER. The loop runs to
    /// buildConfig's count but indexes gameData's list and listLockedLevel, so both need at least
    /// that many entries.
    /// </summary>
    private void SetLevelType()
    {
        for (int i = 0; i < buildConfig.listLockedLevelInfo.Count; i++)
        {
            if (gameData.listlockedLevelInfo[i] == GameData.TYPE_LEVEL.FREE ||
                gameData.listlockedLevelInfo[i] == GameData.TYPE_LEVEL.DEMO_IAP ||
                gameData.listlockedLevelInfo[i] == GameData.TYPE_LEVEL.DEMO_FB_TWITTER ||
                gameData.listlockedLevelInfo[i] == GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS)
            {
                listLockedLevel[i].SetActive(false);
            }
            else
            {
                listLockedLevel[i].SetActive(true);
            }
        }

    }
    #endregion BACKGROUND

    #region PARENT_MODE
    /// <summary>
    /// Opens parent mode on the about page. initParentBottomButtons must run first, because
    /// setCurrentParentMenu indexes the cached tab lists.
    /// </summary>
    private void goToParentMode()
    {
        Tracking.TrackEvent("click_parent");
        parentModeMenu.SetActive(true);
        initParentBottomButtons();
        btnOpenAboutMenu();
        polljoy.Show("PARENT");
    }

    /// <summary>
    /// Another trigger: opens parent mode once the press is held and the button's animation has
    /// stopped playing.
    /// </summary>
    private void checkPressingParentMode()
    {
        if (buttonParentModeIsPressed)
        {
            if (!parentModeAnimation.isPlaying)
            {
                goToParentMode();
            }
        }
    }

    /// <summary>
    /// Only marks the start of the hold; Update does the timing.
    /// </summary>
    public void OnPressDownParentMenu()
    {
        SoundManager.PlayBtnClick();
        Debug.Log(parentModeAnimation.GetClipCount());
        buttonParentModeIsPressed = true;
    }

    /// <summary>
    /// Releasing early resets both the timer and the fill, so the hold has to be continuous.
    /// </summary>
    public void OnPressUpParentMenu() 
    {
        buttonParentModeIsPressed = false;
        curTimeParentPress = 0;
        Image parentModeImage = parentModeAnimation.GetComponent<Image>();
        parentModeImage.fillAmount = 0f;
    }

    public void btnCloseParentMenu()
    {
        SoundManager.PlayBtnClick();
        Tracking.TrackEvent("click_parent_return");
        parentModeMenu.SetActive(false);
    }

    public void btnOpenSoundsMenu()
    {
        SoundManager.PlayBtnClick();
        Tracking.TrackEvent("click_sounds");
        setCurrentParentMenu(TYPE_PARENT_MODE.SOUNDS);
    }

    public void btnOpenProfileMenu()
    {
        SoundManager.PlayBtnClick();
        Tracking.TrackEvent("click_profile");
        setCurrentParentMenu(TYPE_PARENT_MODE.PROFILE);
    }

    public void btnOpenAboutMenu()
    {
        SoundManager.PlayBtnClick();
        Tracking.TrackEvent("click_about");
        setCurrentParentMenu(TYPE_PARENT_MODE.ABOUT);
    }

    /// <summary>
    /// Each opening refreshes the chooser's slots from gameData.
    /// </summary>
    public void btnOpenChoosingProfileMenu()
    {
        SoundManager.PlayBtnClick();
        Tracking.TrackEvent("click_profile");
        choosingProfileMenu.SetActive(true);
        initChoosingProfiles();
    }

    public void btnCloseChoosingProfileMenu()
    {
        SoundManager.PlayBtnClick();
        choosingProfileMenu.SetActive(false);
    }

    /// <summary>
    /// Caches each tab's label and arrow in listBottomButtonsParentMenu order, once per scene.
    /// </summary>
    private void initParentBottomButtons()
    {
        if (listTextOnBottomsBtns.Count > 0) return;

        foreach (var btn in listBottomButtonsParentMenu)
        {
            listTextOnBottomsBtns.Add(btn.GetComponentInChildren<Text>().gameObject);
            listArrowOnBottomsBtns.Add(btn.GetComponentInChildren<Image>().gameObject);
        }

    }

    /// <summary>
    /// Fills one slot per saved profile, up to maxProfiles, with its name, id, stars and photo (or
    /// the default photo), and hides the remaining slots. The current profile's slot is marked
    /// chosen.
    /// </summary>
    private void initChoosingProfiles()
    {
        // This local count shadows the field of the same name.
        int countProfile = 0;
        ItemProfile profileItem;
        Texture2D profilePhoto;

        for (int i = 0; i < GameSettings.maxProfiles; i++)
        {
            if (i < gameData.listProfiles.Count)
            {
                listChoosingProfile[i].SetActive(true);
                profileItem = listChoosingProfile[i].GetComponent<ItemProfile>();
                profileItem.NameProfile = gameData.listProfiles[i].name;
                profileItem.IdProfile = gameData.listProfiles[i].id;
                profileItem.setMedals(gameData.listProfiles[i].overallStars);

                profilePhoto = loaderProfileTexture.getProfileTextureById(profileItem.IdProfile.ToString());
                if (profilePhoto != null)
                {
                    setTexture(profileItem.photoOwner, profilePhoto);
                }
                else
                {
                    setTexture(profileItem.photoOwner, (Texture2D)defaultPhotoImage);
                }

                if (gameData.currentProfile.id == profileItem.IdProfile)
                {
                    profileItem.ChooseItem();
                }
                countProfile += 1;
            }
            else
            {
                listChoosingProfile[i].SetActive(false);
            }
        }

        // Resets the row, then shifts it right by the first slot's |x| divided by the profile
        // count when fewer than maxProfiles exist. For example, with slot 0 at x -300 and two
        // profiles, the row moves 150 to the right.
        parentChoosingProfile.anchoredPosition = parentChoosingProfilePosition;
        RectTransform itemTransform = listChoosingProfile[0].GetComponent<RectTransform>();
        float shiftX = Mathf.Abs(itemTransform.anchoredPosition.x);
        if (countProfile < GameSettings.maxProfiles)
        {
            parentChoosingProfile.anchoredPosition = new Vector2(parentChoosingProfile.anchoredPosition.x + (shiftX / countProfile), parentChoosingProfile.anchoredPosition.y);
        }
    }

    /// <summary>
    /// Shows one page, its arrow and its enlarged label. The sounds page re-reads the sound state;
    /// the profile page snaps back to the list panel before refreshing it.
    /// </summary>
    private void setCurrentParentMenu(TYPE_PARENT_MODE parentMode)
    {
        typeParentMode = parentMode;

        switch (typeParentMode)
        {
            case TYPE_PARENT_MODE.SOUNDS:
                {
                    listParentMenu[0].SetActive(true); // sound
                    listParentMenu[1].SetActive(false); // profile
                    listParentMenu[2].SetActive(false); // about

                    listArrowOnBottomsBtns[0].SetActive(true);
                    listArrowOnBottomsBtns[1].SetActive(false);
                    listArrowOnBottomsBtns[2].SetActive(false);

                    listTextOnBottomsBtns[0].transform.localScale = bigSizeTextBtn;
                    listTextOnBottomsBtns[1].transform.localScale = normalSizeTextBtn;
                    listTextOnBottomsBtns[2].transform.localScale = normalSizeTextBtn;

                    initSoundButtons();
                }
                break;

            case TYPE_PARENT_MODE.PROFILE:
                {
                    listParentMenu[0].SetActive(false);
                    listParentMenu[1].SetActive(true);
                    listParentMenu[2].SetActive(false);

                    listArrowOnBottomsBtns[0].SetActive(false);
                    listArrowOnBottomsBtns[1].SetActive(true);
                    listArrowOnBottomsBtns[2].SetActive(false);

                    listTextOnBottomsBtns[0].transform.localScale = normalSizeTextBtn;
                    listTextOnBottomsBtns[1].transform.localScale = bigSizeTextBtn;
                    listTextOnBottomsBtns[2].transform.localScale = normalSizeTextBtn;

                    resetProfileToDefaultPosition();
                    initProfiles();
                }
                break;

            case TYPE_PARENT_MODE.ABOUT:
                {
                    listParentMenu[0].SetActive(false);
                    listParentMenu[1].SetActive(false);
                    listParentMenu[2].SetActive(true);

                    listArrowOnBottomsBtns[0].SetActive(false);
                    listArrowOnBottomsBtns[1].SetActive(false);
                    listArrowOnBottomsBtns[2].SetActive(true);

                    listTextOnBottomsBtns[0].transform.localScale = normalSizeTextBtn;
                    listTextOnBottomsBtns[1].transform.localScale = normalSizeTextBtn;
                    listTextOnBottomsBtns[2].transform.localScale = bigSizeTextBtn;
                }
                break;
        }
    }

    public void btnNoDeleteProfile()
    {
        SoundManager.PlayBtnClick();
        deleteProfilePopup.SetActive(false);
        btnHome.enabled = true;
    }

    /// <summary>
    /// Removes the current profile's photo from storage and from the loader's cache, drops the
    /// profile from the list, makes the first remaining profile current and saves.
    /// </summary>
    public void btnYesDeleteProfile()
    {
        SoundManager.PlayBtnClick();
        deleteProfilePopup.SetActive(false);

        cameraCapture.deleteTextureById(gameData.currentProfile.id.ToString());
        loaderProfileTexture.deleteTextureFromListById(gameData.currentProfile.id.ToString());
        gameData.listProfiles.Remove(gameData.currentProfile);
        // initProfiles hides the delete button when only one profile exists, so at least one
        // profile remains here.
        gameData.currentProfile = gameData.listProfiles[0];
        gameData.Save();
        btnHome.enabled = true;

        // Refreshes the list before sliding back to it.
        initProfiles();
        StartCoroutine(RightShift());
    }

    /// <summary>
    /// Adds a profile and reads it from the last index of gameData.listProfiles. It loads that
    /// profile and the default photo into the edit panel, marks its slot chosen, puts the default
    /// photo in both face images, then slides to the edit panel.
    /// </summary>
    public void CreateNewProfile()
    {
        SoundManager.PlayBtnClick();
        Tracking.TrackEvent("click_new_profile");
        gameData.addUserProfile();
        // initProfiles sets the add button the same way right after this.
        if (gameData.listProfiles.Count == GameSettings.maxProfiles)
        {
            btnAddProfile.SetActive(false);
        }

        initProfiles();

        itemEditProfile.NameProfile = gameData.listProfiles[gameData.listProfiles.Count - 1].name;
        itemEditProfile.IdProfile = gameData.listProfiles[gameData.listProfiles.Count - 1].id;
        itemEditProfile.imagePhoto.texture = defaultPhotoImage;

        listProfiles[gameData.listProfiles.Count - 1].GetComponent<ItemProfile>().ChooseItem();
        setTexture(listProfiles[gameData.listProfiles.Count - 1].GetComponent<ItemProfile>().photoOwner, (Texture2D)defaultPhotoImage);
        setTexture(faceInMainMenu, (Texture2D)defaultPhotoImage);
        setTexture(faceInParentMenu, (Texture2D)defaultPhotoImage);
        StartCoroutine(LeftShift());
    }

    /// <summary>
    /// Copies the current profile's id, name and shown photo from its slot into the edit panel,
    /// then slides left. If no slot matches, the edit panel keeps its previous contents.
    /// </summary>
    public void btnEditProfile()
    {
        SoundManager.PlayBtnClick();
        Tracking.TrackEvent("click_edit_profile");
        initProfiles();
        foreach (var profile in listProfiles)
        {
            if (gameData.currentProfile.id == profile.GetComponent<ItemProfile>().IdProfile)
            {
                itemEditProfile.IdProfile = profile.GetComponent<ItemProfile>().IdProfile;
                itemEditProfile.NameProfile = profile.GetComponent<ItemProfile>().NameProfile;
                setTexture(itemEditProfile.imagePhoto, (Texture2D)profile.GetComponent<ItemProfile>().photoOwner.texture);
                break;
            }
        }

        StartCoroutine(LeftShift());
    }

    /// <summary>
    /// Home is disabled until the delete popup is answered.
    /// </summary>
    public void btnDeleteProfile()
    {
        SoundManager.PlayBtnClick();
        Tracking.TrackEvent("click_delete_profile");
        btnHome.enabled = false;
        deleteProfilePopup.SetActive(true);
    }

    /// <summary>
    /// Asks before starting the camera; home stays disabled until an answer.
    /// </summary>
    public void btnEditPhoto()
    {
        SoundManager.PlayBtnClick();
        Tracking.TrackEvent("click_change_photo");
        btnHome.enabled = false;
        cameraPopup.SetActive(true);
    }

    /// <summary>
    /// Puts keyboard focus in the name field so the user can type at once.
    /// </summary>
    public void btnEditName()
    {
        SoundManager.PlayBtnClick();
        Tracking.TrackEvent("click_change_name");
        nameProfileInputFiled.Select();
        nameProfileInputFiled.ActivateInputField();
    }

    public void btnNoCameraUse()
    {
        SoundManager.PlayBtnClick();
        btnHome.enabled = true;
        cameraPopup.SetActive(false);
    }

    /// <summary>
    /// Starts the live camera and shows its menu. Home stays disabled until a photo is taken.
    /// </summary>
    public void btnYesCameraUse()
    {
        SoundManager.PlayBtnClick();
        btnHome.enabled = false;
        tapInfo.SetActive(false);
        cameraPopup.SetActive(false);
        cameraCapture.btnPlayCamera();
        cameraMenu.SetActive(true);
    }

    /// <summary>
    /// Sets the capture id before capturing, so the photo is tied to the profile being edited.
    /// </summary>
    public void btnMakePhoto()
    {
        SoundManager.PlayBtnClick();
        cameraCapture.StoreCaptureId = itemEditProfile.IdProfile.ToString();
        cameraCapture.btnMakePhoto();
        btnHome.enabled = true;
        cameraMenu.SetActive(false);
        tapInfo.SetActive(true);

        // Finds that profile's slot by comparing ids as strings. It then pushes the edit panel's
        // photo into the slot, both face images and the loader's cache.
        for (int i = 0; i < listProfiles.Count; i++)
        {
            ItemProfile profile = listProfiles[i].GetComponent<ItemProfile>();
            if (profile.IdProfile.ToString() == cameraCapture.StoreCaptureId)
            {
                setTexture(profile.photoOwner, (Texture2D)itemEditProfile.imagePhoto.texture);
                setTexture(faceInMainMenu, (Texture2D)itemEditProfile.imagePhoto.texture);
                setTexture(faceInParentMenu, (Texture2D)itemEditProfile.imagePhoto.texture);
                loaderProfileTexture.updateTextureInList(cameraCapture.StoreCaptureId, (Texture2D)itemEditProfile.imagePhoto.texture);
                break;
            }
        }
    }

    public void btnSwitchCamera()
    {
        SoundManager.PlayBtnClick();
        cameraCapture.BtnSwitchNextCam();
    }

    public void btnBackToLeftProfileMenu()
    {
        SoundManager.PlayBtnClick();
        Tracking.TrackEvent("click_profile_back");
        initProfiles();
        StartCoroutine(RightShift());
    }

    /// <summary>
    /// Keeps the image's height and sets its width from the texture's aspect ratio before assigning
    /// the texture. For example, a 640x480 texture in an image 200 high becomes about 266.67 wide.
    /// </summary>
    public void setTexture(RawImage image, Texture2D texture)
    {
        float aspect_ratio = (float)texture.width / texture.height;
        float new_width = aspect_ratio * image.GetComponent<RectTransform>().sizeDelta.y;
        image.GetComponent<RectTransform>().sizeDelta = new Vector2(new_width, image.GetComponent<RectTransform>().sizeDelta.y);

        image.texture = texture;
    }

    /// <summary>
    /// Fills the editor list the same way initChoosingProfiles fills the chooser, but without the
    /// row shift. The delete button then shows only when more than one profile exists, and the add
    /// button only below maxProfiles.
    /// </summary>
    private void initProfiles()
    {
        for (int i = 0; i < GameSettings.maxProfiles; i++)
        {
            if (i < gameData.listProfiles.Count)
            {
                listProfiles[i].SetActive(true);
                ItemProfile profile = listProfiles[i].GetComponent<ItemProfile>();
                profile.NameProfile = gameData.listProfiles[i].name;
                profile.IdProfile = gameData.listProfiles[i].id;
                profile.setMedals(gameData.listProfiles[i].overallStars);

                Texture2D profilePhoto = loaderProfileTexture.getProfileTextureById(profile.IdProfile.ToString());
                if (profilePhoto != null)
                {
                    setTexture(profile.photoOwner, profilePhoto);
                }
                else
                {
                    setTexture(profile.photoOwner, (Texture2D)defaultPhotoImage);
                }

                if (gameData.currentProfile.id == profile.IdProfile)
                {
                    profile.ChooseItem();
                }
            }
            else
            {
                listProfiles[i].SetActive(false);
            }
        }

        if (gameData.listProfiles.Count == 1)
        {
            btnDelProfile.SetActive(false);
        }
        else
        {
            btnDelProfile.SetActive(true);
        }

        if (gameData.listProfiles.Count < GameSettings.maxProfiles)
        {
            btnAddProfile.SetActive(true);
        }
        else
        {
            btnAddProfile.SetActive(false);
        }
    }

    /// <summary>
    /// Snaps both panels to their resting layout with no animation.
    /// </summary>
    private void resetProfileToDefaultPosition()
    {
        menuProfileLeft.anchoredPosition = new Vector2(0, menuProfileLeft.anchoredPosition.y);
        menuProfileRight.anchoredPosition = new Vector2(widthProfileMenu, menuProfileRight.anchoredPosition.y);
    }

    /// <summary>
    /// Eases menuProfile toward -width and moves the right panel by the same amount each frame, so
    /// the two stay one width apart. When within offsetShifting it snaps both: with width 800 and
    /// the right panel starting at 800, they end at -800 and 0. If the panels already start at the
    /// target, only the snap runs.
    /// </summary>
    IEnumerator LeftShift()
    {
        transitionProfile.SetActive(true);
        float lengtShifParent = -widthProfileMenu;
        float startRightProfilePosition_x = menuProfileRight.anchoredPosition.x;
        while ((menuProfileLeft.anchoredPosition.x - offsetShifting > lengtShifParent))
        {
            Vector2 from_position = new Vector2(menuProfile.anchoredPosition.x, menuProfile.anchoredPosition.y);
            Vector2 to_position = new Vector2(lengtShifParent, menuProfile.anchoredPosition.y);
            Vector2 newPos = Vector2.Lerp(from_position, to_position, Time.deltaTime * speedMovingProfleMenu);

            Vector2 newRightMenuPos = new Vector2(menuProfileRight.anchoredPosition.x + (newPos.x - menuProfile.anchoredPosition.x), menuProfileRight.anchoredPosition.y);

            menuProfile.anchoredPosition = newPos;
            menuProfileRight.anchoredPosition = newRightMenuPos;
            yield return new WaitForEndOfFrame();
        }

        menuProfile.anchoredPosition = new Vector2(lengtShifParent, menuProfile.anchoredPosition.y);
        menuProfileRight.anchoredPosition = new Vector2(startRightProfilePosition_x + lengtShifParent, menuProfileRight.anchoredPosition.y);
        transitionProfile.SetActive(false);
    }

    /// <summary>
    /// Mirror of LeftShift. It eases menuProfileLeft back to 0 with the right panel following,
    /// stops within offsetShifting of 0, then snaps to 0 and width.
    /// </summary>
    IEnumerator RightShift()
    {
        transitionProfile.SetActive(true);
        float lengtShifParent = widthProfileMenu;
        while ((menuProfileLeft.anchoredPosition.x + offsetShifting < 0))
        {
            Vector2 from_position = new Vector2(menuProfileLeft.anchoredPosition.x, menuProfileLeft.anchoredPosition.y);
            Vector2 to_position = new Vector2(0, menuProfileLeft.anchoredPosition.y);
            Vector2 newPos = Vector2.Lerp(from_position, to_position, Time.deltaTime * speedMovingProfleMenu);

            Vector2 newRightMenuPos = new Vector2(menuProfileRight.anchoredPosition.x + (newPos.x - menuProfileLeft.anchoredPosition.x), menuProfileRight.anchoredPosition.y);

            menuProfileLeft.anchoredPosition = newPos;
            menuProfileRight.anchoredPosition = newRightMenuPos;
            yield return new WaitForEndOfFrame();
        }

        menuProfileLeft.anchoredPosition = new Vector2(0, menuProfileLeft.anchoredPosition.y);
        menuProfileRight.anchoredPosition = new Vector2(lengtShifParent, menuProfileRight.anchoredPosition.y);
        transitionProfile.SetActive(false);
    }

    /// <summary>
    /// Facebook, Mail and Web follow one pattern: open the build's link when the device reports any
    /// network reachability, otherwise show the no-connection popup.
    /// </summary>
    public void Facebook()
    {
        SoundManager.PlayBtnClick();
        Tracking.TrackEvent("click_likeus");

        if (checkInternetConnection())
            Application.OpenURL(buildConfig.facebookURL);
        else
            ShowInfoPopup("No internet connection");
    }

    public void Mail()
    {
        SoundManager.PlayBtnClick();
        Tracking.TrackEvent("click_contactus");

        if (checkInternetConnection())
            Application.OpenURL(buildConfig.mailURL);
        else
            ShowInfoPopup("No internet connection");
    }

    public void Web()
    {
        SoundManager.PlayBtnClick();
        Tracking.TrackEvent("click_weonweb");

        if (checkInternetConnection())
            Application.OpenURL(buildConfig.webURL);
        else
            ShowInfoPopup("No internet connection");
    }

    /// <summary>
    /// Opens the "RATE" poll rather than a link.
    /// </summary>
    public void Rate()
    {
        SoundManager.PlayBtnClick();
        Tracking.TrackEvent("click_rate");

        if (checkInternetConnection())
            polljoy.Show("RATE");
        else
            ShowInfoPopup("No internet connection");
    }

    /// <summary>
    /// Sets both images of each toggle from the saved flags, then has SoundManager apply all three
    /// flags.
    /// </summary>
    private void initSoundButtons()
    {
        if (gameData.musicEnabled)
        {
            imageBtnMusicOn.sprite = spriteSoundEnabled;
            imageBtnMusicOff.sprite = spriteSoundDisabled;
        }
        else
        {
            imageBtnMusicOff.sprite = spriteSoundEnabled;
            imageBtnMusicOn.sprite = spriteSoundDisabled;
        }

        if (gameData.voiceEnabled)
        {
            imageBtnVoiceOn.sprite = spriteSoundEnabled;
            imageBtnVoiceOff.sprite = spriteSoundDisabled;
        }
        else
        {
            imageBtnVoiceOff.sprite = spriteSoundEnabled;
            imageBtnVoiceOn.sprite = spriteSoundDisabled;
        }

        if (gameData.soundEnabled)
        {
            imageBtnSoundOn.sprite = spriteSoundEnabled;
            imageBtnSoundOff.sprite = spriteSoundDisabled;
        }
        else
        {
            imageBtnSoundOff.sprite = spriteSoundEnabled;
            imageBtnSoundOn.sprite = spriteSoundDisabled;
        }

        SoundManager.checkMusicEnabled();
        SoundManager.checkVoiceEnabled();
        SoundManager.checkSoundEnabled();
    }

    /// <summary>
    /// Each On or Off handler updates the two images, stores the flag, saves at once and has
    /// SoundManager apply the new value.
    /// </summary>
    public void BtnMusicOn()
    {
        SoundManager.PlayBtnClick();
        Tracking.TrackEvent("click_music_on");
        imageBtnMusicOn.sprite = spriteSoundEnabled;
        imageBtnMusicOff.sprite = spriteSoundDisabled;
        gameData.musicEnabled = true;
        gameData.Save();
        SoundManager.checkMusicEnabled();
    }

    public void BtnMusicOff()
    {
        SoundManager.PlayBtnClick();
        Tracking.TrackEvent("click_music_off");
        imageBtnMusicOff.sprite = spriteSoundEnabled;
        imageBtnMusicOn.sprite = spriteSoundDisabled;
        gameData.musicEnabled = false;
        gameData.Save();
        SoundManager.checkMusicEnabled();
    }

    public void BtnVoiceOn()
    {
        SoundManager.PlayBtnClick();
        Tracking.TrackEvent("click_voice_on");
        imageBtnVoiceOn.sprite = spriteSoundEnabled;
        imageBtnVoiceOff.sprite = spriteSoundDisabled;
        gameData.voiceEnabled = true;
        gameData.Save();
        SoundManager.checkVoiceEnabled();
    }

    public void BtnVoiceOff()
    {
        SoundManager.PlayBtnClick();
        Tracking.TrackEvent("click_voice_off");
        imageBtnVoiceOff.sprite = spriteSoundEnabled;
        imageBtnVoiceOn.sprite = spriteSoundDisabled;
        gameData.voiceEnabled = false;
        gameData.Save();
        SoundManager.checkVoiceEnabled();
    }

    public void BtnSoundOn()
    {
        SoundManager.PlayBtnClick();
        Tracking.TrackEvent("click_sound_on");
        imageBtnSoundOn.sprite = spriteSoundEnabled;
        imageBtnSoundOff.sprite = spriteSoundDisabled;
        gameData.soundEnabled = true;
        gameData.Save();
        SoundManager.checkSoundEnabled();
    }

    /// <summary>
    /// Runs as a coroutine so the click sound can finish before sound is muted.
    /// </summary>
    public void BtnSoundOff()
    {
        StartCoroutine(SoundOffC());
        Tracking.TrackEvent("click_sound_off");
    }

    /// <summary>
    /// Waits one frame so the click has started, then checks every frame until it stops. Only then
    /// does it set sound off and apply it.
    /// </summary>
    private IEnumerator SoundOffC()
    {
        SoundManager.PlayBtnClick();
        yield return new WaitForEndOfFrame();
        while (SoundManager.isClickSoundPlaying())
        {
            yield return new WaitForEndOfFrame();
        }

        imageBtnSoundOff.sprite = spriteSoundEnabled;
        imageBtnSoundOn.sprite = spriteSoundDisabled;
        gameData.soundEnabled = false;
        gameData.Save();
        SoundManager.checkSoundEnabled();
    }

    /// <summary>
    /// Runs from Start. When GamePropertyManager flags a return from a level that needs the access
    /// menu, it hides the ads and sets _typePurchase to PlayedLevel - 1 and _levelNumber to
    /// PlayedLevel. It shows the purchase panel for DEMO_IAP, or the social panel for either
    /// FB/Twitter demo type, with the info panel for the symbols variant. The menu appears at once,
    /// without the fade.
    /// </summary>
    private void openDemoAccessLevelMenu()
    {
        infoAccessPanel.SetActive(false);

        if (GamePropertyManager.Instance.IsNeedToShowAccessMenu == true)
        {
            ads.GetComponent<CanvasGroup>().alpha = 0;

            PurchaseUtil.TYPE_PURCHASE typeDemo = (PurchaseUtil.TYPE_PURCHASE)(GamePropertyManager.Instance.PlayedLevel - 1);
            parentAreaAhead.SetActive(false);
            waitingScreen.SetActive(false);
            infoPopup.SetActive(false);
            allAccess.SetActive(false);

            accessMenu.SetActive(true);
            Tracking.TrackEvent("screen_access");
            _typePurchase = typeDemo;
            _levelNumber = GamePropertyManager.Instance.PlayedLevel;
            GameData.TYPE_LEVEL typeLevel = GameData.Instance.listlockedLevelInfo[_levelNumber - 1];
            if (typeLevel == GameData.TYPE_LEVEL.DEMO_IAP)
            {
                currentLevelFacebook.SetActive(false);
                currentLevelPurchase.SetActive(true);
            }
            else if (typeLevel == GameData.TYPE_LEVEL.DEMO_FB_TWITTER ||
                    typeLevel == GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS)
            {
                currentLevelFacebook.SetActive(true);
                currentLevelPurchase.SetActive(false);

                if (typeLevel == GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS)
                { infoAccessPanel.SetActive(true); }
            }

            // Clears both values so the menu is not opened again on the next Start.
            GamePropertyManager.Instance.PlayedLevel = 0;
            GamePropertyManager.Instance.IsNeedToShowAccessMenu = false;
        }
    }

    /// <summary>
    /// A tap on a level (1-based). The scroll position is stored so the menu comes back to it. A
    /// locked level opens its purchase or share menu, with purchase type levelNumber - 1; any
    /// other level is played, behind the loading screen.
    /// </summary>
    public void btnLevel(int levelNumber)
    {
        SoundManager.PlayBtnClick();
        // Stored before any branch, so the scroll position is kept whichever way the tap goes.
        GamePropertyManager.Instance.LevelsAnchoredPosition = levelItemsRoot.anchoredPosition;

        PurchaseUtil.TYPE_PURCHASE typePurchase = (PurchaseUtil.TYPE_PURCHASE)(levelNumber - 1);
        // levelNumber must be between 1 and the list count; any other value makes the list indexer
        // throw.
        GameData.TYPE_LEVEL typeLevel = gameData.listlockedLevelInfo[levelNumber - 1];
        if (typeLevel == GameData.TYPE_LEVEL.LOCKED_IAP)
        {
            openPurchaseLevelMenu(typePurchase, levelNumber);
        }
        else if (typeLevel == GameData.TYPE_LEVEL.LOCKED_FB_TWITTER)
        {
            openLevelSocialMenu(typePurchase, levelNumber);
        }
        else
        {
            // Tells the next menu Start which level was played, for openDemoAccessLevelMenu.
            GamePropertyManager.Instance.PlayedLevel = levelNumber;
            // Loads the scene named "Minigame" plus the number, for example Minigame3, as the
            // loading screen's callback.
            Loader.Instance.ShowLoading(() => Application.LoadLevel("Minigame" + levelNumber));
        }
    }

    /// <summary>
    /// Switches to the all-levels panel and sets LEVEL_ALL, which btnRestore then restores.
    /// _levelNumber keeps its previous value.
    /// </summary>
    public void btnAllAccess()
    {
        SoundManager.PlayBtnClick();
        parentAreaAhead.SetActive(false);
        waitingScreen.SetActive(false);
        infoPopup.SetActive(false);
        currentLevelPurchase.SetActive(false);
        allAccess.SetActive(true);
        currentLevelFacebook.SetActive(false);

        _typePurchase = PurchaseUtil.TYPE_PURCHASE.LEVEL_ALL;
        StartCoroutine(FadeInAccessMenu());
    }

    /// <summary>
    /// Sets the product and level that btnSinglePurchase and btnRestore use later, then fades the
    /// menu in.
    /// </summary>
    public void openPurchaseLevelMenu(PurchaseUtil.TYPE_PURCHASE typePurchse, int levelPurchase)
    {
        parentAreaAhead.SetActive(false);

        waitingScreen.SetActive(false);
        infoPopup.SetActive(false);
        currentLevelPurchase.SetActive(true);
        allAccess.SetActive(false);
        currentLevelFacebook.SetActive(false);
        infoAccessPanel.SetActive(false);
        _typePurchase = typePurchse;
        _levelNumber = levelPurchase;
        StartCoroutine(FadeInAccessMenu());
    }

    /// <summary>
    /// Sets the level that OnUnlockSocialSuccess later unlocks, then fades the menu in.
    /// </summary>
    public void openLevelSocialMenu(PurchaseUtil.TYPE_PURCHASE typePurchse, int levelNumber)
    {
        parentAreaAhead.SetActive(false);

        waitingScreen.SetActive(false);
        infoPopup.SetActive(false);
        currentLevelPurchase.SetActive(false);
        allAccess.SetActive(false);
        currentLevelFacebook.SetActive(true);
        infoAccessPanel.SetActive(false);
        _typePurchase = typePurchse;
        _levelNumber = levelNumber;
        StartCoroutine(FadeInAccessMenu());
    }

    /// <summary>
    /// Rechecks the all-access button, because an unlock may have just made every level FREE. Also
    /// makes the ads visible again.
    /// </summary>
    private void CloseAccessMenu()
    {
        checkButtonAccessAll();
        ads.GetComponent<CanvasGroup>().alpha = 1;
        accessMenu.SetActive(false);
        infoAccessPanel.SetActive(false);
    }

    public void btnCloseAccessMenu()
    {
        SoundManager.PlayBtnClick();
        CloseAccessMenu();
    }

    /// <summary>
    /// Restores the product named by _typePurchase. OnRestoreSuccess and OnRestoreFailed both take
    /// the waiting screen down.
    /// </summary>
    public void btnRestore()
    {
        if (!checkInternetConnection())
        {
            ShowInfoPopup("No internet connection");
            return;
        }

        waitingScreen.SetActive(true);

        PurchaseUtil.Instance.restoreTransaction(_typePurchase, OnRestoreSuccess, OnRestoreFailed);
    }

    /// <summary>
    /// Always buys LEVEL_ALL, whatever _typePurchase holds.
    /// </summary>
    public void btnSpecialPrice()
    {
        if (!checkInternetConnection())
        {
            ShowInfoPopup("No internet connection");
            return;
        }

        waitingScreen.SetActive(true);
        PurchaseUtil.Instance.Purchase(PurchaseUtil.TYPE_PURCHASE.LEVEL_ALL, 
            OnSuccessPurchaseAll, OnFailedPurchase, OnCancelPurchase);
    }

    public void btnSinglePurchase()
    {
        if (!checkInternetConnection())
        {
            ShowInfoPopup("No internet connection");
            return;
        }

        waitingScreen.SetActive(true);

        PurchaseUtil.Instance.Purchase(_typePurchase, OnSuccessPurchase, OnFailedPurchase, OnCancelPurchase);
    }

    /// <summary>
    /// Posts through SocialUtil with the level-unlock callbacks; btnUnlockTwitter does the same for
    /// Twitter.
    /// </summary>
    public void btnUnlockFacebook()
    {
        SoundManager.PlayBtnClick();

        if (!checkInternetConnection())
        {
            ShowInfoPopup("No internet connection");
            return;
        }

        waitingScreen.SetActive(true);
        SocialUtil.Instance.unlockFacebook(OnUnlockSocialSuccess, OnUnlockSocialFailed, OnUnlockSocialCancel);
    }

    public void btnUnlockTwitter()
    {
        SoundManager.PlayBtnClick();

        if (!checkInternetConnection())
        {
            ShowInfoPopup("No internet connection");
            return;
        }

        waitingScreen.SetActive(true);
        SocialUtil.Instance.unlockTwitter(OnUnlockSocialSuccess, OnUnlockSocialFailed, OnUnlockSocialCancel);
    }

    /// <summary>
    /// Chooses the tracking event from _buttonAction. A LOCKED or DEMO FB/Twitter level is unlocked
    /// outright and its overlay hidden. A DEMO_FB_TWITTER_SYMBOLS level instead unlocks its next
    /// symbols and keeps its type. For any other level type no branch runs.
    /// </summary>
    public void OnUnlockSocialSuccess()
    {
        if (_buttonAction == BUTTON_ACTION.FACEBOOK_SINGLE)
        {
            Tracking.TrackFacebookUnlockSuccessEvent(_levelNumber);
        }
        else if (_buttonAction == BUTTON_ACTION.TWITTER_SINGLE)
        {
            Tracking.TrackTwitterUnlockSuccessEvent(_levelNumber);
        }

        GameData.TYPE_LEVEL typeLevel = GameData.Instance.listlockedLevelInfo[_levelNumber - 1];
        if (typeLevel == GameData.TYPE_LEVEL.LOCKED_FB_TWITTER ||
            typeLevel == GameData.TYPE_LEVEL.DEMO_FB_TWITTER)
        {
            GameData.Instance.unlockLevel(_levelNumber);
            listLockedLevel[_levelNumber - 1].SetActive(false);

            // The menu closes after a one-second wait, while Save runs right away.
            StartCoroutine(CloseAccessMenuC());
            gameData.Save();
        }
        else  if (typeLevel == GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS)
        {
            GameData.Instance.listLockedSocialSymbol[_levelNumber - 1].unlockNextSymbols();
            StartCoroutine(CloseAccessMenuC());
            gameData.Save();
        }
    }

    public void OnUnlockSocialFailed()
    {
        if (_buttonAction == BUTTON_ACTION.FACEBOOK_SINGLE)
        {
            Tracking.TrackFacebookUnlockFailedEvent(_levelNumber);
        }
        else if (_buttonAction == BUTTON_ACTION.TWITTER_SINGLE)
        {
            Tracking.TrackTwitterUnlockFailedEvent(_levelNumber);
        }

        waitingScreen.SetActive(false);
        ShowInfoPopup("Failed Post");
    }

    /// <summary>
    /// Hides the waiting screen after one second and leaves the access menu open.
    /// </summary>
    public void OnUnlockSocialCancel()
    {
        StartCoroutine(CloseWaitingScreen(1f));
    }

    /// <summary>
    /// Appears over the current screen; closeInfoPopup hides it and clears the text.
    /// </summary>
    public void ShowInfoPopup(string text)
    {
        infoPopup.SetActive(true);
        textInfoPopup.text = text;
    }

    public void closeInfoPopup()
    {
        SoundManager.PlayBtnClick();
        infoPopup.SetActive(false);
        textInfoPopup.text = string.Empty;
    }

    /// <summary>
    /// Stores the action the gate will run after a valid swipe.
    /// </summary>
    public void showParentAreaAhead(BUTTON_ACTION buttonAction)
    {
        _buttonAction = buttonAction;
        parentAreaAhead.SetActive(true);
    }

    public void closeParentAreaAhead()
    {
        SoundManager.PlayBtnClick();
        parentAreaAhead.SetActive(false);
    }

    /// <summary>
    /// Records the start height and clears the previous end.
    /// </summary>
    public void SwipePointerDown()
    {
        swipe_end_y = 0;
        swipe_start_y = Input.mousePosition.y;
    }

    /// <summary>
    /// Only an upward drag counts, since screen y grows upward. Starting at 100 and releasing at
    /// 180 gives 80, which passes the default 50: the gate hides and the stored action runs.
    /// Shorter or downward drags leave the gate open.
    /// </summary>
    public void SwipePointerUp()
    {
        swipe_end_y = Input.mousePosition.y;
        if (swipe_end_y > swipe_start_y)
        {
            float distY = swipe_end_y - swipe_start_y;
            if (distY > swipeDistance)
            {
                parentAreaAhead.SetActive(false);
                if (_buttonAction == BUTTON_ACTION.RESTORE_ALL ||
                    _buttonAction == BUTTON_ACTION.RESTORE_SINGLE)
                {
                    btnRestore();
                }
                else if (_buttonAction == BUTTON_ACTION.PURCHASE_SINGLE)
                {
                    btnSinglePurchase();
                }
                else if (_buttonAction == BUTTON_ACTION.PURCHASE_ALL)
                {
                    btnSpecialPrice();
                }
                else if (_buttonAction == BUTTON_ACTION.FACEBOOK_SINGLE)
                {
                    btnUnlockFacebook();
                }
                else if (_buttonAction == BUTTON_ACTION.TWITTER_SINGLE)
                {
                    btnUnlockTwitter();
                }
                else if (_buttonAction == BUTTON_ACTION.EXTRA_RATE)
                {
                    extraBtnRateClick();
                }
                else if (_buttonAction == BUTTON_ACTION.EXTRA_FACEBOOK)
                {
                    extraBtnFacebookClick();
                }
                else if (_buttonAction == BUTTON_ACTION.EXTRA_TWITTER)
                {
                    extraBtnTwitterClick();
                }
                else if (_buttonAction == BUTTON_ACTION.EXTRA_AD)
                {
                    extraBtnRemoveAdClick();
                }
            }
        }
    }

    /// <summary>
    /// Checks the store's purchase count for the product instead of treating the callback alone as
    /// proof. For LEVEL_ALL a count above 0 frees every level; for a single product it frees only
    /// _levelNumber. Either way ads are turned off. A count of 0 shows a prompt to buy instead.
    /// </summary>
    private void OnRestoreSuccess()
    {
        if (_typePurchase == PurchaseUtil.TYPE_PURCHASE.LEVEL_ALL)
        {
            int count = PurchaseUtil.Instance.GetPurchaseCount(PurchaseUtil.TYPE_PURCHASE.LEVEL_ALL);
            if (count > 0)
            {
                AdTurnOff();
                for (int i = 0; i < gameData.listlockedLevelInfo.Count; i++)
                {
                    gameData.listlockedLevelInfo[i] = GameData.TYPE_LEVEL.FREE;
                    listLockedLevel[i].SetActive(false);
                }

                StartCoroutine(CloseAccessMenuC());
                gameData.Save();
            }
            else
            {
                waitingScreen.SetActive(false);
                ShowInfoPopup("You have not purchasing before. Purchase now!");
            }
        }
        else
        {
            int count = PurchaseUtil.Instance.GetPurchaseCount(_typePurchase);
            if (count > 0)
            {
                AdTurnOff();
                gameData.listlockedLevelInfo[_levelNumber - 1] = GameData.TYPE_LEVEL.FREE;
                listLockedLevel[_levelNumber - 1].SetActive(false);

                StartCoroutine(CloseAccessMenuC());
                gameData.Save();
            }
            else
            {
                waitingScreen.SetActive(false);
                ShowInfoPopup("You have not purchasing before. Purchase now!");
            }
        }
    }

    /// <summary>
    /// Any reachability other than NotReachable counts as online. This reports the network type
    /// only and does not test an actual connection.
    /// </summary>
    bool checkInternetConnection()
    {
        return Application.internetReachability == NetworkReachability.NotReachable ? false : true;
    }

    private void OnRestoreFailed()
    {
        waitingScreen.SetActive(false);
        ShowInfoPopup("Failed Restore");
    }

    /// <summary>
    /// Stops at the first level that is not FREE.
    /// </summary>
    private void checkButtonAccessAll()
    {
        bool active = false;
        for (int i = 0; i < gameData.listlockedLevelInfo.Count; i++)
        {
            if (gameData.listlockedLevelInfo[i] != GameData.TYPE_LEVEL.FREE)
            {
                active = true;
                break;
            }
        }

        faceMainMenu.SetActive(!active);
        btnAccessAllMenu.SetActive(active);
    }

    /// <summary>
    /// Maps the product back to its level: product value 2 unlocks level 3 and hides overlay index
    /// 2.
    /// </summary>
    private void OnSuccessPurchase()
    {
        GameData.Instance.unlockLevel((int)_typePurchase + 1);
        listLockedLevel[((int)_typePurchase)].SetActive(false);
        AdTurnOff();
        StartCoroutine(CloseAccessMenuC());
        gameData.Save();
    }

    /// <summary>
    /// Builds the message from the last Unibill error only. Not-ready and already-owned errors get
    /// hints, any other error adds its enum name, and with no errors the message is just the base
    /// text.
    /// </summary>
    private void OnFailedPurchase()
    {
        waitingScreen.SetActive(false);
        string text = "Failed Purchase.";
        UnibillError[] errors = PurchaseUtil.Instance.getUnibillErrors();
        if (errors.Length > 0)
        {
            UnibillError er = errors[errors.Length - 1];
            if (er == UnibillError.ERR_BILLER_NOT_READY)
            {
                text += " Biller is not ready. Please check internet connection";
            }
            else if (er == UnibillError.ERR_PURCHASE_ALREADY_OWNED)
            {
                text += " Current purchase is already owned. Please try to restore";
            }
            else
            {
                text += " " + er.ToString();
            }
        }

        ShowInfoPopup(text);
    }

    /// <summary>
    /// Hides the waiting screen after one second and leaves the access menu open.
    /// </summary>
    private void OnCancelPurchase()
    {
        StartCoroutine(CloseWaitingScreen(1f));
    }

    /// <summary>
    /// Unlocks levels 1 to miniGameCount, so listLockedLevel needs that many entries.
    /// </summary>
    private void OnSuccessPurchaseAll()
    {
        for (int i = 1; i <= GameSettings.miniGameCount; i++)
        {
            GameData.Instance.unlockLevel(i);
            listLockedLevel[i - 1].SetActive(false);
        }

        AdTurnOff();
        StartCoroutine(CloseAccessMenuC());
        gameData.Save();
    }

    /// <summary>
    /// Waits for the one-second waiting-screen close before closing the menu.
    /// </summary>
    private IEnumerator CloseAccessMenuC()
    {
        yield return StartCoroutine(CloseWaitingScreen(1f));
        CloseAccessMenu();
    }

    private IEnumerator CloseWaitingScreen(float time = 1f)
    {
        yield return new WaitForSeconds(time);
        waitingScreen.SetActive(false);
    }

    /// <summary>
    /// Raises the CanvasGroup alpha from 0 toward 1 as t grows by deltaTime times the speed, then
    /// sets it to 1 and hides the ads. Lerp from 0 to 1 returns t itself, so at speed 1.5 and 60
    /// fps t grows 0.025 per frame, about 40 frames in all.
    /// </summary>
    private IEnumerator FadeInAccessMenu()
    {
        accessMenu.SetActive(true);
        Tracking.TrackEvent("screen_access");
        float alpha = 0f;
        CanvasGroup accessMenuGroup = accessMenu.GetComponent<CanvasGroup>();
        float t = 0;
        while (t < 1)
        {
            Color newColor = new Color(1, 1, 1, alpha);
            newColor.a = Mathf.Lerp(alpha, 1f, t);
            if (accessMenuGroup)
            { accessMenuGroup.alpha = newColor.a; }
            yield return new WaitForEndOfFrame();
            t += Time.deltaTime * speedTransitionToAccessMenu;
        }

        Color endColor = new Color(1, 1, 1, 1f);
        endColor.a = Mathf.Lerp(alpha, 1f, 1);
        if (accessMenuGroup)
        { accessMenuGroup.alpha = endColor.a; }

        ads.GetComponent<CanvasGroup>().alpha = 0f;
    }
    #endregion PARENT_MODE

    #region REMOVE_AD
    /// <summary>
    /// Each extra button shows unless its build setting is OFF. When the ad button is not OFF, both
    /// it and the ads follow gameData.adExists, so they stay hidden once ads are removed. When it
    /// is OFF, the ads object keeps its scene state.
    /// </summary>
    private void initExtraButtons()
    {
        if (buildConfig.extraBtnRate == EXTRA_BUTTONS.OFF) extraBtnRate.SetActive(false);
        else extraBtnRate.SetActive(true);

        if (buildConfig.extraBtnFacebook == EXTRA_BUTTONS.OFF) extraBtnFacebook.SetActive(false);
        else extraBtnFacebook.SetActive(true);

        if (buildConfig.extraBtnTwitter == EXTRA_BUTTONS.OFF) extraBtnTwitter.SetActive(false);
        else extraBtnTwitter.SetActive(true);

        if (buildConfig.extraBtnAd == AD_BUTTONS.OFF) extraBtnAd.SetActive(false);
        else
        {
            extraBtnAd.SetActive(gameData.adExists);
            ads.SetActive(gameData.adExists);
        }
    }

    private void extraBtnRateClick()
    {
        polljoy.Show("RATE");
    }

    private void extraBtnFacebookClick()
    {
        SocialUtil.Instance.unlockFacebook(OnExtraSocialSuccess, OnExtraSocialFailed, OnExtraSocialCancel);
    }

    private void extraBtnTwitterClick()
    {
        SocialUtil.Instance.unlockTwitter(OnExtraSocialSuccess, OnExtraSocialFailed, OnExtraSocialCancel);
    }

    /// <summary>
    /// Shows the waiting screen and buys REMOVE_AD.
    /// </summary>
    private void extraBtnRemoveAdClick()
    {
        waitingScreen.SetActive(true);
        PurchaseUtil.Instance.Purchase(PurchaseUtil.TYPE_PURCHASE.REMOVE_AD, 
            OnSuccessPurchaseAd, OnFailedPurchaseAd, OnCancelPurchaseAd);
    }

    private void OnSuccessPurchaseAd()
    {
        AdTurnOff();
        StartCoroutine(CloseWaitingScreen(1f));
    }

    /// <summary>
    /// Stores adExists as false and saves, so initExtraButtons keeps the ad hidden on later loads.
    /// </summary>
    private void AdTurnOff()
    {
        GameData.Instance.adExists = false;
        ads.SetActive(false);
        extraBtnAd.SetActive(false);
        gameData.Save();
    }

    /// <summary>
    /// Works like OnFailedPurchase, except that an already-owned error counts as success and turns
    /// ads off without a popup.
    /// </summary>
    private void OnFailedPurchaseAd()
    {
        waitingScreen.SetActive(false);
        string text = "Failed Purchase.";
        UnibillError[] errors = PurchaseUtil.Instance.getUnibillErrors();
        if (errors.Length > 0)
        {
            UnibillError er = errors[errors.Length - 1];
            if (er == UnibillError.ERR_BILLER_NOT_READY)
            {
                text += " Biller is not ready. Please check internet connection";
            }
            else if (er == UnibillError.ERR_PURCHASE_ALREADY_OWNED)
            {
                OnSuccessPurchaseAd();
                return;
            }
            else
            {
                text += " " + er.ToString();
            }
        }

        ShowInfoPopup(text);
    }

    private void OnCancelPurchaseAd()
    {
        StartCoroutine(CloseWaitingScreen(1f));
    }

    /// <summary>
    /// ON runs the action at once and ON_PARENT sends it through the swipe gate. Any other setting
    /// does nothing.
    /// </summary>
    public void OnExtraBtnRateClick(BUTTON_ACTION buttonAction)
    {
        Tracking.TrackEvent("click_extra_rate");
        if (checkInternetConnection())
        {
            if (buildConfig.extraBtnRate == EXTRA_BUTTONS.ON)
            {
                extraBtnRateClick();
            }
            else if (buildConfig.extraBtnRate == EXTRA_BUTTONS.ON_PARENT)
            {
                showParentAreaAhead(buttonAction);
            }
        }
        else
        {
            ShowInfoPopup("No internet connection");
        }
    }

    /// <summary>
    /// Also sets _buttonAction on the direct path, because the extra social callbacks choose their
    /// tracking event from it. The Twitter handler below does the same.
    /// </summary>
    public void OnExtraBtnFacebookClick(BUTTON_ACTION buttonAction)
    {
        Tracking.TrackEvent("click_extra_facebook");
        if (checkInternetConnection())
        {
            if (buildConfig.extraBtnFacebook == EXTRA_BUTTONS.ON)
            {
                _buttonAction = buttonAction;
                extraBtnFacebookClick();
            }
            else if (buildConfig.extraBtnFacebook == EXTRA_BUTTONS.ON_PARENT)
            {
                showParentAreaAhead(buttonAction);
            }
        }
        else
        {
            ShowInfoPopup("No internet connection");
        }
    }

    public void OnExtraBtnTwitterClick(BUTTON_ACTION buttonAction)
    {
        Tracking.TrackEvent("click_extra_twitter");
        if (checkInternetConnection())
        {
            if (buildConfig.extraBtnTwitter == EXTRA_BUTTONS.ON)
            {
                _buttonAction = buttonAction;
                extraBtnTwitterClick();
            }
            else if (buildConfig.extraBtnTwitter == EXTRA_BUTTONS.ON_PARENT)
            {
                showParentAreaAhead(buttonAction);
            }
        }
        else
        {
            ShowInfoPopup("No internet connection");
        }
    }

    /// <summary>
    /// Only the gated path exists, and only when the ad setting is ON.
    /// </summary>
    public void OnExtraBtnRemoveAdClick(BUTTON_ACTION buttonAction)
    {
        if (checkInternetConnection())
        {
            if (buildConfig.extraBtnAd == AD_BUTTONS.ON)
            {
                showParentAreaAhead(buttonAction);
            }
        }
        else
        {
            ShowInfoPopup("No internet connection");
        }
    }

    /// <summary>
    /// Extra shares only record the result; nothing is unlocked.
    /// </summary>
    private void OnExtraSocialSuccess()
    {
        if (_buttonAction == BUTTON_ACTION.EXTRA_FACEBOOK)
        {
            Tracking.TrackEvent("facebook_extra_share_success");
        }
        else if (_buttonAction == BUTTON_ACTION.EXTRA_TWITTER)
        {
            Tracking.TrackEvent("twitter_extra_share_success");
        }

        Debug.Log("OnExtraSocialSuccess");
    }

    private void OnExtraSocialFailed()
    {
        if (_buttonAction == BUTTON_ACTION.EXTRA_FACEBOOK)
        {
            Tracking.TrackEvent("facebook_extra_share_failed");
        }
        else if (_buttonAction == BUTTON_ACTION.EXTRA_TWITTER)
        {
            Tracking.TrackEvent("twitter_extra_share_failed");
        }
        Debug.Log("OnExtraSocialFailed");
    }

    private void OnExtraSocialCancel()
    {
        Debug.Log("OnExtraSocialCancel");
    }
    #endregion REMOVE_AD

    #region ENABLE_BLOCKER
    public void enableBlocker(bool enable)
    {
        blocker.SetActive(enable);
    }
    #endregion ENABLE_BLOCKER

    #region APP_LIFE_CYCLE
    /// <summary>
    /// On resume with network reachability, initialises Unibill again.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == false && checkInternetConnection())
        {
            PurchaseUtil.Instance.InitUnibill();
        }
    }

    /// <summary>
    /// Saves on quit as a last step; most settings changes have already been saved as they
    /// happened.
    /// </summary>
    private void OnApplicationQuit()
    {
        gameData.Save();
    }
    #endregion APP_LIFE_CYCLE
}
