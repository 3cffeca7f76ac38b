// The Menu scene: the Menu script with every object it reads, on four camera canvases drawn in order (the art the
// menu places, the menu, the ad strip, the popups), and the ad carousel, the camera capture and Polljoy.
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using SelteRio;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Hosting;
using UnityEngine.UI;
using ButtonAction = Menu.BUTTON_ACTION;

namespace Example
{
    /// <summary>
    /// Each call creates a new Menu scene by adding objects and writing references to them into
    /// Menu's fields. The class keeps no state of its own between calls.
    /// </summary>
    public static class MenuScene
    {
        /// <summary>
        /// The order of steps matters in two places. defaultPhotoImage is set before any canvas is
        /// built because every Photo call copies it into its RawImage at creation time. The camera
        /// capture is added last because it reads menu.itemEditProfile, which is assigned in
        /// ProfilePanel through ParentMenu.
        /// </summary>
        public static void Build()
        {
            Camera camera = Kit.Camera();
            // 7.5 world units high: the canvases are 1000 by 750 units, 100 to a world unit.
            camera.orthographicSize = 3.75f;
            // The playlist object is added to the scene, but no reference is kept and nothing here
            // reads it.
            Kit.Add<PlaylistController>("PlaylistController");
            Menu menu = Kit.Add<Menu>("Menu");
            menu.buildConfig = (BuildSettingAsset)Resources.Load("BuildConfigAsset");
            menu.polljoy = Kit.Add<PolljoyUtil>("Polljoy").Set("appId", "example-app");
            // Every profile face made by Photo starts with this 120 by 120 texture. It has to
            // exist before MainMenu, ParentMenu and Chooser run.
            menu.defaultPhotoImage = new Texture2D(120, 120) { name = "default_photo" };

            // Order 0 is the lowest of the four canvases. Its GameObject, not the Transform, is
            // what Menu holds as canvas.
            menu.canvas = Canvas("BackgroundCanvas", camera, 0).gameObject;
            MainMenu(menu, Canvas("MenuCanvas", camera, 1));
            AdStrip(menu, Canvas("AdCanvas", camera, 2));
            // All popups share this one canvas, which has the highest order. Within it, later
            // siblings draw over earlier ones, so everything created after these three calls
            // covers what they build.
            Transform popups = Canvas("PopupCanvas", camera, 3);
            // ParentMenu must run before the camera capture is set up, because its ProfilePanel
            // step assigns menu.itemEditProfile.
            ParentMenu(menu, popups);
            Chooser(menu, popups);
            AccessMenu(menu, popups);

            // The parent gate covers the whole canvas. It is created after the parent, chooser and
            // access menus, so it draws over them; the access menu's buttons are what open it.
            Image gate = Kit.Ui<Image>("ParentGate", popups, 0f, 0f, 1000f, 750f);
            Label("GateText", gate.transform, 0f, 250f, "Parents: swipe up to go on");
            GameObject swipe = Kit.Ui<Image>("SwipeArea", gate.transform, 0f, -50f, 400f, 400f).gameObject;
            // The swipe is read from a press and release pair on the swipe area, not from drag
            // events. Menu receives both ends of the gesture.
            Kit.Trigger(swipe, EventTriggerType.PointerDown, menu.SwipePointerDown);
            Kit.Trigger(swipe, EventTriggerType.PointerUp, menu.SwipePointerUp);
            Kit.Button("GateClose", gate.transform, 430f, 320f, menu.closeParentAreaAhead);
            // Hidden deactivates the object and returns it, so the field is assigned an object
            // that is already inactive.
            menu.parentAreaAhead = Hidden(gate.gameObject);

            // This panel has no buttons, only its line of text.
            menu.waitingScreen = Hidden(Panel("Waiting", popups, 0f, 0f, "Please wait"));
            // Passing "" rather than null still makes Panel create the label. Because the label is
            // added before the close button, GetComponentInChildren reaches it first.
            GameObject info = Panel("InfoPopup", popups, 0f, 0f, "", ("InfoClose", menu.closeInfoPopup));
            // The Text must be looked up while the popup is still active. GetComponentInChildren
            // skips inactive objects by default, so reading it after Hidden would find nothing.
            menu.textInfoPopup = info.GetComponentInChildren<Text>();
            menu.infoPopup = Hidden(info);
            // The blocker is the last child of the popup canvas and stays active. As a full-size
            // Image, it draws over every other popup.
            menu.blocker = Kit.Ui<Image>("Blocker", popups, 0f, 0f, 1000f, 750f).gameObject;

            UnityCameraCapture capture = Kit.Add<UnityCameraCapture>("CameraCapture");
            // The capture's preview goes to the photo RawImage of the profile edit panel. That is
            // why itemEditProfile must already be set at this point.
            capture.Set("previewRawImage", menu.itemEditProfile.imagePhoto);
            menu.cameraCapture = capture;
        }

