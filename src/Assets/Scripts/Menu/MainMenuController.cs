/*
 * Drives the main menu scene: it moves the camera between screens laid out around the origin,
 * opens level grids and popups, keeps sound and music settings in PlayerPrefs, and syncs scores
 * and achievements with Google Play Games. Button presses arrive through RaiseButtonClicked, which
 * either calls SwitchMenu or opens a popup. Both turn IsInputEnabled off, and the camera stop
 * handler or a popup closing handler turns it back on. _currentMenu, written by each SwitchMenu
 * call, tells OnEscape which screen to go back to. Leaving for a level goes through LoadLevel and
 * the camera fade, and results from a finished level are picked up when the menu fades back in.
 */
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using Assets.Scripts.Behaviours;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using GooglePlayGames.BasicApi;

namespace Assets.Scripts.Menu
{
    public class MainMenuController : MenuController {
        /// <summary>
        /// Camera speed for the first leg of a transition, the overshoot past the target. The
        /// settle back uses the per-call backtrackSpeed, which is 200 in every call here.
        /// </summary>
        private const int MenuTransitionSpeed = 1250;
        /// <summary>
        /// Set in Awake so static methods and callbacks can reach the live menu; it points at the
        /// last instance whose Awake ran.
        /// </summary>
        public static MainMenuController InstanceMainMenu;
        public GameObject NextLevelObject;
        public AudioClip ClickSound;
        public GameObject LevelsGrid;
        /// <summary>
        /// Where each new level grid is placed. Its x is also the camera target when the grid
        /// opens, with y fixed at 16.8.
        /// </summary>
        public Vector2 LevelsGridPosition;
        public GameObject AchievementsCanvas;
        public GameObject AchievementPopupCanvasButton;
        public GameObject AchievementsGrid;
        public GameObject BundlePopup;
        public GameObject WorldDetailsPopup;
        public GameObject BuyPopup;
        public GameObject AchievementPopup;
        public GameObject AdBanner;
        public GameObject AdBannerOverlay;

        private AchievementsGridBehaviour _achievementsGridBehaviourInstance;
        private GameObject _currentLevelsGrid;
        /// <summary>
        /// Name of the screen the camera is on, written by SwitchMenu. "None" is the start screen,
        /// where escape quits the app.
        /// </summary>
        private string _currentMenu = "None";
        private GameObject _btnVolumeUp, _btnVolumeDown, _volumeLabel, _buyPopupInstance;

        public delegate void CameStopEvent();

        /// <summary>
        /// Invoked once at the end of every completed menu transition, just before input is
        /// re-enabled; it is skipped when null.
        /// </summary>
        public CameStopEvent OnCameStop;

        /// <summary>
        /// Transition phase: 0 idle, 1 moving to the overshoot point, 2 settling back to the
        /// target. Camera stops in phase 0 are ignored.
        /// </summary>
        private int _switchingMenu;
        /// <summary>
        /// Offset added to the target for the overshoot and subtracted again for the settle. It is
        /// kept together with its speed for the second leg.
        /// </summary>
        private Vector2 _backtrack;
        private int _backtrackSpeed;



        /// <summary>
        /// Stored as an int flag, and a missing key reads as 0, so music counts as off until it is
        /// set. Setting it stores the flag and starts or pauses playback right away.
        /// </summary>
        public bool IsMusicOn
        {
            get
            {
                return PlayerPrefs.GetInt(GameController.ValIsMusicOn) == 1;
            }
            set
            {
                if (value)
                {
                    PlayerPrefs.SetInt(GameController.ValIsMusicOn, 1);
                    PlayMusic();
                }
                else
                {
                    PlayerPrefs.SetInt(GameController.ValIsMusicOn, 0);
                    PauseMusic();
                }
            }
        }

