/*
 * Checks main menu pages through Run commands: option volumes set on the audio sources and saved
 * to the PLAYERPREFS file, credits paging, the exit menu and quitting, and the share command's
 * logged Android intent calls. Music and Sfx read private fields of AudioScript.audio by
 * reflection: the music source and the first effect source.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        static AudioSource Music => Run.Field<AudioSource>(AudioScript.audio, "musicSound");
        static AudioSource Sfx => Run.Field<AudioSource[]>(AudioScript.audio, "sources")[0];

        [Fact]
        public void OptionVolumesAreSavedAndAppliedOnTheNextStart()
        {
            Run run = Run.ToMainMenu().Do("MainMenuUIScript.ShowOptionMenu", "wait 2");
            Assert.Equal("OptionMenu", MainMenuManager.manager.MenuStatus);
            run.Do("AudioScript.SetBGMVolume 0.3", "AudioScript.SetSFXVolume 0.4");
            Assert.Equal(0.3f, Music.volume);
            Assert.Equal(0.4f, Sfx.volume);
            run.Do("MainMenuUIScript.ShowMainMenuFromOption", "wait 2");
            Assert.Equal("MainMenu", MainMenuManager.manager.MenuStatus);
            // The prefs file holds tab-separated key, type and value lines, with f marking a
            // float.
            string prefs = File.ReadAllText(run.Prefs);
            Assert.Contains("BGMVolume\tf\t0.3", prefs);
            Assert.Contains("SFXVolume\tf\t0.4", prefs);

            // A new Run started from the saved text has the volumes back before any menu page is
            // opened.
            run = new Run(prefs).Do("wait 3");
            Assert.Equal(0.3f, Music.volume);
            Assert.Equal(0.4f, Sfx.volume);
            // Two taps pass the intro to the menu; the music volume must survive the change to the
            // CreateCharacter scene.
            run.Do("tap", "wait 2", "tap", "wait 2", "MainMenuUIScript.StartGame", "wait 6");
            Assert.Equal("CreateCharacter", run.Scene);
            Assert.Equal(0.3f, Music.volume);
        }

        [Fact]
        public void VolumePastOneIsClampedOnTheSourceAndSavedAsGiven()
        {
            Run run = Run.ToMainMenu().Do("AudioScript.SetBGMVolume 1.5");
            // The source holds at most 1, while AudioScript and DatabaseManager keep the 1.5 as
            // given.
            Assert.Equal(1f, Music.volume);
            Assert.Equal(1.5f, AudioScript.audio.BGMVolume);
            Assert.Equal(1.5f, DatabaseManager.manager.BGMVolume);
        }

        [Fact]
        public void CreditsPagesWrapBothWays()
        {
            Run run = Run.ToMainMenu().Do("MainMenuUIScript.ShowCreditsMenu", "wait 2");
            Assert.Equal("CreditsMenu", MainMenuManager.manager.MenuStatus);
            Animator credits = Run.Field<Animator>(MainMenuManager.manager.UIManager, "CreditsAnim");
            // From index 0, going back wraps to 3, the last of four pages, and two steps forward
            // pass 0 and then 1.
            run.Do("MainMenuUIScript.PrefCredits");
            Assert.Equal(3, credits.GetInteger("Index"));
            run.Do("MainMenuUIScript.NextCredits");
            Assert.Equal(0, credits.GetInteger("Index"));
            run.Do("MainMenuUIScript.NextCredits");
            Assert.Equal(1, credits.GetInteger("Index"));
            run.Do("MainMenuUIScript.ShowMainMenuFromCredits", "wait 2");
            Assert.Equal("MainMenu", MainMenuManager.manager.MenuStatus);
        }

        [Fact]
        public void QuitFromTheExitMenuEndsTheRun()
        {
            Run run = Run.ToMainMenu().Do("MainMenuUIScript.ShowExitMenu", "wait 2");
            Assert.Equal("ExitMenu", MainMenuManager.manager.MenuStatus);
            Assert.False(run.Quit);
            run.Do("MainMenuUIScript.QuitTheGame");
            Assert.True(run.Quit);
        }

        [Fact]
        public void HidingTheExitMenuRestoresThePageUnderneath()
        {
            // The exit menu opens over the option page; hiding it must return to OptionMenu, not
            // to MainMenu.
            Run.ToMainMenu().Do("MainMenuUIScript.ShowOptionMenu", "wait 2", "MainMenuUIScript.ShowExitMenu", "wait 2",
                "MainMenuUIScript.HideExitMenu", "wait 2");
            Assert.Equal("OptionMenu", MainMenuManager.manager.MenuStatus);
        }

        [Fact]
        public void ShareSendsTheStoreLinkThroughAndroidsShareIntent()
        {
            // The share steps are read back from the output: action SEND, a text type, the store
            // address as EXTRA_TEXT, then a chooser started from the current activity.
            string output = Run.ToMainMenu().Do("MainMenuUIScript.ShareSocialMedia").Output;
            Assert.Contains("android.content.Intent.setAction(android.content.Intent.ACTION_SEND)", output);
            Assert.Contains("android.content.Intent.setType(text/*)", output);
            Assert.Contains("android.content.Intent.putExtra(android.content.Intent.EXTRA_TEXT, Download Now : https://play.google.com/store/apps/details?id=", output);
            Assert.Contains("currentActivity.startActivity(android.content.Intent.createChooser)", output);
        }
    }
}
