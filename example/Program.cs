/*
 * Builds a scene from the first argument, which defaults to "Global", and then runs a text loop
 * over standard input until the input ends or a "quit" line comes. Each line is split into a
 * command word and the rest. Any exception a command throws is printed as "error:", and the loop
 * goes on. Most commands act and then run three Host.Frame calls, while "wait" hands its seconds
 * to Host.Run. "show" lists the active gwn_/win_ windows and then every Host.drawn entry.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>The start: builds the named scene, runs frames and takes commands from standard input.</summary>
    public static class Program
    {
        const string Usage = "commands: show | click <caption or object> | key <KeyCode> | axis <name> <value> | type <object> <text> | wait <seconds> | load <scene> | quit";

        public static int Main(string[] args)
        {
            // An unknown scene name ends the program with exit code 1 before anything is
            // registered or built.
            string scene = args.Length > 0 ? args[0] : "Global";
            if (Array.IndexOf(Scenes.Names, scene) < 0)
            {
                Console.WriteLine("unknown scene: " + scene + "; scenes: " + string.Join(" ", Scenes.Names));
                return 1;
            }
            // PlayerPrefs keep the saved game in the working directory, as the engine keeps them past the program.
            PlayerPrefs.file = "playerprefs.txt";
            // Scenes are registered before the first Application.LoadLevel call names one.
            Scenes.Register();
            Application.LoadLevel(scene);
            Frames(3);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // The count of 2 keeps the argument whole with its inner spaces, so "type name
                // hello world" gives "type" and "name hello world".
                string[] p = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                if (p.Length == 0 || p[0].StartsWith("#")) continue;
                if (p[0] == "quit") break;
                // The catch covers bad arguments too, such as an unknown KeyCode in Enum.Parse or
                // a number float.Parse rejects.
                try { Command(p[0], p.Length > 1 ? p[1].Trim() : ""); }
                catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            }
            return 0;
        }

        static void Command(string cmd, string arg)
        {
            string[] two = arg.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            switch (cmd)
            {
                case "show": Show(); break;
                case "click":
                    Host.Click(arg);
                    Host.Frame();
                    // One frame runs before last_click_done is read, so the check sees the result
                    // of that frame.
                    if (!Host.last_click_done) Console.WriteLine("no such button: " + arg);
                    Frames(3);
                    break;
                case "key": Input.Press(Enum.Parse<KeyCode>(arg, true)); Frames(3); break;
                case "axis":
                    // Cutting at the last space lets an axis name hold spaces: "Mouse X 0.5" gives
                    // the name "Mouse X" and the value 0.5. With no space, cut is -1 and Substring
                    // throws, which the loop prints as an error.
                    int cut = arg.LastIndexOf(' ');
                    Input.SetAxis(arg.Substring(0, cut).Trim(), float.Parse(arg.Substring(cut + 1), CultureInfo.InvariantCulture));
                    Frames(3);
                    break;
                case "type": Host.Type(two[0], two.Length > 1 ? two[1] : ""); Frames(3); break;
                case "wait": Host.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
                case "load":
                    // An unknown scene only prints a message, and the current scene stays loaded.
                    if (Array.IndexOf(Scenes.Names, arg) < 0) { Console.WriteLine("unknown scene: " + arg); break; }
                    Application.LoadLevel(arg);
                    Frames(3);
                    break;
                default: Console.WriteLine(Usage); break;
            }
        }

        static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Host.Frame();
        }

        /// <summary>Prints the open windows, then what the last frame drew.</summary>
        static void Show()
        {
            // A GameObject with several window behaviours is printed once, because Add returns
            // false on the second one.
            HashSet<GameObject> seen = new HashSet<GameObject>();
            foreach (Object o in Object.FindObjectsOfType(typeof(MonoBehaviour)))
            {
                MonoBehaviour b = o as MonoBehaviour;
                // A failed cast gives an empty type name, which matches neither prefix.
                string type = b == null ? "" : b.GetType().Name;
                if ((type.StartsWith("gwn_") || type.StartsWith("win_")) && b.gameObject.activeInHierarchy && seen.Add(b.gameObject))
                    Console.WriteLine("window: " + b.gameObject.name);
            }
            foreach (Host.Drawn d in Host.drawn)
            {
                // Newlines become spaces so each drawn item stays on one output line, and null
                // text prints as empty.
                string text = (d.text ?? "").Replace('\n', ' ');
                if (d.kind == "toggle") text += d.value ? " (on)" : " (off)";
                Console.WriteLine(d.kind + " [" + d.owner + "] " + text);
            }
        }
    }
}
