/*
 * Drives the game from text. Play registers the scenes, connects the platform events to the output
 * and loads the menu, then reads one command per line, hands it to Run and prints a snapshot with
 * Show after each. Run turns a command into a click, message, input, contact, placement or wait,
 * then runs a short stretch of frames so the game can react. Find and Show judge the screen the
 * same way: an object is in view when it lies inside the orthographic camera's rectangle, and
 * clickable when it has an enabled 2D collider and a script with OnMouseDown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Scripts;
using Assets.Scripts.Behaviours;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// Starts the game at the menu, then plays a player's typed commands, one a line, and prints
    /// what the player sees after each.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Seconds of frames run after a command.
        /// </summary>
        private const float CommandTime = 0.1f;

        /// <summary>
        /// The player's contacts: the message each command sends to both sides.
        /// </summary>
        private static readonly Dictionary<string, string> Contacts = new Dictionary<string, string>
        {
            { "touch", "OnTriggerEnter2D" },
            { "leave", "OnTriggerExit2D" },
            { "land", "OnCollisionEnter2D" },
            { "fall", "OnCollisionExit2D" }
        };

        /// <summary>
        /// How many entries of Engine.OpenedUrls Show has already printed; Show skips that many, so
        /// each opened URL is printed once.
        /// </summary>
        private static int _urlsShown;

        public static void Main()
        {
            // Set before Play so the game's PlayerPrefs are read from and written to a file beside
            // the program.
            Engine.PlayerPrefsFile = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
            Play(Console.In, Console.Out);
        }

        /// <summary>
        /// Plays the commands read from input up to quit, the game's own quit or the end of input;
        /// as the game ends, PlayerPrefs are written.
        /// </summary>
        public static void Play(TextReader input, TextWriter output)
        {
            // Scenes must be registered before the first LoadScene, because the menu can only be
            // built by name.
            Scenes.Register();
            Wiring.Connect(output);
            Engine.LoadScene("Menu");
            // One second of frames lets the menu wake and settle before the first snapshot is
            // printed.
            Engine.Wait(1);
            Show(output);

            string line;
            // QuitRequested is checked first, so a quit caused by the previous command ends the
            // loop without reading another line; "quit" is compared after trimming, so "  quit "
            // also stops.
            while (!Engine.QuitRequested && (line = input.ReadLine()) != null && line.Trim() != "quit")
            {
                // A failing command prints only its message and the loop goes on; the snapshot is
                // still printed, so any state a half-done command left behind is visible.
                try
                {
                    Run(line.Trim());
                }
                catch (Exception e)
                {
                    output.WriteLine("error: " + e.Message);
                }
                Show(output);
            }
            if (Engine.QuitRequested)
                output.WriteLine("the game quit");
            // Reached on every way out of the loop, including the end of input, so progress is
            // always written.
            PlayerPrefs.Save();
        }

        /// <summary>
        /// click NAME, send NAME METHOD, gui TEXT, key KEY, move -1|0|1, jump, touch|leave|land|fall
        /// NAME, place X Y, wait SECONDS, show.
        /// </summary>
        public static void Run(string command)
        {
            // Splits at the first space only, so "send Btn_Play OnMouseDown" gives "send" and
            // "Btn_Play OnMouseDown"; a command without an argument gets "".
            var parts = command.Split(new[] { ' ' }, 2);
            var argument = parts.Length > 1 ? parts[1] : "";
            switch (parts[0])
            {
                case "click":
                    var clicked = Find(argument);
                    // A click is refused for objects outside the camera's rectangle, even when
                    // they exist and are clickable.
                    if (!InView(clicked))
                        throw new ArgumentException("'" + argument + "' is not in view");
                    Engine.Send(clicked, "OnMouseDown");
                    break;
                case "send":
                    // "send" needs a name and a method; with only a name, target[1] throws, and
                    // Play prints that as an error.
                    var target = argument.Split(' ');
                    Find(target[0]).SendMessage(target[1]);
                    break;
                case "gui":
                    Engine.ClickGui(argument);
                    break;
                case "key":
                    Engine.PressKey(argument);
                    break;
                case "move":
                    // Invariant culture makes "-1" and "0.5" parse the same under any locale.
                    // PlayerBehaviour multiplies the axis by Speed, so "move 1" with Speed 5 sets
                    // the horizontal velocity to 5.
                    Engine.SetAxis("Horizontal", float.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "jump":
                    Engine.PressButton("Jump");
                    break;
                case "place":
                    // "place 3 2" puts the player at (3, 2, 0); numbers after the second are
                    // ignored, and fewer than two throw.
                    var xy = argument.Split(' ').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
                    PlayerBehaviour.Player.transform.position = new Vector3(xy[0], xy[1], 0);
                    break;
                case "wait":
                    Engine.Wait(float.Parse(argument, CultureInfo.InvariantCulture));
                    // wait and show skip the CommandTime frames below: wait has already run its
                    // own frames, and Play prints the snapshot anyway.
                    return;
                case "show":
                    return;
                default:
                    string message;
                    // Any other word must be a contact: "touch Gear" sends OnTriggerEnter2D
                    // between the player and the object Find returns for "Gear".
                    if (!Contacts.TryGetValue(parts[0], out message))
                        throw new ArgumentException("unknown command '" + parts[0] + "'");
                    Engine.Contact(PlayerBehaviour.Player.gameObject, Find(argument), message);
                    break;
            }
            // Every acting command is followed by 0.1 seconds of frames, so the snapshot shows the
            // game's reaction to it.
            Engine.Wait(CommandTime);
        }

        /// <summary>
        /// An active object by name, else by the text or sprite it shows; one in view first, then a
        /// clickable one.
        /// </summary>
        public static GameObject Find(string label)
        {
            // Every object found through its Transform, which each GameObject has.
            var all = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToList();
            // An exact name wins; what an object shows is compared only when no name matches.
            var matches = all.Where(go => go.name == label).ToList();
            if (matches.Count == 0)
                matches = all.Where(go => Shown(go) == label).ToList();
            // Matches in view sort before those out of view, then clickable before not, so an
            // in-view clickable match is taken first.
            var found = matches.OrderBy(go => InView(go) ? 0 : 1).ThenBy(go => Clickable(go) ? 0 : 1).FirstOrDefault();
            if (found == null)
                throw new ArgumentException("nothing named '" + label + "'");
            return found;
        }

        public static void Show(TextWriter output)
        {
            var camera = CameraController.Instance;
            // The header holds the scene name and camera position, then flags for disabled input
            // and a timeScale of 0, then the sound state.
            var header = "[" + Application.loadedLevelName + "] camera " + camera.transform.position.ToVector2();
            if (GameController.Instance != null && !GameController.Instance.IsInputEnabled)
                header += ", input off";
            if (Time.timeScale == 0)
                header += ", paused";
            var music = GameObject.Find("MusicPlayer");
            // The volume is rounded to a whole percent: 0.755 gives 75.5 + 0.5 = 76, floored to
            // "76%".
            header += AudioListener.pause ? " | sound off" : " | sound " + Mathf.FloorToInt(AudioListener.volume * 100 + 0.5f) + "%";
            header += music != null && music.GetComponent<AudioSource>().isPlaying ? ", music playing" : ", no music";
            output.WriteLine(header);

            var inView = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(InView).ToList();
            // A button is an in-view clickable object whose sprite is not hidden; one without a
            // SpriteRenderer still counts.
            var buttons = inView.Where(Clickable).Where(go => go.GetComponent<SpriteRenderer>() == null || go.GetComponent<SpriteRenderer>().enabled).ToList();
            // A button's own caption is shown with the button.
            var texts = inView.Where(go => !buttons.Contains(go) && (go.transform.parent == null || !buttons.Contains(go.transform.parent.gameObject)))
                .Select(go => go.GetComponent<TextMesh>()).Where(mesh => mesh != null && !string.IsNullOrEmpty(mesh.text));
            output.WriteLine("  texts: " + string.Join(" | ", texts.Select(mesh => mesh.text)));
            output.WriteLine("  buttons: " + string.Join(", ", buttons.Select(ButtonLabel)));
            // Buttons are left out because their sprites already appear in their labels; the
            // sprites line is printed only when at least one remains.
            var sprites = inView.Where(go => !buttons.Contains(go)).Select(go => go.GetComponent<SpriteRenderer>())
                .Where(r => r != null && r.enabled && r.sprite != null);
            if (sprites.Any())
                output.WriteLine("  sprites: " + string.Join(", ", sprites.Select(r => r.sprite.name + Faded(r))));
            // UI Text and Image objects are listed without the in-view test.
            foreach (var text in Object.FindObjectsOfType<Text>().Where(t => !string.IsNullOrEmpty(t.text)))
                output.WriteLine("  ui " + text.name + ": " + text.text);
            foreach (var image in Object.FindObjectsOfType<Image>().Where(i => i.sprite != null))
                output.WriteLine("  ui " + image.name + ": [" + image.sprite.name + "]");
            // A player destroyed with its scene compares equal to null, so this line appears only
            // while one exists.
            if (PlayerBehaviour.Player != null)
            {
                var player = PlayerBehaviour.Player;
                output.WriteLine("  player at {0}, velocity {1}{2}", player.transform.position.ToVector2(),
                    player.GetComponent<Rigidbody2D>().velocity, player.IsInAir ? ", in the air" : "");
            }
            foreach (var line in Engine.GuiLines)
                output.WriteLine("  gui " + line);
            foreach (var url in Engine.OpenedUrls.Skip(_urlsShown))
                output.WriteLine("  opened " + url);
            // Marks the URLs printed so far, so the next snapshot starts after them.
            _urlsShown = Engine.OpenedUrls.Count;
        }

        /// <summary>
        /// What a button is clicked by: its name, with what it shows; a copy made by the game only
        /// by what it shows.
        /// </summary>
        private static string ButtonLabel(GameObject go)
        {
            var shown = Shown(go);
            // Names ending in "(Clone)" are labelled only by what they show; any other object
            // gives its name alone when it shows nothing or shows its own name, otherwise its name
            // followed by the shown text in quotes. Scenes gives each menu button a sprite with
            // the button's own name, so Btn_Play prints as "Btn_Play".
            var label = go.name.EndsWith("(Clone)") ? shown : shown == null || shown == go.name ? go.name : go.name + " \"" + shown + "\"";
            return label + Faded(go.GetComponent<SpriteRenderer>());
        }

        private static string Faded(SpriteRenderer renderer)
        {
            // Any alpha below 1 counts, so a fade that is still running is marked too.
            return renderer != null && renderer.color.a < 1 ? " (faded)" : "";
        }

        /// <summary>
        /// What the object shows: its text, or else its sprite's name.
        /// </summary>
        private static string Shown(GameObject go)
        {
            // Text is also searched in children, so a caption child counts as what the object
            // shows; an empty text falls through to the sprite, which is only looked for on the
            // object itself.
            var text = go.GetComponentInChildren<TextMesh>();
            if (text != null && !string.IsNullOrEmpty(text.text))
                return text.text;
            var sprite = go.GetComponent<SpriteRenderer>();
            return sprite != null && sprite.sprite != null ? sprite.sprite.name : null;
        }

        private static bool Clickable(GameObject go)
        {
            var collider = go.GetComponent<Collider2D>();
            // A script counts when its type has an instance method named OnMouseDown, public or
            // not.
            return collider != null && collider.enabled
                && go.GetComponents<MonoBehaviour>().Any(script => script.GetType().GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null);
        }

        private static bool InView(GameObject go)
        {
            var camera = CameraController.Instance.GetComponent<Camera>();
            var offset = go.transform.position - camera.transform.position;
            // Half-height is orthographicSize and half-width is orthographicSize × aspect, edges
            // included, with z ignored: for size 10 and aspect 1.6, |x| ≤ 16 and |y| ≤ 10 around
            // the camera.
            return Mathf.Abs(offset.x) <= camera.orthographicSize * camera.aspect && Mathf.Abs(offset.y) <= camera.orthographicSize;
        }
    }
}
