/*
 * Builds the loading screen shown before a level. It picks a sprite set and styling by world,
 * writes the level counter, and lays out one icon per Icons value in a grid, dimming the icons
 * that are not in the level's list from GetActiveTrapsIcons. Control then follows the camera
 * fades: when the fade-in completes a two-second timer starts, Update polls it and starts the
 * fade-out, and the fade-out completion loads the level scene. Awake must fill _icons before
 * Initialize indexes into it, and the music player is kept alive across that scene load.
 * GetActiveTrapsIcons is a static table keyed by world and zero-based level, with a one-icon
 * fallback.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class LoadingScreenController : GameController
    {
        /// <summary>
        /// Prefab cloned once per Icons value. Its Renderer bounds also give the width and height
        /// of every grid cell, so the layout treats all icons as the prefab's size.
        /// </summary>
        public GameObject TrapIcon;

        /// <summary>
        /// Sprites are indexed by Icons value minus one, so the loaded asset order must follow the
        /// enum's numeric order.
        /// </summary>
        protected Sprite[] _icons;
        /// <summary>
        /// Icons per grid row. At 4, the fifth icon starts a new row back at the row's starting x.
        /// </summary>
        public int IconsPerRow = 4;
        /// <summary>
        /// Local y of the first row. Each later row sits lower by one icon height plus Spacing.y.
        /// </summary>
        public float OffsetY = 4f;
        /// <summary>
        /// Gaps between icons, in the parent's local units: x separates columns and y separates
        /// rows.
        /// </summary>
        public Vector2 Spacing = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// Stays unstarted until HandleFadeInComplete starts it, and Update skips it until then.
        /// </summary>
        protected Timer _timer;

        /// <summary>
        /// Loads the sprite set that Initialize indexes into. The scene objects are looked up by
        /// exact name and must be active, because GameObject.Find returns null otherwise and the
        /// chained GetComponent call then fails.
        /// </summary>
        void Awake()
        {
            if (GameGlobals.CurrentWorld == World.Blueprint)
            {
                // Blueprint gets its own sprite set plus a visible background, white label text
                // and the alternate loading sprite.
                _icons = Resources.LoadAll<Sprite>("B_TrapIcons");

                GameObject.Find("B_Background").GetComponent<MeshRenderer>().enabled = true;
                GameObject.Find("LevelLabel").GetComponent<TextMesh>().color = Color.white;
                // Both loading renderers are switched so that only the _w variant shows in this
                // world.
                GameObject.Find("Loading").GetComponent<SpriteRenderer>().enabled = false;
                GameObject.Find("Loading_w").GetComponent<SpriteRenderer>().enabled = true;
            }
            else
            {
                // Every world except Blueprint shares this sprite set and leaves the scene objects
                // in their default state.
                _icons = Resources.LoadAll<Sprite>("TrapIcons");
            }
        }

        /// <summary>
        /// Runs the base setup first, then keeps the music player alive, fills the label and builds
        /// the icon grid as children of this object.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // Keeps the music player object through the scene load in HandleFadeOutComplete, so it
            // is not destroyed along with this scene.
            DontDestroyOnLoad(_spawnedMusicPlayer);

            var levelLabel = GameObject.Find("LevelLabel");
            // CurrentLevel is zero-based, so level 4 of a 20-level world reads "Level 5/20". The
            // parentheses make the +1 numeric; without them, string concatenation would give
            // "Level 41/20".
            levelLabel.GetComponent<TextMesh>().text = "Level " + (GameGlobals.CurrentLevel + 1) + "/" + GameGlobals.GetLevelCount(GameGlobals.CurrentWorld);

            // Only membership in this list matters below; the order of its elements has no effect
            // on the layout.
            var activeIcons = GetActiveTrapsIcons(GameGlobals.CurrentWorld, GameGlobals.CurrentLevel);

            // Column counter within the current row, running from 0 to IconsPerRow - 1.
            var index = 0;

            var posY = OffsetY;
            // Row width is IconsPerRow icon widths plus the gaps between them. With icons 1 unit
            // wide, 4 per row and Spacing.x 0.5, width = 4 + 1.5 = 5.5.
            var width = (TrapIcon.GetComponent<Renderer>().bounds.size.x * IconsPerRow) + ((IconsPerRow - 1) * Spacing.x);
            // Each row starts at -width/2, so in that example the four x positions are -2.75,
            // -1.25, 0.25 and 1.75.
            var xDefault = -width / 2;
            var xAcc = xDefault;
            // Enum.GetValues returns the values sorted by numeric value. Icons are therefore
            // placed in enum order, one per value, whether or not the level uses them.
            foreach (Icons icon in System.Enum.GetValues(typeof(Icons)))
            {
                var iconObj = Instantiate(TrapIcon);
                // Parenting before setting localPosition makes the grid coordinates relative to
                // this controller's transform.
                iconObj.transform.parent = transform;

                // Every icon shares local z 10; only x and y vary across the grid.
                iconObj.transform.localPosition = new Vector3(xAcc, posY, 10f);
                var spriteObj = iconObj.GetComponent<SpriteRenderer>();

                // The -1 means enum values must start at 1 with no gaps. A value of 0, or one
                // above the sprite count, throws IndexOutOfRangeException here.
                spriteObj.sprite = _icons[(int)icon - 1];

                var active = false;
                // A linear search of the short list that stops at the first match, so a repeated
                // entry changes nothing.
                foreach (var iconAc in activeIcons)
                {
                    if (iconAc == icon)
                    {
                        active = true;
                        break;
                    }
                }

                if (!active)
                {
                    // Icons missing from the level's list keep their sprite colours but drop to
                    // 30% opacity; listed ones keep the prefab's colour.
                    spriteObj.color = new Color(1f, 1f, 1f, 0.3f);
                }

                // When index reaches IconsPerRow, x returns to the row start and y drops by one
                // row; otherwise x moves right by one icon width plus Spacing.x.
                index++;
                if (index >= IconsPerRow)
                {
                    xAcc = xDefault;
                    // With icons 1 unit tall and Spacing.y 0.5, an OffsetY of 4 gives rows at y =
                    // 4, 2.5, 1 and so on downward.
                    posY -= TrapIcon.GetComponent<Renderer>().bounds.size.y + Spacing.y;
                    index = 0;
                }
                else
                {
                    // The step size is read from the prefab's bounds on every step, not from the
                    // instance just placed.
                    xAcc += TrapIcon.GetComponent<Renderer>().bounds.size.x + Spacing.x;
                }
            }
        }

        /// <summary>
        /// Polls the timer each frame. Nothing happens before the fade-in completes, because the
        /// timer is only started then.
        /// </summary>
        void Update()
        {
            if (!_timer.IsStarted)
            {
                return;
            }

            // Ticking the timer here is what moves it toward IsFinished, and it is ticked only
            // while started.
            _timer.Update();

            if (_timer.IsFinished)
            {
                // The timer stops as it finishes, so the fade-out starts once.
                CameraController.Instance.FadeOut();
            }
        }

        /// <summary>
        /// Called when the camera fade-in ends. It holds the finished icon grid on screen for two
        /// seconds before Update starts the fade-out.
        /// </summary>
        protected override void HandleFadeInComplete(CameraController sender)
        {
            _timer.Start(2f);
        }

        /// <summary>
        /// Loads the scene named after the world and the one-based level: World.Core at
        /// CurrentLevel 4 gives "Core_5", so level scenes must be named in that pattern.
        /// </summary>
        protected override void HandleFadeOutComplete(CameraController sender)
        {
            Application.LoadLevel(GameGlobals.CurrentWorld + "_" + (GameGlobals.CurrentLevel + 1));
        }

        /// <summary>
        /// Returns a new array of the icons a zero-based level of a world uses, reading no instance
        /// state. A world and level pair with no case, such as Puzzle level 10 or any negative
        /// level, breaks out of the switches and gets the fallback. Nothing here checks level
        /// against GameGlobals.GetLevelCount, so a world that gains levels needs matching cases or
        /// those levels show the fallback.
        /// </summary>
        public static Icons[] GetActiveTrapsIcons(World world, int level)
        {
            switch (world)
            {
                // Core covers levels 0 to 19, and each list starts with LevelEnd. Neighbouring
                // levels often repeat a list; levels 7 and 8, for example, are identical to 6.
                case World.Core:
                    switch (level)
                    {
                        // With only LevelEnd listed, every other grid icon is drawn at 30% opacity
                        // for this level.
                        case 0:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            };
                        case 1:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            };
                        case 2:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            };
                        case 3:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            };
                        // Level 4 adds Spikes, so LevelEnd, Circle and Spikes are lit in the grid
                        // and the rest are dimmed.
                        case 4:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            };
                        case 5:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            };
                        case 6:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Saw,
                            Icons.Spikes,
                            };
                        case 7:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Saw,
                            Icons.Spikes,
                            };
                        case 8:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Saw,
                            Icons.Spikes,
                            };
                        // SlideWall first appears at level 9. Level 11 lists DeathBall in its
                        // place, and SlideWall returns at 13.
                        case 9:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Saw,
                            Icons.SlideWall,
                            Icons.Spikes,
                            };
                        case 10:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Saw,
                            Icons.SlideWall,
                            Icons.Spikes,
                            };
                        case 11:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Saw,
                            Icons.DeathBall,
                            Icons.Spikes,
                            };
                        case 12:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Saw,
                            Icons.DeathBall,
                            Icons.JumpSpot,
                            Icons.Spikes,
                            };
                        case 13:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Saw,
                            Icons.JumpSpot,
                            Icons.SlideWall,
                            Icons.Spikes,
                            };
                        // Circle is not listed at levels 14, 15 and 17, so its grid icon is dimmed
                        // there; it is lit again at 16, 18 and 19.
                        case 14:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.DeathBall,
                            Icons.Saw,
                            Icons.JumpSpot,
                            Icons.SpikeShooter,
                            Icons.Spikes,
                            };
                        case 15:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Saw,
                            Icons.JumpSpot,
                            Icons.SpikeShooter,
                            Icons.Spikes,
                            Icons.SlideWall,
                            };
                        case 16:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Saw,
                            Icons.JumpSpot,
                            Icons.DoubleJump,
                            Icons.Spikes,
                            Icons.Circle,
                            };
                        case 17:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Saw,
                            Icons.JumpSpot,
                            Icons.DoubleJump,
                            Icons.Spikes,
                            Icons.DeathBall,
                            };
                        // The two final Core levels list nine icons each, the most in this world.
                        // Their order still does not change where any icon appears.
                        case 18:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Saw,
                            Icons.JumpSpot,
                            Icons.DoubleJump,
                            Icons.Spikes,
                            Icons.Seeker,
                            Icons.Shield,
                            Icons.SlideWall,
                            Icons.Circle,
                            };
                        case 19:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Saw,
                            Icons.JumpSpot,
                            Icons.DoubleJump,
                            Icons.Spikes,
                            Icons.Seeker,
                            Icons.Shield,
                            Icons.SpikeShooter,
                            Icons.Circle,
                            };
                    }
                    // Reached only when level has no Core case. The break leaves the outer switch
                    // for the fallback return.
                    break;
                // HardCore also covers levels 0 to 19, but level 0 already lists six icons instead
                // of starting from LevelEnd alone.
                case World.HardCore:
                    switch (level)
                    {
                        case 0:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.DoubleJump,
                            Icons.SlideWall,
                            };
                        case 1:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.SlideWall,
                            };
                        case 2:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.DeathBall,
                            Icons.Spikes,
                            Icons.SpikeShooter,
                            Icons.JumpSpot,
                            Icons.DoubleJump,
                            };
                        case 3:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.DeathBall,
                            Icons.DoubleJump,
                            Icons.JumpSpot,
                            };
                        case 4:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.DeathBall,
                            };
                        case 5:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.SpikeShooter,
                            Icons.SlideWall
                            };
                        case 6:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Saw,
                            Icons.SpikeShooter,
                            Icons.DoubleJump,
                            };
                        case 7:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.DeathBall,
                            Icons.DoubleJump,
                            Icons.SpikeShooter,
                            };
                        case 8:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.JumpSpot,
                            Icons.DoubleJump,
                            };
                        case 9:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.DoubleJump,
                            Icons.JumpSpot,
                            };
                        case 10:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.JumpSpot,
                            Icons.DoubleJump,
                            Icons.Seeker,
                            Icons.Shield,
                            };
                        case 11:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.DoubleJump,
                            Icons.JumpSpot,
                            Icons.SlideWall,
                            };

                        case 12:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.JumpSpot,
                            Icons.DoubleJump,
                            Icons.DeathBall,
                            };

                        case 13:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.SlideWall,
                            Icons.JumpSpot,
                            Icons.DoubleJump,
                            Icons.SpikeShooter,
                            Icons.Seeker,
                            };
                        case 14:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.SpikeShooter,
                            Icons.JumpSpot,
                            Icons.DoubleJump,
                            Icons.Seeker,
                            };
                        case 15:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.DoubleJump,
                            Icons.DeathBall,
                            };
                        case 16:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.DoubleJump,
                            };
                        case 17:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.DoubleJump,
                            Icons.DeathBall,
                            Icons.JumpSpot,
                            Icons.Seeker,
                            Icons.SlideWall,
                            };
                        // Level 18 is the only HardCore list that includes TrapButton.
                        case 18:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.JumpSpot,
                            Icons.DoubleJump,
                            Icons.Seeker,
                            Icons.Shield,
                            Icons.TrapButton
                            };
                        case 19:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.DoubleJump,
                            Icons.Shield,
                            Icons.Seeker,
                            Icons.JumpSpot,
                            Icons.DeathBall,
                            };
                    }
                    // As in Core, a level outside 0 to 19 falls through to the fallback.
                    break;
                // Puzzle has cases only for levels 0 to 9, so levels 10 and above return the
                // fallback. TrapButton is lit in every Puzzle level except 8.
                case World.Puzzle:
                    switch (level)
                    {
                        case 0:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.TrapButton,
                            };
                        case 1:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Saw,
                            Icons.TrapButton,
                            };
                        case 2:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.TrapButton,
                            };
                        case 3:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.TrapButton,
                            };
                        case 4:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.TrapButton,
                            Icons.SpikeShooter,
                            Icons.DeathBall
                            };
                        case 5:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.TrapButton,
                            Icons.JumpSpot,
                            Icons.DoubleJump,
                            Icons.Seeker,
                            Icons.Shield
                            };
                        case 6:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.TrapButton,
                            };
                        case 7:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.TrapButton,
                            Icons.JumpSpot
                            };
                        // Level 8 is the only Puzzle list without Circle or TrapButton, so both of
                        // those grid icons are dimmed for it.
                        case 8:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Seeker,
                            Icons.Saw,
                            Icons.JumpSpot,
                            Icons.Shield
                            };
                        case 9:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.TrapButton,
                            Icons.DoubleJump,
                            Icons.DeathBall,
                            Icons.Seeker,
                            Icons.Shield
                            };
                    }
                    break;
                // Blueprint is the only world whose lists use Tesla, PressurePlate and
                // SpikeCircle. It draws them from the B_TrapIcons sprites loaded in Awake, so that
                // set must follow the enum order too.
                case World.Blueprint:
                    switch (level)
                    {
                        // Level 0 lists LevelEnd last, but the grid still places it at its enum
                        // position because Initialize only tests membership.
                        case 0:
                            return new Icons[]
                            {
                            Icons.Spikes,
                            Icons.JumpSpot,
                            Icons.Tesla,
                            Icons.Circle,
                            Icons.LevelEnd,
                            };
                        case 1:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.TrapButton,
                            Icons.Tesla,
                            };
                        case 2:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.JumpSpot,
                            Icons.Saw,
                            Icons.DoubleJump,
                            Icons.Tesla,
                            };
                        case 3:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Saw,
                            Icons.PressurePlate,
                            Icons.JumpSpot,
                            Icons.Tesla,
                            };
                        case 4:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.JumpSpot,
                            Icons.Saw,
                            Icons.PressurePlate,
                            };
                        case 5:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.PressurePlate,
                            Icons.JumpSpot,
                            Icons.DeathBall,
                            };
                        case 6:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.DeathBall,
                            Icons.Saw,
                            Icons.PressurePlate,
                            Icons.JumpSpot,
                            Icons.Tesla,
                            Icons.DoubleJump,
                            };
                        case 7:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Tesla,
                            Icons.Spikes,
                            Icons.TrapButton,
                            Icons.SpikeShooter,
                            Icons.DoubleJump,
                            Icons.JumpSpot,
                            };
                        case 8:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Saw,
                            Icons.PressurePlate,
                            Icons.DoubleJump,
                            Icons.JumpSpot,
                            };
                        case 9:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Saw,
                            Icons.Spikes,
                            Icons.TrapButton,
                            Icons.PressurePlate,
                            Icons.JumpSpot,
                            Icons.Circle,
                            };
                        case 10:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.SpikeShooter,
                            Icons.Spikes,
                            Icons.JumpSpot,
                            Icons.Saw,
                            Icons.PressurePlate,
                            Icons.DoubleJump,
                            };
                        case 11:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Saw,
                            Icons.PressurePlate,
                            Icons.JumpSpot,
                            Icons.DoubleJump,
                            Icons.Tesla,
                            };
                        case 12:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Saw,
                            Icons.PressurePlate,
                            Icons.SlideWall,
                            Icons.JumpSpot,
                            Icons.Spikes,
                            };
                        // SpikeCircle appears only at Blueprint levels 13, 14 and 19.
                        case 13:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.SpikeCircle,
                            Icons.Spikes,
                            Icons.DoubleJump,
                            Icons.JumpSpot,
                            };
                        case 14:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Tesla,
                            Icons.PressurePlate,
                            Icons.JumpSpot,
                            Icons.SpikeCircle,
                            Icons.DoubleJump,
                            };
                        case 15:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Circle,
                            Icons.Spikes,
                            Icons.Saw,
                            Icons.DoubleJump,
                            Icons.PressurePlate,
                            Icons.JumpSpot,
                            };
                        case 16:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Saw,
                            Icons.JumpSpot,
                            Icons.Tesla,
                            Icons.DoubleJump,
                            Icons.SpikeShooter,
                            };
                        case 17:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Seeker,
                            Icons.JumpSpot,
                            Icons.DoubleJump,
                            Icons.Shield,
                            Icons.Tesla,
                            };
                        case 18:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.Spikes,
                            Icons.Tesla,
                            Icons.PressurePlate,
                            Icons.JumpSpot,
                            Icons.Seeker,
                            Icons.Saw,
                            Icons.DoubleJump,
                            Icons.SpikeShooter,
                            };
                        case 19:
                            return new Icons[]
                            {
                            Icons.LevelEnd,
                            Icons.SpikeCircle,
                            Icons.Spikes,
                            Icons.PressurePlate,
                            Icons.Tesla,
                            Icons.JumpSpot,
                            Icons.Seeker,
                            Icons.TrapButton,
                            };
                    }
                    // Blueprint levels outside 0 to 19 also end here and use the fallback.
                    break;
            }
            // Fallback for unmatched worlds and levels: only Circle is lit. Unlike every table
            // entry it omits LevelEnd, so LevelEnd is dimmed as well.
            return new Icons[]
            {
                Icons.Circle,
            };
        }
    }
}
