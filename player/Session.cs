/*
 * Drives the game without an engine. The constructor points saves at the given folder, prints
 * notices and cross-promotion events, loads the scene and runs one frame. Execute turns each typed
 * command into mouse or key input and steps fixed 1/60 s frames, stopping when the application
 * quits. PrintScreen reads the state stack back as text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Plays the engine's part: loads the scene, runs frames at 60 a second of game time, takes typed
    /// commands and prints the screen. The tests drive the game through it too.
    /// </summary>
    public class Session
    {
        /// <summary>
        /// Fixed game-time step per frame; wait converts seconds with it, so "wait 0.5" runs
        /// round(0.5 / (1/60)) = 30 frames.
        /// </summary>
        const float FrameTime = 1f / 60f;
        readonly TextWriter output;

        public bool Quit => Application.isQuitting;

        public Session(string saveFolder, TextWriter output)
        {
            this.output = output;
            Directory.CreateDirectory(saveFolder);
            // A relative folder such as the default "save" is resolved once, against the current
            // directory.
            Application.persistentDataPath = Path.GetFullPath(saveFolder);
            StandIn.Notice += text => output.WriteLine("* " + text);
            FenvaZo.CrossPromoEvents.ShowEvent += () => output.WriteLine("* cross promotion shown");
            FenvaZo.CrossPromoEvents.HideEvent += () => output.WriteLine("* cross promotion hidden");
            Resources.LoadScene("scene");
            EngineLoop.Frame(FrameTime);
        }

        /// <summary>Runs one typed command; unknown commands are answered with the list of commands.</summary>
        public void Execute(string line)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines, and lines whose first word starts with "#", are skipped.
            if (words.Length == 0 || words[0].StartsWith("#")) return;
            switch (words[0])
            {
                // A tap whose first argument does not parse as a number names an object instead:
                // "tap play 2" taps the centre of the second object named play in the top state,
                // and N defaults to 1.
                case "tap" when !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out _):
                    Tap(Centre(words[1], words.Length > 2 ? int.Parse(words[2]) : 1));
                    break;
                case "tap":
                    Tap(Point(words));
                    break;
                case "press":
                    MoveTo(Point(words));
                    Input.PressMouse();
                    Frames(1);
                    break;
                case "move":
                    MoveTo(Point(words));
                    Frames(1);
                    break;
                case "release":
                    MoveTo(Point(words));
                    Input.ReleaseMouse();
                    Frames(1);
                    break;
                // Press and release land on separate frames. Other key forms match no case and
                // print the command list.
                case "key" when words.Length == 2:
                    Input.PressKey(words[1]);
                    Frames(1);
                    Input.ReleaseKey(words[1]);
                    Frames(1);
                    break;
                case "key" when words.Length == 3 && words[1] == "down":
                    Input.PressKey(words[2]);
                    Frames(1);
                    break;
                case "key" when words.Length == 3 && words[1] == "up":
                    Input.ReleaseKey(words[2]);
                    Frames(1);
                    break;
                case "wait":
                    Frames((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime));
                    break;
                case "screen":
                    PrintScreen();
                    break;
                default:
                    output.WriteLine("commands: tap X Y | tap NAME [N] | press X Y | move X Y | release X Y | key escape | key down|up a | wait SECONDS | screen");
                    break;
            }
        }

        void Frames(int count)
        {
            // Stops early once the game quits, so a long wait ends with the session.
            for (int i = 0; i < count && !Quit; i++) EngineLoop.Frame(FrameTime);
        }

        static Vector2 Point(string[] words) =>
            new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));

        /// <summary>The game's space (1000 wide, origin at the centre) in screen pixels.</summary>
        static void MoveTo(Vector2 p)
        {
            // One game unit is Screen.width/1000 pixels, with the origin at the screen centre and
            // y not flipped. On a 500×800 screen, (100, -200) gives scale 0.5 and the pixel (300,
            // 300).
            float scale = Screen.width / 1000f;
            Input.SetMouse(new Vector2(p.x * scale + Screen.width / 2f, p.y * scale + Screen.height / 2f));
        }

        void Tap(Vector2 p)
        {
            MoveTo(p);
            Input.PressMouse();
            // The release comes one frame after the press, so each reaches the game on a frame of
            // its own.
            Frames(1);
            Input.ReleaseMouse();
            Frames(1);
        }

        static IEnumerable<Transform> StateRoots()
        {
            var all = GameObject.Find("all_states");
            // The children of all_states come in hierarchy order, bottom state first; with no such
            // object there are no states.
            return all == null ? Enumerable.Empty<Transform>() : all.transform.Cast<Transform>();
        }

        /// <summary>The centre of the named active object of the top state (the index-th of that name).</summary>
        Vector2 Centre(string name, int index)
        {
            var top = StateRoots().LastOrDefault() ?? throw new InvalidOperationException("no state");
            // The search includes the top root itself and, as GetComponentsInChildren does by
            // default, only active objects. An index of 0 or less acts as 1.
            var found = top.GetComponentsInChildren<Transform>().Where(t => t.name == name).Skip(index - 1).FirstOrDefault()
                ?? throw new ArgumentException("no object " + name + " " + index + " on " + top.name);
            // A sprite's bounds centre is used when there is one, since the sprite may sit away
            // from its transform's position.
            var renderer = found.GetComponentsInChildren<SpriteRenderer>().FirstOrDefault();
            return renderer != null ? (Vector2)renderer.bounds.center : (Vector2)found.position;
        }

        /// <summary>The stack of states, bottom to top, and the readable texts of each by their objects' names.</summary>
        void PrintScreen()
        {
            var roots = StateRoots().ToList();
            output.WriteLine("states: " + string.Join(" > ", roots.Select(r => r.name)));
            foreach (var root in roots)
            {
                output.WriteLine("[" + root.name + "]");
                foreach (var t in root.GetComponentsInChildren<Transform>())
                {
                    string text = null;
                    var label = t.GetComponent<Text>();
                    // A label that is inactive, disabled or faded to alpha 0.05 or below counts as
                    // hidden. A TextMesh on the same object overrides the label's text and is
                    // checked only by alpha.
                    if (label != null && label.isActiveAndEnabled && label.color.a > 0.05f) text = label.text;
                    var mesh = t.GetComponent<TextMesh>();
                    if (mesh != null && mesh.color.a > 0.05f) text = mesh.text;
                    // Line breaks become " / " so each object prints on one line.
                    if (!string.IsNullOrWhiteSpace(text)) output.WriteLine("  " + t.name + ": " + text.Replace("\n", " / "));
                }
            }
        }
    }
}
