/*
 * Runs the game headless from typed commands. Main registers the scenes, loads the title scene,
 * runs the engine for 1 s, then reads standard input one line at a time. Each line is trimmed and
 * any part after '#' is dropped, then Execute handles it. Execute dispatches on the first word and
 * finds named objects through WithObject and Locate. Most commands then advance the engine 0.1 s,
 * so listeners have run before the reply is printed. Look writes the active hierarchy and the
 * game's numbers as indented text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The host: starts the game on the title scene and plays the engine's part, reading the player's
    /// typed commands one a line (see README.md).
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Scenes.Register();
            Engine.LoadScene("_TITLE");
            Engine.Run(1f);
            string line;
            // QuitRequested is tested before each read, so a command that asks the engine to quit
            // ends the loop on the next pass; end of input (ReadLine returns null) ends it too.
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                int comment = line.IndexOf('#');
                // For example, "tap Button_Play  # start" becomes "tap Button_Play"; a line
                // holding only a comment becomes empty and is skipped.
                line = (comment >= 0 ? line.Substring(0, comment) : line).Trim();
                if (line.Length == 0)
                    continue;
                if (line == "quit")
                    break;
                // Any exception from a command is printed as one "error:" line and the loop goes
                // on, for example a missing argument, a bad number or an unknown key name.
                try
                {
                    Console.WriteLine(Execute(line));
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
            }
        }

        /// <summary>Runs one typed command and returns what it has to say.</summary>
        public static string Execute(string line)
        {
            // The split keeps at most two parts, the command word and everything after it, so
            // "hold Slot_0 1.5" gives "hold" and "Slot_0 1.5".
            string[] w = line.Split(' ', 2);
            string rest = w.Length > 1 ? w[1].Trim() : "";
            switch (w[0])
            {
                case "tap":
                    return WithObject(rest, go => { Engine.Tap(go); Engine.Run(0.1f); return "tapped " + go.name; });
                case "drag":
                    {
                        string[] a = rest.Split(' ');
                        // Drag needs two names; with only one, onto stays null and the reply names
                        // "(missing)".
                        GameObject from = Locate(a[0]), onto = a.Length > 1 ? Locate(a[1]) : null;
                        if (from == null || onto == null)
                            return "nothing named " + (from == null ? a[0] : (a.Length > 1 ? a[1] : "(missing)"));
                        Engine.Drag(from, onto);
                        Engine.Run(0.1f);
                        return "dragged " + from.name + " onto " + onto.name;
                    }
                case "hold":
                    {
                        // The last space separates the object name from the seconds, so "hold
                        // Slot_0 1.5" presses Slot_0, runs 1.5 s and then releases. With no space,
                        // i is -1, Substring throws, and the caller prints an error.
                        int i = rest.LastIndexOf(' ');
                        return WithObject(rest.Substring(0, i), go =>
                        {
                            Engine.Press(go);
                            Engine.Run(Number(rest.Substring(i + 1)));
                            Engine.Release(go);
                            Engine.Run(0.1f);
                            return "held " + go.name;
                        });
                    }
                case "type":
                    {
                        // The first space ends the name, so the name can't contain spaces but the
                        // text can: "type InputField_Name Ann Lee" sets "Ann Lee". With no text,
                        // the field is set to empty.
                        int i = rest.IndexOf(' ');
                        string name = i < 0 ? rest : rest.Substring(0, i), text = i < 0 ? "" : rest.Substring(i + 1);
                        return WithObject(name, go =>
                        {
                            InputField f = go.GetComponentInChildren<InputField>();
                            if (f == null)
                                return go.name + " has no input field";
                            f.text = text;
                            return "typed into " + go.name;
                        });
                    }
                case "slide":
                    {
                        // The value is the last word. The reply reads s.value back after it is
                        // set, so it shows what the slider kept, for example -80 on a -80..0
                        // slider that was given -100.
                        int i = rest.LastIndexOf(' ');
                        return WithObject(rest.Substring(0, i), go =>
                        {
                            Slider s = go.GetComponentInChildren<Slider>();
                            if (s == null)
                                return go.name + " has no slider";
                            s.value = Number(rest.Substring(i + 1));
                            Engine.Run(0.1f);
                            return "slid " + go.name + " to " + s.value.ToString(CultureInfo.InvariantCulture);
                        });
                    }
                case "key":
                    // The key name is parsed without regard to case, so "escape" and "Escape" both
                    // work; a name that is not a KeyCode throws.
                    Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                    Engine.Run(0.1f);
                    return "pressed " + rest;
                case "axis":
                    {
                        // As with hold, the last space separates the axis name from its value, for
                        // example "axis XboxLSH -1".
                        int i = rest.LastIndexOf(' ');
                        Engine.SetAxis(rest.Substring(0, i), Number(rest.Substring(i + 1)));
                        Engine.Run(0.1f);
                        return "set " + rest;
                    }
                case "button":
                    Engine.PressButton(rest);
                    Engine.Run(0.1f);
                    return "pressed " + rest;
                case "wait":
                    Engine.Run(Number(rest));
                    return "waited " + rest + " s";
                case "look":
                    return Look();
                default:
                    return "unknown command: " + w[0] + " (tap, drag, hold, type, slide, key, axis, button, wait, look, quit)";
            }
        }

        /// <summary>
        /// The invariant culture makes "0.5" parse the same in every locale; "0,5" does not parse
        /// as one half.
        /// </summary>
        static float Number(string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The action runs only when the name resolves, otherwise the reply says nothing was found.
        /// </summary>
        static string WithObject(string name, Func<GameObject, string> act)
        {
            GameObject go = Locate(name);
            return go == null ? "nothing named " + name : act(go);
        }

        /// <summary>An active object by name or path.</summary>
        public static GameObject Locate(string name)
        {
            // GameObject.Find sees only active objects, and a name containing '/' is taken as a
            // path through the hierarchy.
            return GameObject.Find(name);
        }

        /// <summary>What the screen would show: the scene, the active objects and the game's numbers.</summary>
        public static string Look()
        {
            var sb = new StringBuilder("scene " + Application.loadedLevelName + "\n");
            // Only root transforms start a walk; Describe reaches the children itself, so each
            // object is written once.
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
                Describe(t, 0, sb);
            GameLogic gl = Singleton<GameLogic>.Instance;
            // The numbers line needs GameLogic and both managers. Money is cast to int, so it is
            // cut toward zero, and 12.7 shows as 12. The wave part appears only while a wave is
            // active.
            if (gl != null && gl.coffeManager != null && gl.moneyManager != null)
                sb.Append("coffee " + gl.coffeManager.CoffeAmount + ", money " + (int)gl.moneyManager.money
                    + ", towers " + GameObject.FindGameObjectsWithTag("Tower").Length
                    + ", enemies " + GameObject.FindGameObjectsWithTag("Enemy").Length
                    + (gl.waveManager != null && gl.waveManager.ActiveWave != null ? ", wave " + gl.waveManager.ActiveWave.name : ""));
            return sb.ToString();
        }

        static void Describe(Transform t, int depth, StringBuilder sb)
        {
            // An inactive object is skipped together with its whole subtree, including active
            // children.
            if (!t.gameObject.activeSelf)
                return;
            // Each depth level indents by two spaces, so a grandchild of a root starts with four
            // spaces.
            sb.Append(new string(' ', depth * 2)).Append(t.name);
            Text text = t.GetComponent<Text>();
            if (text != null && !string.IsNullOrEmpty(text.text))
                sb.Append(" \"").Append(text.text).Append('"');
            Selectable sel = t.GetComponent<Selectable>();
            if (sel != null && !sel.interactable)
                sb.Append(" (not interactable)");
            // A world object with a Collider2D shows its position to one decimal, so (2.04, -3)
            // gives "at 2.0,-3.0". A sized UI object shows its anchored position in whole units.
            // Zero-size UI objects, as Scenes.UI makes them, show no position.
            if (!(t is RectTransform) && t.GetComponent<Collider2D>() != null)
                sb.Append(" at ").Append(t.position.x.ToString("0.0", CultureInfo.InvariantCulture)).Append(',')
                    .Append(t.position.y.ToString("0.0", CultureInfo.InvariantCulture));
            else if (t is RectTransform rt && rt.sizeDelta != Vector2.zero)
                sb.Append(" at ").Append(rt.anchoredPosition.x.ToString("0", CultureInfo.InvariantCulture)).Append(',')
                    .Append(rt.anchoredPosition.y.ToString("0", CultureInfo.InvariantCulture));
            sb.Append('\n');
            foreach (Transform c in t)
                Describe(c, depth + 1, sb);
        }
    }
}
