using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class WorldStoryTests
    {
        static CharacterClass Hero => InGameManager.manager.Player.CharacterInfo;
        static (int, int, int) Step => (Hero.Chapter, Hero.Scene, Hero.StoryPart);
        static string Menu => InGameManager.manager.MenuStatus;

        // The world entered from a game saved at that story step (experience short of a level,
        // whose tutorial would hold play); extra saved keys as given.
        static Run At(int scene, int part, params string[] more) =>
            Run.ToMainMenu(Run.SavedGame("InGame-Greenland", 1, scene, part, more.Append("PlayerMaxExperience0\ti\t100").ToArray()))
                .Do("MainMenuUIScript.ContinueFromLoadData 0", "wait 8");

        // Taps a second apart: each moves the dialog on.
        static string[] Taps(int count) => Enumerable.Repeat(new[] { "tap", "wait 1" }, count).SelectMany(c => c).ToArray();

        // The sword struck at the enemy named, again and again.
        static string[] Strike(string enemy, int times) =>
            Enumerable.Repeat(new[] { "walk " + enemy, "InGameButtonScript.ClickAttack", "wait 1" }, times).SelectMany(c => c).ToArray();

        const string Dorzan1 = "StoryObjectChapter1-8-0-0-0", Dorzan2 = "StoryObjectChapter1-9-0-0-0", Damien = "StoryObjectChapter1-12-1-0-0";

        [Fact]
        public void StepsFromSavedPointsRunToTheNextWithTheirRewardsAndPlayGoesOn()
        {
            // After the tower wave: the soldier's 2000 gold at 7/1, then 7/2.
            Run run = At(6, 3).Do(Taps(16));
            Assert.Equal(((1, 7, 2), 2000, "Play-Normal"), (Step, Hero.Gold, Menu));
            Assert.DoesNotContain("[Exception]", run.Output);

            // Rondo's zone cleared before his timer: rescued at 10/1 with his 500 gold, on to 11/2.
            run = At(9, 1).Do(Taps(13)).Do("InGameButtonScript.ClickPlayerModeBtn").Do(Strike("Enemy", 4)).Do(Taps(22));
            Assert.Equal(((1, 11, 2), 1, "Play-Normal"), (Step, Hero.IsRondoAlive, Menu));
            Assert.Contains("[Text] increaseGoldText: Gold +500", run.Output);
            // The flower by the river: 11/3, then 11/4.
            run.Do("walk Collider-Flower").Do(Taps(6));
            Assert.Equal(((1, 11, 4), "Play-Normal"), (Step, Menu));
            Assert.DoesNotContain("[Exception]", run.Output);

            // The soldier's resources (the metal his line promises), then the wave of 27/1.
            run = At(26, 1, "ResourceWood0\ti\t100", "ResourceStone0\ti\t100").Do(Taps(16));
            Assert.Equal(((1, 27, 1), "Play-Normal"), (Step, Menu));
            Assert.Equal((125, 150, 10), (Hero.Wood, Hero.Stone, Hero.Metal));
            Assert.Contains("[Text] txtDialogText: You got 25 Woods, 50 Stone, and 10 Metal.", run.Output);
            // An arrow tower shoots the wave down: 27/2, then 28/1; Damien Trevil's trigger leads
            // to his fight at 29/2.
            run.Do("tap TowerPlace1", "wait 1", "InGameButtonScript.ClickBuildingImage 0", "wait 1", "tap ConfirmButton", "wait 30").Do(Taps(30));
            Assert.Equal(((1, 28, 1), "Play-Normal"), (Step, Menu));
            run.Do("walk Collider-Chapter1Scene28Part2").Do(Taps(20));
            Assert.Equal(((1, 29, 2), "Play-Attack"), (Step, Menu));
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        [Fact]
        public void RondoLeftThirtySecondsDiesAndTheFireFlowerPathRunsTo11Part10()
        {
            // Away from his zone's enemies.
            Run run = At(9, 1).Do(Taps(14)).Do("stick 1 0", "wait 3", "stick 0 0", "wait 28").Do(Taps(22));
            Assert.Equal(((1, 11, 6), 0, 250), (Step, Hero.IsRondoAlive, Hero.Gold));
            Assert.StartsWith("Play", Menu);
            run.Do("walk Collider-Chapter1Scene11bPart2").Do(Taps(8));
            Assert.Equal(((1, 11, 8), "Play-Normal"), (Step, Menu));
            run.Do("walk Collider-Flower").Do(Taps(6));
            Assert.Equal(((1, 11, 10), "Play-Normal"), (Step, Menu));
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        [Fact]
        public void DorzanFirstFightCutsAndSlashesTheHeroDownToAQuarterWhichEndsIt()
        {
            Run run = At(14, 2).Do(Taps(36));
            Assert.Equal(((1, 16, 2), "Play-Attack"), (Step, Menu));
            // Struck, he fights back: his blade (20 against defense 20) and his slash (20 * 0.75
            // = 15 against 20 is 11) until the hero is down to a quarter of his health.
            run.Do(Strike(Dorzan1, 1)).Do("wait 8");
            Assert.Contains("[Text] damageTakenText: 20", run.Output);
            Assert.Contains("[Text] damageTakenText: 11", run.Output);
            Assert.Equal(((1, 16, 3), "Pause"), (Step, Menu));
            // Held at the floor (25 of 100), give or take a second's regeneration.
            Assert.InRange(Hero.Health, 25, 26);
            run.Do(Taps(20));
            Assert.Equal(((1, 17, 1), "Play-Normal"), (Step, Menu));
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        [Fact]
        public void DorzanSecondFightEndsWithHisDeathAndTheTalkAfterIt()
        {
            Run run = At(23, 1).Do(Taps(22));
            Assert.Equal(((1, 23, 2), "Play-Attack"), (Step, Menu));
            run.Do(Strike(Dorzan2, 2));
            Assert.Equal((1, 23, 3), Step);
            Assert.Equal(100, Hero.Gold);
            run.Do(Taps(24));
            Assert.Equal(((1, 24, 1), "Play-Normal"), (Step, Menu));
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        [Fact]
        public void DamienTrevilSlashesThenThrustsAndHisDeathEndsTheChapterInTheMainMenu()
        {
            Run run = At(29, 1).Do(Taps(8));
            Assert.Equal(((1, 29, 2), "Play-Attack"), (Step, Menu));
            run.Do(Strike(Damien, 1)).Do("wait 2.5");
            // Slash 20 against defense 20, then the thrust's 30 against 20.
            Assert.Contains("[Text] damageTakenText: 20\n[Text] damageTakenText: 45", run.Output);
            Assert.Equal(35, Hero.Health);
            run.Do(Strike(Damien, 1));
            Assert.Equal((1, 29, 3), Step);
            run.Do(Taps(30));
            Assert.Contains("[Text] txtPrologue: To be continue...", run.Output);
            Assert.Equal("MainMenu", run.Scene);
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        [Fact]
        public void TheYardClearedAfterTheWeaponLeadsIntoTheTown()
        {
            Run run = Run.ToMainMenu().Do("MainMenuUIScript.StartGame", "wait 6").SignAria("ClickSwordmanClassBtn", "ClickMaleCharacterBtn")
                .Do("wait 4", "tap", "wait 1", "tap", "wait 4").Do(Taps(6))
                .Do("walk Collider-BasicWeapon").Do(Taps(8)).Do("walk Collider-Chapter1Scene3").Do(Taps(8));
            Assert.Equal((1, 2, 3), Step);
            // The yard's three enemies cut down: 3/1, the walk to the town, 4/1 there.
            run.Do("InGameButtonScript.ClickPlayerModeBtn").Do(Strike("Enemy", 5));
            Assert.Equal((1, 3, 1), Step);
            run.Do(Taps(24)).Do("wait 15");
            Assert.Equal("MainBuilding1", run.Scene);
            Assert.Equal((1, 4, 1), (DatabaseManager.manager.Character.Chapter, DatabaseManager.manager.Character.Scene, DatabaseManager.manager.Character.StoryPart));
        }
    }
}
