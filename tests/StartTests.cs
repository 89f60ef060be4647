/*
 * Starts the game with no saved prefs and checks that after three seconds the main menu scene
 * shows PreStart with its first music clip playing, and that each tap moves the status on,
 * PreStart to Start to MainMenu.
 */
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
            // The menu music: the first of the music clips, playing.
            UnityEngine.AudioSource music = Run.Field<UnityEngine.AudioSource>(AudioScript.audio, "musicSound");
            Assert.True(music.isPlaying);
            Assert.Same(Run.Field<UnityEngine.AudioClip[]>(AudioScript.audio, "musicSoundClips")[0], music.clip);
            run.Do("tap", "wait 2");
            Assert.Equal("MainMenu-Start", MainMenuManager.manager.MenuStatus);
            run.Do("tap", "wait 2");
            Assert.Equal("MainMenu", MainMenuManager.manager.MenuStatus);
        }
    }
}