        /// <summary>
        /// Volume as a whole percentage from 0 to 100. Reading floors the stored fraction, so 0.5
        /// gives 50, and returns 0 whenever the sound flag is off. Writing 0 turns sound off and
        /// pauses the listener. Any other value stores value/100, so 60 gives 0.6, and sets the
        /// listener volume to match.
        /// </summary>
        public int SoundVolumePerc
        {
            get
            {
                if (PlayerPrefs.GetInt(GameController.ValIsSoundOn) == 1)
                {
                    float v = PlayerPrefs.GetFloat(GameController.ValVolumne) * 100;
                    int vol = Mathf.FloorToInt(v);
                    return vol;
					
                }
                else
                {
                    return 0;
                }
            }

            set
            {
                if (value == 0)
                {
                    PlayerPrefs.SetInt(GameController.ValIsSoundOn, 0);
                    PlayerPrefs.SetFloat(GameController.ValVolumne, 0);
                    AudioListener.pause = true;
                    AudioListener.volume = 0f;
                }
                else
                {
                    PlayerPrefs.SetFloat(GameController.ValVolumne, value / 100f);
                    PlayerPrefs.SetInt(GameController.ValIsSoundOn, 1);
                    AudioListener.pause = false;
                    AudioListener.volume = value / 100f;
                }
            }
        }

        /// <summary>
        /// Syncs the volume buttons and label with SoundVolumePerc. Below 10 it hides and disables
        /// the down button and shows Off, and above 90 it does the same to the up button and shows
        /// 100%. In between it re-enables whichever end button is disabled, checking the down
        /// button first, and shows the number, such as 40%. It needs the button fields found in
        /// Initialize.
        /// </summary>
        protected void UpdateVolume()
        {
            int v = SoundVolumePerc;
            if (v < 10)
            {
                _btnVolumeDown.GetComponent<ButtonController>().IsEnabled = false;
                _btnVolumeDown.GetComponent<SpriteRenderer>().enabled = false;
                _volumeLabel.GetComponent<TextMesh>().text = "Off";
            }
            else if (v > 90)
            {
                _btnVolumeUp.GetComponent<ButtonController>().IsEnabled = false;
                _btnVolumeUp.GetComponent<SpriteRenderer>().enabled = false;
                _volumeLabel.GetComponent<TextMesh>().text = "100%";
            }
            else
            {
                if (!_btnVolumeDown.GetComponent<ButtonController>().IsEnabled)
                {
                    _btnVolumeDown.GetComponent<ButtonController>().IsEnabled = true;
                    _btnVolumeDown.GetComponent<SpriteRenderer>().enabled = true;
                }
                else if (!_btnVolumeUp.GetComponent<ButtonController>().IsEnabled)
                {
                    _btnVolumeUp.GetComponent<ButtonController>().IsEnabled = true;
                    _btnVolumeUp.GetComponent<SpriteRenderer>().enabled = true;
                }
                _volumeLabel.GetComponent<TextMesh>().text = v + "%";
            }
        }

        public override void Awake()
        {
            base.Awake();
            InstanceMainMenu = this;
        }

        protected override void Initialize()
        {
            base.Initialize();
            GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = false;
            // Activate makes Play Games the Social.Active platform, which the casts to
            // PlayGamesPlatform further down rely on.
            GooglePlayGames.PlayGamesPlatform.Activate();
            AdBuddizBinding.SetAndroidPublisherKey("YOUR_ADBUDDIZ_PUBLISHER_KEY");
            AdBuddizBinding.CacheAds();
            // Signs in on its own only for players who have signed in once before. On success it
            // pushes the local best score and merges achievements both ways; a failed sign-in is
            // ignored.
            if (SaveData.IsLogedOnce())
            {
                if (!Social.localUser.authenticated)
                {
                    Social.localUser.Authenticate(loginOk =>
                    {
                        if (!loginOk) return;
                        SyncHighScore();
                        SyncAchievements();
                    });
                }
            }


            _achievementsGridBehaviourInstance = AchievementsGrid.GetComponent<AchievementsGridBehaviour>();

            // Starts the camera on the main screen at the origin, keeping its depth.
            CameraController.Instance.gameObject.transform.position = new Vector3(0, 0, CameraController.Instance.gameObject.transform.position.z);

            // Runs the setter with the stored value, so music starts or stays paused to match the
            // saved flag.
            IsMusicOn = PlayerPrefs.GetInt(GameController.ValIsMusicOn) == 1;

            // These lookups must come before UpdateVolume, which uses them.
            _btnVolumeDown = GameObject.Find("BtnVolumeDown");
            _btnVolumeUp = GameObject.Find("BtnVolumeUp");
            _volumeLabel = GameObject.Find("SoundVolume");

            UpdateGearsInfo();

            // One buy popup is created per menu load and reused by both buy buttons; closing it
            // gives input back.
            _buyPopupInstance = Instantiate(BuyPopup);
            _buyPopupInstance.GetComponent<BuyPopup>().HandlePopupClosing += (popup) =>
            {
                IsInputEnabled = true;
            };

            // BundlePopupClosing decides what happens after a locked world's popup closes.
            BundlePopup.GetComponent<BundlePopupBehaviour>().HandlePopupClosing += BundlePopupClosing;

            UpdateVolume();
            UpdateLockIcon();

            // The banners are created only when none exists and are kept across scene loads, so
            // coming back to the menu reuses them instead of adding another copy.
            if (AdsBanner.Instance == null)
            {
                var instance = Instantiate(AdBanner);
                DontDestroyOnLoad(instance);
            }

            if (BannerOverlay.Instance == null)
            {
                var instance = Instantiate(AdBannerOverlay);
                DontDestroyOnLoad(instance);
            }
        }

