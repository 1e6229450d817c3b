// The example host: does the Unity player's part. It registers the scenes, loads scene 0, runs the frame loop
// in real time, and turns the commands typed on standard input into the player's mouse, keys and buttons.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Program
    {
        public static void Main()
        {
            // Only the entry point is public; it drives the scene through Host, and Run, Press and
            // Show are the steps each typed command turns into.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Scenes.Register();
            Host.Load(0);
            var lines = new BlockingCollection<string>();
            // Console.ReadLine blocks, so a background thread queues each line; when input ends it
            // queues "quit" so the loop stops rather than waiting forever.
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) lines.Add(line);
                lines.Add("quit");
            }) { IsBackground = true }.Start();

            var clock = Stopwatch.StartNew();
            double last = 0;
            IEnumerator<float> command = null;
            float resume = 0;
            while (!Host.quitting)
            {
                // Each pass sleeps about 15 ms, then advances one frame by the real time since the
                // last, e.g. a 17 ms pass gives a 0.017 s frame.
                Thread.Sleep(15);
                double now = clock.Elapsed.TotalSeconds;
                Host.Frame((float)(now - last));
                last = now;
                // While a command waits, frames keep running, so the game animates during "wait 2"
                // until Host.time reaches resume.
                if (command != null && Host.time < resume) continue;
                // MoveNext runs the command to its next yield, whose seconds set the next resume
                // point; when it ends, this pass takes the next queued line, whose first step runs
                // a frame later.
                if (command != null && command.MoveNext()) { resume = Host.time + command.Current; continue; }
                command = lines.TryTake(out var next) ? Run(next).GetEnumerator() : null;
            }
        }

        /// <summary>One command; each value yielded is the game time to let pass before its next step.</summary>
        public static IEnumerable<float> Run(string line)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) yield break;
            // A missing word reads as "", so short commands fail in Find or TryParse with a
            // message instead of an index error.
            string arg(int i) => words.Length > i ? words[i] : "";
            switch (words[0])
            {
                case "click":
                case "rclick":
                case "hold":
                    // Find prints why when nothing matches.
                    if ((Host.pointer = Find(arg(1))) == null) yield break;
                    float held = 0;
                    if (words[0] == "hold" && !float.TryParse(arg(2), out held)) { Console.WriteLine("no seconds " + arg(2)); yield break; }
                    int button = words[0] == "rclick" ? 1 : 0;
                    // A click holds for zero seconds, so the release comes one frame after the
                    // press, and the last yield gives the script a frame to see the release.
                    Host.MouseDown(button);
                    yield return held;
                    Host.MouseUp(button);
                    yield return 0;
                    break;
                case "key":
                    // KeyCode names such as "Space" parse case-sensitively.
                    if (!Enum.TryParse(arg(1), out KeyCode key)) { Console.WriteLine("no key " + arg(1)); yield break; }
                    Host.KeyDown(key);
                    yield return 0;
                    Host.KeyUp(key);
                    yield return 0;
                    break;
                case "type":
                    var field = Find(arg(1))?.GetComponent<InputField>();
                    // Words after the name are joined by single spaces, so runs of spaces
                    // collapse.
                    if (field != null) field.text = string.Join(" ", words.Skip(2));
                    break;
                case "toggle":
                    var toggle = Find(arg(1))?.GetComponent<Toggle>();
                    // Any word but "on" turns the toggle off.
                    if (toggle != null) toggle.isOn = arg(2) == "on";
                    break;
                case "press":
                    Press(arg(1), words.Skip(2).ToArray());
                    yield return 0;
                    break;
                case "wait":
                    if (!float.TryParse(arg(1), out var seconds)) { Console.WriteLine("no seconds " + arg(1)); yield break; }
                    yield return seconds;
                    break;
                case "show":
                    Console.WriteLine(Show());
                    break;
                case "pause":
                case "resume":
                    Host.Pause(words[0] == "pause");
                    yield return 0;
                    break;
                case "quit":
                    Host.Quit();
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }

        static GameObject Find(string name)
        {
            // Inactive objects are skipped, and the message tells an inactive object from an
            // absent one.
            var go = Host.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
            if (go == null) Console.WriteLine(Host.Objects.Any(o => o.name == name) ? name + " is not active" : "no " + name);
            return go;
        }

        /// <summary>A UI button's onClick: Component.Method with its arguments.</summary>
        public static void Press(string target, string[] args)
        {
            // Without a dot, Math.Max gives an empty type name that matches nothing, so the
            // command prints "no".
            var dot = target.IndexOf('.');
            var component = Host.Objects.Where(o => o.activeInHierarchy).SelectMany(Host.ComponentsOf)
                .FirstOrDefault(c => c.GetType().Name == target.Substring(0, Math.Max(dot, 0)));
            // Methods match by name and argument count, private ones too; of overloads with the
            // same count the first found wins.
            var method = component?.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == target.Substring(dot + 1) && m.GetParameters().Length == args.Length);
            if (method == null) { Console.WriteLine("no " + target); return; }
            // Each word is converted to its parameter type, e.g. "3" to int 3; an exception thrown
            // inside the method arrives wrapped and is logged as the game's own error, while
            // conversion failures print "no".
            try { method.Invoke(component, method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType)).ToArray()); }
            catch (System.Reflection.TargetInvocationException e) { UnityEngine.Debug.Log(e.InnerException); }
            catch (Exception e) { Console.WriteLine("no " + target + " " + string.Join(" ", args) + ": " + e.Message); }
        }

        /// <summary>The scene's name, then each active object's non-empty text as `name: text`.</summary>
        public static string Show()
        {
            var lines = new List<string> { "== " + Host.sceneName + " ==" };
            foreach (var go in Host.Objects.Where(o => o.activeInHierarchy))
            {
                var mesh = go.GetComponent<TextMesh>();
                // A TextMesh counts only while its MeshRenderer is enabled; otherwise a UI Text,
                // then an InputField, supplies the text.
                var text = mesh != null && go.GetComponent<MeshRenderer>().enabled ? mesh.text : go.GetComponent<Text>()?.text ?? go.GetComponent<InputField>()?.text;
                // Newlines become " / " so each object stays on one output line.
                if (!string.IsNullOrEmpty(text)) lines.Add(go.name + ": " + text.Replace("\n", " / "));
            }
            return string.Join(Environment.NewLine, lines);
        }
    }
}
