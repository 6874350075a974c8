/*
 * Runs whole scenes as a player would, through Game: each test opens a scene, steps time with
 * wait, taps, presses and drags at screen points or named objects, then checks what is shown,
 * texts, saved values, logged output, scene changes and the scripts' statics. Play's helpers do
 * the coupon dragging and the picture drawing. Tests don't run in parallel, since the engine and
 * the scripts keep their state in statics that Game resets on each start.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using GardeRo.ConnectDots;
using GardeRo.UI;
using UnityEngine;
using Xunit;

/// <summary>Jobs 23-29: the shop and academy games, more games and the small screens.</summary>
public class GamesTests
{
    [Fact]
    public void CouponRoundCashesMatchesAndRatesTheCoupons()
    {
        using var g = new Game("pizza coupon");
        Assert.Equal("3", g.Text("TM_COUNT_DOWN"));
        // Screen y grows upward from the bottom, so x above 1260 (width − 20) and y below 20 put
        // the home button in the bottom-right corner.
        Vector3 button = Camera.main.WorldToScreenPoint(g.Obj("btnHome").transform.position);
        Assert.True(button.x > Screen.width - 20 && button.y < 20);
        g.Do("wait 8");
        GameObject item = Play.Items()[0];
        GameObject coupon = Play.DragCoupon(g, item);
        Assert.Equal(1, coupon_GameTimer.SpojenoKupona);
        // A matched coupon is destroyed, so the object tests as false; the item then plays its
        // kasa clip as a one-shot.
        Assert.False(coupon);
        Assert.Same(item.GetComponent<ItemControl>().kasa, item.GetComponent<AudioSource>().lastShot);

        GameObject other = Play.Items()[1];
        GameObject back = g.Obj("c" + other.name);
        Vector3 home = back.transform.position;
        // Dropping at 640 400, the centre of the 1280 by 800 screen, is no match: the coupon goes
        // back where it was and the count stays 1.
        Play.DragCoupon(g, other, "640 400");
        Assert.Equal(home, back.transform.position);
        Assert.Equal(1, coupon_GameTimer.SpojenoKupona);

        Transform pages = GameObject.Find("PagesHolder").transform;
        // If the holder starts shifted left an extra left tap is made, so it ends at 0; one right
        // tap then puts it at −2048.
        if (pages.position.x < 0) g.Do("tap btnMoveLeft");
        g.Do("tap btnMoveLeft");
        Assert.Equal(0f, pages.position.x);
        g.Do("tap btnMoveRight");
        Assert.Equal(-2048f, pages.position.x);
        // Up to 60 one-second steps, each matching every item that still has its coupon, except
        // the one dropped at the centre, until 16 are matched.
        for (int s = 0; s < 60 && coupon_GameTimer.SpojenoKupona < 16; s++)
        {
            foreach (GameObject next in Play.Items().Where(i => coupon_GameTimer.SpojenoKupona < 16 && i != other && GameObject.Find("c" + i.name)))
                Play.DragCoupon(g, next);
            g.Do("wait 1");
        }
        // A minute more lets the round time out, so some coupons count as missed before the rating
        // shows.
        g.Do("wait 60");
        Assert.True(coupon_GameTimer.PropustenoKupona > 0);
        Assert.True(g.Shown("goRate"));
        Assert.True(g.Shown("ZvezdiceRate4") && g.Shown("exellent_text"));
        Assert.Equal(16, g.Saved("br_osvojenih_kupona"));
        Assert.Equal(5, g.Saved("Igra2"));

        GameObject late = GameObject.FindGameObjectsWithTag("kupon").First();
        Vector3 was = late.transform.position;
        g.Do("down " + g.At(late.name), "move 640 400", "up");
        Assert.Equal(was, late.transform.position);

        g.Do("tap Exit", "wait 1.5");
        Assert.True(g.Shown("goMenu_Zadnji"));
        g.Do("tap 1.Share", "wait 0.5", "tap 3.More_Games");
        Assert.True(File.Exists(Path.Combine(g.Data, "PizzaMaker", "CPhoto1.png")));
        Assert.True(g.Said("OpenURL: https://play.google.com/store/apps/developer"));
        g.Do("tap 4.PlayAgain");
        // Each load writes one "Scene:" line, so 2 means the constructor's load plus the replay.
        Assert.Equal(2, g.Log.Count(l => l == "Scene: pizza coupon"));
        g.Do("wait 0.5", "tap btnHome");
        Assert.Equal("LoadingHome", g.Scene);
    }

    [Fact]
    public void DotsRoundDrawsInOrderCountsPicturesAndRates()
    {
        using var g = new Game("ConnectDots");
        g.Do("wait 4.2");
        GameObject[] dots = GameObject.FindGameObjectsWithTag("Tacka");
        Assert.True(dots.Length >= 3);
        // Tapping Point3 right after Point1 skips Point2 and draws nothing; Point2 then draws the
        // first line.
        g.Do("tap Point1", "tap Point3");
        Assert.Empty(g.All("linija"));
        g.Do("tap Point2");
        Assert.Single(g.All("linija"));
        int lines = Play.PlayPicture(g);
        var line = g.Obj("Igra").GetComponent<LineStretch>();
        // One line per pair of neighbouring dots, plus one closing the loop: 6 dots give 5 lines,
        // or 6 for a closed picture.
        Assert.Equal(dots.Length - 1 + (line.bZatvorenaLinija ? 1 : 0), lines);
        Assert.True(g.Shown("zavrsnaSlika"));
        string first = g.Obj("zavrsnaSlika").GetComponent<Renderer>().material.mainTexture.name;
        Assert.Equal(1, g.Obj("Igra").GetComponent<GameTimer>().SpojeneSlike);
        // A second after a picture the finished image hides, its lines go, exactly one dot is
        // named Point1 again, and a different picture is loaded.
        g.Do("wait 1");
        Assert.False(g.Shown("zavrsnaSlika"));
        Assert.Empty(g.All("linija"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Tacka"), d => d.name == "Point1");
        Assert.NotEqual(first, g.Obj("zavrsnaSlika").GetComponent<Renderer>().material.mainTexture.name);

        for (int picture = 1; picture < 13; picture++)
        {
            Play.PlayPicture(g);
            g.Do("wait 1");
        }
        Assert.Equal(13, g.Obj("Igra").GetComponent<GameTimer>().SpojeneSlike);
        g.Do("wait 45");
        Assert.True(g.Shown("goRate"));
        Assert.True(g.Shown("ZvezdiceRate4") && g.Shown("exellent_text"));
        Assert.Equal(13, g.Saved("br_otkrivenih_sastojaka"));
        Assert.Equal(5, g.Saved("Igra1"));
        g.Do("tap Exit", "wait 1.5", "tap 1.Share", "wait 0.5", "tap 4.PlayAgain");
        Assert.True(File.Exists(Path.Combine(g.Data, "PizzaMaker", "CPhoto1.png")));
        Assert.Equal(2, g.Log.Count(l => l == "Scene: ConnectDots"));
    }

    [Fact]
    public void RecordedDotPictureReadsBackInOrder()
    {
        using var g = new Game("ConnectDots");
        var zvezde = new[] { new GameObject("Point1"), new GameObject("Point2"), new GameObject("Point3") };
        for (int i = 0; i < 3; i++) zvezde[i].transform.position = new Vector3(i, 1, -i * 2);
        var zapis = new SpojiTacke();
        zapis.DodajSliku("luk", zvezde, "ne");
        var xml = new StringWriter();
        new XmlSerializer(typeof(SpojiTacke)).Serialize(xml, zapis);
        var procitano = (SpojiTacke)new XmlSerializer(typeof(SpojiTacke)).Deserialize(new StringReader(xml.ToString()));
        Slika slika = Assert.Single(procitano.ListaSlika);
        Assert.Equal(("luk", "ne"), (slika.nazivSlike, slika.zatvorena));
        Assert.Equal(new[] { "Point1", "Point2", "Point3" }, slika.zvezde.Select(z => z.name));
        // The third star stood at z = −2·2 = −4, and that value survives the XML round trip.
        Assert.Equal(new[] { -4f }, slika.zvezde.Skip(2).Select(z => z.z));
    }

    [Fact]
    public void MoreGamesSwipesAndOpensTheCentreEntry()
    {
        using var g = new Game("MoreGames");
        Assert.False(g.Shown("eTabla0"));
        // A 100 px drag to the left, from x 900 to 800, and 0.3 s to settle bring eTabla0 into
        // view.
        g.Do("down 900 650", "move 800 650", "up", "wait 0.3");
        Assert.True(g.Shown("eTabla0"));
        Assert.Equal("game-2", g.Obj("slika_eTabla1").GetComponent<Renderer>().material.mainTexture.name);
        g.Do("tap Prozor/Prozor1");
        Assert.True(g.Said("OpenURL: https://play.google.com/store/apps/details?id=com.dorsara.christmascalrorex"));
        Assert.Equal(1, g.Saved("f_share_mg"));
        g.Do("tap Home_Dugme");
        Assert.Equal("LoadingHome", g.Scene);
    }

    [Fact]
    public void BackButtonGoesToTheMenu()
    {
        using var g = new Game("MoreGames");
        g.Do("tap Back_btn");
        Assert.Equal("Osnova", g.Scene);
    }

    [Fact]
    public void HelpButtonSitsBottomRightAndAnswers()
    {
        using var g = new Game("ConnectDots");
        Vector3 s = Camera.main.WorldToScreenPoint(g.Obj("Dugme_help").transform.position);
        Assert.True(s.x > Screen.width - 20);
        g.Do("tap Dugme_help");
        Assert.True(g.Said("Help"));
    }

    [Fact]
    public void AnimatedButtonPlaysOnPressAndActsAfterRelease()
    {
        using var g = new Game("Osnova", ("zaradjene", 1));
        g.Do("wait 0.5", "down Menu_Dugme");
        Assert.True(g.Obj("zvuk").GetComponent<AudioSource>().isPlaying);
        Assert.True(g.Obj("Menu_Dugme").transform.localScale.x < 1f);
        // The release is seen as button-up on the next frame; the menu must still be hidden 3
        // frames (0.1 s) later and shown after 5 (about 0.17 s), so the action comes a few frames
        // after release, not on it.
        EngineHost.Button(false);
        for (int i = 0; i < 3; i++) EngineHost.Frame();
        Assert.False(g.Shown("Menu_glavni"));
        for (int i = 0; i < 2; i++) EngineHost.Frame();
        Assert.True(g.Shown("Menu_glavni"));

        // With actions turned off on the camera's AnimateButton, tapping Back leaves the menu
        // open.
        g.Obj("Camera").GetComponent<AnimateButton>().bEnableActions = false;
        g.Do("tap Back");
        Assert.True(g.Shown("Menu_glavni"));
    }
}