        /// <summary>
        /// Hides the lock icon on each paid world button whose world is unlocked; locked worlds
        /// keep theirs.
        /// </summary>
        private void UpdateLockIcon()
        {
            if (SaveData.IsWorldUnlocked(World.HardCore))
            {
                GameObject.Find("Btn_Hardcore").GetChildObject("Lock").GetComponent<SpriteRenderer>().enabled = false;
            }
            if (SaveData.IsWorldUnlocked(World.Puzzle))
            {
                GameObject.Find("Btn_Puzzle").GetChildObject("Lock").GetComponent<SpriteRenderer>().enabled = false;
            }
            if (SaveData.IsWorldUnlocked(World.Blueprint))
            {
                GameObject.Find("Btn_Blueprint").GetChildObject("Lock").GetComponent<SpriteRenderer>().enabled = false;
            }
        }

        /// <summary>
        /// Writes the gear count to both gear labels, so 100 gears shows as x100. Both objects must
        /// be present in the scene.
        /// </summary>
        public void UpdateGearsInfo()
        {
            var labels = new[] { GameObject.Find("LabelCurrentGears"), GameObject.Find("LabelCurrentGears2") };
            foreach (var gameObject in labels)
            {
                gameObject.GetComponent<TextMesh>().text = "x" + SaveData.GetCurrentGears();
            }
        }

        /// <summary>
        /// A locked world opens the bundle popup with the pressed button's sprite and blocks input
        /// until the popup closes. That branch reads sender, so it needs a real button. An unlocked
        /// world replaces any earlier grid with a fresh one sized to the world's level count, then
        /// moves the camera to the grid, passing it by one unit on x before settling.
        /// </summary>
        private void CreateLevelGrid(World selectedWorld, ButtonController sender)
        {
            if (!SaveData.IsWorldUnlocked(selectedWorld))
            {
                var icon = sender.gameObject.GetComponent<SpriteRenderer>().sprite;
                BundlePopup.GetComponent<BundlePopupBehaviour>().Init(selectedWorld, icon);
                BundlePopup.SetActive(true);
                IsInputEnabled = false;
                return;
            }
            if (_currentLevelsGrid != null)
            {
                Destroy(_currentLevelsGrid);
                _currentLevelsGrid = null;
            }

            _currentLevelsGrid = Instantiate(LevelsGrid);
            _currentLevelsGrid.transform.position = new Vector3(LevelsGridPosition.x, LevelsGridPosition.y, 0);

            var gridBehaviour = _currentLevelsGrid.GetComponent<LevelGridBehaviour>();
            gridBehaviour.ButtonsCount = GameGlobals.GetLevelCount(selectedWorld);
            gridBehaviour.SelectedWorld = selectedWorld;

            InstanceMainMenu.SwitchMenu(new Vector2(LevelsGridPosition.x, 16.8f), new Vector2(1, 0), 200, "LevelsGrid");
        }

