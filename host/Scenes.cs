using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    /// <summary>
    /// The build's scene list and a builder for each scene. A builder creates only what the
    /// scene's scripts need; engine fields it leaves null get blank placeholders, and fields of
    /// the game's own script types are linked to the scripts it built (see stubs/).
    /// </summary>
    static partial class Scenes
    {
        public static void Register()
        {
            void Add(string name, Action builder) => Engine.Scenes.Add(new KeyValuePair<string, Action>(name, builder));
            Add("SplashScreen", SplashScreen);
            Add("MainMenu", MainMenu);
            Add("LoadingScreen", LoadingScreen);
            Add("CreateCharacter", CreateCharacter);
            Add("InGame-Greenland", InGameGreenland);
            Add("MainBuilding1", () => MainBuilding("MainBuilding1"));
            Add("MainBuilding1-Inn", () => MainBuilding("MainBuilding1-Inn"));
            Add("MainBuilding1-NadyaRosheHouse", () => MainBuilding("MainBuilding1-NadyaRosheHouse"));
            Add("MainBuilding1-AbrahamHouse", () => MainBuilding("MainBuilding1-AbrahamHouse"));
            Add("MainBuilding2", () => MainBuilding("MainBuilding2"));
            Add("ShopMainBuilding2", () => MainBuilding("ShopMainBuilding2"));
            Add("GameOverScreen", GameOverScreen);
        }

        // Lengths of the arrays of engine objects that src/ reaches by fixed indexes or counts;
        // any other such array gets DefaultArrayLength blanks.
        const int DefaultArrayLength = 4;
        static readonly Dictionary<string, int> arrayLengths = new Dictionary<string, int>
        {
            ["soundClips"] = 24, ["musicSoundClips"] = 14, ["ambientSoundClips"] = 4, ["sources"] = 3,
            ["playerMaleSwordmanClips"] = 6, ["playerFemaleSwordmanClips"] = 6, ["playerMaleArcherClips"] = 6, ["playerFemaleArcherClips"] = 6,
            ["objLoadData"] = 3, ["txtLoadName"] = 3, ["txtLoadChapter"] = 3, ["txtLoadLevel"] = 3, ["txtLoadDate"] = 3, ["imgLoadChar"] = 3,
            ["objSaveData"] = 3, ["txtSaveGameCharacterName"] = 3, ["txtSaveGameCharacterChapter"] = 3, ["txtSaveGameCharacterLevel"] = 3,
            ["txtSaveGameCharacterDate"] = 3, ["imgSaveGameCharacterSprite"] = 3,
            ["spriteListCharacterImg"] = 4, ["charListImg"] = 4, ["characterSprite"] = 4, ["characterPlayerInHPBarList"] = 4,
            ["spriteSwordmanSkillList"] = 9, ["spriteArcherSkillList"] = 9, ["imgSkillTree"] = 9,
            ["imgSkillShortcut"] = 5, ["imgAimShortcutSkill"] = 5, ["imgAimShortcutIcon"] = 5, ["imgSkillAimJoystick"] = 5,
            ["imgSkillAimJoystickBackside"] = 5, ["shortcutJoystick"] = 5, ["parentShortcutJoystick"] = 5,
            ["tutorialImageList"] = 24, ["tutorialUIList"] = 6,
            ["weaponSwordmanList"] = 11, ["weaponArcherList"] = 11, ["armorList"] = 11,
            ["footstepSoundClip"] = 5, ["audioSourceList"] = 2, ["AudioSourceList"] = 3, ["_sword"] = 3,
            ["listTower"] = 2, ["towerImage"] = 2, ["TowerImage"] = 2,
        };

        public static int ArrayLength(FieldInfo field) =>
            arrayLengths.TryGetValue(field.Name, out int n) ? n : DefaultArrayLength;

        /// <summary>GetCharacterAssetsScript: sprites and controllers are blank; the towers are
        /// the world's tower prefabs.</summary>
        public static void CharacterAssets(GetCharacterAssetsScript assets)
        {
            Set(assets, "listTower", TowerPrefabs());
        }

        static void SplashScreen()
        {
            Persistent();
            Basics();
            Obj("SplashScreen", null, typeof(SplashScreenManager));
        }

        static void MainMenu()
        {
            Persistent();
            Basics();
            Obj("MainMenu", null, typeof(MainMenuManager), typeof(MainMenuUIScript));
            Obj("StartButton", null, typeof(StartButtonScript));
        }

        static void LoadingScreen()
        {
            // The scene's own EventSystem: the scene left behind may have switched its own off.
            Obj("EventSystem", null, typeof(EventSystem));
            Obj("LoadingScreen", null, typeof(LoadingScreenManager));
        }

        static void CreateCharacter()
        {
            Persistent();
            Basics();
            Obj("CreateCharacter", null, typeof(CreateCharacterManager), typeof(CreateCharacterUIScript), typeof(CreateCharacterButtonScript));
        }

        static void GameOverScreen()
        {
            // GameOverManager plays through AudioScript and switches the EventSystem off.
            Persistent();
            Obj("EventSystem", null, typeof(EventSystem));
            Obj("GameOverScreen", null, typeof(GameOverManager));
        }
    }
}
