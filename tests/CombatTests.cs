/*
 * Drives the combat scenes end to end through a scripted Run. Each test writes saved data for slot
 * 0, continues that slot from the main menu into the Greenland world scene, and sends command
 * strings: walking, tapping, sticks, waits and button handlers. It then checks live objects,
 * fields read by name through Run.Field, and the logged Output lines. FreePlay starts in the
 * territory area, while Wave starts a story scene in which enemies march on the castle. The
 * helpers look enemies and towers up again on every read, so they reflect the objects present at
 * that moment. Most tests end by asserting that no "[Exception]" line was logged.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CombatTests
    {
        /// <summary>
        /// Read through the scene's manager singleton on each access, so after a new Run it gives
        /// that run's player rather than an earlier one.
        /// </summary>
        static CharacterClass Hero => InGameManager.manager.Player.CharacterInfo;

        // Free play in the world (chapter 1 scene 12) from a saved slot; extra saved keys as given.
        static Run FreePlay(params string[] more) =>
            Run.ToMainMenu(Run.SavedGame("InGame-Greenland", 1, 12, 1, more)).Do("MainMenuUIScript.ContinueFromLoadData 0", "wait 9");

        /// <summary>
        /// Recomputed on each access by scanning Engine.LiveObjects for a TerritoryEnemyScript
        /// component, so a read after a wait sees the enemies present at that time.
        /// </summary>
        static TerritoryEnemyScript[] TerritoryEnemies =>
            Engine.LiveObjects().Select(o => o.GetComponent<TerritoryEnemyScript>()).Where(e => e != null).ToArray();

        // The territory enemy nearest to the player.
        static TerritoryEnemyScript Nearest() => TerritoryEnemies
            .OrderBy(e => Vector3.Distance(e.transform.position, InGameManager.manager.Player.transform.position)).First();

        /// <summary>
        /// Reads the enemy's "health" field by name, so the test checks the stored value rather
        /// than any text shown on screen.
        /// </summary>
        static int Health(Component enemy) => Run.Field<int>(enemy, "health");

        // The named stick held toward (x, z) on the ground.
        static string Stick(float x, float z, string name) => FormattableString.Invariant($"stick {x} {z} {name}");

        [Fact]
        public void SwordHitsTheTerritoryEnemyWhoseDeathGivesGoldAndExperienceUpToALevel()
        {
            // Each extra saved entry is a tab-separated key, type letter and value: here level 4,
            // 5 experience and 7 gold for slot 0.
            Run run = FreePlay("PlayerLevel0\ti\t4", "PlayerExperience0\ti\t5", "ResourceGold0\ti\t7").Do("walk Enemy");
            TerritoryEnemyScript enemy = Nearest();
            // This starting health is the baseline that the first hit must bring down by exactly
            // 42.
            Assert.Equal(136, Health(enemy));
            run.Do("InGameButtonScript.ClickPlayerModeBtn", "wait 1", "InGameButtonScript.ClickAttack", "wait 1");
            // 33 damage (30 grown by the level) against defense 26 (20 grown likewise): 33 * 33 / 26 = 42.
            Assert.Equal(94, Health(enemy));
            // The damage popup's text is logged, which confirms the computed value as well as the
            // health drop.
            Assert.Contains("[Text] DamageTakenTxt: 42", run.Output);
            // Three more hits of 42 take health from 94 to 52, then to 10, then below zero, so the
            // fourth hit in all kills the enemy.
            run.Do("InGameButtonScript.ClickAttack", "wait 1", "InGameButtonScript.ClickAttack", "wait 1", "InGameButtonScript.ClickAttack", "wait 1");
            // A destroyed Unity object converts to false, so this passes once the enemy has been
            // removed.
            Assert.False(enemy);
            // Gold rose by 10 from the saved 7.
            Assert.Equal(17, Hero.Gold);
            // The kill's experience carried the hero from level 4 to 5, with 3 experience left
            // toward a new maximum of 12.
            Assert.Equal((5, 3, 12), (Hero.Level, Hero.Experience, Hero.MaxExperience));
            // The level-up also leaves these point counts and health equal to its maximum.
            Assert.Equal((2, 1), (Hero.Point, Hero.SkillPoint));
            Assert.Equal(Hero.MaxHealth, Hero.Health);
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        [Fact]
        public void ArcherArrowFliesWhereTheAimStickPointsAndHitsTheEnemyThere()
        {
            // Walked off the enemy along x, so it follows on the player's x line.
            Run run = FreePlay("PlayerClass0\ts\tArcher").Do("walk Enemy", "InGameButtonScript.ClickPlayerModeBtn", "stick 1 0", "wait 1.5", "stick 0 0");
            // The enemy is taken only after the walk, so it is the one that followed the player.
            TerritoryEnemyScript enemy = Nearest();
            // The right stick sets the aim before the attack. A shot to the right leaves health at
            // 100 because the arrow flies away from the enemy.
            run.Do("stick 1 0.05 rightStick", "InGameButtonScript.ClickAttack", "wait 1");
            Assert.Equal(100, Health(enemy));
            // Aiming left toward the enemy lands the hit: 100 - 45 = 55.
            run.Do("stick -1 0.05 rightStick", "InGameButtonScript.ClickAttack", "wait 1");
            Assert.Equal(55, Health(enemy));
            Assert.Contains("[Text] DamageTakenTxt: 45", run.Output);
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        // Saved keys unlocking those skill tree entries.
        static string[] Skills(params int[] unlocked) => unlocked.Select(i => "PlayerSkillUnlocked0Index" + i + "\ti\t1").ToArray();

        /// <summary>
        /// Counts lines that match exactly, unlike Output.Contains, which matches substrings. A
        /// bare "Stun" line is therefore counted only when the whole line is that word.
        /// </summary>
        static int Count(Run run, string line) => run.Lines.Count(l => l == line);

        [Fact]
        public void SwordmanSkillsFromTheirShortcutsStunCutAndProvokeAndWaitOutTheirCooldown()
        {
            // Skills 0, 1, 2 and 4 are unlocked for this run.
            Run run = FreePlay(Skills(0, 1, 2, 4).Append("PlayerMaxExperience0\ti\t100").ToArray()).Do("walk Enemy");
            TerritoryEnemyScript enemy = Nearest();
            run.Do("InGameButtonScript.PointerDownSkillShortcut 2", "wait 0.5", "InGameButtonScript.PointerDownSkillShortcut 2", "wait 0.5");
            // Stun: 30 * 0.5 + 5 * 0.5 = 17.5, rounded to 18, against defense 20 takes 16.
            Assert.Equal((84, "Stun"), (Health(enemy), Run.Field<string>(enemy, "status")));
            // Shortcut 2 was pressed twice, yet only one "Stun" line was logged.
            Assert.Equal(1, Count(run, "Stun"));
            // Three blades, 20, 20 and 31, then a stab of 211.
            run.Do("InGameButtonScript.PointerDownSkillShortcut 3", "wait 1.5");
            // 84 - 20 - 20 - 31 = 13 health is left after the three blades.
            Assert.Equal(13, Health(enemy));
            // The stab's 211 is more than the 13 left, so the enemy dies.
            run.Do("InGameButtonScript.PointerDownSkillShortcut 1", "wait 1");
            Assert.Contains("[Text] DamageTakenTxt: 211", run.Output);
            Assert.False(enemy);
            // Shortcut 0 is tried on the poison enemy in the same run; its damage shows as 101.
            run.Do("walk PoisonEnemy", "InGameButtonScript.PointerDownSkillShortcut 0", "wait 0.5");
            Assert.Contains("[Text] DamageTakenTxt: 101", run.Output);
            Assert.DoesNotContain("[Exception]", run.Output);

            // War cry, in the stun's slot when only it is unlocked, provokes without a cut.
            run = FreePlay(Skills(3)).Do("walk Enemy", "InGameButtonScript.PointerDownSkillShortcut 2", "wait 0.5");
            // The provoked flag is set while health stays at its untouched 100.
            Assert.True(Run.Field<bool>(Nearest(), "isProvoked"));
            Assert.Equal(100, Health(Nearest()));
            // Its 1 s cooldown counts real time: about 0.6 s after the cast, 0.6 of it is gone.
            Assert.InRange(InGameManager.manager.Player.SwordmanSkill.WarCryDuration(), 0.5f, 0.7f);
        }

        [Fact]
        public void ArcherSkillsBuffWebCutAndFrighten()
        {
            // The class entry turns slot 0 into an archer with skills 0, 1 and 2.
            Run run = FreePlay(Skills(0, 1, 2).Concat(new[] { "PlayerClass0\ts\tArcher", "PlayerMaxExperience0\ti\t100" }).ToArray())
                .Do("InGameButtonScript.PointerDownSkillShortcut 0", "wait 0.5");
            // Slot 0 is cast before any enemy is near, and the aura is already active.
            Assert.True(InGameManager.manager.Player.ArcherSkill.IsWindAuraActive);
            run.Do("walk Enemy", "InGameButtonScript.ClickPlayerModeBtn", "stick -1 -1", "wait 0.5", "stick 0 0");
            TerritoryEnemyScript enemy = Nearest();
            // Recomputes the direction on every call, so the current positions of the enemy and
            // player are used. The unit vector's x and z become the shortcut joystick's two axes
            // between the press and the release.
            void Shoot(int slot)
            {
                Vector3 aim = (enemy.transform.position - InGameManager.manager.Player.transform.position).normalized;
                run.Do("InGameButtonScript.PointerDownSkillShortcut " + slot, Stick(aim.x, aim.z, "shortcutJoystick" + slot),
                    "InGameButtonScript.ClickSkillShortcut " + slot, $"stick 0 0 shortcutJoystick{slot}", "wait 0.5");
            }
            Shoot(2);
            // Slot 2, the web, leaves the enemy stunned.
            Assert.Equal("Stun", Run.Field<string>(enemy, "status"));
            // Longshot: 30 * 0.5 + 60 = 75 against defense 20 takes 281.
            Shoot(1);
            Assert.Contains("[Text] DamageTakenTxt: 281", run.Output);
            Assert.DoesNotContain("[Exception]", run.Output);

            // The fear bomb, in the web's slot when only it is unlocked, sends the enemy fleeing.
            run = FreePlay(Skills(3).Append("PlayerClass0\ts\tArcher").ToArray()).Do("walk Enemy", "InGameButtonScript.ClickPlayerModeBtn", "wait 0.5");
            // Shoot captures run and enemy as variables rather than values, so reassigning them
            // here makes its next call aim at the new enemy in the new run.
            enemy = Nearest();
            Shoot(2);
            run.Do("wait 1");
            // The fear flag is checked after a further second.
            Assert.True(Run.Field<bool>(enemy, "isFear"));
        }

        /// <summary>
        /// Looked up on each access like the territory enemies, so a tower placed or removed since
        /// the last read is reflected.
        /// </summary>
        static TowerScript[] Towers => Engine.LiveObjects().Select(o => o.GetComponent<TowerScript>()).Where(t => t != null).ToArray();

        [Fact]
        public void TowerSpotBuildsATowerThatConfirmPaysForAndCancelTakesBack()
        {
            // Starts with 100 wood, 100 stone and 10 metal.
            Run run = FreePlay("ResourceWood0\ti\t100", "ResourceStone0\ti\t100", "ResourceMetal0\ti\t10")
                .Do("tap TowerPlace1", "wait 1", "InGameButtonScript.ClickBuildingImage 1", "wait 1");
            // After building image 1 is chosen, no tower exists and no resource has changed.
            Assert.Empty(Towers);
            Assert.Equal((100, 100, 10), (Hero.Wood, Hero.Stone, Hero.Metal));
            // Building image 0 places an Arrow Tower at once, not ready and not yet paid for.
            run.Do("InGameButtonScript.ClickBuildingImage 0", "wait 1");
            TowerScript tower = Towers.Single();
            Assert.Equal(("Arrow Tower", false), (tower.TowerName, tower.IsReady));
            run.Do("tap ConfirmButton", "wait 0.2");
            // Confirming takes 10 wood and 30 stone.
            Assert.Equal((90, 70), (Hero.Wood, Hero.Stone));
            Assert.False(tower.IsReady);
            run.Do("wait 0.5");
            // Half a second later the tower is ready.
            Assert.True(tower.IsReady);
            // The hero's saved tower lists record the new tower and its ready state.
            Assert.Equal(new[] { "Tower0" }, Hero.TotalTowerID);
            Assert.Equal(new[] { true }, Hero.TotalTowerReady);

            // A second spot is tapped and its tower cancelled. The tower count stays at one, the
            // list is unchanged, the spot can be tapped again, no resources are spent, and play
            // resumes.
            run.Do("tap TowerPlace2", "wait 1", "InGameButtonScript.ClickBuildingImage 0", "wait 1", "tap CancelButton", "wait 0.5");
            Assert.Single(Towers);
            Assert.Equal(new[] { "Tower0" }, Hero.TotalTowerID);
            Assert.True(GameObject.Find("TowerPlace2").GetComponent<Collider>().enabled);
            Assert.Equal((90, 70), (Hero.Wood, Hero.Stone));
            Assert.Equal("Play-Normal", InGameManager.manager.MenuStatus);
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        // Chapter 1 scene 6 part 2 from a saved slot: the soldier's talk and the two tutorials
        // tapped through, the wave under way.
        static Run Wave(params string[] more)
        {
            // Continues a slot saved at chapter 1, scene 6, part 2 instead of scene 12.
            Run run = Run.ToMainMenu(Run.SavedGame("InGame-Greenland", 1, 6, 2, more)).Do("MainMenuUIScript.ContinueFromLoadData 0", "wait 9");
            // Twelve taps, 2.5 s apart, take about 30 s to step through the dialog and tutorials.
            for (int i = 0; i < 12; i++) run.Do("tap", "wait 2.5");
            return run;
        }

        /// <summary>
        /// Wave enemies carry EnemyScript and are scanned on each read, the same way as territory
        /// enemies.
        /// </summary>
        static EnemyScript[] WaveEnemies => Engine.LiveObjects().Select(o => o.GetComponent<EnemyScript>()).Where(e => e != null).ToArray();
        /// <summary>
        /// Reads the castle's "health" field by name from its InGameMainBuildingScript.
        /// </summary>
        static int CastleHealth => Run.Field<int>(GameObject.Find("Castle").GetComponent<InGameMainBuildingScript>(), "health");

        [Fact]
        public void WaveWalksItsWaypointsToTheCastleWhoseFallEndsTheGame()
        {
            Run run = Wave();
            // Between 1 and 4 wave enemies are out once the dialog is through.
            int spawned = WaveEnemies.Length;
            Assert.InRange(spawned, 1, 4);
            run.Do("wait 2");
            // Exactly one more enemy has appeared after 2 s.
            Assert.Equal(spawned + 1, WaveEnemies.Length);
            // The first has turned at the first waypoint, down the road to the castle.
            Assert.Contains(WaveEnemies, e => Mathf.Abs(e.transform.position.x + 10f) < 0.2f && e.transform.position.z < 19f);
            run.Do("wait 12");
            // Each enemy at the castle takes four times its damage, 200, off its 1000.
            Assert.Equal(1000 - 200 * (5 - WaveEnemies.Length), CastleHealth);
            // Rules out the case where all five are still alive and the formula holds trivially at
            // 1000.
            Assert.True(CastleHealth < 1000);
            run.Do("wait 8");
            // The castle's fall switches the menu status and loads the game-over screen
            // additively.
            Assert.Equal("GameOver", InGameManager.manager.MenuStatus);
            Assert.Contains("[Scene] load additive GameOverScreen", run.Output);
            run.Do("wait 12");
            // After 12 s more, the game has returned to the main menu scene.
            Assert.Equal("MainMenu", run.Scene);
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        [Fact]
        public void ArrowTowerShootsTheWaveDownWithoutExperienceAndTheStoryMovesOn()
        {
            Run run = Wave("ResourceWood0\ti\t100", "ResourceStone0\ti\t100")
                .Do("tap TowerPlace1", "wait 1", "InGameButtonScript.ClickBuildingImage 0", "wait 1", "tap ConfirmButton", "wait 20");
            // A bullet's 50 against defense 20 takes 125: one shot each.
            Assert.Contains("[Text] DamageTakenTxt: 125", run.Output);
            // The tower kills the whole wave before any enemy reaches the castle.
            Assert.Equal(1000, CastleHealth);
            // Tower kills give gold but no experience.
            Assert.Equal((0, 50), (Hero.Experience, Hero.Gold));
            // The story has moved on to scene 6, part 3.
            Assert.Equal((1, 6, 3), (Hero.Chapter, Hero.Scene, Hero.StoryPart));
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        [Fact]
        public void SpikeTowerHurtsTheEnemiesOnItAndItsStatusRepairsForStoneAndDestroysWithoutRefund()
        {
            // Building image 1 at TowerPlace2 is the spike tower.
            Run run = Wave("ResourceWood0\ti\t100", "ResourceStone0\ti\t100", "ResourceMetal0\ti\t100")
                .Do("tap TowerPlace2", "wait 1", "InGameButtonScript.ClickBuildingImage 1", "wait 1", "tap ConfirmButton", "wait 20");
            // Spikes: half the tower's 50, 25 against defense 20 takes 31.
            Assert.Contains("[Text] DamageTakenTxt: 31", run.Output);
            TowerScript tower = Towers.Single();
            // The tower itself also took 50 damage from the enemies on it.
            Assert.Contains("[Text] TowerDamageTakenTxt: 50", run.Output);
            Assert.True(tower.Health < tower.MaxHealth);
            // Building it cost 50 stone and 30 metal out of 100 each.
            Assert.Equal((50, 70), (Hero.Stone, Hero.Metal));

            run.Do("tap Spike Tower(Clone)", "wait 1", "InGameButtonScript.ClickRepairBuilding", "wait 0.5");
            // Repair pauses the game behind the building panel, sets health back to 1000 and takes
            // 12 stone, leaving 50 - 12 = 38.
            Assert.Equal(("Pause", 1000, 38), (InGameManager.manager.MenuStatus, tower.Health, Hero.Stone));
            Assert.Contains("[Text] buildingNameTxt: Spike Tower", run.Output);
            // EndsWith makes the refreshed health text the last line logged.
            Assert.EndsWith("[Text] buildingHealthTxt: 1000 / 1000", run.Output);
            run.Do("InGameButtonScript.ClickDestroyBuilding", "wait 1");
            Assert.Empty(Towers);
            Assert.Empty(Hero.TotalTowerID);
            // Destroying the tower refunds nothing: stone and metal stay at 38 and 70.
            Assert.Equal((38, 70), (Hero.Stone, Hero.Metal));
            Assert.True(GameObject.Find("TowerPlace2").GetComponent<Collider>().enabled);
            Assert.Equal("Play-Normal", InGameManager.manager.MenuStatus);
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        [Fact]
        public void TheWaveTurnsToASecondTowerWhenTheFirstItTargetedIsDestroyed()
        {
            // The first spike tower stands for 7 s before it is destroyed; a second is then built
            // at TowerPlace2, and 6 s pass.
            Run run = Wave("ResourceStone0\ti\t200", "ResourceMetal0\ti\t100")
                .Do("tap TowerPlace1", "wait 1", "InGameButtonScript.ClickBuildingImage 1", "wait 1", "tap ConfirmButton", "wait 7",
                    "tap Spike Tower(Clone)", "wait 1", "InGameButtonScript.ClickDestroyBuilding", "wait 0.5",
                    "tap TowerPlace2", "wait 1", "InGameButtonScript.ClickBuildingImage 1", "wait 1", "tap ConfirmButton", "wait 6");
            // The two that had come to the first tower stop at the second, not at the castle.
            Assert.True(Towers.Single().Health < 1000);
            // The castle stays at full health because the enemies stopped at the second tower.
            Assert.Equal(1000, CastleHealth);
        }

        [Fact]
        public void ASavedTowerStandsAgainOnItsSpotReady()
        {
            // Six saved keys describe one tower: its count, id, type, spot, health and active
            // flag.
            Run run = FreePlay("TotalTowerAmount0\ti\t1", "TotalTowerID0-0\ts\tTower0", "TotalTowerType0-0\ti\t0",
                "TotalTowerPlaceName0-0\ts\tTowerPlace1", "TotalTowerHealth0-0\ti\t300", "TotalTowerActive0-0\ts\ttrue");
            TowerScript tower = Towers.Single();
            Assert.Equal(("Arrow Tower", true, 300), (tower.TowerName, tower.IsReady, tower.Health));
            GameObject spot = GameObject.Find("TowerPlace1");
            // The restored tower stands 0.7 further along z than its spot.
            Assert.Equal(spot.transform.position + new Vector3(0f, 0f, 0.7f), tower.transform.position);
            // The spot's collider is off, just as after building there.
            Assert.False(spot.GetComponent<Collider>().enabled);
            Assert.Equal(new[] { "Tower0" }, Hero.TotalTowerID);
            // Wood and stone stay at 0 after the tower is restored.
            Assert.Equal((0, 0), (Hero.Wood, Hero.Stone));
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        [Fact]
        public void TerritoryKeepsThreeEnemiesThatChaseAndHitThePlayerOnceProvokedAndPoisonWhereTheirAttackDoes()
        {
            // After 16 s, the territory is checked twice, 8 s apart, for three live enemies.
            Run run = FreePlay().Do("wait 16");
            // Counts the spawner's children, which is where this test looks for territory enemies.
            int Alive() => GameObject.Find("TerritorySpawner").transform.childCount;
            Assert.Equal(3, Alive());
            run.Do("wait 8");
            Assert.Equal(3, Alive());

            PlayerScript player = InGameManager.manager.Player;
            // The attack provokes the nearest enemy.
            run.Do("walk Enemy", "InGameButtonScript.ClickPlayerModeBtn", "InGameButtonScript.ClickAttack", "wait 0.3");
            Vector3 toCentre = GameObject.Find("TerritorySpawner").transform.position - player.transform.position;
            // The move stick points by the sign of each axis toward the spawner, is released after
            // half a second, and 4 s pass while the enemy chases and hits.
            run.Do(Stick(Mathf.Sign(toCentre.x), Mathf.Sign(toCentre.z), ""), "wait 0.5", "stick 0 0", "wait 4");
            // The enemy's 8 against the hero's defense 20: 8 * 8 / 20 = 3.
            Assert.Contains("[Text] damageTakenText: 3", run.Output);
            Assert.True(Hero.Health <= 97);
            // The plain enemy's hit adds no status ailment.
            Assert.Equal("", player.StatusAilments);

            run.Do("walk PoisonEnemy", "InGameButtonScript.ClickAttack", "wait 3");
            // The poison enemy's attack adds Poison, and a tick of 2 is logged.
            Assert.Contains("Poison", player.StatusAilments);
            Assert.Contains("[Text] damagePoisonTakenText: 2", run.Output);
            // The poison waits while the status screen holds the game.
            run.Do("InGameButtonScript.ClickCharacterStatus", "wait 1");
            // Health is sampled after the status screen opens; 3 s later it has not fallen.
            int health = Hero.Health;
            run.Do("wait 3");
            Assert.True(Hero.Health >= health);
            Assert.DoesNotContain("[Exception]", run.Output);
        }
    }
}
