/*
 * Runs story steps in the hub scenes from saved games: Load writes a save through Run.SavedGame
 * and continues slot 0, Talk taps dialog on until the hub's menu status holds Play, and Fight
 * strikes until the story part changes. Checks read the story point through Story and the dialog
 * lines the run printed, with gold, wood and stone from the hero DatabaseManager holds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class HubStoryTests
    {
        static CharacterClass Hero => DatabaseManager.manager.Character;

        /// <summary>
        /// Every save is at chapter 1; extra key lines go after the defaults and so replace them,
        /// as the theory's Rondo and resource lines do.
        /// </summary>
        static Run Load(string place, int scene, int part, params string[] more) =>
            Run.ToMainMenu(Run.SavedGame(place, 1, scene, part, more)).Do("MainMenuUIScript.ContinueFromLoadData 0", "wait 8");

        // Taps the story's dialog on until play goes on (or the story leaves the hub).
        static Run Talk(Run run)
        {
            run.Do("wait 1");
            // The 60-tap cap ends a stuck story with a failed assert instead of a hang; a null
            // manager means the story left the hub scene.
            for (int i = 0; i < 60 && MainBuildingManager.manager != null && !MainBuildingManager.manager.MenuStatus.Contains("Play"); i++)
                run.Do("tap", "wait 1");
            return run;
        }

        // Swings at the story's territory enemies until the last one falls (the story moves on at
        // once), then closes the level-up tip before the story's next step pauses play.
        static Run Fight(Run run, string enemy)
        {
            int part = Hero.StoryPart;
            // A changed StoryPart means the last enemy fell; 40 rounds bound the loop.
            for (int i = 0; i < 40 && Hero.StoryPart == part; i++)
                run.Do("walk " + enemy, "MainBuildingButtonScript.ClickAttack", "wait 0.5");
            return run.Do("wait 2", "tap", "wait 2");
        }

        /// <summary>
        /// For example "MainBuilding1 1/20/2 Play-Normal"; outside the hub, as in InGame-Greenland,
        /// no status is added.
        /// </summary>
        static string Story(Run run) =>
            run.Scene + " " + Hero.Chapter + "/" + Hero.Scene + "/" + Hero.StoryPart + (MainBuildingManager.manager != null ? " " + MainBuildingManager.manager.MenuStatus : "");

        /// <summary>
        /// Appended to a walk step, so splitting on ';' gives the walk and then the interact click.
        /// </summary>
        const string Read = ";MainBuildingButtonScript.ClickInteractButton";

        /// <summary>
        /// Row values: saved place, scene and part, commands split on ';', a dialog line that must
        /// be printed, and the expected story string with gold, wood and stone; the last value sets
        /// Rondo's saved alive flag.
        /// </summary>
        [Theory]
        [InlineData("MainBuilding1", 4, 1, "", "\"You got 10 Woods and 30 Stone.\"", "MainBuilding1-AbrahamHouse 1/6/2 Play-Normal g0 w20 s60")]
        [InlineData("MainBuilding1", 7, 2, "walk NextArea-ResourceShop;wait 4;tap;wait 1;MainBuildingButtonScript.ClickCloseShop", "\"You got 500 gold.\"", "MainBuilding1 1/8/2 Play-Normal g500 w10 s30")]
        [InlineData("MainBuilding1", 11, 4, "walk Collider-Chapter1Scene11aPart4", "\"You give Crystalake flower to Rondo\".", "MainBuilding1 1/12/1 Play-Normal g0 w10 s30")]
        [InlineData("MainBuilding1-AbrahamHouse", 12, 1, "walk Sign-Abraham" + Read, "I understand now. Thank you old man.", "MainBuilding1-AbrahamHouse 1/13/2 Play-Normal g0 w10 s30")]
        [InlineData("MainBuilding1", 13, 2, "walk Collider-Chapter1Scene11aPart4", "Yes? What is it Flora?", "InGame-Greenland 1/14/2 g0 w10 s30", 1)]
        [InlineData("MainBuilding1", 13, 2, "walk Collider-Chapter1Scene13bPart2", "\"You loss connection with Flora\".", "InGame-Greenland 1/14/2 g0 w10 s30")]
        [InlineData("MainBuilding1", 17, 1, "walk Sign-Abraham" + Read, "Nope, well is nice to meet you but I got some duty to do, farewell then.", "MainBuilding1 1/19/1 Play-Normal g30 w10 s30")]
        [InlineData("MainBuilding1", 19, 1, "walk Sign-NadyaRoshe" + Read, "Ahh... There is no time to wonder. I need to slay the spirit inside this house!", "MainBuilding1 1/19/3 Play-Normal g0 w10 s30")]
        [InlineData("MainBuilding1", 24, 1, "walk Sign-Fernando" + Read, "*glup* No I don't.", "MainBuilding1 1/24/3 Play-Normal g0 w10 s30")]
        public void HubStoryRowRunsFromItsSavedPointToTheNextOne(string place, int scene, int part, string step, string line, string end, int rondoAlive = 0)
        {
            // Saved wood 10 and stone 30 make rewards show in the totals: the first row's 10 wood
            // and 30 stone end as w20 s60.
            Run run = Talk(Load(place, scene, part, "Player0_StoryIsRondoAlive\ti\t" + rondoAlive, "ResourceWood0\ti\t10", "ResourceStone0\ti\t30"));
            if (step != "") Talk(run.Do(step.Split(';')));
            // Reaching scene 18 means a fight before the rest of the dialog.
            if (Hero.Scene == 18) Talk(Fight(run, "Enemy"));
            Talk(run.Do("wait 5"));
            Assert.Equal(end, Story(run) + " g" + Hero.Gold + " w" + Hero.Wood + " s" + Hero.Stone);
            Assert.Contains("[Text] txtInteractDialogText: " + line, run.Lines);
        }

        [Theory]
        [InlineData(true, 1, "Are you alright, Larry?")]
        [InlineData(false, 0, "I was too late. I'm sorry, sir Mayor.")]
        public void LarrySavedOrLostTheStoryGoesOnThroughScene21ToTheInnVisit(bool fight, int larryAlive, string line)
        {
            Run run = Talk(Load("MainBuilding1", 20, 1));
            Assert.Equal("MainBuilding1 1/20/2 Play-Normal", Story(run));
            Talk(run.Do("walk Sign-Fernando", "MainBuildingButtonScript.ClickInteractButton"));
            Assert.Equal("MainBuilding1 1/20/3 Play-Attack", Story(run));
            Assert.False(GameObject.Find("Courir"));
            Assert.Equal(3, Engine.LiveObjects().Count(o => o.name == "Enemy"));
            // Fighting leads to part 4 and waiting 30 seconds leads to part 5; both pause play for
            // dialog.
            if (fight) Fight(run, "Enemy"); else run.Do("wait 30");
            Assert.Equal(fight ? "MainBuilding1 1/20/4 Pause" : "MainBuilding1 1/20/5 Pause", Story(run));
            Talk(run);
            Assert.Equal("MainBuilding1 1/22/2 Play-Normal", Story(run));
            Assert.Equal(larryAlive, Hero.IsLarryAlive);
            Assert.Contains("[Text] txtInteractDialogText: " + line, run.Lines);
            Assert.Contains("[Text] txtInteractDialogText: Alright, see you tomorrow sir Mayor.", run.Lines);
            Assert.Contains("[Text] txtPrologue: The next day", run.Lines);
        }

        [Fact]
        public void TheFireLordsFireballsAndTrapsHurtThePlayerAndHisDeathMovesTheStoryOn()
        {
            Run run = Load("MainBuilding1", 19, 3).Do("walk NextArea-MainBuilding1NadyaRosheHouse", "wait 8", "walk FireLord", "wait 3");
            Assert.Equal("MainBuilding1-NadyaRosheHouse 1/19/3 Play-Attack", Story(run));
            int health = Hero.Health;
            Assert.True(health < Hero.MaxHealth);
            // Polls every tenth of a second, for at most five seconds, until a fire trap exists;
            // then 0.9 seconds more for it to hurt the player.
            for (int i = 0; i < 50 && !Engine.LiveObjects().Any(o => o.name == "FireTrap(Clone)"); i++) run.Do("wait 0.1");
            run.Do("wait 0.9");
            Assert.True(Hero.Health < health);
            for (int i = 0; i < 40 && Hero.Scene == 19; i++) run.Do("walk FireLord", "MainBuildingButtonScript.ClickAttack", "wait 0.5");
            Assert.Equal("MainBuilding1-NadyaRosheHouse 1/20/1 Pause", Story(run));
            // The death pauses play and grants 100 gold; four seconds later play resumes.
            Assert.Equal(100, Hero.Gold);
            run.Do("wait 4");
            Assert.Equal("MainBuilding1-NadyaRosheHouse 1/20/1 Play-Normal", Story(run));
            Assert.Contains("[Text] txtQuestInfoMapV2: Go outside", run.Lines);
        }
    }
}