        /// <summary>Title, level buttons with their locks, extra buttons, the parent button and the profile face.</summary>
        private static void MainMenu(Menu menu, Transform canvas)
        {
            // The title is a Label with a Gradient added on top of it.
            Text title = Label("Title", canvas, 0f, 300f, "Kids ABC");
            title.gameObject.AddComponent<Gradient>()
                .Set("topColor", new Color32(255, 210, 0, 255)).Set("bottomColor", new Color32(255, 80, 0, 255));

            // This is the scroll viewport for the level buttons. The Image gives it a Graphic to
            // receive drag raycasts, and its ScrollRect moves LevelItems as the content.
            RectTransform levels = Kit.Ui("Levels", canvas, 0f, 130f, 1000f, 140f);
            levels.gameObject.AddComponent<Image>();
            menu.levels = levels.gameObject;
            menu.levelItemsRoot = Kit.Ui("LevelItems", levels, 0f, 0f, 1000f, 140f);
            levels.gameObject.AddComponent<ScrollRect>().content = menu.levelItemsRoot;
            menu.listLevelImage = new List<Image>();
            menu.listLockedLevel = new List<GameObject>();
            // One button is made per mini game, counting from 1. The x positions step by 120 for
            // 100-wide buttons: level 1 sits at -420 and level 8 at -420 + 840 = 420.
            for (int i = 1; i <= GameSettings.miniGameCount; i++)
            {
                // The loop variable is copied so that each lambda captures its own level.
                // Capturing i directly would make every button pass miniGameCount + 1, the value i
                // has after the loop.
                int level = i;
                Button button = Kit.Button("Level" + i, menu.levelItemsRoot, -420f + 120f * (i - 1), 0f, () => menu.btnLevel(level));
                button.GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 100f);
                button.gameObject.AddComponent<ControlAnimation>();
                // listLevelImage and listLockedLevel are filled in step, so index k in both lists
                // belongs to level k + 1.
                menu.listLevelImage.Add(button.GetComponent<Image>());
                // The lock is a child of its button and the same size, so it covers the button
                // face.
                Image lockImage = Kit.Ui<Image>("Lock" + i, button.transform, 0f, 0f, 100f, 100f);
                lockImage.sprite = Kit.Sprite("lock");
                menu.listLockedLevel.Add(lockImage.gameObject);
            }

            RectTransform buttons = Kit.Ui("Buttons", canvas, 0f, -170f, 1000f, 80f);
            menu.buttons = buttons.gameObject;
            // Each extra button passes its own BUTTON_ACTION value to its handler.
            menu.extraBtnRate = Kit.Button("ExtraRate", buttons, -300f, 0f, () => menu.OnExtraBtnRateClick(ButtonAction.EXTRA_RATE)).gameObject;
            menu.extraBtnFacebook = Kit.Button("ExtraFacebook", buttons, -100f, 0f, () => menu.OnExtraBtnFacebookClick(ButtonAction.EXTRA_FACEBOOK)).gameObject;
            menu.extraBtnTwitter = Kit.Button("ExtraTwitter", buttons, 100f, 0f, () => menu.OnExtraBtnTwitterClick(ButtonAction.EXTRA_TWITTER)).gameObject;
            menu.extraBtnAd = Kit.Button("ExtraAd", buttons, 300f, 0f, () => menu.OnExtraBtnRemoveAdClick(ButtonAction.EXTRA_AD)).gameObject;

