using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CombatTests
    {
        static CharacterClass Hero => InGameManager.manager.Player.CharacterInfo;

        // Free play in the world (chapter 1 scene 12) from a saved slot; extra saved keys as given.
        static Run FreePlay(params string[] more) =>
            Run.ToMainMenu(Run.SavedGame("InGame-Greenland", 1, 12, 1, more)).Do("MainMenuUIScript.ContinueFromLoadData 0", "wait 9");

        static TerritoryEnemyScript[] TerritoryEnemies =>
            Engine.LiveObjects().Select(o => o.GetComponent<TerritoryEnemyScript>()).Where(e => e != null).ToArray();

        // The territory enemy nearest to the player.
        static TerritoryEnemyScript Nearest() => TerritoryEnemies
            .OrderBy(e => Vector3.Distance(e.transform.position, InGameManager.manager.Player.transform.position)).First();

        static int Health(Component enemy) => Run.Field<int>(enemy, "health");

        [Fact]
        public void SwordHitsTheTerritoryEnemyWhoseDeathGivesGoldAndExperienceUpToALevel()
        {
            Run run = FreePlay("PlayerLevel0\ti\t4", "PlayerExperience0\ti\t5", "ResourceGold0\ti\t7").Do("walk Enemy");
            TerritoryEnemyScript enemy = Nearest();
            Assert.Equal(136, Health(enemy));
            run.Do("InGameButtonScript.ClickPlayerModeBtn", "wait 1", "InGameButtonScript.ClickAttack", "wait 1");
            // 30 damage against defense 26 (20 grown by the level): 30 * 30 / 26 = 35.
            Assert.Equal(101, Health(enemy));
            Assert.EndsWith("[Text] DamageTakenTxt: 35", run.Output.Split('\n').First(l => l.Contains("DamageTakenTxt")));
            run.Do("InGameButtonScript.ClickAttack", "wait 1", "InGameButtonScript.ClickAttack", "wait 1", "InGameButtonScript.ClickAttack", "wait 1");
            Assert.False(enemy);
            Assert.Equal(17, Hero.Gold);
            Assert.Equal((5, 3, 12), (Hero.Level, Hero.Experience, Hero.MaxExperience));
            Assert.Equal((2, 1), (Hero.Point, Hero.SkillPoint));
            Assert.Equal(Hero.MaxHealth, Hero.Health);
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        [Fact]
        public void TerritoryKeepsThreeEnemiesThatChaseAndHitThePlayerOnceProvokedAndPoisonWhereTheirAttackDoes()
        {
            Run run = FreePlay().Do("wait 25");
            int Alive() => GameObject.Find("TerritorySpawner").transform.childCount;
            Assert.Equal(3, Alive());
            run.Do("wait 10");
            Assert.Equal(3, Alive());

            PlayerScript player = InGameManager.manager.Player;
            run.Do("walk Enemy", "InGameButtonScript.ClickPlayerModeBtn", "InGameButtonScript.ClickAttack", "wait 0.3");
            Vector3 toCentre = GameObject.Find("TerritorySpawner").transform.position - player.transform.position;
            run.Do($"stick {Mathf.Sign(toCentre.x)} {Mathf.Sign(toCentre.z)}", "wait 0.5", "stick 0 0", "wait 4");
            // The enemy's 8 against the hero's defense 20: 8 * 8 / 20 = 3.
            Assert.Contains("[Text] damageTakenText: 3", run.Output);
            Assert.True(Hero.Health <= 97);
            Assert.Equal("", player.StatusAilments);

            run.Do("walk PoisonEnemy", "InGameButtonScript.ClickAttack", "wait 3");
            Assert.Contains("Poison", player.StatusAilments);
            Assert.Contains("[Text] damagePoisonTakenText: 2", run.Output);
            Assert.DoesNotContain("[Exception]", run.Output);
        }
    }
}
