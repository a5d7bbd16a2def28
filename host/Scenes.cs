/*
 * Builds each scene in code when it is loaded by name. Register maps every scene name to a builder
 * method, and each builder creates objects, adds components and fills their public fields. The
 * menu is one scene with its screens at offsets around the main screen and its controller on the
 * camera. Every level, plain or arcade, gets its camera, controller, popups, player and ground
 * from BuildLevel and then adds its own trigger objects. Make places objects at local positions,
 * so a child's coordinates are offsets from its parent.
 */
using Assets.Scripts;
using Assets.Scripts.Behaviours;
using Assets.Scripts.Behaviours.UI;
using Assets.Scripts.Menu;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The scenes the scripts load by name, built as their scene files would lay them out: fields
    /// are set before the objects wake.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// The levels grid lies to the right of the world screen; the levels back button is placed
        /// 7 to its left, at x 13.
        /// </summary>
        public static readonly Vector2 LevelsGridPosition = new Vector2(20, 16.8f);

        public static void Register()
        {
            // Level names join the world and the number: World.Core gives "Core_1" up to "Core_N",
            // where N is GameGlobals.GetLevelCount for that world.
            Engine.RegisterScene("Menu", BuildMenu);
            Engine.RegisterScene("LoadingScreen", BuildLoadingScreen);
            // Arcade is not among these worlds; it is registered on its own with a separate
            // builder.
            foreach (var world in new[] { World.Core, World.HardCore, World.Puzzle, World.Blueprint })
            {
                for (int level = 1; level <= GameGlobals.GetLevelCount(world); level++)
                    Engine.RegisterScene(world + "_" + level, BuildPlainLevel);
            }
            Engine.RegisterScene("Arcade", BuildArcade);
        }

        /// <summary>
        /// The menu's screens lie around the main one; the controller sits on the camera, whose
        /// position it moves from.
        /// </summary>
        private static void BuildMenu()
        {
            // One skin shared by every popup in the menu.
            var skin = new GUISkin();
            var camera = GameCamera<CameraController>();
            // The impact effect is passed to every menu button as its feedback effect.
            var impact = Engine.Prefab("ImpactEffect");
            impact.AddComponent<SpriteRenderer>();
            impact.AddComponent<ImpactEffectBehaviour>();

            // The controller sits on the camera object and is given its references here, before it
            // wakes.
            var menu = camera.AddComponent<MainMenuController>();
            menu.Music = new AudioClip { name = "MenuTheme" };
            menu.MusicPlayer = MusicPlayer();
            menu.ClickSound = new AudioClip { name = "Click" };
            menu.LevelsGrid = LevelsGrid();
            menu.LevelsGridPosition = LevelsGridPosition;

            // Main screen
            Label("LabelCurrentGears", 6, 4, "");
            // Each button's sprite is named after the object and its Id is passed separately, so
            // the two can differ: Btn_Play has the Id "Play".
            Button<ImageButtonBehaviour>("Btn_Play", "Play", 0, 1, impact);
            Button<ImageButtonBehaviour>("Btn_Options", "Options", 0, -0.5f, impact);
            Button<ImageButtonBehaviour>("Btn_Achievements", "Achievements", 0, -2, impact);
            Button<ImageButtonBehaviour>("Btn_HighScore", "HighScore", 0, -3.5f, impact);
            // The social buttons form a row at y -4, 1.5 apart.
            Button<ImageButtonBehaviour>("Btn_Facebook", "Btn_Facebook", -7, -4, impact);
            Button<ImageButtonBehaviour>("Btn_Twitter", "Btn_Twitter", -5.5f, -4, impact);
            Button<ImageButtonBehaviour>("Btn_Youtube", "Btn_Youtube", -4, -4, impact);
            Button<ImageButtonBehaviour>("Btn_Mail", "Btn_Mail", -2.5f, -4, impact);

            // World screen, above
            Button<BundleButton>("Btn_Core", "Levels_Core", -6, 17.8f, impact);
            // These three worlds get a Lock sprite on their buttons; Core and Arcade do not.
            var lockedWorlds = new[] { World.HardCore, World.Puzzle, World.Blueprint };
            for (int i = 0; i < lockedWorlds.Length; i++)
            {
                // HardCore's button is named "Btn_Hardcore", unlike "Btn_" + world; the others
                // follow the pattern, as in "Btn_Puzzle". i * 3 - 3 places them at x -3, 0 and 3,
                // between Core at -6 and Arcade at 6.
                var name = i == 0 ? "Btn_Hardcore" : "Btn_" + lockedWorlds[i];
                var button = Button<BundleButton>(name, "Levels_" + lockedWorlds[i], i * 3 - 3, 17.8f, impact);
                // The lock is a child at offset 0, 0, so it sits on the button. Shown reads
                // sprites only from the object itself, so the lock does not change the button's
                // label.
                Make("Lock", 0, 0, button.gameObject).AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Lock" };
            }
            Button<BundleButton>("Btn_Arcade", "Levels_Arcade", 6, 17.8f, impact);
            Button<ImageButtonBehaviour>("Btn_Buy", "Buy", 5, 14, impact);
            Button<ImageButtonBehaviour>("Btn_Back_Worlds", "Btn_Back", -7, 13, impact);
            // Three back buttons share the Id "Btn_Back" and differ only by name and position.
            Button<ImageButtonBehaviour>("Btn_Back_Levels", "Btn_Back", LevelsGridPosition.x - 7, 13, impact);

            // Options screen, below
            Button<ImageButtonBehaviour>("BtnVolumeDown", "VolumeDown", -2, -11, impact);
            // The volume label sits between the down and up buttons, all at y -11.
            Label("SoundVolume", 0, -11, "");
            Button<ImageButtonBehaviour>("BtnVolumeUp", "VolumeUp", 2, -11, impact);
            Button<ImageButtonBehaviour>("Btn_Music", "Music_Switch", 0, -9.5f, impact);
            // The label is given a collider and the MusicButton script, which makes it clickable
            // by Show's test.
            var musicButton = Label("MusicButton", 0, -8.5f, "");
            musicButton.AddComponent<BoxCollider2D>();
            musicButton.AddComponent<MusicButton>();
            Button<ImageButtonBehaviour>("Btn_Reset", "Reset", 0, -13, impact);
            Button<ImageButtonBehaviour>("Btn_Back_Options", "Btn_Back", -7, -15, impact);

            // Achievements screen, right
            var achievementButton = Engine.Prefab("AchievementButton");
            achievementButton.AddComponent<SpriteRenderer>();
            achievementButton.AddComponent<BoxCollider2D>();
            achievementButton.AddComponent<AudioSource>();
            achievementButton.AddComponent<AchievementButtonBehaviour>().FeedbackEffect = impact;
            // The grid sits at x 25, right of the main screen, and its collider is 15 by 8; it has
            // TotalAchievements buttons, 6 per row.
            var achievementsGrid = Make("AchievementsGrid", 25, 0);
            achievementsGrid.AddComponent<BoxCollider2D>().size = new Vector2(15, 8);
            var grid = achievementsGrid.AddComponent<AchievementsGridBehaviour>();
            grid.AchievementButton = achievementButton;
            grid.ButtonsCount = GameGlobals.TotalAchievements;
            grid.ButtonsPerRow = 6;
            grid.BorderSpacing = 1.5f;
            grid.HSpacing = 2.4f;
            grid.VSpacing = 2.4f;
            menu.AchievementsGrid = achievementsGrid;
            // The achievements back button is at x 18, within the grid's screen.
            Button<ImageButtonBehaviour>("Btn_Back_Achievements", "Btn_Back", 18, -4, impact);

            var canvas = Make("AchievementsCanvas");
            canvas.AddComponent<Canvas>();
            var info = canvas.AddComponent<AchievementCanvasBehaviour>();
            // The info canvas's title, description, image and panel are children that the canvas
            // behaviour receives as fields.
            info.Title = Make("Title", 0, 0, canvas).AddComponent<Text>();
            info.Description = Make("Description", 0, 0, canvas).AddComponent<Text>();
            info.Image = Make("Image", 0, 0, canvas).AddComponent<Image>();
            info.Panel = Make("Panel", 0, 0, canvas);
            info.Panel.AddComponent<Image>().sprite = new Sprite { name = "Lock" };
            // The canvas starts inactive, so its texts stay out of Show until something activates
            // it.
            canvas.SetActive(false);
            menu.AchievementsCanvas = canvas;

            // Buy screen, above the world screen
            Label("LabelCurrentGears2", 5, 30, "");
            // The buy screen sits above the world screen, from y 23 to 30.
            Button<ImageButtonBehaviour>("Btn_Buy10", "Buy10", -2, 26.5f, impact);
            Button<ImageButtonBehaviour>("Btn_Buy25", "Buy25", 2, 26.5f, impact);
            Button<ImageButtonBehaviour>("Btn_Back_Buy", "Btn_Back", -7, 23, impact);

            // Popups
            var achievementPopup = Popup<AchievementPopup>("AchievementPopup", skin).gameObject;
            menu.AchievementPopupCanvasButton = achievementPopup;
            menu.AchievementPopup = achievementPopup;
            var details = Popup<WorldDetailsPopup>("WorldDetailsPopup", skin);
            // The world details popup is set up for HardCore, with a matching image.
            details.World = World.HardCore;
            details.Image = new Texture { name = "Hardcore" };
            menu.WorldDetailsPopup = details.gameObject;
            // The rate popup is created but not given to the controller.
            Popup<RatePopup>("RatePopup", skin);
            var buyPopup = Engine.Prefab("BuyPopup");
            buyPopup.AddComponent<BuyPopup>().Skin = skin;
            menu.BuyPopup = buyPopup;
            // BundlePopup builds its own inactive hierarchy, shown below.
            menu.BundlePopup = BundlePopup();

            // The banner and its overlay are prefabs; the overlay carries a canvas child.
            var banner = Engine.Prefab("AdBanner");
            banner.AddComponent<AdsBanner>();
            menu.AdBanner = banner;
            var overlay = Engine.Prefab("AdBannerOverlay");
            overlay.AddComponent<BannerOverlay>();
            Make("BannerOverlayCanvas", 0, 0, overlay).AddComponent<Canvas>();
            menu.AdBannerOverlay = overlay;

            // The log viewer is placed with the scene's other objects and gets its reporter
            // components.
            var logViewer = Make("LogViewer");
            logViewer.AddComponent<Reporter>();
            logViewer.AddComponent<ReporterGUI>();
        }

        /// <summary>
        /// The controller lays the trap icons out on the camera, in front of it.
        /// </summary>
        private static void BuildLoadingScreen()
        {
            // The loading controller sits on the camera and is given the trap icon template, a
            // music player and the menu theme.
            var camera = GameCamera<CameraController>();
            var icon = Engine.Prefab("TrapIcon");
            icon.AddComponent<SpriteRenderer>();
            var loading = camera.AddComponent<LoadingScreenController>();
            loading.TrapIcon = icon;
            loading.MusicPlayer = MusicPlayer();
            loading.Music = new AudioClip { name = "MenuTheme" };
            // The level label is drawn black.
            Label("LevelLabel", 0, 3, "").GetComponent<TextMesh>().color = new Color(0, 0, 0);
            Make("B_Background").AddComponent<MeshRenderer>().enabled = false;
            Make("Loading", 0, -4).AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Loading" };
            // The white loading sprite shares the position of the plain one but starts disabled.
            var white = Make("Loading_w", 0, -4).AddComponent<SpriteRenderer>();
            white.sprite = new Sprite { name = "Loading_w" };
            white.enabled = false;
        }

        /// <summary>
        /// A plain level: the player on the ground, a gear, a saw and the level end to the right.
        /// </summary>
        private static void BuildPlainLevel()
        {
            // Gear at (6, 2), saw at (10, 0) and level end at (15, 0). PlayerBehaviour checks the
            // Deadly layer before the tags, so touching Saw kills, Gear is collected and LevelEnd,
            // tagged Finish, completes the level.
            BuildLevel<CameraController, LevelController>();
            Trigger("Gear", 6, 2).tag = "Gear";
            Trigger("Saw", 10, 0).layer = LayerMask.NameToLayer("Deadly");
            Trigger("LevelEnd", 15, 0).tag = "Finish";
        }

        /// <summary>
        /// What every level has: its camera, controller, popups, the player and the ground.
        /// </summary>
        public static void BuildLevel<TCamera, TLevel>() where TCamera : CameraController, new() where TLevel : LevelController, new()
        {
            // Every level's popups share this one skin.
            var skin = new GUISkin();
            GameCamera<TCamera>();
            // Unlike the menu, the level controller gets an object of its own rather than the
            // camera.
            var level = Make("LevelController").AddComponent<TLevel>();
            level.MusicPlayer = MusicPlayer();
            level.Music = new AudioClip { name = "LevelTheme" };
            level.PauseImage = new Texture { name = "Pause" };
            var pause = Popup<PausePopup>("PausePopup", skin);
            pause.ImgBtnRestart = new Texture { name = "Restart" };
            pause.ImgBtnMenu = new Texture { name = "Menu" };
            pause.ImgBtnContinue = new Texture { name = "Continue" };
            level.PausePopup = pause.gameObject;
            // The achievement popup is handed to the level as a GameObject, like the pause popup.
            level.AchievementPopup = Popup<AchievementPopup>("AchievementPopup", skin).gameObject;

            var player = Make("Player");
            player.tag = "Player";
            player.AddComponent<SpriteRenderer>();
            player.AddComponent<BoxCollider2D>();
            // The Rigidbody2D is added before PlayerBehaviour, whose Awake takes it with
            // GetComponent.
            player.AddComponent<Rigidbody2D>();
            player.AddComponent<PlayerBehaviour>();
            // The ground's top is at y -0.5 and it is 40 wide, spanning x -20 to 20 under the saw
            // and the level end.
            Make("Ground", 0, -1).AddComponent<BoxCollider2D>().size = new Vector2(40, 1);
        }

        /// <summary>
        /// The arcade: gears up the shaft and a saw rising from below.
        /// </summary>
        private static void BuildArcade()
        {
            // The arcade uses its own camera controller type with the standard level controller.
            BuildLevel<ArcadeCameraController, LevelController>();
            var saw = Trigger("DeathSaw", 0, -8);
            saw.layer = LayerMask.NameToLayer("Deadly");
            // The saw starts at y -8, below the player, on the Deadly layer.
            saw.AddComponent<ArcadeDeathSawBehaviour>().Speed = 150;
            for (int gear = 1; gear <= 3; gear++)
                Trigger("Gear" + gear, gear % 2 * 4 - 2, gear * 4).tag = "Gear";
        }

        /// <summary>
        /// Builds a named object with a sprite of the same name and a box collider, for contacts
        /// and for Find by name or sprite.
        /// </summary>
        private static GameObject Trigger(string name, float x, float y)
        {
            var go = Make(name, x, y);
            go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
            go.AddComponent<BoxCollider2D>();
            return go;
        }

        /// <summary>
        /// The world offer: its presentation, confirmation, result and pending views, each a child
        /// with the UI texts the popup fills.
        /// </summary>
        private static GameObject BundlePopup()
        {
            // The root and each of its views start inactive; the behaviour receives each view as a
            // field.
            var popup = Make("BundlePopup");
            var bundle = popup.AddComponent<BundlePopupBehaviour>();
            bundle.PresentationPopup = Make("Presentation", 0, 0, popup);
            // The presentation view gets a Text child for each of these names, so the popup has
            // every label it fills.
            foreach (var text in new[] { "lblPriceGears", "lbPriceReal", "lbCaption", "Description", "BuyButton", "UnlockButton" })
                Make(text, 0, 0, bundle.PresentationPopup).AddComponent<Text>();
            Make("imgBundle", 0, 0, bundle.PresentationPopup).AddComponent<Image>();
            bundle.ConfirmationPopup = Make("Confirmation", 0, 0, popup);
            bundle.ResultPopup = Make("Result", 0, 0, popup);
            bundle.PendingPopup = Make("Pending", 0, 0, popup);
            foreach (var child in new[] { bundle.ConfirmationPopup, bundle.ResultPopup, bundle.PendingPopup })
            {
                // Only the pending view gets a starting text; the other two descriptions start
                // null.
                Make("Description", 0, 0, child).AddComponent<Text>().text = child == bundle.PendingPopup ? "Please wait..." : null;
                child.SetActive(false);
            }
            popup.SetActive(false);
            return popup;
        }

        /// <summary>
        /// The levels grid prefab, with its plain and completed level buttons.
        /// </summary>
        private static GameObject LevelsGrid()
        {
            // The feedback prefab has a Number TextMesh child, like the buttons it is shown for.
            var feedback = Engine.Prefab("LevelFeedback");
            feedback.AddComponent<SpriteRenderer>();
            Make("Number", 0, 0, feedback).AddComponent<TextMesh>();
            feedback.AddComponent<LevelButtonFeedbackEffect>();

            var levelButton = LevelButton("LevelButton");
            levelButton.AddComponent<LevelGridButtonBehaviuor>().FeedbackEffect = feedback;
            var completeButton = LevelButton("LevelCompleteButton");
            // Stars at x -1, 0 and 1, below the number, each starting with the StarEmpty sprite.
            for (int star = 1; star <= 3; star++)
                Make("Star" + star, star - 2, -0.6f, completeButton).AddComponent<SpriteRenderer>().sprite = new Sprite { name = "StarEmpty" };
            var complete = completeButton.AddComponent<LevelCompleteButtonBehaviuor>();
            complete.FeedbackEffect = feedback;
            // StarFilled is the sprite the complete button has for filled stars.
            complete.StarFilled = new Sprite { name = "StarFilled" };

            var grid = Engine.Prefab("LevelsGrid");
            // The grid's collider is 14 by 8; five buttons per row, 2.75 apart across and 1.7
            // down.
            grid.AddComponent<BoxCollider2D>().size = new Vector2(14, 8);
            var levels = grid.AddComponent<LevelGridBehaviour>();
            levels.LevelButton = levelButton;
            levels.LevelCompleteButton = completeButton;
            levels.ButtonsPerRow = 5;
            levels.BorderSpacing = 1.5f;
            levels.HSpacing = 2.75f;
            levels.VSpacing = 1.7f;
            return grid;
        }

        /// <summary>
        /// Both kinds of level button share this base: renderer, collider, audio source and a
        /// Number TextMesh child.
        /// </summary>
        private static GameObject LevelButton(string name)
        {
            var button = Engine.Prefab(name);
            button.AddComponent<SpriteRenderer>();
            button.AddComponent<BoxCollider2D>();
            button.AddComponent<AudioSource>();
            Make("Number", 0, 0, button).AddComponent<TextMesh>();
            return button;
        }

        /// <summary>
        /// The camera is placed at z -10 with zoom 10; its fade fields are set before the
        /// controller wakes.
        /// </summary>
        private static GameObject GameCamera<T>() where T : CameraController, new()
        {
            var go = Make("GameCamera");
            go.transform.position = new Vector3(0, 0, -10);
            go.AddComponent<Camera>();
            var controller = go.AddComponent<T>();
            controller.FadeTexture = new Texture { name = "Fade" };
            controller.FadeInTime = 0.5f;
            controller.FadeOutTime = 0.5f;
            controller.FadedInOnAwake = true;
            controller.Zoom = 10;
            // The background camera is a child of the game camera at offset 0, 0.
            Make("BackgroundCamera", 0, 0, go).AddComponent<Camera>();
            return go;
        }

        private static GameObject MusicPlayer()
        {
            var player = Engine.Prefab("MusicPlayer");
            player.AddComponent<AudioSource>();
            return player;
        }

        /// <summary>
        /// Each popup gets an object of its own and receives the skin passed in.
        /// </summary>
        private static T Popup<T>(string name, GUISkin skin) where T : BasePopup, new()
        {
            var popup = Make(name).AddComponent<T>();
            popup.Skin = skin;
            return popup;
        }

        /// <summary>
        /// The sprite is named after the object, which is what Show prints for a button without
        /// text.
        /// </summary>
        private static T Button<T>(string name, string id, float x, float y, GameObject feedbackEffect) where T : ImageButtonBehaviour, new()
        {
            var go = Make(name, x, y);
            go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
            go.AddComponent<BoxCollider2D>();
            var button = go.AddComponent<T>();
            button.Id = id;
            button.FeedbackEffect = feedbackEffect;
            return button;
        }

        /// <summary>
        /// A text object at the given position; an empty text is not listed by Show.
        /// </summary>
        private static GameObject Label(string name, float x, float y, string text)
        {
            var go = Make(name, x, y);
            go.AddComponent<TextMesh>().text = text;
            return go;
        }

        public static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null)
        {
            var go = new GameObject(name);
            if (parent != null)
                go.transform.parent = parent.transform;
            // The local position is set after parenting, so x and y are offsets from the parent,
            // and z is always 0.
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }
    }
}