            // Held down for timeParentPress seconds, it fills and opens parent mode.
            GameObject parent = Kit.Ui<Image>("ParentButton", canvas, 430f, 320f, 100f, 100f).gameObject;
            // The fill starts empty. Menu sets fillAmount while the button is held.
            Image fill = Kit.Ui<Image>("ParentFill", parent.transform, 0f, 0f, 100f, 100f);
            fill.fillAmount = 0f;
            // A 3-second clip named parent_fill is registered under that name so it can be played
            // by name.
            fill.gameObject.AddComponent<Animation>().AddClip(new AnimationClip { name = "parent_fill", length = 3f }, "parent_fill");
            // Menu measures the hold between these press and release events.
            Kit.Trigger(parent, EventTriggerType.PointerDown, menu.OnPressDownParentMenu);
            Kit.Trigger(parent, EventTriggerType.PointerUp, menu.OnPressUpParentMenu);
            menu.buttonParentMode = parent;

            // Only one of the two shows: the face once every level is free, else the all-access button.
            Button face = Kit.Button("FaceMainMenu", canvas, -430f, 320f, menu.btnOpenChoosingProfileMenu);
            // The face and the UnlockAll button are placed at the same spot, -430, 320. Menu
            // decides which one is active.
            menu.faceMainMenu = face.gameObject;
            menu.faceInMainMenu = Photo("FaceMain", face.transform, 0f, 0f, 90f, menu);
            menu.btnAccessAllMenu = Kit.Button("UnlockAll", canvas, -430f, 320f, menu.btnAllAccess).gameObject;
        }

        /// <summary>The ad carousel: a drag moves its items (ScrollRect), ScrollCentered snaps, advances and opens a tapped ad.</summary>
        private static void AdStrip(Menu menu, Transform canvas)
        {
            // Menu holds the whole ad canvas as ads, and the CanvasGroup on it acts on every ad
            // object at once.
            canvas.gameObject.AddComponent<CanvasGroup>();
            menu.ads = canvas.gameObject;
            Image strip = Kit.Ui<Image>("AdStrip", canvas, 0f, -300f, 1000f, 130f);
            // The layout group places the items in a row 20 apart, and the ScrollRect moves that
            // row when it is dragged.
            RectTransform items = Kit.Ui("AdItems", strip.transform, 0f, 0f, 1000f, 120f);
            items.gameObject.AddComponent<HorizontalLayoutGroup>().spacing = 20f;
            strip.gameObject.AddComponent<ScrollRect>().content = items;

            ScrollCentered scroll = strip.gameObject.AddComponent<ScrollCentered>();
            // ScrollCentered works on the same items object that the ScrollRect scrolls.
            scroll.ItemsRoot = items;
            // The ad blocker covers the strip. It is added after the items, so it draws over them.
            scroll.imageBlocker = Kit.Ui<Image>("AdBlocker", strip.transform, 0f, 0f, 1000f, 130f);
            // Each item is 300 wide, with LayoutElement giving the layout group that same width.
            // With 20 of spacing, item centres end up 320 apart.
            scroll.itemPrefab = Player.Asset(() =>
            {
                // A null parent makes the item a root object, which Player.Asset turns into the
                // prefab.
                RectTransform item = Kit.Ui("AdItem", null, 0f, 0f, 300f, 120f);
                item.gameObject.AddComponent<LayoutElement>().preferredWidth = 300f;
                // The Ad component goes on the BackgroundItem child, not on the item root.
                Kit.Ui<Image>("BackgroundItem", item, 0f, 0f, 300f, 120f).gameObject.AddComponent<Ad>();
                return item.gameObject;
            });
            // sprites and urls are parallel lists: the sprite at index k goes with the url at
            // index k.
            scroll.adSettings = new AdSettings { name = "AdSettings", sprites = new List<Sprite>(), urls = new List<string>() };
            for (int i = 1; i <= 3; i++)
            {
                scroll.adSettings.sprites.Add(Kit.Sprite("ad_" + i));
                scroll.adSettings.urls.Add("http://127.0.0.1/ad/" + i);
            }
            // The press and release events on the strip are passed to ScrollCentered.
            Kit.Trigger(strip.gameObject, EventTriggerType.PointerDown, scroll.pointerDown);
            Kit.Trigger(strip.gameObject, EventTriggerType.PointerUp, scroll.pointerUp);
        }

