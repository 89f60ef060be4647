/*
 * End-to-end tests of the in-world game loop: each test starts from the main menu or a saved game
 * and drives the game through a Run with string commands such as taps, stick and key input, button
 * clicks, walking and waits. It then checks live state read through InGameManager.manager along
 * with the text and scene events collected in run.Output. Most tests end by asserting that no
 * "[Exception]" line was logged, so a scenario fails on any logged exception even when the visible
 * state looks right.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class WorldTests
    {
        /// <summary>
        /// Both properties are re-read from InGameManager.manager on every access, so they always
        /// point at the current manager's player rather than one captured when the test started.
        /// </summary>
        static PlayerScript Player => InGameManager.manager.Player;
        static CharacterClass Hero => InGameManager.manager.Player.CharacterInfo;

        /// <summary>The saved game of slot 0 continued from the main menu, in the world.</summary>
        static Run Continue(string prefs) =>
            Run.ToMainMenu(prefs).Do("MainMenuUIScript.ContinueFromLoadData 0", "wait 8");

        // Free play in the world: chapter 1 scene 12 (the way to Abraham), two potions.
        static Run FreePlay() =>
            Continue(Run.SavedGame("InGame-Greenland", 1, 12, 1, "Player0_PotionHealth\ti\t2")).Do("wait 1");

        [Fact]
        public void NewGamePlaysThePrologueAndTwoTapsSkipItToTheYard()
        {
            // The class and gender buttons are passed to SignAria, and the next assertions check
            // that they produced an Archer and a Female hero named Aria.
            Run run = Run.ToMainMenu().Do("MainMenuUIScript.StartGame", "wait 6").SignAria("ClickArcherClassBtn", "ClickFemaleCharacterBtn");
            Assert.Equal("InGame-Greenland", run.Scene);
            Assert.Equal(("Aria", "Archer", "Female"), (Hero.PlayerName, Hero.PlayerClass, Hero.PlayerGender));
            run.Do("wait 4");
            Assert.Contains("[Text] txtPrologue: I make a big mistake..", run.Output);
            Assert.Equal((1, 1, 1), (Hero.Chapter, Hero.Scene, Hero.StoryPart));

            // The first tap only sets IsSkipPrologue and the second tap performs the skip, which
            // is why the prologue needs two taps.
            run.Do("tap", "wait 1");
            Assert.True(InGameManager.manager.UIManager.IsSkipPrologue);
            run.Do("tap", "wait 4");
            // A later prologue line that never appears shows the skip cut the prologue short, and
            // the scene number moving from 1 to 2 shows it advanced the story.
            Assert.DoesNotContain("[Text] txtPrologue: Regrets...", run.Output);
            Assert.Equal((1, 2, 1), (Hero.Chapter, Hero.Scene, Hero.StoryPart));
            Assert.EndsWith("[Text] txtDialogText: Where am I?", run.Output);
            // Three taps page through the opening dialog before the movement tutorial appears. The
            // tutorial then needs one more tap to close before MenuStatus returns to Play-Normal.
            run.Do("tap", "wait 1", "tap", "wait 1", "tap", "wait 3");
            Assert.Contains("[Text] txtDialogText: I'll try to find my way.", run.Output);
            Assert.EndsWith("[Text] txtTutorial: Drag the joystick at the left screen to move the character\nTouch the screen to close", run.Output);
            run.Do("tap", "wait 1");
            Assert.Equal("Play-Normal", InGameManager.manager.MenuStatus);
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        [Fact]
        public void StickAndKeysMoveThePlayerOnlyWhilePlaying()
        {
            Run run = FreePlay();
            Vector3 start = Player.transform.position;
            run.Do("stick 1 0", "wait 1", "stick 0 0");
            // One second of full right stick has to carry the player more than 2 units along x.
            // That rules out a tiny drift passing as movement.
            Assert.True(Player.transform.position.x > start.x + 2f);
            start = Player.transform.position;
            run.Do("key W", "wait 0.5");
            Assert.True(Player.transform.position.z > start.z);

            run.Do("InGameButtonScript.ClickPauseBtn");
            // Pausing freezes Unity time with a timeScale of 0, and resuming restores it to 1.
            Assert.Equal(0f, Time.timeScale);
            run.Do("InGameButtonScript.ClickResumeBtn", "wait 1");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal("Play-Normal", InGameManager.manager.MenuStatus);

            // The status screen pauses play but not time.
            run.Do("InGameButtonScript.ClickCharacterStatus", "wait 1");
            Assert.Equal("Pause", InGameManager.manager.MenuStatus);
            start = Player.transform.position;
            run.Do("stick 0 1", "wait 1", "stick 0 0");
            Assert.Equal(start, Player.transform.position);
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        [Fact]
        public void ModeButtonSwitchesNormalAndAttackAndAPotionHealsFortyUpToMax()
        {
            Run run = FreePlay().Do("InGameButtonScript.ClickPlayerModeBtn", "wait 1");
            Assert.Equal("Play-Attack", InGameManager.manager.MenuStatus);
            run.Do("InGameButtonScript.ClickPlayerModeBtn", "wait 1");
            Assert.Equal("Play-Normal", InGameManager.manager.MenuStatus);

            // Health is set directly so both potion steps can be checked. The first potion takes
            // it from 30 to 70, and the second would reach 110 but is capped at 100. The potion
            // count drops from the saved 2 to 1 and then to 0.
            Hero.Health = 30;
            run.Do("InGameButtonScript.ClickPotionBtn HealthPotion");
            Assert.Equal((70, 1), (Hero.Health, Hero.PotionHealth));
            run.Do("InGameButtonScript.ClickPotionBtn HealthPotion");
            Assert.Equal((100, 0), (Hero.Health, Hero.PotionHealth));
            Assert.EndsWith("[Text] healthPotionTxt: x 0", run.Output);
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        [Fact]
        public void EscapeAndYesLeaveTheWorldForTheMainMenu()
        {
            Run run = FreePlay().Do("key Escape", "wait 2");
            Assert.Equal("ExitMenu", InGameManager.manager.MenuStatus);
            run.Do("InGameButtonScript.ClickYesExitButton", "wait 8");
            Assert.Equal("MainMenu", run.Scene);
        }

        [Fact]
        public void WalkingIntoTheTownGateLoadsTheTown()
        {
            // The player walks into the NextArea-MainBuilding1 object, which loads the town behind
            // the additive loading screen. The world's manager is then gone.
            Run run = FreePlay().Do("walk NextArea-MainBuilding1", "wait 8");
            Assert.Contains("[Scene] load additive LoadingScreen", run.Output);
            Assert.Equal("MainBuilding1", run.Scene);
            Assert.True(InGameManager.manager == null);
        }

        [Fact]
        public void AStunnedPlayerNeitherMovesNorAttacksUntilTheStunWearsOff()
        {
            // Attack mode is switched on first, so ClickAttack would normally start an attack and
            // put it in cooldown.
            Run run = FreePlay().Do("InGameButtonScript.ClickPlayerModeBtn", "wait 1");
            Player.StunStatusAilments(1, Player.transform.position, 0f, true);
            Vector3 start = Player.transform.position;
            run.Do("stick 1 0", "wait 0.5", "stick 0 0", "InGameButtonScript.ClickAttack");
            Assert.Equal(start, Player.transform.position);
            // No cooldown means the attack click was ignored while stunned.
            Assert.False(Player.PlayerAttackScript.IsAttackInCooldown);

            // After three seconds the stun has worn off, so the same attack click and stick input
            // now take effect.
            run.Do("wait 3", "InGameButtonScript.ClickAttack");
            Assert.True(Player.PlayerAttackScript.IsAttackInCooldown);
            run.Do("stick 1 0", "wait 0.5", "stick 0 0");
            Assert.NotEqual(start, Player.transform.position);
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        [Fact]
        public void HealthAtZeroShowsGameOverThenTheMainMenu()
        {
            Run run = FreePlay();
            // The 150 damage leaves Health at exactly 0, not a negative value, and moves the
            // player to Dead and the menu to GameOver in the same call.
            Player.DecreaseHealth(150, false, true);
            Assert.Equal((0, "Dead", "GameOver"), (Hero.Health, Player.Status, InGameManager.manager.MenuStatus));
            run.Do("wait 4");
            Assert.Contains("[Scene] load additive GameOverScreen", run.Output);
            Assert.EndsWith("[Text] GameOverTxt: Game Over", run.Output);
            // The game-over screen returns to the main menu on its own after the wait, with no
            // input needed.
            run.Do("wait 8");
            Assert.Equal("MainMenu", run.Scene);
            Assert.DoesNotContain("[Exception]", run.Output);
        }

        [Fact]
        public void AHitWhileReadingASignClosesItAndTurnsToAttackMode()
        {
            // Reading the sign opens the dialog and sets MenuStatus to Pause. The damage that
            // follows must undo both of these.
            Run run = FreePlay().Do("InGameButtonScript.ClickAtSign Beware", "wait 1");
            Assert.EndsWith("[Text] txtDialogText: Greenland-Beware for monster!!!", run.Output);
            Assert.Equal("Pause", InGameManager.manager.MenuStatus);
            Player.DecreaseHealth(10, false, false);
            run.Do("wait 1");
            // The hit closes the dialog by deactivating the UI manager's dialogUIObj, and it
            // switches the player straight to Play-Attack rather than back to Play-Normal.
            Assert.False(Run.Field<GameObject>(InGameManager.manager.UIManager, "dialogUIObj").activeSelf);
            Assert.Equal("Play-Attack", InGameManager.manager.MenuStatus);
        }
    }
}
