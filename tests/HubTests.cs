using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class HubTests
    {
        static PlayerScript Player => MainBuildingManager.manager.Player;
        static CharacterClass Hero => MainBuildingManager.manager.Player.CharacterInfo;
        static MainBuildingUIScript UI => MainBuildingManager.manager.UIManager;

        // Slot 0: Aria, level 5, past the town's story (chapter 1 scene 30), saved in the town.
        static string Saved(string location = "MainBuilding1", params string[] more) =>
            Run.SavedGame(location, 1, 30, 1, new[] {
                "PlayerLevel0\ti\t5", "PlayerExperience0\ti\t3", "PlayerMaxExperience0\ti\t17", "PlayerPoint0\ti\t4",
                "PlayerStrength0\ti\t9", "PlayerAgility0\ti\t2", "PlayerSkillPoint0\ti\t1", "ResourceGold0\ti\t1000",
                "ResourceWood0\ti\t20", "Player0_PotionHealth\ti\t2", "Player0_WeaponName\ts\tLong Sword",
                "Player0_LastSaveDate\ts\tMon, 01-Jan-2024 (10:00:00)", "Player0_LastTimeCount\ti\t125",
                "Player0_CountComeToSavePlace\ti\t1" }.Concat(more).ToArray());

        /// <summary>The saved game of slot 0 continued from the main menu, in the hub.</summary>
        static Run Continue(string prefs) =>
            Run.ToMainMenu(prefs).Do("MainMenuUIScript.ContinueFromLoadData 0", "wait 8");

        [Fact]
        public void LoadListsTheSlotsAndContinuesAsTheSavedCharacterAtTheSaveGate()
        {
            Run run = Run.ToMainMenu(Saved()).Do("MainMenuUIScript.ShowLoadMenu", "wait 3");
            Assert.Contains("[Text] txtLoadName0: Name\t\t: Aria", run.Output);
            Assert.Contains("[Text] txtLoadLevel0: Level\t\t: 5", run.Output);
            Assert.Contains("[Text] txtLoadDate0: Date\t\t: Mon, 01-Jan-2024 (10:00:00)\n\t\t\t\t(Duration : 2 m, 5 s)", run.Output);
            Assert.DoesNotContain("txtLoadName1", run.Output);
            Assert.False(Run.Field<GameObject[]>(MainMenuManager.manager.UIManager, "objLoadData")[1].activeSelf);

            run.Do("MainMenuUIScript.ContinueFromLoadData 0", "wait 8");
            Assert.Equal("MainBuilding1", run.Scene);
            Assert.Equal(("Aria", 5, 4, 9, 1000, 20, 2, "Long Sword"),
                (Hero.PlayerName, Hero.Level, Hero.Point, Hero.Strength, Hero.Gold, Hero.Wood, Hero.PotionHealth, Hero.Weapon));
            Assert.Equal((1, 30, 1), (Hero.Chapter, Hero.Scene, Hero.StoryPart));
            Assert.Equal(new Vector3(0f, 11.43f, 0f), Player.transform.localPosition);
            Assert.Equal("Play-Normal", MainBuildingManager.manager.MenuStatus);
            int played = Hero.LastTimeCount;
            run.Do("wait 3");
            Assert.Equal(played + 3, Hero.LastTimeCount);
            Assert.DoesNotContain("[Exception]", run.Output);
        }
    }
}
