/*
 * Pins down the numeric rules the job tests rest on. These are the kitchen star rating and which
 * score is kept, the top thresholds of the coupon and dot ratings, the recipe lock and the
 * once-only unlock popups, the topping page sizes, the oven cut-off, the loading bar positions per
 * width, achievement and badge counting, the language fallback and star totals, closed outlines,
 * and missed coupon items. Several tests write static or component fields mid-run, such as
 * coupon_GameTimer.SpojenoKupona, GameTimer.SpojeneSlike and the Jezici counters, to reach a
 * threshold without playing up to it. Stars reads a rating by counting the stars that are shown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: ratings, locks, menus, the oven, the loading tiers, achievements and texts.</summary>
public class RulesTests
{
    /// <summary>
    /// Counts the shown objects ZvezdiceRate0 to ZvezdiceRate4, giving a rating from 0 to 5.
    /// </summary>
    static int Stars(Game g) => Enumerable.Range(0, 5).Count(i => g.Shown("ZvezdiceRate" + i));

    [Fact]
    public void KitchenStarsFollowTheRecipeAndOnlyTheBestIsKept()
    {
        using var g = new Game("Kitchen");
        // The spread alone, without the recipe's cheese, rates 4 and shows good_text.
        Play.Bake(g, true, "Pizza0/01");
        g.Do("wait 1.5");
        Assert.Equal(4, Stars(g));
        Assert.True(g.Shown("good_text"));
        Assert.Equal(4, g.Saved("zvz1"));

        g.Do("tap Exit", "wait 1.5", "tap 4.PlayAgain");
        // The spread and the cheese plus one extra vegetable still rate 4.
        Play.Bake(g, true, "Pizza0/01", "Pizza1/01", "Pizza3/01");
        g.Do("wait 1.5");
        Assert.Equal(4, Stars(g));

        g.Do("tap Exit", "wait 1.5", "tap 4.PlayAgain");
        // Three extra vegetables drop the rating to 2 and show bad_text. zvz1 keeps the best
        // score, 4, while zvz_tot1 adds up every run (4 + 4 + 2 = 10). No run reached 5, so
        // br_nap_pica_pet stays 0.
        Play.Bake(g, true, "Pizza0/01", "Pizza1/01", "Pizza3/01", "Pizza3/02", "Pizza3/03");
        g.Do("wait 1.5");
        Assert.Equal(2, Stars(g));
        Assert.True(g.Shown("bad_text"));
        Assert.Equal(4, g.Saved("zvz1"));
        Assert.Equal(10, g.Saved("zvz_tot1"));
        Assert.Equal(0, g.Saved("br_nap_pica_pet"));
    }

    [Fact]
    public void CouponAndDotsRatingsStepAtTheirTopThresholds()
    {
        // One below the top: the coupon and dots job tests reach 16 and 13 and get 5 stars.
        using (var g = new Game("pizza coupon"))
        {
            g.Do("wait 5");
            // The count is set 5 seconds into the run. At 15 the ending gives 4 stars and no
            // exellent_text.
            coupon_GameTimer.SpojenoKupona = 15;
            g.Do("wait 66");
            Assert.Equal(4, Stars(g));
            Assert.False(g.Shown("exellent_text"));
        }
        using var dots = new Game("ConnectDots");
        dots.Do("wait 5");
        // Likewise, 12 pictures gives 4 stars, and that rating is saved under Igra1.
        dots.Obj("Igra").GetComponent<GameTimer>().SpojeneSlike = 12;
        dots.Do("wait 51");
        Assert.Equal(4, Stars(dots));
        Assert.Equal(4, dots.Saved("Igra1"));
    }

    [Fact]
    public void RecipeLockFollowsTheScoreAndUnlocksShowOnTheFirstCrossingOnly()
    {
        using (var locked = new Game("Kitchen", ("zaradjene", 2)))
        {
            // A score of 2 is below the 3 this card needs, so the lock and the "2 / 3" label show.
            locked.Do("wait 0.3", "tap Recepti0", "wait 0.3");
            Assert.True(locked.Shown("Katanac"));
            Assert.Equal("2 / 3", locked.Text("Text_Katancic"));
        }
        using (var open = new Game("Kitchen", ("zaradjene", 3)))
        {
            open.Do("wait 0.3", "tap Recepti0", "wait 0.3");
            Assert.False(open.Shown("Katanac"));
            open.Do("tap eTabla2");
            Assert.True(open.Shown("goElementi"));
        }
        // A score of 9 unlocks pizzas 1 and 2 but not pizza 3. Pizza 1 already opened at a score
        // of 6 in MenuTests, so pizza 3 needs more than 9.
        using var g = new Game("Osnova", ("zaradjene", 9));
        g.Do("wait 0.3");
        Assert.True(g.Shown("goPizza_Unlock"));
        Assert.Equal((1, 1, 0), (g.Saved("f_otkljucana_pizza1"), g.Saved("f_otkljucana_pizza2"), g.Saved("f_otkljucana_pizza3")));
        // The unlock flags are saved, so a second start at the same score shows no popup.
        using var next = g.Again("Osnova");
        next.Do("wait 0.3");
        Assert.False(next.Shown("goPizza_Unlock"));
    }

    [Fact]
    public void ToppingPagesFollowEachCategorysPageSize()
    {
        using var g = new Game("Kitchen");
        g.Do("wait 0.3", "tap eTabla2", "tap Skip", "wait 1.5", "tap Povrce_kat");
        // Vegetables come 12 to a page. Page one ends at 12, page two runs from 13 to 24 and has
        // goNext2, and page three starts at 25 and has goBack2.
        Assert.True(g.Shown("Pizza3/12") && !g.Shown("Pizza3/13") && g.Shown("goNext"));
        g.Do("tap goNext");
        Assert.True(g.Shown("Pizza3/13") && g.Shown("Pizza3/24") && !g.Shown("Pizza3/25") && g.Shown("goNext2"));
        g.Do("tap goNext2");
        Assert.True(g.Shown("Pizza3/25") && !g.Shown("Pizza3/24") && g.Shown("goBack2"));
        g.Do("tap goBack2");
        Assert.True(g.Shown("Pizza3/13") && !g.Shown("Pizza3/25"));
        // goBackStrana returns from page two to page one.
        g.Do("tap goBackStrana");
        Assert.True(g.Shown("Pizza3/01") && !g.Shown("Pizza3/13"));

        // The spices have a second page that starts at 13 and no third page.
        g.Do("tap goMeniBack", "tap Zacini_kat", "tap goNext");
        Assert.True(g.Shown("Pizza4/13") && !g.Shown("Pizza4/09") && !g.Shown("goNext2"));
        // The cheeses fit on one page, so there is no goNext. The spices panel hides when another
        // category opens.
        g.Do("tap goMeniBack", "tap Sirevi_kat");
        Assert.True(g.Shown("Pizza1/03") && !g.Shown("goNext"));
        Assert.False(g.Shown("Pizza4"));
    }

    /// <summary>Bakes an empty pizza and stops the oven a moment after the timer first shows the given text.</summary>
    static Game StopOvenAt(string shown)
    {
        var g = new Game("Kitchen");
        g.Do("wait 0.3", "tap eTabla2", "tap Skip", "wait 1.5", "tap RernaBtn", "wait 1");
        // Steps single frames, up to 400 of them, until the timer text matches. The tap on
        // RernaStop then lands while that text is still showing.
        for (int i = 0; i < 400 && g.Text("TajmerRerna") != shown; i++) EngineHost.Frame();
        g.Do("tap RernaStop", "wait 1");
        return g;
    }

    [Fact]
    public void OvenSucceedsOnlyUnderFiveSecondsLeft()
    {
        // Stopping while the timer shows 00:05 burns the pizza, and stopping at 00:04 succeeds, so
        // the cut-off lies between the two.
        using (var early = StopOvenAt("00:05"))
        {
            Assert.True(early.Shown("RernaMrlja"));
            Assert.False(early.Shown("goRate"));
        }
        using var inTime = StopOvenAt("00:04");
        Assert.True(inTime.Shown("goRate"));
        Assert.False(inTime.Shown("RernaMrlja"));
    }

    [Fact]
    public void LoadingBarsFollowTheWidthTiers()
    {
        // Each tuple gives a screen width and the expected bar position at height 800. Note that
        // 1280 and 2560 share a y of 600.
        foreach (var (width, x, y) in new[] { (480, 120f, 507f), (700, 230f, 547f), (1280, 340f, 600f), (1920, 660f, 670f), (2560, 980f, 600f) })
        {
            using var g = new Game("LoadingHome", width, 800, null);
            g.Do("wait 0.1");
            var (_, bar) = EngineHost.Draws().First(d => d.texture == "fullProgressBar");
            Assert.Equal((x, y), (bar.x, bar.y));
        }
    }

    [Fact]
    public void AchievementsAreEarnedInOrderOnceAndEveryThreeRaiseTheBadge()
    {
        using var g = new Game("Osnova", ("zaradjene", 1));
        GameObject cam = g.Obj("Camera");
        // These counters make TestAcivment earn five achievements: 0, 1, 4, 7 and 8.
        Jezici.br_napravljenih_pica = 5;
        Jezici.br_nap_pica_pet = 1;
        Jezici.br_osvojenih_kupona = 15;
        cam.SendMessage("TestAcivment");
        Assert.Equal(new[] { 1, 1, 0, 0, 1, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0 }, Enumerable.Range(0, 15).Select(i => g.Saved("ach" + i)));
        Assert.True(Jezici.f_acivment && Jezici.f_acivment_bedz);
        // Five earned achievements raise the badge to 1. RulesTests later shows seven earned
        // raising it to 2, which matches one badge step for every three.
        Assert.Equal(1, g.Saved("int_ach_bedz"));

        // A second call with nothing new earns nothing and clears both notice flags.
        cam.SendMessage("TestAcivment");
        Assert.False(Jezici.f_acivment || Jezici.f_acivment_bedz);

        // 16 coupons and f_share_mg set to 1 earn achievements 9 and 14, bringing the count to
        // seven.
        Jezici.br_osvojenih_kupona = 16;
        Jezici.f_share_mg = 1;
        cam.SendMessage("TestAcivment");
        Assert.Equal((1, 1), (g.Saved("ach9"), g.Saved("ach14")));
        Assert.True(Jezici.f_acivment && Jezici.f_acivment_bedz);
        Assert.Equal(2, Jezici.int_ach_bedz);
    }

    [Fact]
    public void TextsFallBackToEnglishAndStarTotalsAddUp()
    {
        // The star total adds every recipe's zvz_tot value, here 2 + 7 = 9, and the scene starts
        // in the saved language, Wjezik 1.
        using var g = new Game("Osnova", ("zvz_tot1", 2), ("zvz_tot9", 7), ("Wjezik", 1));
        g.Do("wait 0.3");
        Assert.Equal("9", g.Text("sum_text_zvz"));
        Assert.Equal(7, Jezici.pizza_zvezdice_tot[9]);
        Assert.Equal("Muzika isključena", g.Text("text_off"));
        // Choosing flag 7 saves Wjezik as 7, and text_off then reads the English "Music off".
        g.Do("tap Menu_Dugme", "tap 1.Jezici", "tap CollZastave/CollZastave7");
        Assert.Equal(7, g.Saved("Wjezik"));
        Assert.Equal("Music off", g.Text("text_off"));
    }

    [Fact]
    public void OutlinesCloseOnlyWhereThePictureSaysSoAndTimeUpClearsThem()
    {
        using var g = new Game("ConnectDots");
        g.Do("wait 4.2");
        var seen = new System.Collections.Generic.HashSet<bool>();
        // Plays up to 13 pictures, stopping once both closed and open outlines have been seen. An
        // open picture with 5 dots draws 4 lines, and a closed one draws 5.
        for (int picture = 0; picture < 13 && seen.Count < 2; picture++)
        {
            int dots = GameObject.FindGameObjectsWithTag("Tacka").Length;
            bool closed = g.Obj("Igra").GetComponent<LineStretch>().bZatvorenaLinija;
            Assert.Equal(dots - 1 + (closed ? 1 : 0), Play.PlayPicture(g));
            seen.Add(closed);
            g.Do("wait 1");
        }
        Assert.Equal(2, seen.Count);
        // A picture left half done times out within 45 seconds, and both its dots and its lines
        // are removed.
        g.Do("tap Point1", "tap Point2", "wait 45");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Tacka"));
        Assert.Empty(g.All("linija"));
    }

    [Fact]
    public void AMissedItemCannotBeCashed()
    {
        using var g = new Game("pizza coupon");
        g.Do("wait 4");
        GameObject item = null;
        // Steps single frames, up to 2000 of them, until some item on the belt has bFailed set.
        for (int i = 0; i < 2000 && item == null; i++)
        {
            EngineHost.Frame();
            item = Play.Items().FirstOrDefault(it => it.GetComponent<ItemControl>().bFailed);
        }
        Assert.NotNull(item);
        GameObject coupon = g.Obj("c" + item.name);
        Vector3 home = coupon.transform.position;
        // Dropping the coupon on its missed item cashes nothing, and the coupon returns to where
        // it started.
        Play.DragCoupon(g, item);
        Assert.Equal(0, coupon_GameTimer.SpojenoKupona);
        Assert.Equal(home, coupon.transform.position);
    }
}
