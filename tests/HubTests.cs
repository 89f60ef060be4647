/*
 * Drives the town scenes end to end. Saved writes slot 0's data for a level-5 character in a
 * chosen scene, Continue loads that slot from the main menu, and each test then walks, taps and
 * calls button handlers. Afterwards it checks the character data, PlayerPrefs, the scene name, the
 * player's local position, UI fields read by name through Run.Field, and the logged text lines.
 * Saved sets the per-place visit counters to 1, and a test sets one to 0 to see that place's
 * tutorial. Move and At check a scene change and the player's position.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class HubTests
    {
        /// <summary>
        /// All three read through MainBuildingManager's singleton on every access, so they follow
        /// whichever run loaded the town last.
        /// </summary>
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
                "TotalTowerAmount0\ti\t1", "TotalTowerID0-0\ts\tTower-A", "TotalTowerHealth0-0\ti\t300", "TotalTowerActive0-0\ts\ttrue",
                "Player0_CountComeToSavePlace\ti\t1", "Player0_CountComeToPotionShop\ti\t1", "Player0_CountComeToResourceShop\ti\t1",
                "Player0_CountComeToWeaponShop\ti\t1", "Player0_CountComeToArmorShop\ti\t1" }.Concat(more).ToArray());

        /// <summary>
        /// Tests read this animator's IsOpen flag to see whether the save gate has opened or
        /// closed.
        /// </summary>
        static Animator SaveGate => GameObject.Find("NextArea-SaveGate").GetComponent<NextAreaScript>().GateAnim;

        /// <summary>The saved game of slot 0 continued from the main menu, in the hub.</summary>
        static Run Continue(string prefs) =>
            Run.ToMainMenu(prefs).Do("MainMenuUIScript.ContinueFromLoadData 0", "wait 8");

        [Fact]
        public void LoadListsTheSlotsAndContinuesAsTheSavedCharacterAtTheSaveGate()
        {
            // The armor and first-skill entries come after Saved's defaults, and the load menu is
            // opened without continuing.
            Run run = Run.ToMainMenu(Saved("MainBuilding1", "Player0_ArmorName\ts\tBrigandine", "PlayerSkillUnlocked0Index0\ti\t1"))
                .Do("MainMenuUIScript.ShowLoadMenu", "wait 3");
            Assert.Contains("[Text] txtLoadName0: Name\t\t: Aria", run.Output);
            Assert.Contains("[Text] txtLoadLevel0: Level\t\t: 5", run.Output);
            // The saved time count of 125 seconds is shown as 2 m, 5 s, because 125 = 2 * 60 + 5.
            Assert.Contains("[Text] txtLoadDate0: Date\t\t: Mon, 01-Jan-2024 (10:00:00)\n\t\t\t\t(Duration : 2 m, 5 s)", run.Output);
            // Slot 1 holds no save, so it gets no name text and its load entry stays inactive.
            Assert.DoesNotContain("txtLoadName1", run.Output);
            Assert.False(Run.Field<GameObject[]>(MainMenuManager.manager.UIManager, "objLoadData")[1].activeSelf);

            run.Do("MainMenuUIScript.ContinueFromLoadData 0", "wait 8");
            Assert.Equal("MainBuilding1", run.Scene);
            // Only skill 0 has an unlock key, so skill 1 stays locked.
            Assert.Equal(("Aria", 5, 3, 4, 9, 2, 1, true, false), (Hero.PlayerName, Hero.Level, Hero.Experience, Hero.Point,
                Hero.Strength, Hero.Agility, Hero.SkillPoint, Hero.SkillUnlocked[0], Hero.SkillUnlocked[1]));
            Assert.Equal((1000, 20, 2, "Long Sword", "Brigandine", "Tower-A", 300), (Hero.Gold, Hero.Wood, Hero.PotionHealth,
                Hero.Weapon, Hero.Armor, Hero.TotalTowerID[0], Hero.TotalTowerHealth[0]));
            Assert.Equal((1, 30, 1), (Hero.Chapter, Hero.Scene, Hero.StoryPart));
            // Continuing from the save gate places the player at 0, 11.43 on the map.
            At(0f, 11.43f);
            Assert.Equal("Play-Normal", MainBuildingManager.manager.MenuStatus);
            // The time count rises by exactly 3 over a 3 s wait, so it counts whole seconds of
            // play.
            int played = Hero.LastTimeCount;
            run.Do("wait 3");
            Assert.Equal(played + 3, Hero.LastTimeCount);
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        [Fact]
        public void SaveGateShowsItsTutorialOnceAndSavesAnUnusedSlotAtOnce()
        {
            // Setting the save place counter to 0 makes this the first visit, so its tutorial
            // shows.
            Run run = Continue(Saved("MainBuilding1", "Player0_CountComeToSavePlace\ti\t0")).Do("walk NextArea-SaveGate", "wait 4");
            Assert.True(SaveGate.GetBool("IsOpen"));
            Assert.EndsWith("[Text] txtTutorial: Click on the slot to save the game there\nTouch the screen to close", run.Output);
            // The tap closes the tutorial and leaves the save menu open.
            run.Do("tap", "wait 1");
            Assert.Equal("SaveGame", MainBuildingManager.manager.MenuStatus);

            // Slot 1 is empty, so saving there needs no question.
            run.Do("MainBuildingButtonScript.ClickShowSlotSaveGameBtn", "wait 2", "MainBuildingButtonScript.ClickSlotSaveGameBtn 1", "wait 2");
            Assert.Contains("[Text] txtSaveGameQuestionText: Your game has been saved.", run.Output);
            // Slot 1's keys hold the same data with the slot index inside each name, including the
            // new save date.
            Assert.Equal(("Aria", 5, 1000, "MainBuilding1", Hero.LastSaveDate),
                (PlayerPrefs.GetString("PlayerName1"), PlayerPrefs.GetInt("PlayerLevel1"), PlayerPrefs.GetInt("ResourceGold1"),
                 PlayerPrefs.GetString("Player1_LastLocation"), PlayerPrefs.GetString("Player1_LastSaveDate")));
            // Tower keys take the form slot, dash, tower index.
            Assert.Equal("Tower-A", PlayerPrefs.GetString("TotalTowerID1-0"));

            run.Do("MainBuildingButtonScript.ClickConfirmSaveGameBtn", "wait 1", "MainBuildingButtonScript.ClickBackSlotSaveGameBtn", "wait 2",
                "MainBuildingButtonScript.ClickCloseSaveGame", "wait 4");
            Assert.False(SaveGate.GetBool("IsOpen"));
            Assert.Equal("Play-Normal", MainBuildingManager.manager.MenuStatus);
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        [Fact]
        public void UsedSlotIsOverwrittenOnlyAfterTheQuestion()
        {
            // Slot 0 already holds the loaded save.
            Run run = Continue(Saved()).Do("walk NextArea-SaveGate", "wait 4", "MainBuildingButtonScript.ClickShowSlotSaveGameBtn", "wait 2",
                "MainBuildingButtonScript.ClickSlotSaveGameBtn 0", "wait 2");
            // A used slot asks first instead of saving.
            Assert.EndsWith("[Text] txtSaveGameQuestionText: Do you want to save in this slot?", run.Output);
            run.Do("MainBuildingButtonScript.ClickCancelSaveGameBtn", "wait 1");
            Assert.Equal("SaveGame", MainBuildingManager.manager.MenuStatus);
            // Cancelling keeps the old date in the prefs.
            Assert.Equal("Mon, 01-Jan-2024 (10:00:00)", PlayerPrefs.GetString("Player0_LastSaveDate"));

            run.Do("MainBuildingButtonScript.ClickSlotSaveGameBtn 0", "wait 2", "MainBuildingButtonScript.ClickOverwriteSaveGameBtn", "wait 2");
            Assert.EndsWith("[Text] txtSaveGameQuestionText: Your data has been saved.", run.Output);
            Assert.Equal(Hero.LastSaveDate, PlayerPrefs.GetString("Player0_LastSaveDate"));
            // Overwriting also stores the play time counted since loading, which is above the
            // saved 125.
            Assert.True(PlayerPrefs.GetInt("Player0_LastTimeCount") > 125);
        }

        [Fact]
        public void SavedGameComesBackAfterARestartWithItsGoldStrengthAndLevelStats()
        {
            // A potion is bought, two strength points are applied, and the game is saved to the
            // empty slot 2.
            Run run = Continue(Saved()).Do("walk NextArea-ItemShop", "wait 4", "MainBuildingButtonScript.ClickBuyPotion 1", "wait 1",
                "MainBuildingButtonScript.ClickCloseShop", "wait 3", "MainBuildingButtonScript.ClickCharacterStatus", "wait 1",
                "MainBuildingButtonScript.ClickAddStrengthPointBtn", "MainBuildingButtonScript.ClickAddStrengthPointBtn",
                "MainBuildingButtonScript.ClickApplyPointBtn", "MainBuildingButtonScript.ClickHidePlayerStatus", "wait 2",
                "walk NextArea-SaveGate", "wait 4", "MainBuildingButtonScript.ClickShowSlotSaveGameBtn", "wait 2",
                "MainBuildingButtonScript.ClickSlotSaveGameBtn 2", "wait 2");
            // Captures nine stats, two of which are never given exact values, so that the reload
            // below can be compared against all of them.
            var before = (Hero.Gold, Hero.Strength, Hero.Point, Hero.PotionHealth, Hero.MaxHealth, Hero.Damage, Hero.MaxDamage, Hero.Defense, Hero.AttackSpeed);
            // The potion cost 200 gold (1000 - 200 = 800). Strength went from 9 to 11, points from
            // 4 to 2, and potions from 2 to 3.
            Assert.Equal((800, 11, 2, 3, 142, 40, 24), (Hero.Gold, Hero.Strength, Hero.Point, Hero.PotionHealth, Hero.MaxHealth, Hero.Damage, Hero.Defense));

            // A fresh run starts from the prefs file the first run wrote and loads slot 2, which
            // tests a restart rather than the in-memory state.
            run = Run.ToMainMenu(File.ReadAllText(run.Prefs)).Do("MainMenuUIScript.ContinueFromLoadData 2", "wait 8");
            Assert.Equal("MainBuilding1", run.Scene);
            Assert.Equal(before, (Hero.Gold, Hero.Strength, Hero.Point, Hero.PotionHealth, Hero.MaxHealth, Hero.Damage, Hero.MaxDamage, Hero.Defense, Hero.AttackSpeed));
            At(0f, 11.43f);
        }

        /// <summary>Walks into an exit and checks the scene reached and where the player stands.</summary>
        static void Move(Run run, string exit, string scene, float x, float y)
        {
            // The 5 s wait covers the scene load before the checks.
            run.Do("walk " + exit, "wait 5");
            Assert.Equal(scene, run.Scene);
            At(x, y);
        }

        /// <summary>The player stands at local x, y of the map.</summary>
        static void At(float x, float y)
        {
            // xUnit rounds both values to 3 decimals before comparing, so small float drift in the
            // position still passes.
            Assert.Equal(x, Player.transform.localPosition.x, 3);
            Assert.Equal(y, Player.transform.localPosition.y, 3);
        }

        [Fact]
        public void TownExitsLeadIntoEachHouseAndBackOutByItsDoor()
        {
            Run run = Continue(Saved());
            Move(run, "NextArea-MainBuilding1Inn", "MainBuilding1-Inn", 0f, -1.44f);
            Move(run, "NextArea-MainBuilding1", "MainBuilding1", 9.71f, 0.96f);
            Move(run, "NextArea-MainBuilding1NadyaRosheHouse", "MainBuilding1-NadyaRosheHouse", 0.04f, -5.98f);
            // The stairs exits stay in the same scene and only move the player between floors.
            Move(run, "NextArea-SecondFloor", "MainBuilding1-NadyaRosheHouse", 3.09f, 7.12f);
            Move(run, "NextArea-FirstFloor", "MainBuilding1-NadyaRosheHouse", 3.12f, -5.109f);
            Move(run, "NextArea-MainBuilding1", "MainBuilding1", -11.2f, -3.68f);
            Move(run, "NextArea-MainBuilding1AbrahamHouse", "MainBuilding1-AbrahamHouse", 4.08f, 0.31f);
            Move(run, "NextArea-MainBuilding1", "MainBuilding1", -9.399f, -6.98f);
            Assert.DoesNotContain("[Exception]", run.Output);
            // The exit to the world scene is checked after the others and needs a 6 s wait.
            run.Do("walk NextArea-InGame", "wait 6");
            Assert.Equal("InGame-Greenland", run.Scene);
        }

        [Fact]
        public void SecondTownLoadsWhereSavedAndItsShopDistrictLeadsBack()
        {
            // Float position keys place the player where the save left them in the second town.
            Run run = Continue(Saved("MainBuilding2", "Player0XPos\tf\t2", "Player0YPos\tf\t-1"));
            Assert.Equal("MainBuilding2", run.Scene);
            At(2f, -1f);
            Move(run, "NextArea-ShopMainBuilding2", "ShopMainBuilding2", 6.42f, -0.12f);
            Move(run, "NextArea-MainBuilding2", "MainBuilding2", 9.416f, -3.061f);
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        [Fact]
        public void StatusPointsStayWhenAppliedAndComeBackOnCancelOrClose()
        {
            Run run = Continue(Saved()).Do("MainBuildingButtonScript.ClickCharacterStatus", "wait 1");
            // The status screen pauses the game.
            Assert.Equal("Pause", MainBuildingManager.manager.MenuStatus);
            // Five clicks are made with only 4 points. Strength ends at 12 (9 + 3) and agility at
            // 3 (2 + 1), so the last strength click had no effect.
            run.Do("MainBuildingButtonScript.ClickAddStrengthPointBtn", "MainBuildingButtonScript.ClickAddStrengthPointBtn",
                "MainBuildingButtonScript.ClickAddStrengthPointBtn", "MainBuildingButtonScript.ClickAddAgilityPointBtn",
                "MainBuildingButtonScript.ClickAddStrengthPointBtn");
            Assert.Equal((0, 12, 3, 143), (Hero.Point, Hero.Strength, Hero.Agility, Hero.MaxHealth));
            Assert.Contains("[Text] playerStrengthText: 12", run.Output);
            // Cancel returns every unapplied point, and max health goes back to 142.
            run.Do("MainBuildingButtonScript.ClickCancelPointBtn");
            Assert.Equal((4, 9, 2, 142), (Hero.Point, Hero.Strength, Hero.Agility, Hero.MaxHealth));

            // The applied strength point stays; the agility point added after Apply is dropped
            // when the screen closes.
            run.Do("MainBuildingButtonScript.ClickAddStrengthPointBtn", "MainBuildingButtonScript.ClickApplyPointBtn",
                "MainBuildingButtonScript.ClickAddAgilityPointBtn", "MainBuildingButtonScript.ClickHidePlayerStatus", "wait 2");
            Assert.Equal((3, 10, 2), (Hero.Point, Hero.Strength, Hero.Agility));
            Assert.Equal("Play-Normal", MainBuildingManager.manager.MenuStatus);
        }

        /// <summary>
        /// Returns the Button on the skill tree's image at this index.
        /// </summary>
        static Button SkillButton(int index) => Run.Field<Image[]>(UI, "imgSkillTree")[index].GetComponent<Button>();

        [Fact]
        public void SkillTreeUnlocksTheFirstSkillWithThePointOntoTheShortcutBar()
        {
            Run run = Continue(Saved()).Do("MainBuildingButtonScript.ClickCharacterStatus", "wait 1",
                "MainBuildingButtonScript.ClickRightsideBtn Skill");
            // Before any unlock, only the first skill's button can be pressed.
            Assert.Equal((true, false), (SkillButton(0).interactable, SkillButton(1).interactable));
            // Unlocking spends the single skill point.
            run.Do("MainBuildingButtonScript.ClickSkillTreeBtn 0");
            Assert.Equal((true, 0), (Hero.SkillUnlocked[0], Hero.SkillPoint));
            // Assert.Same shows that shortcut 0 now holds the very sprite of the first swordman
            // skill.
            Assert.Same(Run.Field<Sprite[]>(UI, "spriteSwordmanSkillList")[0], Run.Field<Image[]>(UI, "imgSkillShortcut")[0].sprite);
            Assert.False(SkillButton(0).enabled);

            // With no points left, skill 1 stays locked and the shown count reads 0.
            run.Do("MainBuildingButtonScript.ClickSkillTreeBtn 1");
            Assert.False(Hero.SkillUnlocked[1]);
            Assert.Contains("[Text] txtSkillTreeAvailablePoint: 0", run.Output);
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        [Fact]
        public void SkillTreeOpensOnlyTheChildrenOfTheLastSkillAndClosesTheOtherBranch()
        {
            // Skills 0 and 1 are unlocked and two points are free.
            Run run = Continue(Saved("MainBuilding1", "PlayerSkillPoint0\ti\t2", "PlayerSkillUnlocked0Index0\ti\t1", "PlayerSkillUnlocked0Index1\ti\t1"))
                .Do("MainBuildingButtonScript.ClickCharacterStatus", "wait 1");
            Assert.Equal((true, true, false), (SkillButton(2).interactable, SkillButton(3).interactable, SkillButton(4).interactable));
            run.Do("MainBuildingButtonScript.ClickSkillTreeBtn 2");
            Assert.Equal((true, 1), (Hero.SkillUnlocked[2], Hero.SkillPoint));
            // Taking skill 2 closes skill 3, the other branch, and opens skill 4 below it.
            Assert.Equal((false, true), (SkillButton(3).interactable, SkillButton(4).interactable));
        }

        [Fact]
        public void ShopsSellWeaponArmorPotionAndResourcesForTheirPrice()
        {
            // The 5000 gold entry comes after Saved's 1000, and the later entry takes effect
            // because the sword leaves 4500. Weapon 1 costs 500.
            Run run = Continue(Saved("MainBuilding1", "ResourceGold0\ti\t5000")).Do("walk NextArea-WeaponShop", "wait 3",
                "MainBuildingButtonScript.ClickOpenItemsList", "wait 1", "MainBuildingButtonScript.ClickChooseWeapon 1", "wait 1",
                "MainBuildingButtonScript.ClickBuyItem", "wait 3");
            Assert.Equal(("Iron Sword", 4500), (Hero.Weapon, Hero.Gold));
            Assert.Contains("[Text] txtDialogText: Enjoy with your new weapon.", run.Output);
            run.Do("MainBuildingButtonScript.ClickCloseShop", "wait 3");
            Assert.Equal("Play-Normal", MainBuildingManager.manager.MenuStatus);

            run.Do("walk NextArea-ArmorShop", "wait 3", "MainBuildingButtonScript.ClickOpenItemsList", "wait 1",
                "MainBuildingButtonScript.ClickChooseArmor 2", "wait 1", "MainBuildingButtonScript.ClickBuyItem", "wait 3",
                "MainBuildingButtonScript.ClickCloseShop", "wait 3");
            // Armor 2 cost 1000 (4500 to 3500).
            Assert.Equal(("Leather Armor", 3500), (Hero.Armor, Hero.Gold));
            run.Do("walk NextArea-ItemShop", "wait 3", "MainBuildingButtonScript.ClickBuyPotion 1", "wait 1",
                "MainBuildingButtonScript.ClickCloseShop", "wait 3");
            // The potion again cost 200, and the stock rose from 2 to 3.
            Assert.Equal((3, 3300), (Hero.PotionHealth, Hero.Gold));
            run.Do("walk NextArea-ResourceShop", "wait 3", "MainBuildingButtonScript.ClickBuyResource 0", "wait 1",
                "MainBuildingButtonScript.ClickCloseShop", "wait 3");
            // Resource 0 added 10 wood for 100 gold.
            Assert.Equal((30, 3200), (Hero.Wood, Hero.Gold));
            Assert.Equal("Play-Normal", MainBuildingManager.manager.MenuStatus);
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        [Fact]
        public void ShopRefusesWhatTheGoldCannotPay()
        {
            // Weapon 3 costs more than the 1000 gold held.
            Run run = Continue(Saved()).Do("walk NextArea-WeaponShop", "wait 3", "MainBuildingButtonScript.ClickOpenItemsList", "wait 1",
                "MainBuildingButtonScript.ClickChooseWeapon 3", "wait 1", "MainBuildingButtonScript.ClickBuyItem", "wait 1");
            Assert.EndsWith("[Text] txtDialogText: You can't buy that.", run.Output);
            // The refused purchase leaves the weapon and gold as they were.
            Assert.Equal(("Long Sword", 1000), (Hero.Weapon, Hero.Gold));
        }

        [Fact]
        public void PotionShopSellsNoTenthPotion()
        {
            // Nine potions is the stock at which this purchase is refused.
            Run run = Continue(Saved("MainBuilding1", "Player0_PotionHealth\ti\t9")).Do("walk NextArea-ItemShop", "wait 3",
                "MainBuildingButtonScript.ClickBuyPotion 1", "wait 2");
            Assert.Contains("[Text] txtDialogText: It Seems your Health Potion is full.", run.Output);
            Assert.Equal((9, 1000), (Hero.PotionHealth, Hero.Gold));
        }

        [Fact]
        public void InnRestFillsHealthForFiftyGold()
        {
            // Saving in the inn makes Continue load that scene.
            Run run = Continue(Saved("MainBuilding1-Inn"));
            Assert.Equal("MainBuilding1-Inn", run.Scene);
            // Health is set directly so the rest has something to fill.
            Hero.Health = 50;
            run.Do("walk NextArea-RestArea", "wait 3");
            Assert.Equal("InnGame", MainBuildingManager.manager.MenuStatus);
            run.Do("MainBuildingButtonScript.ClickRestGameBtn", "wait 5");
            // The rest costs 50 gold (1000 to 950) and restores the maximum of 142.
            Assert.Equal((950, 142), (Hero.Gold, Hero.Health));
            Assert.Contains("[Text] txtInnLossMoney: -50", run.Output);
            run.Do("MainBuildingButtonScript.ClickCloseInnGame", "wait 3");
            Assert.Equal("Play-Normal", MainBuildingManager.manager.MenuStatus);
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        [Fact]
        public void HealthPotionHealsFortyUpToTheMaximumWhileOneIsLeft()
        {
            Run run = Continue(Saved());
            // One potion heals 50 to 90 and uses one of the two.
            Hero.Health = 50;
            run.Do("MainBuildingButtonScript.ClickPotionBtn HealthPotion");
            Assert.Equal((90, 1), (Hero.Health, Hero.PotionHealth));
            // 130 + 40 = 170 is capped at the maximum of 142, using the last potion.
            Hero.Health = 130;
            run.Do("MainBuildingButtonScript.ClickPotionBtn HealthPotion");
            Assert.Equal((142, 0), (Hero.Health, Hero.PotionHealth));
            Assert.EndsWith("[Text] healthPotionTxt: x 0", run.Output);
            // With no potions left, health stays at 100.
            Hero.Health = 100;
            run.Do("MainBuildingButtonScript.ClickPotionBtn HealthPotion");
            Assert.Equal((100, 0), (Hero.Health, Hero.PotionHealth));
        }

        [Fact]
        public void MinimapStepsThroughItsSizesAndThePauseScreenShowsHelpAndIconPanels()
        {
            // The first click shows the minimap, the second enlarges it and pauses, and the third
            // hides it and resumes play.
            Run run = Continue(Saved()).Do("MainBuildingButtonScript.ClickMinimapBtn");
            Assert.True(UI.IsShowMinimap);
            run.Do("MainBuildingButtonScript.ClickMinimapBtn", "wait 0.5");
            Assert.Equal("Pause", MainBuildingManager.manager.MenuStatus);
            run.Do("MainBuildingButtonScript.ClickMinimapBtn", "wait 0.5");
            Assert.Equal((false, "Play-Normal"), (UI.IsShowMinimap, MainBuildingManager.manager.MenuStatus));

            // Opening help page 2 hides page 0.
            run.Do("MainBuildingButtonScript.ClickPauseBtn", "MainBuildingButtonScript.ClickHelpButton", "MainBuildingButtonScript.ClickHelpContentButton 2");
            GameObject[] pages = Run.Field<GameObject[]>(UI, "helpContentDetail");
            Assert.Equal((false, true), (pages[0].activeSelf, pages[2].activeSelf));
            // A second click on help hides the help panel.
            run.Do("MainBuildingButtonScript.ClickHelpButton");
            Assert.False(Run.Field<Animator>(UI, "helpUIAnim").GetBool("IsShow"));
            Animator[] icons = Run.Field<Animator[]>(UI, "iconInformationAnim");
            // After two icon panels are chosen in turn, only the second's animator shows, and
            // choosing it again hides it.
            run.Do("MainBuildingButtonScript.ClickIconInformation 1", "MainBuildingButtonScript.ClickIconInformation 2");
            Assert.Equal((false, true), (icons[0].GetBool("IsShow"), icons[1].GetBool("IsShow")));
            run.Do("MainBuildingButtonScript.ClickIconInformation 2");
            Assert.False(icons[1].GetBool("IsShow"));
            run.Do("MainBuildingButtonScript.ClickResumeBtn");
            // Resume sets time back to normal speed.
            Assert.Equal((1f, "Play-Normal"), (Time.timeScale, MainBuildingManager.manager.MenuStatus));
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        [Fact]
        public void SignShowsItsTextAndATapClosesIt()
        {
            Run run = Continue(Saved()).Do("walk Sign-Fountain");
            // Reaching the sign turns on the shortcut bar's interact state.
            Assert.True(Run.Field<Animator>(UI, "shortcutAnim").GetBool("IsInteract"));
            run.Do("MainBuildingButtonScript.ClickInteractButton", "wait 1");
            Assert.EndsWith("[Text] txtInteractDialogText: Such a wonderful fountain.", run.Output);
            Assert.Equal("Pause", MainBuildingManager.manager.MenuStatus);
            // The tap closes the dialog and resumes play.
            run.Do("tap", "wait 1");
            Assert.Equal("Play-Normal", MainBuildingManager.manager.MenuStatus);
            Assert.False(UI.DialogUIAnim.GetBool("IsShow"));
            // Straight from one sign onto the next: the fountain is left before the barrel is met.
            run.Do("walk Sign-Barrel", "MainBuildingButtonScript.ClickInteractButton", "wait 4");
            Assert.EndsWith("[Text] txtInteractDialogText: These barrels looks empty. It must have been abandoned for a while. Even the color looks deteriorated.", run.Output);
        }

        [Fact]
        public void FirstWeaponShopVisitShowsTwoTutorialPagesEachClosedByATap()
        {
            // Setting the weapon shop counter to 0 makes this the first visit.
            Run run = Continue(Saved("MainBuilding1", "Player0_CountComeToWeaponShop\ti\t0")).Do("walk NextArea-WeaponShop", "wait 4");
            Assert.EndsWith("[Text] txtTutorial: Choose a weapon to see more detail\nTouch the screen to close", run.Output);
            run.Do("tap", "wait 3");
            Assert.EndsWith("[Text] txtTutorial: Click at buy button to buy that weapon\nTouch the screen to close", run.Output);
            run.Do("tap", "wait 1");
            // After both tutorial pages, the shop stays open.
            Assert.Equal("Shop", MainBuildingManager.manager.MenuStatus);
            Assert.False(UI.TutorialAnim.GetBool("IsShow"));
        }

        [Fact]
        public void PauseStopsTimeAndEscapeAsksBeforeGoingBackToTheMainMenu()
        {
            Run run = Continue(Saved()).Do("MainBuildingButtonScript.ClickPauseBtn");
            // Pausing stops time by setting timeScale to 0.
            Assert.Equal((0f, "Pause"), (Time.timeScale, MainBuildingManager.manager.MenuStatus));
            run.Do("MainBuildingButtonScript.ClickResumeBtn");
            Assert.Equal((1f, "Play-Normal"), (Time.timeScale, MainBuildingManager.manager.MenuStatus));

            // Escape opens the exit question instead of leaving.
            run.Do("key Escape", "wait 1.5");
            Assert.Equal("ExitMenu", MainBuildingManager.manager.MenuStatus);
            run.Do("MainBuildingButtonScript.ClickNoExitButton", "wait 1.5");
            Assert.Equal("Play-Normal", MainBuildingManager.manager.MenuStatus);
            // Over the magnified map, which pauses, the menu closes back to play.
            run.Do("MainBuildingButtonScript.ClickMinimapBtn", "MainBuildingButtonScript.ClickMinimapBtn", "wait 0.5",
                "key Escape", "wait 1.5", "MainBuildingButtonScript.ClickNoExitButton", "wait 1.5");
            Assert.Equal("Play-Normal", MainBuildingManager.manager.MenuStatus);
            // Yes exits to the main menu.
            run.Do("key Escape", "wait 1.5", "MainBuildingButtonScript.ClickYesExitButton", "wait 6");
            Assert.Equal("MainMenu", run.Scene);
        }

        [Fact]
        public void HitDuringASignDialogClosesItAndTurnsToAttackMode()
        {
            // The hit is made by calling the damage handler directly while the sign's dialog is
            // open.
            Run run = Continue(Saved()).Do("walk Sign-Fountain", "MainBuildingButtonScript.ClickInteractButton", "wait 1",
                "PlayerScript.DecreaseHealth 10 False False", "wait 1");
            Assert.False(Run.Field<GameObject>(UI, "dialogUIObj").activeSelf);
            Assert.Equal("Play-Attack", MainBuildingManager.manager.MenuStatus);
        }

        [Fact]
        public void HealthAtZeroInTheTownShowsGameOverAndATapSkipsToTheMainMenu()
        {
            // The 1000 damage is far more than the 142 maximum health.
            Run run = Continue(Saved()).Do("PlayerScript.DecreaseHealth 1000 False False", "wait 2");
            Assert.Contains("[Scene] load additive GameOverScreen", run.Output);
            run.Do("tap", "wait 2");
            Assert.Equal("MainMenu", run.Scene);
        }
    }
}