        /// <summary>Parent mode: Home, the face, the Sounds / Profile / About tabs and their bottom buttons.</summary>
        private static void ParentMenu(Menu menu, Transform popups)
        {
            // The parent menu covers the whole popup canvas. It is the first of the popup menus,
            // so later ones draw over it.
            Transform panel = Kit.Ui<Image>("ParentMenu", popups, 0f, 0f, 1000f, 750f).transform;
            menu.parentModeMenu = panel.gameObject;
            // Home sits at the top left and the face at the top right, the reverse of the main
            // menu's layout.
            menu.btnHome = Kit.Button("Home", panel, -430f, 320f, menu.btnCloseParentMenu);
            menu.faceInParentMenu = Photo("FaceParent", panel, 430f, 320f, 90f, menu);

            // The sounds panel, the about panel and the profile panel are all centred at the same
            // spot and overlap.
            Transform sounds = Kit.Ui("SoundsPanel", panel, 0f, 0f, 800f, 500f);
            menu.spriteSoundEnabled = Kit.Sprite("sound_enabled");
            menu.spriteSoundDisabled = Kit.Sprite("sound_disabled");
            // Only each button's Image is kept, together with the two sound sprites set just
            // above.
            menu.imageBtnMusicOn = Kit.Button("MusicOn", sounds, -100f, 120f, menu.BtnMusicOn).GetComponent<Image>();
            menu.imageBtnMusicOff = Kit.Button("MusicOff", sounds, 100f, 120f, menu.BtnMusicOff).GetComponent<Image>();
            menu.imageBtnVoiceOn = Kit.Button("VoiceOn", sounds, -100f, 0f, menu.BtnVoiceOn).GetComponent<Image>();
            menu.imageBtnVoiceOff = Kit.Button("VoiceOff", sounds, 100f, 0f, menu.BtnVoiceOff).GetComponent<Image>();
            menu.imageBtnSoundOn = Kit.Button("SoundOn", sounds, -100f, -120f, menu.BtnSoundOn).GetComponent<Image>();
            menu.imageBtnSoundOff = Kit.Button("SoundOff", sounds, 100f, -120f, menu.BtnSoundOff).GetComponent<Image>();

            Transform about = Kit.Ui("AboutPanel", panel, 0f, 0f, 800f, 500f);
            Kit.Button("AboutFacebook", about, -270f, 0f, menu.Facebook);
            Kit.Button("AboutMail", about, -90f, 0f, menu.Mail);
            Kit.Button("AboutWeb", about, 90f, 0f, menu.Web);
            Kit.Button("AboutRate", about, 270f, 0f, menu.Rate);

            // The panel list and the tab list share one order: sounds, profile, about. The tab at
            // index k opens the panel at index k. ProfilePanel runs inside this initializer, so
            // its objects are created after the about panel and draw above it.
            menu.listParentMenu = new List<GameObject> { sounds.gameObject, ProfilePanel(menu, panel), about.gameObject };
            menu.listBottomButtonsParentMenu = new List<GameObject>
            {
                Tab("TabSounds", panel, -300f, "Sounds", menu.btnOpenSoundsMenu),
                Tab("TabProfile", panel, 0f, "Profile", menu.btnOpenProfileMenu),
                Tab("TabAbout", panel, 300f, "About", menu.btnOpenAboutMenu)
            };

            // These three popups are children of the parent menu, so they show only while parent
            // mode is active. They are created last, so they draw over the panels and tabs.
            menu.deleteProfilePopup = Hidden(Panel("DeletePopup", panel, 0f, 0f, "Delete this profile?",
                ("DeleteYes", menu.btnYesDeleteProfile), ("DeleteNo", menu.btnNoDeleteProfile)));
            menu.cameraPopup = Hidden(Panel("CameraPopup", panel, 0f, 0f, "Take a photo with the camera?",
                ("CameraYes", menu.btnYesCameraUse), ("CameraNo", menu.btnNoCameraUse)));
            // A null text means no label, so only the two buttons are made, at x -90 and 90.
            menu.cameraMenu = Hidden(Panel("CameraMenu", panel, 0f, -260f, null,
                ("MakePhoto", menu.btnMakePhoto), ("SwitchCamera", menu.btnSwitchCamera)));
        }

