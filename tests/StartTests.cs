using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void SplashThenMainMenuAndTapsShowTheMenu()
        {
            Run run = new Run().Do("wait 3");
            Assert.Equal("MainMenu", run.Scene);
            Assert.Equal("MainMenu-PreStart", MainMenuManager.manager.MenuStatus);
            run.Do("tap", "wait 2");
            Assert.Equal("MainMenu-Start", MainMenuManager.manager.MenuStatus);
            run.Do("tap", "wait 2");
            Assert.Equal("MainMenu", MainMenuManager.manager.MenuStatus);
        }
    }
}