        /// <summary>
        /// Runs when the bundle popup closes. If the world is now unlocked, Hardcore and Puzzle
        /// first show an unlock achievement and open the level grid only once that popup closes.
        /// Blueprint opens the grid at once with no achievement, and any other world just opens its
        /// grid. If the world is still locked, input simply comes back.
        /// </summary>
        private void BundlePopupClosing(GameObject popup)
        {
            var popupBehaviour = popup.GetComponent<BundlePopupBehaviour>();
            if (SaveData.IsWorldUnlocked(popupBehaviour.World))
            {
                var ach = AchievementPopupCanvasButton.GetComponent<AchievementPopup>();
                if (popupBehaviour.World == World.HardCore)
                {
                    // Input stays off until the grid's camera move ends. The grid is opened by
                    // raising the world's button id again with no sender, which skips the locked
                    // branch because the world is now unlocked.
                    IsInputEnabled = false;
                    ach.HandlePopupClosing += _ =>
                    {
                        InstanceMainMenu.RaiseButtonClicked("Levels_" + popupBehaviour.World, null);
                    };
                    ach.Show(new[] { Achievement.Decision });
                    if (Social.localUser.authenticated)
                    {
                        // The server report runs only when signed in, and its result is ignored.
                        Social.ReportProgress(GameGlobals.GetAchievementCode(Achievement.Decision), 100.0f, success => { });
                    }

                    GameObject.Find("Btn_Hardcore").GetChildObject("Lock").GetComponent<SpriteRenderer>().enabled = false;
                    SaveData.AchievementCollected(Achievement.Decision);
                    _achievementsGridBehaviourInstance.EnableAchievementButton(Achievement.Decision);
                    return;
                }

                if (popupBehaviour.World == World.Puzzle)
                {
                    IsInputEnabled = false;
                    ach.HandlePopupClosing += _ =>
                    {
                        InstanceMainMenu.RaiseButtonClicked("Levels_" + popupBehaviour.World, null);
                    };
                    ach.Show(new[] { Achievement.Wise });
                    if (Social.localUser.authenticated)
                    {
                        Social.ReportProgress(GameGlobals.GetAchievementCode(Achievement.Wise), 100.0f, success => { });
                    }
                    GameObject.Find("Btn_Puzzle").GetChildObject("Lock").GetComponent<SpriteRenderer>().enabled = false;
                    SaveData.AchievementCollected(Achievement.Wise);
                    _achievementsGridBehaviourInstance.EnableAchievementButton(Achievement.Wise);
                    return;
                }

                if (popupBehaviour.World == World.Blueprint)
                {
                    IsInputEnabled = false;
                    InstanceMainMenu.RaiseButtonClicked("Levels_" + popupBehaviour.World, null);
                    GameObject.Find("Btn_Blueprint").GetChildObject("Lock").GetComponent<SpriteRenderer>().enabled = false;
                    return;
                }

                InstanceMainMenu.RaiseButtonClicked("Levels_" + popupBehaviour.World, null);
            }
            else IsInputEnabled = true;
        }

        /// <summary>
        /// Asks Play Games for its record of each achievement SaveData knows and returns the ids of
        /// those the server shows as unlocked. Achievements the server has no record of are
        /// skipped. Play Games must be the active platform, or the cast throws.
        /// </summary>
        private List<string> GetUnlockedAchivementsCodes()
        {
            var platform = (GooglePlayGames.PlayGamesPlatform)Social.Active;
            return
            SaveData.GetAllAchievements()
                .Select(achievement => platform.GetAchievement(GameGlobals.GetAchievementCode(achievement)))
                .Where(serverA => serverA != null && serverA.IsUnlocked)
                .Select(serverA => serverA.Id)
                .ToList();
        }