        /// <summary>The profile tab: the slots with add / edit / delete on the left, the edit panel on the right.</summary>
        private static GameObject ProfilePanel(Menu menu, Transform panel)
        {
            Transform profile = Kit.Ui("ProfilePanel", panel, 0f, 0f, 1000f, 500f);
            // The left panel is the one that slides (menuProfile); the right one follows it.
            RectTransform left = Kit.Ui("ProfileLeft", profile, 0f, 0f, 1000f, 500f);
            // The right panel starts one full width, 1000, to the right of the left panel.
            RectTransform right = Kit.Ui("ProfileRight", profile, 1000f, 0f, 1000f, 500f);
            // menuProfile and menuProfileLeft point to the same RectTransform.
            menu.menuProfileLeft = menu.menuProfile = left;
            menu.menuProfileRight = right;
            menu.listProfiles = Slots("Profile", Kit.Ui("ProfileRow", left, 0f, 60f, 900f, 300f), menu);
            menu.btnAddProfile = Kit.Button("AddProfile", left, -300f, -180f, menu.CreateNewProfile).gameObject;
            // The edit button is created but not kept in any field.
            Kit.Button("EditProfile", left, 0f, -180f, menu.btnEditProfile);
            menu.btnDelProfile = Kit.Button("DeleteProfile", left, 300f, -180f, menu.btnDeleteProfile).gameObject;

            ItemEditProfile edit = right.gameObject.AddComponent<ItemEditProfile>();
            edit.imagePhoto = Photo("EditPhoto", right, -200f, 60f, 200f, menu);
            InputField input = Kit.Ui<InputField>("NameInput", right, 200f, 60f, 300f, 60f);
            // The name handler is added as a persistent listener, stored with the onEndEdit event
            // of the InputField.
            UnityEventTools.AddPersistentListener(input.onEndEdit, edit.OnEndEditName);
            // The same InputField is held both by the edit component and by Menu.
            edit.inputName = menu.nameProfileInputFiled = input;
            menu.itemEditProfile = edit;
            Kit.Button("ChangePhoto", right, -200f, -120f, menu.btnEditPhoto);
            Kit.Button("ChangeName", right, 200f, -40f, menu.btnEditName);
            Kit.Button("ProfileBack", right, 0f, -200f, menu.btnBackToLeftProfileMenu);
            menu.tapInfo = Label("TapInfo", right, -200f, 190f, "Tap Change photo to take one").gameObject;
            // The transition image covers both halves. It is added last, so it draws over them,
            // and it starts hidden.
            menu.transitionProfile = Hidden(Kit.Ui<Image>("ProfileTransition", profile, 0f, 0f, 1000f, 500f).gameObject);
            // The root is returned so that it becomes the profile entry of listParentMenu.
            return profile.gameObject;
        }

