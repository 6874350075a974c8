/*
 * Drives the Kitchen scene with scripted taps, drags, key presses and waits, then checks what it
 * shows, saves and loads. The tests cover the recipe carousel and its lock, the lock window and
 * its video callback, making and rolling the dough, placing toppings and using the menus, baking,
 * the rating, the end menu and leaving the scene. Each test builds its own Game inside a using
 * statement, so that Game is disposed when the test ends. Several tests share the longer plays in
 * Play, which open the first recipe and then either walk to the dough or skip to it. Some asserts
 * read static fields of Kitchen and Jezici directly, and one sets Adtools_3.imaRewardVideo, so the
 * values those statics hold between steps are part of what is checked.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 13-22: the kitchen.</summary>
public class KitchenTests
{
    [Fact]
    public void RecipesMoveWithArrowsAndSwipesShowingStarsLockAndDot()
    {
        // The pair passed with the scene name gives zvz2 the value 3; the asserts below then
        // expect the second card to show Zvezdice2 but not Zvezdice3.
        using var g = new Game("Kitchen", ("zvz2", 3));
        g.Do("wait 0.3", "tap Recepti0", "wait 0.3");
        // The texture name on a card or window is how these tests tell which recipe it shows.
        // After Recepti0 is opened, the second card shows recept-2.
        Assert.Equal("recept-2", g.Obj("slika_eTabla2").GetComponent<Renderer>().material.mainTexture.name);
        Assert.True(g.Shown("Zvezdice2") && !g.Shown("Zvezdice3"));
        // The lock label reads the score over the score needed. RulesTests shows a score of 2
        // still locked at "2 / 3" and a score of 3 open, so this card needs 3.
        Assert.Equal("0 / 3", g.Text("Text_Katancic"));
        Assert.True(g.Shown("Katanac"));
        // The first Tacka_Uk must sit 5 local units to the right of the first Tacka_Isk, compared
        // to three decimals.
        Assert.Equal(5f, g.All("Tacka_Uk")[0].transform.localPosition.x - g.All("Tacka_Isk")[0].transform.localPosition.x, 3);
        // A drag from x 640 to x 760 is a 120-pixel swipe to the right. It moves the carousel back
        // one card, to recept-1, which has no Katanac.
        g.Do("down 640 700", "move 760 700", "up", "wait 0.3");
        Assert.Equal("recept-1", g.Obj("slika_eTabla2").GetComponent<Renderer>().material.mainTexture.name);
        Assert.False(g.Shown("Katanac"));
        // A swipe back to the left followed by a tap on Recepti1 must leave the static
        // Kitchen.br_recepata at 0.
        g.Do("down 640 700", "move 520 700", "up", "wait 0.3", "tap Recepti1", "wait 0.3");
        Assert.Equal(0, Kitchen.br_recepata);
    }

    [Fact]
    public void LockedRecipeOpensTheLockWindowAndTheVideoCallbackOpensIt()
    {
        using var g = new Game("Kitchen");
        // Tapping a locked card opens goZakljucano instead of goElementi. With no reward video
        // available, dugmeVideo stays hidden.
        g.Do("wait 0.3", "tap Recepti0", "wait 0.3", "tap eTabla2");
        Assert.True(g.Shown("goZakljucano"));
        Assert.False(g.Shown("dugmeVideo"));
        Assert.False(g.Shown("goElementi"));
        g.Do("tap ExitBack");
        Assert.False(g.Shown("goZakljucano"));

        // The static flag has to be set before the second tap on the card, because dugmeVideo only
        // appears when the window opens with the flag already true.
        Adtools_3.imaRewardVideo = true;
        g.Do("tap eTabla2");
        Assert.True(g.Shown("dugmeVideo"));
        // Sends nastaviSaKlikPosleVidea, with the argument video, to the Skripta object. This
        // closes the lock window and opens the locked recipe, so goProzor shows recept-2.
        g.Do("send Skripta nastaviSaKlikPosleVidea video");
        Assert.False(g.Shown("goZakljucano"));
        Assert.True(g.Shown("goElementi"));
        Assert.Equal("recept-2", g.Obj("goProzor").GetComponent<Renderer>().material.mainTexture.name);
    }

    [Fact]
    public void DoughFromTheShelfBringsTheLastIngredientThenTheBoard()
    {
        using var g = new Game("Kitchen");
        Play.MakeDough(g);
        // The step count starts at 1; the bowl and each of the five ingredients that finished pouring count once.
        Assert.Equal(7, Kitchen.TrenutnaA);
        Assert.False(g.Shown("ZadnjiSastojak"));
        // Like each shelf item in MakeDough, the mixer takes two taps. After a further 2 seconds,
        // DeloviUCiniji reaches 7 and only then does ZadnjiSastojak appear.
        g.Do("tap Sina_Mikser", "tap Sina_Mikser", "wait 2");
        Assert.Equal(7, Kitchen.DeloviUCiniji);
        Assert.True(g.Shown("ZadnjiSastojak"));
        g.Do("tap ZadnjiSastojak");
        // Tapping the last ingredient swaps the ingredient set goElementi for the board, the pin
        // and the dough.
        Assert.True(g.Shown("Daska") && g.Shown("Oklagija") && g.Shown("Testo"));
        Assert.False(g.Shown("goElementi"));
    }

    [Fact]
    public void FiveStrokesOfThePinRollTheDoughFull()
    {
        using var g = new Game("Kitchen");
        Play.MakeDough(g);
        g.Do("tap Sina_Mikser", "tap Sina_Mikser", "wait 2", "tap ZadnjiSastojak");
        // g.At returns the pin's screen point as "x y". The y part is parsed with the invariant
        // culture so that its decimal point reads the same in every locale.
        string[] pin = g.At("Oklagija").Split(' ');
        g.Do("down Oklagija");
        // Makes up to 12 moves of the held pointer, alternating between 60 pixels below and 60
        // pixels above the pin's starting y, with 0.33 seconds after each move. The loop stops
        // early once the pin hides, and by then the dough must have reached scale (5, 1, 5).
        for (int i = 0; i < 12 && g.Shown("Oklagija"); i++)
            g.Do("move " + pin[0] + " " + (float.Parse(pin[1], System.Globalization.CultureInfo.InvariantCulture) + (i % 2 == 0 ? -60 : 60)), "wait 0.33");
        Assert.Equal(new Vector3(5, 1, 5), g.Obj("Testo").transform.localScale);
        g.Do("up", "wait 2");
        Assert.False(g.Shown("Oklagija"));
        // Two seconds after the pointer is released, the pin is gone and the oven stage (Ploca,
        // RernaBtn and the decoration menu) is shown.
        Assert.True(g.Shown("Ploca") && g.Shown("RernaBtn") && g.Shown("goMeniUkrasavanje"));
    }

    [Fact]
    public void ToppingsArePlacedDraggedAndTheMenusWork()
    {
        using var g = new Game("Kitchen");
        // Skip jumps over dough making, and within 1.5 seconds the dough is at full scale.
        // goBackStrana is hidden on the first page of a category.
        g.Do("wait 0.3", "tap eTabla2", "tap Skip", "wait 1.5");
        Assert.Equal(new Vector3(5, 1, 5), g.Obj("Testo").transform.localScale);
        Assert.True(g.Shown("Ploca") && g.Shown("RernaBtn"));
        Assert.False(g.Shown("goBackStrana"));

        // The next page of the vegetable category holds Pizza3/13 to Pizza3/24, so Pizza3/14 is
        // shown while Pizza3/12 and Pizza3/25 are not.
        g.Do("tap Povrce_kat", "tap goNext");
        Assert.True(g.Shown("Pizza3/14") && !g.Shown("Pizza3/12") && !g.Shown("Pizza3/25"));
        // Selecting a topping and then tapping the board at offset (-30, -30) creates exactly one
        // pfV256 object, parented to Testo and textured povrce-14.
        g.Do("tap Pizza3/14", "tap " + g.At("Ploca", -30, -30));
        GameObject piece = g.All("pfV256").Single();
        Assert.Equal(g.Obj("Testo").transform, piece.transform.parent);
        Assert.Equal("povrce-14", piece.GetComponent<Renderer>().material.mainTexture.name);
        Vector3 at = piece.transform.position;
        // Pressing on the placed piece and dragging it through two further offsets moves it in x
        // and z but keeps its y, so pieces slide on the plane of the dough.
        g.Do("down " + g.At("Ploca", -30, -30), "move " + g.At("Ploca", 0, 10), "move " + g.At("Ploca", 20, 40), "up");
        Assert.True(piece.transform.position.x > at.x + 1 && piece.transform.position.z > at.z + 2);
        Assert.Equal(at.y, piece.transform.position.y);
        // Tapping where the piece now lies must not add a second pfV256 piece, even though
        // Pizza3/14 is still the selected topping.
        g.Do("tap " + g.At("Ploca", 20, 40));
        Assert.Single(g.All("pfV256"));

        // A spread is not placed as a separate piece. It retextures the single Premazi object,
        // here to premaz-2.
        g.Do("tap goMeniBack", "tap Premazi_kat", "tap Pizza0/02");
        Assert.True(g.Shown("Premazi"));
        Assert.Equal("premaz-2", g.Obj("Premazi").GetComponent<Renderer>().material.mainTexture.name);
        // Each choice is appended as a letter, two digits and a colon, in the order made: d14 for
        // the vegetable first, then a02 for the spread.
        Assert.Equal("d14:a02:", Jezici.delovi_na_pizzi);

        // Each tap on goLancic slides goMenu_Gornji within 1.2 seconds, to z 37 on the first tap
        // and back to 0 on the next.
        g.Do("tap goLancic", "wait 1.2");
        Assert.Equal(37f, g.Obj("goMenu_Gornji").transform.position.z, 2);
        g.Do("tap goLancic", "wait 1.2");
        Assert.Equal(0f, g.Obj("goMenu_Gornji").transform.position.z, 2);

        // The social buttons only log OpenURL calls, and the checks compare the start of each
        // address. more_games loads another scene instead.
        g.Do("tap goMeniBack", "tap goNext_glavna", "tap facebook", "tap rate");
        Assert.True(g.Said("OpenURL: https://www.facebook.com/") && g.Said("OpenURL: https://play.google.com/store/apps/details"));
        g.Do("tap more_games");
        Assert.Equal("MoreGames", g.Scene);
    }

    [Fact]
    public void BakingStoppedEarlyBurnsAndTheKitchenStartsAgain()
    {
        using var g = new Game("Kitchen");
        // With stopInTime false, Bake waits only 2 seconds before RernaStop. That is too early, so
        // the oven shows RernaMrlja and no rating.
        Play.Bake(g, false);
        Assert.True(g.Shown("RernaMrlja"));
        Assert.False(g.Shown("goRate"));
        g.Do("wait 5");
        // Five seconds after the burn, the Kitchen scene has been loaded a second time; the log
        // counts both loads.
        Assert.Equal(2, g.Log.Count(l => l == "Scene: Kitchen"));

        using var again = new Game("Kitchen");
        // Here the oven is never stopped. Eleven seconds after RernaBtn, StartAgainMrlja shows,
        // and tapping it also reloads Kitchen.
        again.Do("wait 0.3", "tap eTabla2", "tap Skip", "wait 1.5", "tap RernaBtn", "wait 11");
        Assert.True(again.Shown("StartAgainMrlja"));
        again.Do("tap StartAgainMrlja");
        Assert.Equal(2, again.Log.Count(l => l == "Scene: Kitchen"));
    }

    [Fact]
    public void APerfectPizzaIsRatedFiveStarsAndSaved()
    {
        using var g = new Game("Kitchen");
        Play.BakePerfect(g);
        Assert.True(g.Shown("goRate"));
        Assert.False(g.Shown("TajmerRerna"));
        g.Do("wait 3");
        // Three seconds after the rating appears, all five ZvezdiceRate objects (0 to 4) are
        // shown.
        Assert.Equal(5, Enumerable.Range(0, 5).Count(i => g.Shown("ZvezdiceRate" + i)));
        Assert.True(g.Shown("exellent_text"));
        Assert.False(g.Shown("good_text") || g.Shown("bad_text") || g.Shown("Bad"));
        // zvz1 holds this recipe's stars and zvz_tot1 its running total. Both pizza counters saved
        // below go from nothing to 1.
        Assert.Equal(5, g.Saved("zvz1"));
        Assert.Equal(5, g.Saved("zvz_tot1"));
        Assert.Equal(1, g.Saved("br_napravljenih_pica"));
        Assert.Equal(1, g.Saved("br_nap_pica_pet"));
        g.Do("wait 3");
        // Three seconds later the Details panel lists the spread that was used (premaz-1) and the
        // rate-1 mark.
        Assert.True(g.Shown("Details"));
        Assert.Equal("premaz-1", g.Obj("xDetails0").GetComponent<Renderer>().material.mainTexture.name);
        Assert.Equal("rate-1", g.Obj("xOk1").GetComponent<Renderer>().material.mainTexture.name);
    }

    [Fact]
    public void EndMenuSlidesSavesPicturesAndGoesWhereItSays()
    {
        using var g = new Game("Kitchen");
        Play.BakePerfect(g);
        g.Do("tap Exit", "wait 1.5");
        Assert.True(g.Shown("goMenu_Zadnji") && !g.Shown("goRate"));
        g.Do("tap goLancicZadnji", "wait 1.2");
        Assert.Equal(37f, g.Obj("goMenu_Zadnji").transform.position.z, 2);
        // The second goLancicZadnji tap slides the end menu back. Each of the next four buttons
        // writes one PNG file under PizzaMaker and logs its path in parentheses.
        g.Do("tap goLancicZadnji", "wait 1.2", "tap 5.Save", "tap 1.Share", "tap 6.Wallpapers", "tap 2.Facebook", "wait 0.5");
        string folder = Path.Combine(g.Data, "PizzaMaker");
        foreach (string file in new[] { "Photo1.png", "CPhoto1.png", "Wallpaper.png", "Facebook.png" })
        {
            Assert.True(File.Exists(Path.Combine(folder, file)), file);
            Assert.True(g.Said("(" + Path.Combine(folder, file) + ")"), file);
        }
        // The first four bytes must be the standard PNG signature bytes.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(Path.Combine(folder, "Photo1.png")).Take(4));
        Assert.Equal(1, g.Saved("f_share_fb"));
        g.Do("tap 4.PlayAgain");
        Assert.Equal(2, g.Log.Count(l => l == "Scene: Kitchen"));
        // PlayAgain reloads Kitchen, and a second full bake in the reloaded scene still reaches
        // the end menu, where More_Games leaves the scene.
        Play.BakePerfect(g);
        g.Do("tap Exit", "wait 1.5", "tap 3.More_Games");
        Assert.Equal("MoreGames", g.Scene);
    }

    [Fact]
    public void TouchingTheMaskMakesItTransparentThere()
    {
        using var g = new Game("Kitchen");
        Play.BakePerfect(g);
        // The mask is read back pixel by pixel as a Texture2D, and it starts fully opaque.
        var mask = (Texture2D)g.Obj("Maska").GetComponent<Renderer>().material.mainTexture;
        Assert.Equal(1f, mask.GetPixel(880, 512).a);
        // A tap at offset (8, 0) clears the alpha at pixel (880, 512) but leaves pixel (10, 10)
        // opaque, so only the touched area is erased.
        g.Do("tap " + g.At("Maska", 8, 0));
        Assert.Equal(0f, mask.GetPixel(880, 512).a);
        Assert.Equal(1f, mask.GetPixel(10, 10).a);
        // A tap at offset (-10.5, -10.5) clears the corner pixel (0, 0).
        g.Do("tap " + g.At("Maska", -10.5f, -10.5f));
        Assert.Equal(0f, mask.GetPixel(0, 0).a);
    }

    [Fact]
    public void HomeButtonAndEscapeLeaveTheKitchen()
    {
        using var g = new Game("Kitchen");
        // Home_Dugme passes through LoadingHome and reaches Osnova after 1 second, while Escape
        // goes straight to Osnova.
        g.Do("wait 0.3", "tap Home_Dugme");
        Assert.Equal("LoadingHome", g.Scene);
        g.Do("wait 1");
        Assert.Equal("Osnova", g.Scene);

        using var esc = new Game("Kitchen");
        esc.Do("wait 0.3", "key Escape");
        Assert.Equal("Osnova", esc.Scene);
    }
}
