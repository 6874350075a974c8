/*
 * Drives the intro scene Pocetak and the main menu Osnova with taps, drags, keys, waits and sent
 * messages, then checks the scene changes, the objects shown, the texts, the saved values and the
 * global audio volume. Most tests pass Played, so the menu opens past the tutorial; TutorialTexts
 * leaves it out to walk the tutorial. A few tests use g.Again to start the scene a second time and
 * check what that later start applies from the saved values, such as the language, the sound and
 * the unlock popups already shown. EngineHost records draws and quit calls so the loading bars and
 * the exit can be checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1-12: the start and the main menu (Osnova).</summary>
public class MenuTests
{
    /// <summary>
    /// Given zaradjene set to 1, Osnova hides goUvod at start, so the tutorial does not run.
    /// </summary>
    static readonly (string, int) Played = ("zaradjene", 1);

    [Fact]
    public void IntroSavesSoundOnAndReachesTheMenuOrSkips()
    {
        using var g = new Game("Pocetak");
        // The intro keeps Pocetak for the first 14.5 seconds and has saved soundOn as 1 by then.
        // Half a second later, Osnova loads.
        g.Do("wait 14.5");
        Assert.Equal("Pocetak", g.Scene);
        Assert.Equal(1, g.Saved("soundOn"));
        g.Do("wait 0.5");
        Assert.Equal("Osnova", g.Scene);

        using var skip = new Game("Pocetak");
        // SkipSve jumps to LoadingHome at once, and Osnova follows 1 second later.
        skip.Do("tap SkipSve");
        Assert.Equal("LoadingHome", skip.Scene);
        skip.Do("wait 1");
        Assert.Equal("Osnova", skip.Scene);
    }

    [Fact]
    public void TutorialTextsFollowOnTimersAndTaps()
    {
        using var g = new Game("Osnova");
        Assert.True(g.Shown("text1"));
        // While the tutorial runs, the CollKitchen collider stays disabled. It is enabled only
        // after the tap on text5 closes goUvod.
        Assert.False(g.Obj("CollKitchen").GetComponent<Collider>().enabled);
        // Only the step from text1 to text2 runs on a timer (5 seconds). Every later text waits
        // for a tap on the current one.
        g.Do("wait 5");
        Assert.True(g.Shown("text2"));
        Assert.False(g.Shown("text1"));
        g.Do("tap text2");
        Assert.True(g.Shown("text3"));
        g.Do("tap text3", "tap text4");
        Assert.True(g.Shown("text5"));
        g.Do("tap text5");
        Assert.False(g.Shown("goUvod"));
        Assert.True(g.Obj("CollKitchen").GetComponent<Collider>().enabled);
    }

    [Fact]
    public void ChoosingAGameShowsItsInstructionsAndPlayLoadsIt()
    {
        using var g = new Game("Osnova", Played);
        Assert.False(g.Shown("goUvod"));
        // Choosing a game opens Prozor with that game's text and instruction texture "1". Exit
        // closes Prozor again without loading anything.
        g.Do("tap CollKitchen");
        Assert.True(g.Shown("Prozor") && g.Shown("kitchen_text") && !g.Shown("shop_text"));
        Assert.Equal("1", g.Obj("Instrukcije").GetComponent<Renderer>().material.mainTexture.name);
        g.Do("tap Exit");
        Assert.False(g.Shown("Prozor"));
        // For each choice, PlayBtn shows its own loading scene after 0.4 seconds and the game 1
        // second later. Escape from each game returns to Osnova so the loop can pick the next one.
        foreach (var (choice, loading, scene) in new[] { ("CollKitchen", "LoadingK", "Kitchen"), ("CollShop", "LoadingS", "pizza coupon"), ("CollAcademy", "LoadingA", "ConnectDots") })
        {
            g.Do("tap " + choice, "tap PlayBtn", "wait 0.4");
            Assert.Equal(loading, g.Scene);
            g.Do("wait 1");
            Assert.Equal(scene, g.Scene);
            g.Do("key Escape");
            Assert.Equal("Osnova", g.Scene);
        }
        // CollMoreGames loads without the instruction window or PlayBtn.
        g.Do("tap CollMoreGames", "wait 0.4");
        Assert.Equal("LoadingMG", g.Scene);
        g.Do("wait 1");
        Assert.Equal("MoreGames", g.Scene);
    }

    [Fact]
    public void LoadingScreenDrawsTheBarForItsWidthTier()
    {
        // Opens the scene at 1024 by 768. Draws returns each recorded GUI draw with its texture
        // name and rect, and the full bar is drawn at (392, 531).
        using var narrow = new Game("LoadingK", 1024, 768, null);
        narrow.Do("wait 0.1");
        var (_, bar) = EngineHost.Draws().First(d => d.texture == "fullProgressBar");
        Assert.Equal((392f, 531f), (bar.x, bar.y));
        narrow.Do("wait 1");
        Assert.Equal("Kitchen", narrow.Scene);

        using var wide = new Game("LoadingS", 1600, 900, null);
        wide.Do("wait 0.1");
        (_, bar) = EngineHost.Draws().First(d => d.texture == "fullProgressBar");
        Assert.Equal((500f, 650f), (bar.x, bar.y));
    }

    [Fact]
    public void SettingsMenuOpensAndCloses()
    {
        using var g = new Game("Osnova", Played);
        g.Do("tap Menu_Dugme");
        Assert.True(g.Shown("Menu_glavni"));
        g.Do("tap Back");
        Assert.False(g.Shown("Menu_glavni"));
    }

    [Fact]
    public void AFlagSavesTheLanguageAndRewritesTheTexts()
    {
        using var g = new Game("Osnova", Played);
        g.Do("tap Menu_Dugme", "tap 1.Jezici");
        Assert.True(g.Shown("Menu_jezici"));
        // The first flag saves Wjezik as 1 and rewrites text_off at once. Within 0.5 seconds the
        // language menu closes.
        g.Do("tap CollZastave/CollZastave1", "wait 0.5");
        Assert.Equal(1, g.Saved("Wjezik"));
        Assert.Equal("Muzika isključena", g.Text("text_off"));
        Assert.False(g.Shown("Menu_jezici"));
        g.Do("tap 1.Jezici", "tap goCancel");
        Assert.False(g.Shown("Menu_jezici"));

        // The next start reads the saved language, so kitchen_text starts with "Kuhinja".
        using var next = g.Again("Osnova");
        Assert.StartsWith("Kuhinja", next.Text("kitchen_text"));
    }

    [Fact]
    public void MusicTurnsOffAndOnAndTheNextStartAppliesIt()
    {
        using var g = new Game("Osnova", Played, ("soundOn", 1));
        // With soundOn given as 1, the scene starts at volume 0.9. The toggle sets the volume to 0
        // and saves 0, and the next start applies 0 before any tap.
        Assert.Equal(0.9f, AudioListener.volume);
        g.Do("tap Menu_Dugme", "tap 2.Muzika");
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(g.Shown("text_off") && !g.Shown("text_on"));
        Assert.Equal(0, g.Saved("soundOn"));
        using var next = g.Again("Osnova");
        Assert.Equal(0f, AudioListener.volume);
        next.Do("tap Menu_Dugme", "tap 2.Muzika");
        Assert.Equal(0.9f, AudioListener.volume);
        Assert.Equal(1, next.Saved("soundOn"));
    }

    [Fact]
    public void PrivacyOpensItsAddress()
    {
        using var g = new Game("Osnova", Played);
        g.Do("tap Menu_Dugme", "tap 5.Privacy");
        // The Privacy entry only logs an OpenURL call with its address.
        Assert.True(g.Said("OpenURL: https://privacy.example/privacy-policy"));
    }

    [Fact]
    public void VideoForStarsAsksTheNetworkAndTheCallbackAddsStars()
    {
        using var g = new Game("Osnova", Played);
        // After 1.2 seconds with no video available, nema_video_text shows and the zvezdica_adc
        // animation is not playing.
        g.Do("wait 1.2");
        Assert.True(g.Shown("nema_video_text"));
        Assert.False(g.Obj("zvezdica_adc").GetComponent<Animation>().isPlaying);
        g.Do("tap Menu_Dugme", "tap 4.About");
        // Opening About asks for a reward video exactly once, which is counted by matching log
        // lines.
        Assert.Single(g.Log, l => l.Contains("PrikaziRewardVideo"));
        g.Do("tap Back", "tap coll_adc");
        Assert.True(g.Shown("PitalicaZvezdica"));
        // Answering Yes in PitalicaZvezdica closes it and logs a second request.
        g.Do("tap Yes_button");
        Assert.False(g.Shown("PitalicaZvezdica"));
        Assert.Equal(2, g.Log.Count(l => l.Contains("PrikaziRewardVideo")));

        // The video callback with argument "5" adds 5 to zaradjene, taking it from 1 to 6, and
        // shows the message and the new sum. The score passes the first pizza's threshold, so its
        // unlock popup shows and f_otkljucana_pizza1 is saved as 1.
        g.Do("send Camera OdgledanVideo 5");
        Assert.Equal(6, g.Saved("zaradjene"));
        Assert.True(g.Shown("PorukaVideo"));
        Assert.Equal("You earned 5 stars!", g.Text("PorukaVideo"));
        Assert.Equal("6", g.Text("sum_text_zvz"));
        Assert.True(g.Shown("goPizza_Unlock"));
        Assert.Equal(1, g.Saved("f_otkljucana_pizza1"));
        // An argument that is not a number leaves zaradjene at 6.
        g.Do("send Camera OdgledanVideo five");
        Assert.Equal(6, g.Saved("zaradjene"));
    }

    [Fact]
    public void AchievementsStripStepsWithAVerticalDrag()
    {
        using var g = new Game("Osnova", Played);
        g.Do("tap Ach_Dugme");
        Assert.True(g.Shown("goTrofeji") && g.Shown("Back_Ach"));
        // A downward drag of 120 pixels, measured 2 seconds later, leaves the strip at step 2
        // (br_ach), at z 10.
        g.Do("down 640 300", "move 640 360", "move 640 420", "up", "wait 2");
        Assert.Equal(2, GuiClass.br_ach);
        Assert.Equal(10f, g.Obj("goTrofeji").transform.position.z, 2);
        // This drag goes up and then back down, ending 60 pixels above where it began, and moves
        // the strip back to step 1 at z 3.5. Each step is therefore 6.5 in z.
        g.Do("down 640 420", "move 640 360", "move 640 300", "move 640 360", "up", "wait 2");
        Assert.Equal(1, GuiClass.br_ach);
        Assert.Equal(3.5f, g.Obj("goTrofeji").transform.position.z, 2);
        g.Do("tap Back_Ach");
        Assert.False(g.Shown("goTrofeji") || g.Shown("Back_Ach"));
        // The settings menu's Achievement entry opens the same strip.
        g.Do("tap Menu_Dugme", "tap Achievement");
        Assert.True(g.Shown("goTrofeji") && g.Shown("Back_Ach"));
    }

    [Fact]
    public void APizzaMadeShowsTheUnlockPopupsOnTheNextMenu()
    {
        // Given 4 pizzas made, the perfect bake makes the fifth, and that is what triggers the
        // achievement, badge and pizza popups on the return to Osnova.
        using var g = new Game("Osnova", Played, ("br_napravljenih_pica", 4));
        g.Do("tap CollKitchen", "tap PlayBtn", "wait 1.5");
        Play.BakePerfect(g);
        g.Do("tap Exit", "wait 1", "tap 7.Home", "wait 0.5");
        Assert.Equal("Osnova", g.Scene);
        Assert.True(g.Shown("goAch_Unlock") && g.Shown("goBedz_unlock") && g.Shown("goPizza_Unlock"));
        Assert.Equal("bedz-1", g.Obj("bedz").GetComponent<Renderer>().material.mainTexture.name);
        Assert.Equal(1, g.Saved("f_otkljucana_pizza1"));
        // Tapping the badge popup closes it, while the achievement popup hides by itself within 3
        // seconds.
        g.Do("tap goBedz_unlock");
        Assert.False(g.Shown("goBedz_unlock"));
        g.Do("wait 3");
        Assert.False(g.Shown("goAch_Unlock"));

        // On the next start none of the popups reappear, so each one shows only once.
        using var next = g.Again("Osnova");
        next.Do("wait 0.5");
        Assert.False(next.Shown("goAch_Unlock") || next.Shown("goBedz_unlock") || next.Shown("goPizza_Unlock"));
    }

    [Fact]
    public void ExitPromptNoReturnsYesSavesSoundAndQuits()
    {
        using var g = new Game("Osnova", Played);
        // Escape with Prozor open shows Exit_Meni and hides both goScene and Prozor. No restores
        // goScene.
        g.Do("tap CollKitchen", "key Escape");
        Assert.True(g.Shown("Exit_Meni"));
        Assert.False(g.Shown("goScene") || g.Shown("Prozor"));
        g.Do("tap No");
        Assert.False(g.Shown("Exit_Meni"));
        Assert.True(g.Shown("goScene"));
        // Yes calls quit and saves soundOn as 1.
        g.Do("key Escape", "tap Yes");
        Assert.True(EngineHost.QuitCalled);
        Assert.Equal(1, g.Saved("soundOn"));
    }
}