        /// <summary>
        /// The chooser builds its own row of slots. Its "Choose" prefix keeps their names apart
        /// from the profile tab's "Profile" slots.
        /// </summary>
        private static void Chooser(Menu menu, Transform popups)
        {
            Transform chooser = Kit.Ui<Image>("Chooser", popups, 0f, 0f, 1000f, 750f).transform;
            menu.choosingProfileMenu = chooser.gameObject;
            menu.parentChoosingProfile = Kit.Ui("ChooserRow", chooser, 0f, 0f, 900f, 300f);
            menu.listChoosingProfile = Slots("Choose", menu.parentChoosingProfile, menu);
            Kit.Button("ChooserClose", chooser, 430f, 320f, menu.btnCloseChoosingProfileMenu);
        }

        /// <summary>The access menu: one level's purchase, every level's, or the share unlock, each behind the gate.</summary>
        private static void AccessMenu(Menu menu, Transform popups)
        {
            // Menu holds the access root, which has a CanvasGroup.
            Transform access = Kit.Ui<Image>("AccessMenu", popups, 0f, 0f, 1000f, 750f).transform;
            access.gameObject.AddComponent<CanvasGroup>();
            menu.accessMenu = access.gameObject;
            // Both roots are empty RectTransforms with no Graphic of their own.
            menu.backgroundAccess = Kit.Ui("AccessBackgroundRoot", access, 0f, 0f, 1000f, 750f).gameObject;
            menu.personageAccessImage = Kit.Ui("AccessPersonageRoot", access, -330f, -100f, 300f, 300f).gameObject;
            // The three access panels share the position 150, 0. Each button passes its own
            // BUTTON_ACTION to showParentAreaAhead instead of acting directly. Three buttons land
            // at x -180, 0 and 180; two land at -90 and 90.
            menu.currentLevelPurchase = Panel("LevelPurchase", access, 150f, 0f, "Unlock this level",
                ("BuyLevel", () => menu.showParentAreaAhead(ButtonAction.PURCHASE_SINGLE)),
                ("BuyAllLevels", () => menu.showParentAreaAhead(ButtonAction.PURCHASE_ALL)),
                ("RestoreLevel", () => menu.showParentAreaAhead(ButtonAction.RESTORE_SINGLE)));
            menu.allAccess = Panel("AllAccess", access, 150f, 0f, "Unlock every level",
                ("BuyAll", () => menu.showParentAreaAhead(ButtonAction.PURCHASE_ALL)),
                ("RestoreAll", () => menu.showParentAreaAhead(ButtonAction.RESTORE_ALL)));
            menu.currentLevelFacebook = Panel("LevelSocial", access, 150f, 0f, "Share to unlock",
                ("ShareFacebook", () => menu.showParentAreaAhead(ButtonAction.FACEBOOK_SINGLE)),
                ("ShareTwitter", () => menu.showParentAreaAhead(ButtonAction.TWITTER_SINGLE)));
            menu.infoAccessPanel = Label("InfoAccess", access, 150f, -200f, "Each share opens three more symbols").gameObject;
            Kit.Button("AccessClose", access, 430f, 320f, menu.btnCloseAccessMenu);
        }

        private static Transform Canvas(string name, Camera camera, int order)
        {
            Transform canvas = Kit.CameraCanvas(name, camera);
            // The order given here sets the canvas's draw order: 0 for the background up to 3 for
            // the popups.
            canvas.gameObject.AddComponent<OrderInSortingLayer>().orderLayer = order;
            return canvas;
        }

