// Stand-in for the player's screen and touch: the typed commands (show, type, click, key, focus, wait)
// that stand for what a person sees and does on the device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;

namespace LudoPlayer
{
    public class Commands
    {
        List<GameObject> listed = new List<GameObject>();
        public bool Quit;

        /// <summary>Carries out one typed command; returns what the player prints for it.</summary>
        public string Run(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            switch (words[0])
            {
                case "show": return Show();
                case "type":
                    if (words.Length < 2) return "usage: type OBJECT TEXT";
                    GameObject field = Find(words[1]);
                    if (field == null) return "no object " + words[1];
                    field.GetComponent<InputField>().text = words.Length > 2 ? words[2] : "";
                    // the field's shown text: a row button reads its row number from it (code_txt)
                    foreach (Text shown in field.GetComponents<Text>()) shown.text = field.GetComponent<InputField>().text;
                    return "";
                case "click":
                    if (words.Length < 3) return "usage: click OBJECT METHOD";
                    return Click(words[1], words[2]);
                case "key":
                    if (words.Length < 2 || !Enum.TryParse(words[1], out KeyCode key)) return "usage: key Escape";
                    Runner.PressKey(key);
                    return "";
                case "focus":
                    Runner.SetFocus(words.Length > 1 && words[1] == "on");
                    return "";
                case "quit": Quit = true; return "";
                default: return "commands: show, type OBJECT TEXT, click OBJECT METHOD, key Escape, focus on|off, wait SECONDS, quit";
            }
        }

        string Show()
        {
            listed = Runner.ActiveObjects();
            var lines = new List<string> { "scene: " + Runner.CurrentScene };
            for (int i = 0; i < listed.Count; i++)
            {
                GameObject go = listed[i];
                string text = string.Join(" | ", go.GetComponents<Component>().Select(Describe).Where(s => s != null));
                lines.Add((i + 1) + " " + go.name + (text.Length > 0 ? ": " + text : ""));
            }
            return string.Join("\n", lines);
        }

        static string Describe(Component c)
        {
            if (c is InputField f) return "[" + f.text + "]";
            if (c is Text t) return "\"" + t.text + "\"";
            if (c is Image i && i.sprite != null) return "image " + i.sprite.name;
            if (c is MonoBehaviour) return "<" + c.GetType().Name + ">";
            return null;
        }

        GameObject Find(string name)
        {
            if (int.TryParse(name, out int n) && n >= 1 && n <= listed.Count && listed[n - 1] != null) return listed[n - 1];
            return GameObject.Find(name) ?? Runner.FindAny(name);
        }

        string Click(string objectName, string rest)
        {
            GameObject go = Find(objectName);
            if (go == null) return "no object " + objectName;
            string[] parts = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = b.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(x => x.Name == parts[0] && x.GetParameters().Length == parts.Length - 1);
                if (m == null) continue;
                object[] args = m.GetParameters().Select((p, i) => Convert.ChangeType(parts[i + 1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                try { m.Invoke(b, args); }
                catch (TargetInvocationException e) { return "error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message; }
                return "";
            }
            return "no method " + parts[0] + " on " + go.name;
        }
    }
}
