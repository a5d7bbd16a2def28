using Assets.Scripts.Behaviours;
using Assets.Scripts.Menu;
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// LevelController - base of every level: the clock, pause, the rating on completion and the way
    /// back to the menu or to a restart.
    /// </summary>
    public class LevelController : GameController
    {
        public static LevelController CurrentLevel;

        #region Tuners
        public GameObject PausePopup;
        public GameObject AchievementPopup;
        public Texture PauseImage;
        #endregion

        protected float _levelTime;
        protected bool _isPlaying;
        protected bool _isCompleted;
        protected float _startHeight;
        /// <summary>
        /// Scene loaded once the fade-out started by Restart or LoadMenu completes.
        /// </summary>
        protected string _nextScene;

        public override void Awake()
        {
            base.Awake();
            CurrentLevel = this;
        }

        protected override void Initialize()
        {
            base.Initialize();
            CameraController.Instance.Target = PlayerBehaviour.Player.transform;

            // A level started straight from its scene has no data object yet.
            if (CompletedLevelData.Instance == null)
            {
                new GameObject("CompletedLevelData").AddComponent<CompletedLevelData>();
            }

            _startHeight = PlayerBehaviour.Player.transform.position.y;
            _levelTime = 0;
            _isPlaying = true;

            PausePopup.GetComponent<PausePopup>().HandlePopupClosing += popup =>
            {
                Time.timeScale = 1;
                _isPlaying = _nextScene == null;
            };
        }

        public void Update()
        {
            if (!_isPlaying)
                return;

            _levelTime += Time.deltaTime;
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Pause();
                return;
            }
            LevelUpdate();
        }

        protected virtual void LevelUpdate()
        {
            if (GameGlobals.CurrentWorld == World.Arcade)
            {
                var height = PlayerBehaviour.Player.transform.position.y - _startHeight;
                if (height > CompletedLevelData.Instance.Height)
                    CompletedLevelData.Instance.Height = height;
            }
        }

        public virtual void HandleRegionEnter(string regionName, GameObject obj)
        {
        }

        public virtual void HandleRegionExit(string regionName, GameObject obj)
        {
        }

        private void OnGUI()
        {
            if (!_isPlaying)
                return;

            // The button fills the pause margin in the bottom right corner of the view.
            var x = CameraController.Instance.PauseBaundX;
            var size = Screen.width - x;
            if (GUI.Button(new Rect(x, CameraController.Instance.PauseBaundY, size, size), PauseImage))
            {
                Pause();
            }
        }

        protected void Pause()
        {
            _isPlaying = false;
            Time.timeScale = 0;
            PausePopup.GetComponent<PausePopup>().Show();
        }

        public void Restart()
        {
            Time.timeScale = 1;
            _isPlaying = false;
            _nextScene = Application.loadedLevelName;
            CameraController.Instance.FadeOut();
        }

        /// <summary>
        /// The level's data is kept for the menu, which applies deaths and arcade results.
        /// </summary>
        public void LoadMenu()
        {
            Time.timeScale = 1;
            _isPlaying = false;
            CompletedLevelData.Instance.Save();
            _nextScene = "Menu";
            CameraController.Instance.FadeOut();
        }

        /// <summary>
        /// Rates the run: 1, one more with the gear, one more within the level's time (Puzzle has no
        /// time limit). A better rating earns its difference in gears.
        /// </summary>
        public void CompleteLevel()
        {
            if (_isCompleted)
                return;
            _isCompleted = true;
            _isPlaying = false;

            var world = GameGlobals.CurrentWorld;
            var level = GameGlobals.CurrentLevel;
            var data = CompletedLevelData.Instance;
            var time = _levelTime;

            var rating = 1;
            if (data.IsGearCollected)
                rating++;
            if (world != World.Puzzle && (int)time <= GameGlobals.GetLevelTime(world, level))
                rating++;

            var oldRating = SaveData.GetRating(world, level);
            if (oldRating == -1)
                SaveData.CompletedLevels++;
            if (rating > oldRating)
            {
                SaveData.AddGears(rating - Mathf.Max(oldRating, 0));
                SaveData.SetRating(world, level, rating);
            }

            var oldTime = SaveData.GetTime(world, level);
            if (oldTime < 0 || time < oldTime)
                SaveData.SetTime(world, level, time);
            data.LevelTime = time;

            var achievements = SaveData.UpdateStatisticsAndAchievements(data, true);
            if (achievements.Length > 0)
            {
                var popup = AchievementPopup.GetComponent<AchievementPopup>();
                popup.AfterPopupClosed(LoadMenu);
                popup.Show(achievements);
            }
            else
            {
                LoadMenu();
            }
        }

        /// <summary>
        /// Arcade ends the run and keeps its best height and gears; other worlds start the level over.
        /// </summary>
        public void PlayerDied()
        {
            GameGlobals.Deaths++;
            _isPlaying = false;
            if (GameGlobals.CurrentWorld == World.Arcade)
            {
                var data = CompletedLevelData.Instance;
                if (data.Height > SaveData.GetArcadeHeight())
                    SaveData.SetArcadeHeight(data.Height);
                SaveData.AddGears(data.ArcadeGearsCollected);
                LoadMenu();
            }
            else
            {
                Restart();
            }
        }

        protected override void HandleFadeOutComplete(CameraController sender)
        {
            Application.LoadLevel(_nextScene);
        }
    }
}
