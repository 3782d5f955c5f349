/*
 * Stand-in for Unity's player on a device: it loads the scene the start builds, then runs frames
 * and takes a person's taps as typed commands, one a line:
 *   show [PATH]      the active objects under PATH (all, without one), with what a person sees
 *   click PATH       taps that Button; refused when it is not active, or when an active Image
 *                    with raycastTarget on is a later sibling of it or of one of its ancestors
 *   wait SECONDS     runs frames for that long
 *   key escape       holds Escape (Android's Back) for one frame
 *   pause / resume   sends OnApplicationPause(true / false)
 *   quit             quits through Application.Quit
 * PATH is slash-separated names from a root object; #N picks the N-th child (0-based). Every
 * command but wait is followed by one frame, unless the game quit. Tests step frames with a fixed
 * deltaTime instead of real time.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandIn
{
    public static class Player
    {
        // Set for tests: every frame then lasts this long, in game time, and no real time passes.
        public static float FixedDeltaTime;

        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double lastFrame;

        public static bool Quit { get { return Engine.quitRequested; } }

        // Builds a scene: the objects made in build are woken together once it returns, as when
        // Unity loads a scene.
        public static void LoadScene(string name, Action build)
        {
            Engine.BeginLoad(name);
            try
            {
                build();
            }
            finally
            {
                Engine.EndLoad();
            }
            Frame();
            Frame();
        }

        // Destroys the scene, as when the game is closed, so that it can be started again.
        public static void Unload() { Engine.Unload(); }

        public static void Frame()
        {
            double now = clock.Elapsed.TotalSeconds;
            float dt = FixedDeltaTime > 0f ? FixedDeltaTime : (float)Math.Min(now - lastFrame, 0.333);
            lastFrame = now;
            Engine.Frame(dt);
        }

        public static void Wait(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end && !Quit)
            {
                if (FixedDeltaTime <= 0f) Thread.Sleep(15);
                Frame();
            }
        }

        // Reads commands until quit or the end of the input, running frames in real time between them.
        public static void Run(TextReader input, TextWriter output)
        {
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();
            lastFrame = clock.Elapsed.TotalSeconds;
            while (!Quit && !lines.IsCompleted)
            {
                string line;
                if (lines.TryTake(out line, 15)) output.Write(Execute(line));
                else Frame();
            }
        }

        public static string Execute(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return string.Empty;
            string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
            string result;
            switch (words[0])
            {
                case "show": result = Show(arg); break;
                case "click": result = Click(arg); break;
                case "wait":
                    Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                    return string.Empty;
                case "key":
                    if (arg != "escape") return "unknown key: " + arg + "\n";
                    Input.Hold(KeyCode.Escape);
                    result = string.Empty;
                    break;
                case "pause": Engine.SendToAll("OnApplicationPause", true); result = string.Empty; break;
                case "resume": Engine.SendToAll("OnApplicationPause", false); result = string.Empty; break;
                case "quit": Application.Quit(); result = string.Empty; break;
                default: return "unknown command: " + words[0] + " (show, click, wait, key escape, pause, resume, quit)\n";
            }
            if (!Quit) Frame();
            return result;
        }

        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            GameObject root = Engine.roots.FirstOrDefault(r => r.name == parts[0] && r.activeSelf) ?? Engine.roots.FirstOrDefault(r => r.name == parts[0]);
            Transform current = root == null ? null : root.transform;
            foreach (string part in parts.Skip(1))
            {
                if (current == null) return null;
                int index;
                if (part.StartsWith("#") && int.TryParse(part.Substring(1), out index))
                {
                    current = index < current.childCount ? current.GetChild(index) : null;
                }
                else
                {
                    Transform[] named = current.children.Where(c => c.name == part).ToArray();
                    current = named.FirstOrDefault(c => c.gameObject.activeSelf) ?? named.FirstOrDefault();
                }
            }
            return current == null ? null : current.gameObject;
        }

        public static string Show(string path)
        {
            StringBuilder text = new StringBuilder();
            if (path.Length == 0)
            {
                foreach (GameObject root in Engine.roots.Where(r => r.activeSelf)) Describe(root, 0, text);
                return text.ToString();
            }
            GameObject target = Find(path);
            if (target == null) return "not found: " + path + "\n";
            if (!target.activeInHierarchy) return path + " is not active\n";
            Describe(target, 0, text);
            return text.ToString();
        }

        static void Describe(GameObject obj, int depth, StringBuilder text)
        {
            text.Append(' ', depth * 2).Append(obj.name);
            foreach (Component c in obj.components)
            {
                string seen = Seen(c);
                if (seen != null) text.Append("  ").Append(seen);
            }
            text.Append('\n');
            foreach (Transform child in obj.transform.children.Where(c => c.gameObject.activeSelf)) Describe(child.gameObject, depth + 1, text);
        }

        static string Seen(Component c)
        {
            if (c is Text t) return "Text \"" + t.text.Replace("\n", "⏎") + "\"";
            if (c is Image i) return "Image " + (i.material.mainTexture != null ? i.material.mainTexture.name : i.sprite != null ? i.sprite.name : "-");
            if (c is RawImage r) return "RawImage " + (r.texture != null ? r.texture.name : "-");
            if (c is Slider s) return "Slider " + s.value.ToString("0.#", CultureInfo.InvariantCulture);
            if (c is Button) return "[Button]";
            if (c is Animator a)
            {
                string bools = string.Join(" ", a.bools.Select(b => b.Key + "=" + b.Value));
                return "Animator" + (bools.Length > 0 ? " " + bools : string.Empty) + (a.triggers.Count > 0 ? " last=" + a.triggers.Last() + " x" + a.triggers.Count : string.Empty);
            }
            if (c is AudioSource au && au.clip != null)
            {
                return "AudioSource " + au.clip.name + (au.isPlaying ? " playing" : " stopped") + (au.loop ? " loop" : string.Empty)
                    + " pitch=" + au.pitch.ToString("0.##", CultureInfo.InvariantCulture);
            }
            return null;
        }

        public static string Click(string path)
        {
            GameObject target = Find(path);
            Button button = target == null ? null : target.GetComponent<Button>();
            if (button == null) return "refused: no button at " + path + "\n";
            if (!target.activeInHierarchy) return "refused: " + path + " is not active\n";
            for (Transform t = target.transform; t.parent != null; t = t.parent)
            {
                foreach (Transform later in t.parent.children.Skip(t.parent.children.IndexOf(t) + 1))
                {
                    Image cover = later.GetComponent<Image>();
                    if (cover != null && cover.raycastTarget && cover.enabled && later.gameObject.activeInHierarchy)
                    {
                        return "refused: " + path + " is covered by " + later.name + "\n";
                    }
                }
            }
            Engine.Guard(button.onClick.Invoke);
            return string.Empty;
        }

        // What the game logged, and the exceptions it stepped over, for tests.
        public static string[] Log { get { return UnityEngine.Debug.lines.ToArray(); } }
        public static Exception[] Exceptions { get { return Engine.exceptions.ToArray(); } }
    }
}
