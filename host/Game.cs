using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

namespace Host
{
    /// <summary>
    /// Does what the Unity player does with the built game: holds the build's scene list with a
    /// builder for each scene, loads scene 0, runs frames, takes the commands the README lists and
    /// prints what the game shows (scene loads, logs, every settled change of a UI Text).
    /// </summary>
    public class Game
    {
        // A Text is printed once it has stood unchanged this long, so a line typed letter by
        // letter shows once, whole.
        const float TextSettle = 0.1f;
        // Game time run after each command that is not a wait, so its effects take place.
        const float CommandTime = 0.1f;

        readonly Action<string> output;
        readonly Dictionary<Text, float> pendingTexts = new Dictionary<Text, float>();
        readonly Dictionary<Text, string> shownTexts = new Dictionary<Text, string>();
        static readonly Assembly gameAssembly = typeof(MainMenuManager).Assembly;

        public bool Quit => Engine.QuitRequested;

        public Game(Action<string> output)
        {
            this.output = output;
            Engine.Reset();
            Engine.Output = output;
            Engine.PlaceholderArrayLength = Scenes.ArrayLength;
            Text.Changed -= OnTextChanged;
            Text.Changed += OnTextChanged;
            Engine.FrameEnded += PrintSettledTexts;
            Scenes.Register();
            SceneManager.LoadNow(0, LoadSceneMode.Single);
        }

        void OnTextChanged(Text t) => pendingTexts[t] = Time.unscaledTime;

        void PrintSettledTexts() => PrintTexts(Time.unscaledTime - TextSettle);

        void PrintTexts(float changedBefore)
        {
            foreach (var pair in pendingTexts.ToArray())
            {
                if (pair.Value > changedBefore) continue;
                pendingTexts.Remove(pair.Key);
                string text = pair.Key.text;
                if (shownTexts.TryGetValue(pair.Key, out string shown) && shown == text) continue;
                shownTexts[pair.Key] = text;
                output("[Text] " + pair.Key.name + ": " + text);
            }
        }

        /// <summary>Runs one command line; the README lists them.</summary>
        public void Command(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return;
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string verb = words[0];
            string rest = line.Substring(verb.Length).Trim();
            try
            {
                switch (verb)
                {
                    case "wait":
                        Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                        PrintTexts(float.MaxValue);
                        return;
                    case "tap": Tap(rest); break;
                    case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest)); break;
                    case "stick": Stick(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), words.Length > 3 ? words[3] : null); break;
                    case "walk": Walk(rest); break;
                    case "type": FindActive<InputField>().text = rest; break;
                    default: Call(verb, words.Skip(1).ToArray()); break;
                }
            }
            catch (Exception ex) when (!(ex is OutOfMemoryException))
            {
                output("[Host] " + line + ": " + (ex is TargetInvocationException t ? t.InnerException : ex).Message);
            }
            Engine.Run(CommandTime);
            PrintTexts(float.MaxValue);
        }

        static T FindActive<T>() where T : Component
        {
            foreach (GameObject go in Engine.LiveObjects())
            {
                T c = go.GetComponent<T>();
                if (c != null && go.activeInHierarchy && (!(c is Behaviour b) || b.enabled)) return c;
            }
            throw new InvalidOperationException("no active " + typeof(T).Name);
        }

        static GameObject FindObject(string name) =>
            Engine.LiveObjects().FirstOrDefault(o => o.name == name && o.activeInHierarchy)
            ?? Engine.LiveObjects().FirstOrDefault(o => o.name == name)
            ?? throw new InvalidOperationException("no object named " + name);

        // What a Button's onClick (or an InputField's event) calls: Method on the active
        // component of type Script, each argument converted to the parameter's type.
        static void Call(string target, string[] args)
        {
            int dot = target.LastIndexOf('.');
            if (dot < 0) throw new InvalidOperationException("unknown command " + target);
            Type type = gameAssembly.GetType(target.Substring(0, dot)) ?? throw new InvalidOperationException("no script " + target.Substring(0, dot));
            MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == target.Substring(dot + 1) && m.GetParameters().Length == args.Length)
                ?? throw new InvalidOperationException("no method " + target + " with " + args.Length + " arguments");
            Component script = Engine.LiveObjects().Where(o => o.activeInHierarchy)
                .Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null)
                ?? throw new InvalidOperationException("no active " + type.Name);
            object[] values = method.GetParameters()
                .Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i]) : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture))
                .ToArray();
            object result = method.Invoke(script, values);
            if (result is System.Collections.IEnumerator routine) ((MonoBehaviour)script).StartCoroutine(routine);
        }

        // One touch (and mouse button 0), at the screen point of the named object.
        static void Tap(string objectName)
        {
            Vector3 point = Vector3.zero;
            if (objectName.Length > 0)
            {
                Transform target = FindObject(objectName).transform;
                Collider collider = target.GetComponent<Collider>();
                point = Camera.main.WorldToScreenPoint(collider != null ? collider.bounds.center : target.position);
            }
            Input.Tap(point);
        }

        // The movement stick, or the named one (an aim stick).
        static void Stick(float dx, float dy, string objectName)
        {
            Joystick stick = objectName != null ? FindObject(objectName).GetComponent<Joystick>()
                : InGameManager.manager != null ? InGameManager.manager.UIManager.AnalogJoystick
                : MainBuildingManager.manager != null ? MainBuildingManager.manager.UIManager.AnalogJoystick
                : throw new InvalidOperationException("no joystick in this scene");
            stick.Drag(dx, dy);
        }

        // The player goes to where the object stands; the physics stand-in fires the triggers
        // that the player now overlaps.
        static void Walk(string objectName)
        {
            PlayerScript player = InGameManager.manager != null ? InGameManager.manager.Player
                : MainBuildingManager.manager != null ? MainBuildingManager.manager.Player
                : throw new InvalidOperationException("no player in this scene");
            GameObject target = FindObject(objectName);
            Collider collider = target.GetComponent<Collider>();
            Vector3 to = collider != null ? collider.bounds.center : target.transform.position;
            player.transform.position = new Vector3(to.x, player.transform.position.y, to.z);
        }
    }
}
