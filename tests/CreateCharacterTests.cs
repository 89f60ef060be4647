/*
 * Tests the character creation page through Run commands: each test reaches it from the main menu
 * by StartGame and a six-second wait, then checks menu status, active scene, and the character
 * DatabaseManager holds once signing is done.
 */
using Xunit;

namespace Tests
{
    public class CreateCharacterTests
    {
        /// <summary>
        /// Every test starts here; the first asserts that the scene this leaves active is
        /// CreateCharacter.
        /// </summary>
        static Run ToCreateCharacter() => Run.ToMainMenu().Do("MainMenuUIScript.StartGame", "wait 6");


        [Fact]
        public void EmptyNameIsRefusedThenASwordmanIsSignedIntoTheWorld()
        {
            Run run = ToCreateCharacter();
            Assert.Equal("CreateCharacter", run.Scene);
            // Moving to the next page with no name typed shows the validation text and keeps the
            // page at CreateCharacter-Name.
            run.Do("CreateCharacterButtonScript.ClickChangeButton 1", "wait 3");
            Assert.Contains("[Text] validationText: Please Input Player Name", run.Output);
            Assert.Equal("CreateCharacter-Name", CreateCharacterManager.manager.MenuStatus);

            run.SignAria("ClickSwordmanClassBtn", "ClickMaleCharacterBtn");
            Assert.Equal("InGame-Greenland", run.Scene);
            CharacterClass c = DatabaseManager.manager.Character;
            Assert.Equal(("Aria", "Swordman", "Male"), (c.PlayerName, c.PlayerClass, c.PlayerGender));
        }

        [Fact]
        public void AnArcherIsSignedWithHerGender()
        {
            Run run = ToCreateCharacter();
            run.SignAria("ClickArcherClassBtn", "ClickFemaleCharacterBtn");
            Assert.Equal("InGame-Greenland", run.Scene);
            CharacterClass c = DatabaseManager.manager.Character;
            Assert.Equal(("Aria", "Archer", "Female"), (c.PlayerName, c.PlayerClass, c.PlayerGender));
        }

        [Fact]
        public void EscapeOpensTheExitMenuNoRestoresThePageYesGoesToTheMainMenu()
        {
            // The name is typed and confirmed before the page change, so Escape is pressed on the
            // class page, which No must then restore.
            Run run = ToCreateCharacter().Do("type Aria", "CreateCharacterButtonScript.DoneTypeCharacterName",
                "CreateCharacterButtonScript.ClickChangeButton 1", "key Escape", "wait 2");
            Assert.Equal("ExitMenu", CreateCharacterManager.manager.MenuStatus);
            run.Do("CreateCharacterButtonScript.ClickNoExitButton", "wait 2");
            Assert.Equal("CreateCharacter-Class", CreateCharacterManager.manager.MenuStatus);
            run.Do("key Escape", "wait 2", "CreateCharacterButtonScript.ClickYesExitButton", "wait 6");
            Assert.Equal("MainMenu", run.Scene);
            Assert.Equal("MainMenu-PreStart", MainMenuManager.manager.MenuStatus);
        }
    }
}