        /// <summary>Three profile slots in a row: a tap chooses the slot's profile.</summary>
        private static List<GameObject> Slots(string prefix, Transform row, Menu menu)
        {
            // One slot is made per profile allowed. With three, the x positions are -300, 0 and
            // 300.
            var slots = new List<GameObject>();
            for (int i = 1; i <= GameSettings.maxProfiles; i++)
            {
                string name = prefix + i;
                // The slot's click is wired on the next lines to its ItemProfile as a persistent
                // listener.
                Button slot = Kit.Button(name, row, -300f + 300f * (i - 1), 0f, null);
                slot.GetComponent<RectTransform>().sizeDelta = new Vector2(220f, 280f);
                ItemProfile item = slot.gameObject.AddComponent<ItemProfile>();
                UnityEventTools.AddPersistentListener(slot.onClick, item.btnChooseProfile);
                item.photoOwner = Photo(name + "Photo", slot.transform, 0f, 40f, 120f, menu);
                item.textName = Label(name + "Name", slot.transform, 0f, -60f, "");
                item.textMedals = Label(name + "Stars", slot.transform, 0f, -100f, "");
                // The chosen mark sits above the slot's photo.
                item.chosenMark = Kit.Ui<Image>(name + "Chosen", slot.transform, 0f, 120f, 40f, 40f).gameObject;
                slots.Add(slot.gameObject);
            }
            return slots;
        }

        /// <summary>A bottom button of parent mode: no image of its own, a label and an arrow under it.</summary>
        private static GameObject Tab(string name, Transform parent, float x, string label, UnityAction onClick)
        {
            // Tabs sit at y -320, along the bottom of the parent menu.
            RectTransform tab = Kit.Ui(name, parent, x, -320f, 200f, 60f);
            // The tab has no Graphic of its own, so a click reaches this Button through its label
            // or arrow.
            UnityEventTools.AddPersistentListener(tab.gameObject.AddComponent<Button>().onClick, onClick);
            Label(name + "Label", tab, 0f, 0f, label);
            Kit.Ui<Image>(name + "Arrow", tab, 0f, 40f, 40f, 20f).sprite = Kit.Sprite("arrow");
            return tab.gameObject;
        }

        /// <summary>A panel with a line of text and a row of buttons under it.</summary>
        private static GameObject Panel(string name, Transform parent, float x, float y, string text, params (string name, UnityAction onClick)[] buttons)
        {
            // Every panel is 600 by 300, with its text at y 80 and its buttons at y -60.
            Transform panel = Kit.Ui<Image>(name, parent, x, y, 600f, 300f).transform;
            // A null text makes no label, while "" makes an empty one.
            if (text != null)
            {
                Label(name + "Text", panel, 0f, 80f, text);
            }
            for (int i = 0; i < buttons.Length; i++)
            {
                // Buttons are centred on the panel 180 apart: (i - (n - 1) / 2) * 180 gives -90
                // and 90 for n = 2, and -180, 0, 180 for n = 3.
                Kit.Button(buttons[i].name, panel, (i - (buttons.Length - 1) / 2f) * 180f, -60f, buttons[i].onClick);
            }
            return panel.gameObject;
        }

        private static Text Label(string name, Transform parent, float x, float y, string text)
        {
            // Every label is a 560 by 60 Text.
            Text label = Kit.Ui<Text>(name, parent, x, y, 560f, 60f);
            label.text = text;
            return label;
        }

        private static RawImage Photo(string name, Transform parent, float x, float y, float size, Menu menu)
        {
            // A square RawImage whose texture is menu.defaultPhotoImage. That field must be set
            // before this is called, or the photo starts with no texture.
            RawImage photo = Kit.Ui<RawImage>(name, parent, x, y, size, size);
            photo.texture = menu.defaultPhotoImage;
            return photo;
        }

        /// <summary>
        /// The object is returned so the call can wrap an expression and assign the inactive object
        /// directly.
        /// </summary>
        private static GameObject Hidden(GameObject go)
        {
            go.SetActive(false);
            return go;
        }
    }
}