        /// <summary>
        /// Merges achievements both ways with Play Games. Ones unlocked on the server but not here
        /// are recorded locally and their grid buttons enabled. Ones held here but not on the
        /// server are reported at 100%. Server codes with no local match are dropped. For example,
        /// server {A, B} and local {B, C} records A and reports C.
        /// </summary>
        private void SyncAchievements()
        {
            var serverAchievementCodes = GetUnlockedAchivementsCodes();
            var serverAchievements = new List<Achievement>();
            foreach (var serverAchivementCode in serverAchievementCodes)
            {
                var ach = GameGlobals.GetAchievementByCode(serverAchivementCode);
                if (ach != null)
                {
                    serverAchievements.Add(ach.Value);
                }
            }

            var localAchivs = SaveData.GetAvailibleAchievements();

            var serverOnlyAchievements = serverAchievements.Except(localAchivs);
            var localOnlyAchievements = localAchivs.AsEnumerable().Except(serverAchievements);

            foreach (var achievement in serverOnlyAchievements)
            {
                SaveData.AchievementCollected(achievement);
                _achievementsGridBehaviourInstance.EnableAchievementButton(achievement);
            }

            foreach (var achievement in localOnlyAchievements)
            {
                Social.ReportProgress(GameGlobals.GetAchievementCode(achievement), 100.0f, success => { });
            }
        }

        /// <summary>
        /// Reports the arcade best height only when it is above 1. Convert.ToInt64 turns it into a
        /// whole score, rounding to nearest with halves to even, so 12.6 becomes 13 and 12.5
        /// becomes 12.
        /// </summary>
        private static void SyncHighScore()
        {
            float maxHeight = SaveData.GetArcadeHeight();
            if (maxHeight > 1)
            {
                Social.ReportScore(Convert.ToInt64(maxHeight), GameGlobals.HighScoreKey, scoreOk => { });
            }
        }

