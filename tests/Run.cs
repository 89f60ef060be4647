using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Starts the game as the host does, with its own PLAYERPREFS file, and runs commands.</summary>
    public sealed class Run
    {
        public readonly List<string> Lines = new List<string>();
        public readonly string Prefs;
        readonly Game game;

        public Run(string prefsContent = null, int seed = 1)
        {
            Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
            if (prefsContent != null) File.WriteAllText(Prefs, prefsContent);
            Environment.SetEnvironmentVariable("PLAYERPREFS", Prefs);
            UnityEngine.Random.InitState(seed);
            game = new Game(Lines.Add);
        }

        public Run Do(params string[] commands)
        {
            foreach (string c in commands) game.Command(c);
            return this;
        }

        public string Scene => SceneManager.GetActiveScene().name;
        public bool Quit => game.Quit;
        public string Output => string.Join("\n", Lines);

        /// <summary>A serialized field of a game script, as the scene file set it.</summary>
        public static T Field<T>(object target, string name) =>
            (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);

        /// <summary>PLAYERPREFS content holding a saved swordman, Aria, in slot 0 (the keys
        /// DatabaseManager.OnSave writes) at that place and story point; each extra
        /// "key\ttype\tvalue" line is added after them, so it also overrides one of them.</summary>
        public static string SavedGame(string location, int chapter, int scene, int part, params string[] more) =>
            string.Join("\n", new[] {
                "Player0Available\ts\ttrue", "PlayerName0\ts\tAria", "PlayerClass0\ts\tSwordman", "PlayerGender0\ts\tMale",
                "PlayerHealth0\ti\t100", "PlayerLevel0\ti\t1", "PlayerMaxExperience0\ti\t10", "PlayerStrength0\ti\t1", "PlayerAgility0\ti\t1",
                "ResourceMaxWood0\ti\t200", "ResourceMaxStone0\ti\t200", "ResourceMaxMetal0\ti\t200",
                "Player0_StoryChapter\ti\t" + chapter, "Player0_StoryScene\ti\t" + scene, "Player0_StoryPart\ti\t" + part,
                "Player0_LastLocation\ts\t" + location }.Concat(more));

        /// <summary>On the creation page: the name Aria, that class and gender button, signed.</summary>
        public Run SignAria(string classButton, string genderButton) =>
            Do("type Aria", "CreateCharacterButtonScript.DoneTypeCharacterName", "CreateCharacterButtonScript.ClickChangeButton 1",
                "CreateCharacterButtonScript." + classButton, "CreateCharacterButtonScript.ClickChangeButton 2",
                "CreateCharacterButtonScript." + genderButton, "CreateCharacterButtonScript.ClickSignBtn", "wait 8");

        /// <summary>From the start to the main menu, shown (the intro skipped by two taps).</summary>
        public static Run ToMainMenu(string prefsContent = null) =>
            new Run(prefsContent).Do("wait 3", "tap", "wait 2", "tap", "wait 2");
    }
}