        /// <summary>
        /// Pushes the best score, then opens the leaderboard screen for the same board key.
        /// </summary>
        private static void SyncScoreAndShow()
        {
            SyncHighScore();
            ((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI(GameGlobals.HighScoreKey);
        }

        /// <summary>
        /// Signs in first when needed. A successful sign-in is remembered, so later menu loads sign
        /// in by themselves, and a failed one does nothing.
        /// </summary>
        private static void HandleHighScore()
        {
            if (!Social.localUser.authenticated)
            {
                Social.localUser.Authenticate(loginOk =>
                {
                    if (!loginOk) return;
                    if (!SaveData.IsLogedOnce())
                    {
                        SaveData.SetLogedOnce();
                    }
                    SyncScoreAndShow();
                });
            }
            else
            {
                SyncScoreAndShow();
            }
        }

        /// <summary>
        /// The base handler runs first for every id, and the cases then send the camera to a screen
        /// or open a popup. The screens sit around the start screen: Play above at y 16.8, Buy
        /// above that at 26.5, Options below at -11, and Achievements to the right at x 25.
        /// </summary>
        public override void RaiseButtonClicked(string id, ButtonController sender)
        {
            base.RaiseButtonClicked(id, sender);
            switch (id)
            {
                case "Play":
                    InstanceMainMenu.SwitchMenu(new Vector2(transform.position.x, 16.8f), new Vector2(0, 1), 200, id);
                    break;

                case "Options":
                    InstanceMainMenu.SwitchMenu(new Vector2(transform.position.x, -11), new Vector2(0, -1), 200, id);
                    break;

                case "Achievements":
                    // Captured now because the sign-in callback may run later. The camera moves to
                    // the achievements screen even when sign-in fails; only the sync is skipped.
                    var loc = transform.position;
                    if (!Social.localUser.authenticated)
                    {
                        Social.localUser.Authenticate(loginOk =>
                        {
                            if (loginOk)
                            {
                                if (!SaveData.IsLogedOnce())
                                {
                                    SaveData.SetLogedOnce();
                                }
                                SyncAchievements();
                            }
                            InstanceMainMenu.SwitchMenu(new Vector2(25, loc.y), new Vector2(1, 0), 200, id);
                        });
                    }
                    else
                    {
                        SyncAchievements();
                        InstanceMainMenu.SwitchMenu(new Vector2(25, loc.y), new Vector2(1, 0), 200, id);
                    }
                    break;

                case "HighScore":
                    HandleHighScore();
                    break;

                case "Levels_Core":
                    CreateLevelGrid(World.Core, sender);
                    break;

                case "Levels_HardCore":
                    CreateLevelGrid(World.HardCore, sender);
                    break;

                case "Levels_Puzzle":
                    CreateLevelGrid(World.Puzzle, sender);
                    break;

                case "Levels_Blueprint":
                    CreateLevelGrid(World.Blueprint, sender);
                    break;

                case "Levels_Arcade":
                    // Arcade has no level grid and loads at level 0 straight away.
                    LoadLevel(World.Arcade, 0);
                    break;

                case "Music_Switch":
                    IsMusicOn = !IsMusicOn;
                    break;

                // Steps of 10 percent. UpdateVolume hides the down button below 10 and the up
                // button above 90.
                case "VolumeDown":
                    SoundVolumePerc = SoundVolumePerc - 10;
                    UpdateVolume();
                    break;

                case "VolumeUp":
                    SoundVolumePerc = SoundVolumePerc + 10;
                    UpdateVolume();
                    break;

                case "Buy":
                    InstanceMainMenu.SwitchMenu(new Vector2(transform.position.x, 26.5f), new Vector2(0, 1), 200, id);
                    break;

                // These four cases only hand a link or a mail address to the OS; no game state
                // changes.
                case "Btn_Facebook":
                    Application.OpenURL("https://www.facebook.com/ExampleStudio");
                    break;

                case "Btn_Twitter":
                    Application.OpenURL("https://twitter.com/ExampleStudio");
                    break;

                case "Btn_Youtube":
                    Application.OpenURL("https://www.youtube.com/user/ExampleStudio/videos");
                    break;

                case "Btn_Mail":
                    Application.OpenURL("mailto:feedback@studio.example?subject=TheMachine feedback");
                    break;

                case "Btn_Back":
                    OnEscape();
                    break;

                // Both pack sizes share one popup instance, which is filled with the gear count
                // and price label before it shows. Input returns when it closes.
                case "Buy10":
                case "Buy25":
                    BuyPopup buyPopup = _buyPopupInstance.GetComponent<BuyPopup>();
                    if (id == "Buy10")
                    {
                        buyPopup.Gears = 10;
                        buyPopup.Price = "0.99$";
                    }
                    else if (id == "Buy25")
                    {
                        buyPopup.Gears = 25;
                        buyPopup.Price = "1.99$";
                    }
                    IsInputEnabled = false;
                    buyPopup.Show();

                    break;

                case "Reset":
                    // Clears every saved preference and seeds the base save data, then relocks the
                    // three paid worlds, grants 100 gears and loads the menu again to show it.
                    PlayerPrefs.DeleteAll();
                    SaveData.CreateBaseSaveData();
                    PlayerPrefs.SetInt(World.HardCore + "_Unlocked", 0);
                    PlayerPrefs.SetInt(World.Puzzle + "_Unlocked", 0);
                    PlayerPrefs.SetInt(World.Blueprint + "_Unlocked", 0);
                    SaveData.AddGears(100);
                    PlayerPrefs.Save();
                    Application.LoadLevel("Menu");
                    break;
            }
        }

        /// <summary>
        /// Goes back one screen from the one named in _currentMenu, with the overshoot direction
        /// reversed. For example, leaving Play moves below the origin before settling at 0,0.
        /// Leaving Options also saves PlayerPrefs, which hold the volume and music changes. Escape
        /// on the start screen quits.
        /// </summary>
        private void OnEscape()
        {
            switch (_currentMenu)
            {
                case "Options":
                    PlayerPrefs.Save();
                    InstanceMainMenu.SwitchMenu(new Vector2(0, 0), new Vector2(0, 1), 200, "None");
                    AudioSource.PlayClipAtPoint(ClickSound, gameObject.transform.position);
                    break;

                case "Play":
                    InstanceMainMenu.SwitchMenu(new Vector2(0, 0), new Vector2(0, -1), 200, "None");
                    AudioSource.PlayClipAtPoint(ClickSound, gameObject.transform.position);
                    break;

                case "LevelsGrid":
                    InstanceMainMenu.SwitchMenu(new Vector2(0, transform.position.y), new Vector2(-1, 0), 200, "Play");
                    AudioSource.PlayClipAtPoint(ClickSound, gameObject.transform.position);
                    break;

                case "Achievements":
                    InstanceMainMenu.SwitchMenu(new Vector2(0, 0), new Vector2(-1, 0), 200, "None");
                    AudioSource.PlayClipAtPoint(ClickSound, gameObject.transform.position);
                    break;

                case "Buy":
                    InstanceMainMenu.SwitchMenu(new Vector2(transform.position.x, 16.8f), new Vector2(0, -1), 200, "Play");
                    AudioSource.PlayClipAtPoint(ClickSound, gameObject.transform.position);
                    break;

                case "None":
                    Application.Quit();

                    break;
            }
        }

        //handle local back button
        public void Update()
        {
            // Escape is ignored while a transition or popup holds input.
            if (!IsInputEnabled) return;
            if (Input.GetKeyDown("escape"))
            {
                OnEscape();
            }
        }

        /// <summary>
        /// Moves in two legs. The first goes to destination plus backtrack at MenuTransitionSpeed;
        /// when the camera stops, the second goes back by backtrack at backtrackSpeed. For Play,
        /// (x, 16.8) with (0, 1) goes to (x, 17.8) at 1250, then to (x, 16.8) at 200. Removing and
        /// then adding the handler keeps exactly one subscription however often this is called.
        /// Input stays off until the second leg ends.
        /// </summary>
        public void SwitchMenu(Vector2 destination, Vector2 backtrack, int backtrackSpeed, string menuName)
        {
            _switchingMenu = 1;
            CameraController.Instance.StopedMoving -= HandleCameraStopedMoving;
            CameraController.Instance.StopedMoving += HandleCameraStopedMoving;
            IsInputEnabled = false;
            CameraController.Instance.MoveTo(destination + backtrack, MenuTransitionSpeed);
            _backtrack = backtrack;
            _backtrackSpeed = backtrackSpeed;
            _currentMenu = menuName;
        }

        /// <summary>
        /// The camera reports where it stopped. Phase 1 subtracts the saved offset from that point
        /// to reach the real target, and phase 2 ends the transition.
        /// </summary>
        private void HandleCameraStopedMoving(Vector2 destination, CameraController sender)
        {
            if (_switchingMenu == 1)
            {
                CameraController.Instance.MoveTo(destination - _backtrack, _backtrackSpeed);
                _switchingMenu = 2;

            }
            else if (_switchingMenu == 2)
            {
                if (OnCameStop != null)
                    OnCameStop();
                IsInputEnabled = true;


                _switchingMenu = 0;
            }
        }

        /// <summary>
        /// The globals must be set before the fade finishes, since HandleFadeOutComplete reads
        /// CurrentWorld to choose the scene.
        /// </summary>
        public void LoadLevel(World world, int level)
        {
            GameGlobals.CurrentWorld = world;
            GameGlobals.CurrentLevel = level;
            CameraController.Instance.FadeOut();
        }

        protected override void HandleFadeOutComplete(CameraController sender)
        {
            // Arcade has its own scene; every other world goes through the loading screen.
            Application.LoadLevel(GameGlobals.CurrentWorld != World.Arcade ? "LoadingScreen" : "Arcade");
        }

        /// <summary>
        /// When a finished level has left results behind, this records them and enables any newly
        /// earned achievements, reporting them when signed in. It shows them in one popup with
        /// input off until it closes, then destroys the results so they are handled only once.
        /// </summary>
        protected override void HandleFadeInComplete(CameraController sender)
        {
            base.HandleFadeInComplete(sender);
            if (CompletedLevelData.Instance != null)
            {
                var achivements = SaveData.UpdateStatisticsAndAchievements(CompletedLevelData.Instance, false);
                if (achivements.Length > 0)
                {
                    foreach (var achievement in achivements)
                    {
                        _achievementsGridBehaviourInstance.EnableAchievementButton(achievement);
                        if (Social.localUser.authenticated)
                        {
                            Social.ReportProgress(GameGlobals.GetAchievementCode(achievement), 100.0f, success => { });
                        }
                    }
                    IsInputEnabled = false;
                    AchievementPopupCanvasButton.GetComponent<AchievementPopup>().AfterPopupClosed(() => IsInputEnabled = true);
                    AchievementPopupCanvasButton.GetComponent<AchievementPopup>().Show(achivements);
                }
                Destroy(CompletedLevelData.Instance);
                CompletedLevelData.Instance = null;
            }
        }
    }
}
