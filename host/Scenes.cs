/*
 * Builds each scene in code with SceneKit. Register maps scene names to builder methods. Each
 * builder makes a kit with its camera, adds scripts, aliases field names onto shared objects,
 * nests and places objects, and marks prefabs and hidden ones. Finally it calls Finish, which
 * wires empty public fields, lays out the grid, then hides. Every Alias, Own, Size, Place, Free
 * and Hide must come before Finish, which reads them. Lists assigned directly to script fields
 * survive Finish, because Wire skips non-empty fields.
 */
using System;
using System.Linq;
using GardeRo.UI;
using UnityEngine;

/// <summary>
/// Builds each scene that the scripts load, in code, as ../shared/SCENES.md describes: the
/// objects, the scripts on them and their public fields. Nothing more than a scene file held.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // These names are the ones the scripts load, spaces included as in "pizza coupon".
        EngineHost.Register("Pocetak", Pocetak);
        EngineHost.Register("Osnova", Osnova);
        // One generic builder serves every loading scene; only the script type differs.
        EngineHost.Register("LoadingK", Loading<Loading>);
        EngineHost.Register("LoadingS", Loading<LoadingS>);
        EngineHost.Register("LoadingA", Loading<LoadingA>);
        EngineHost.Register("LoadingMG", Loading<LoadingMG>);
        EngineHost.Register("LoadingHome", Loading<LoadingHome>);
        EngineHost.Register("Kitchen", Kitchen);
        EngineHost.Register("pizza coupon", PizzaCoupon);
        EngineHost.Register("ConnectDots", ConnectDots);
        EngineHost.Register("MoreGames", MoreGames);
    }

    /// <summary>
    /// Numbered("Pizza", 6) gives Pizza0..Pizza5, the same name+i pattern SceneKit's Holder uses
    /// for array fields.
    /// </summary>
    static string[] Numbered(string prefix, int n) => Enumerable.Range(0, n).Select(i => prefix + i).ToArray();

    static void Pocetak()
    {
        var k = new SceneKit(false);
        // A null object puts the script on the camera object.
        k.Add<Pocetak>(null);
        k.Add<SamoNaPocetku>(null);
        // Comp makes the object if it is new, then adds the particle system.
        k.Comp<ParticleSystem>("PocetakPlay");
        k.Hide("goList", "goVilaKisa");
        k.Finish();
    }

    static void Osnova()
    {
        var k = new SceneKit(true);
        // Several field names meet on one object; Dugme_settings and MeniDugme both resolve to
        // Menu_Dugme. Size makes CollZastave an array of 25 children, CollZastave0..24, when its
        // holder has none.
        k.Alias("goMenu", "Menu_glavni").Alias("goBack", "Back").Alias("goBackAch", "Back_Ach")
         .Alias("Dugme_settings", "Menu_Dugme").Alias("MeniDugme", "Menu_Dugme")
         .Alias("Ach_dugme", "Ach_Dugme").Alias("AchDugme", "Ach_Dugme").Alias("Menu_dugmici", "goMenu_dugmici").Alias("goProzor", "Prozor")
         .Size("CollZastave", 25).Size("TrofejiAch", 15);
        var jezici = k.Add<Jezici>(null);
        k.Add<GuiClass>(null);
        k.Add<FirstClass>(null);
        var dugmici = k.Add<AnimateButton>(null);
        k.Kids("Scene", "CollShop", "CollKitchen", "CollMoreGames", "CollAcademy");
        // The holders nest, goScene over Scene over the Coll objects. Layout still gives every
        // non-placed object its own grid cell, children included.
        k.Hold("goScene", "Scene");
        k.Kids("goMenu_dugmici", "1.Jezici", "2.Muzika", "Achievement", "4.About", "5.Privacy");
        k.Kids("Exit_Meni", "No", "Yes");
        k.Hold("Prozor", "Prozor0", "Exit", "PlayBtn", "PlayBtnVidljivo", "Instrukcije", "kitchen_text", "shop_text", "academy_text");
        string[] uvod = { "text1", "text2", "text3", "text4", "text5", "prva_slika", "druga_slika", "treca_slika", "hiljadu_zvezdica", "Usta" };
        // The same uvod array is held here and hidden below, so each text and picture starts
        // hidden.
        k.Hold("goUvod", uvod);
        k.Hold("Menu_jezici", "Menu_jezici0", "CollZastave", "goCancel");
        // Menu_jezici, which holds CollZastave, is itself held by Menu_glavni.
        k.Hold("Menu_glavni", "goMenu_dugmici", "Back", "goIntro", "Menu_jezici");
        k.Hold("PitalicaZvezdica", "No_button", "Yes_button");
        k.Hold("goTrofeji", "TrofejiAch");
        k.Hold("goAchivment", "Back_Ach");
        k.Place("goTrofeji", new Vector3(0, 0, -3));
        // The corner buttons keep their depth on screen when the menu puts them at the edge.
        k.Place("Menu_Dugme", new Vector3(20, 0, -16.5f));
        // Placed objects take this world position and get no grid cell.
        k.Place("Ach_Dugme", new Vector3(20, 0, -14.5f));
        // Texts adds a TextMesh to each object. Setting Tekstovi here keeps Wire from touching the
        // array.
        jezici.Tekstovi = k.Texts("text1", "text2", "text3", "text4", "text5", "kitchen_text", "shop_text", "academy_text",
            "PorukaVideo", "ima_video_text", "nema_video_text", "text_on", "text_off");
        k.Comp<TextMesh>("sum_text_zvz");
        // Get makes any of these buttons that do not exist yet.
        dugmici.ListaDugmica = new[] { "Menu_Dugme", "Ach_Dugme", "Back", "Back_Ach", "No", "Yes", "1.Jezici", "2.Muzika",
            "Achievement", "4.About", "5.Privacy", "Exit" }.Select(k.Get).ToArray();
        dugmici.zvuk = k.Comp<AudioSource>("zvuk");
        // Hiding happens in Finish after Layout. A name first made there, such as goAch_Unlock if
        // nothing used it before, gets no grid cell.
        k.Hide("Menu_glavni", "Menu_jezici", "Exit_Meni", "Prozor", "goUvod", "goAchivment", "goTrofeji",
            "goAch_Unlock", "goPizza_Unlock", "goBedz_unlock", "PorukaVideo", "PitalicaZvezdica", "ima_video_text", "nema_video_text");
        k.Hide(uvod);
        k.Finish();
    }

    /// <summary>
    /// The new() constraint is needed because SceneKit.Add requires it.
    /// </summary>
    static void Loading<T>() where T : MonoBehaviour, new()
    {
        var k = new SceneKit(false);
        k.Add<T>(null);
        k.Finish();
    }

    static void Kitchen()
    {
        var k = new SceneKit(true);
        // The dough's place, and where it slides when the toppings menu opens, are kept clear.
        k.Free(-4, -12, 4, -4).Free(15, -12, 23, -4);
        // Own is checked before Alias in Wire. Ukrasavanje's goBack field gets goBackStrana, while
        // other scripts' goBack fields get goBack.
        k.Alias("ExitRate", "Exit").Alias("IzabraniRecept", "eTabla2").Alias("Elementi", "goElementi")
         .Alias("Meni_glavni", "goMeni_Glavni").Alias("goRernaTajmer", "goTajmerRerna")
         .Own<Ukrasavanje>("goBack", "goBackStrana").Own<ZadnjiMeni>("goLancic", "goLancicZadnji")
         .Size("Recepti", 2).Size("Zvezdice", 5).Size("xDetails", 15).Size("xOk", 15);
        // Wire fills no TextMesh[] fields, so Tekstovi stays null here, and Lokalizuj returns
        // before writing any text.
        k.Add<Jezici>(null);
        var delovi = k.Add<DeloviKlik>(null);
        k.Add<Kitchen>("Skripta");
        var dugmici = k.Add<AnimateButton>("Skripta");
        dugmici.ListaDugmica = new[] { "Home_Dugme", "RernaBtn", "RernaStop", "Exit", "ExitBack" }.Select(k.Get).ToArray();
        // These are the same corner positions Osnova uses for its two buttons.
        k.Place("Home_Dugme", new Vector3(20, 0, -16.5f));
        k.Place("RernaBtn", new Vector3(20, 0, -14.5f));

        k.Add<Sina_Brasno>("Sina_Brasno");
        k.Add<Sina_Cinija>("Sina_Cinija");
        k.Add<Sina_Kvasac>("Sina_Kvasac");
        k.Add<Sina_Secer>("Sina_Secer");
        k.Add<Sina_So>("Sina_So");
        k.Add<Sina_Ulje>("Sina_Ulje");
        k.Add<Sina_Voda>("Sina_Voda");
        k.Add<Sina_Mikser>("Sina_Mikser");
        // Each ingredient's script sits on its own object, all held by goElementi. Elementi is
        // aliased to goElementi, which starts hidden below.
        k.Hold("goElementi", "Sina_Brasno", "Sina_Cinija", "Sina_Kvasac", "Sina_Secer", "Sina_So", "Sina_Ulje", "Sina_Voda", "Sina_Mikser", "Skip", "goKvasac2");

        k.Add<TouchPizza>("Ploca");
        // Prefabs are left out of the grid, and so are their children, through InPrefab.
        k.Prefab("pfV256", "ZaMrdanje!").transform.localScale = new Vector3(0.5f, 0.1f, 0.5f);
        k.Place("eObj", Vector3.zero);
        k.Place("Testo", new Vector3(0, -1, -8));
        k.Place("Premazi", new Vector3(0, -0.9f, -8), new Vector3(4, 1, 4));
        k.Place("Daska", new Vector3(0, -1.5f, -8), new Vector3(6, 1, 6));
        // The three are placed before being held. Put writes world positions, so parenting does
        // not move them.
        k.Hold("eObj", "Testo", "Premazi", "Daska");
        k.Place("Ploca", new Vector3(0, 0.2f, -8), new Vector3(5, 1, 5));

        // The toppings menu: its panel is parked where the kitchen snaps it, and it slides by depth.
        k.Place("goMeniUkrasavanje", new Vector3(-28.8f, 0, -18));
        k.Place("animMeniUkrasavanje", new Vector3(1, 0, 0));
        k.Hold("goMeniUkrasavanje", "animMeniUkrasavanje");
        k.Add<Ukrasavanje>("animMeniUkrasavanje");
        k.Kids("goMeni_Glavni", "Premazi_kat", "Sirevi_kat", "Meso_kat", "Povrce_kat", "Zacini_kat", "Kecap_kat", "facebook", "twitter", "rate", "more_games");
        string[] panels = Numbered("Pizza", 6);
        k.Kids("Pizza", panels);
        // Buttons per category in the order of the assignments below: spreads 3, cheeses 3, meats
        // 4, vegetables 25, spices 13, ketchups 9.
        int[] counts = { 3, 3, 4, 25, 13, 9 };
        var buttons = new GameObject[6][];
        for (int p = 0; p < 6; p++)
        {
            // Each panel sits at the origin, while its buttons still take grid cells.
            k.Place(panels[p], Vector3.zero);
            // Button numbers start at 1 with two digits. For example, Pizza3 gets
            // Pizza3/01..Pizza3/25, and those strings stay the dictionary keys.
            buttons[p] = Enumerable.Range(1, counts[p]).Select(n => k.Get(panels[p] + "/" + n.ToString("00"))).ToArray();
            // Each object is renamed to its last two characters and parented to its panel.
            // Program.Find("Pizza3/07") then matches through the parent's name.
            foreach (GameObject b in buttons[p]) { b.name = b.name.Substring(b.name.Length - 2); b.transform.parent = k.Get(panels[p]).transform; }
        }
        delovi.DugmiciPremazi = buttons[0];
        delovi.DugmiciSirevi = buttons[1];
        delovi.DugmiciMeso = buttons[2];
        delovi.DugmiciPovrce = buttons[3];
        delovi.DugmiciZacini = buttons[4];
        delovi.DugmiciKecap = buttons[5];
        k.Hold("animMeniUkrasavanje", "goMeni_Glavni", "Pizza", "goMeni", "goMeniBack", "goBackStrana", "goNext", "goBack2", "goNext2",
            "goBack_glavna", "goNext_glavna", "Close", "PlavaTrakica");

        k.Hold("OklagijaDrzac", "Oklagija");
        string[] cards = Numbered("eTabla", 5);
        k.Kids("eTabla", cards);
        // eTabla0..4 each hold their own picture, slika_eTabla0..4.
        foreach (string c in cards) k.Hold(c, "slika_" + c);
        k.Hold("goKatancic", "Text_Katancic", "Katanac");
        k.Comp<TextMesh>("Text_Katancic");
        k.Hold("goRecepti", "eTabla", "Recepti", "Zvezdice", "goKatancic");
        k.Place("Indikator", new Vector3(0, -2, -16));
        k.Place("RernaMrlja", new Vector3(0, -3, 0));
        k.Prefab("Tacka_Isk");
        k.Prefab("Tacka_Uk");
        k.Comp<ParticleSystem>("RernaDim");

        var zadnji = k.Add<ZadnjiMeni>("goMenu_Zadnji");
        var zadnjiDugmici = k.Add<AnimateButton>("goMenu_Zadnji");
        // ZadnjiMeni and the button animator share one array of the seven buttons, in this order.
        zadnji.Dugmici = zadnjiDugmici.ListaDugmica = k.Kids("Dugmici", "1.Share", "2.Facebook", "3.More_Games", "4.PlayAgain", "5.Save", "6.Wallpapers", "7.Home");
        k.Hold("goMenu_Zadnji", "Dugmici");
        k.Place("goMenu_Zadnji", Vector3.zero);
        k.Place("goMenu_Gornji", Vector3.zero);

        var maska = k.Add<alphaTex>("Maska");
        // Both textures are set before Finish, so Wire leaves alphaTexture alone.
        k.Get("Maska").GetComponent<Renderer>().material.mainTexture = new Texture2D(1024, 1024) { name = "maska" };
        maska.alphaTexture = new Texture2D(100, 100) { name = "cetka" };

        k.Hold("goZakljucano", "goBack", "ExitBack", "dugmeVideo");
        k.Hold("Rerna", "goVatra", "goVarnice");
        k.Hold("goTajmerRerna", "TajmerRerna");
        RatingPanel(k);
        k.Hold("Details", "xDetails", "xOk");
        // Every name in this list starts inactive once Finish runs.
        k.Hide("goElementi", "ZadnjiSastojak", "Sto", "Daska", "Oklagija", "Testo", "Tanjir", "Lopata", "Rerna", "Ploca", "Premazi",
            "AnimObj", "goMeniUkrasavanje", "goMenu_Gornji", "ZutaTrakica", "RernaBtn", "RernaStop", "goTajmerRerna", "RernaDim",
            "goRate", "Details", "goMenu_Zadnji", "goZakljucano", "Maska", "RernaMrlja", "StartAgainMrlja", "goMeni",
            "goBackStrana", "goNext", "goBack2", "goNext2");
        // All six topping panels start hidden as well.
        k.Hide(panels);
        k.Finish();
    }

    /// <summary>The rating panel every game ends on: five stars, the board, Exit and the three words, the stars and words hidden.</summary>
    static void RatingPanel(SceneKit k)
    {
        // Size must come before Finish so a ZvezdiceRate array field gets five children.
        k.Size("ZvezdiceRate", 5);
        k.Hold("goRate", "ZvezdiceRate", "eTablaRate", "Exit", "Good", "Bad", "good_text", "bad_text", "exellent_text");
        // Hide runs after Wire in Finish, so it hides the ZvezdiceRate0..4 that Holder made. If no
        // field used them, Get makes them there.
        k.Hide("Good", "Bad", "good_text", "bad_text", "exellent_text").Hide(Numbered("ZvezdiceRate", 5));
    }

    /// <summary>
    /// The minigame ending adds a four-button end menu to the panel; the panel and the menu both
    /// start hidden.
    /// </summary>
    static void Rating(SceneKit k)
    {
        RatingPanel(k);
        k.Hold("goMenu_Zadnji", "1.Share", "3.More_Games", "4.PlayAgain", "7.Home");
        k.Hide("goRate", "goMenu_Zadnji");
    }

    static void PizzaCoupon()
    {
        // The unit is 768 / 9 ≈ 85.3, so grid rows run from y 1408 down to 128 around x 1024. The
        // Free rectangle below drops every row at y 850 or lower, leaving rows 0..6, which makes 7
        // × 26 = 182 cells.
        var k = new SceneKit(false, 768, new Vector3(1024, 768, -10));
        // The coupons and the belt take the lower half of the view.
        k.Free(-400, -400, 2500, 850);
        k.Alias("Home_Dugme", "btnHome").Alias("DugmeLevo", "btnMoveLeft").Alias("DugmeDesno", "btnMoveRight").Alias("Help_dugme", "Dugme_help");
        k.Add<coupon_GameTimer>(null);
        k.Add<Level_PizzaCoupon>(null);
        // The AudioSource goes straight onto the camera object rather than through Comp.
        k.CameraObject.AddComponent<AudioSource>();
        k.Add<HelpDugme>(null);
        var dugmici = k.Add<AnimateButton>(null);
        dugmici.ListaDugmica = new[] { "btnHome", "btnMoveLeft", "btnMoveRight", "Exit", "1.Share", "3.More_Games", "4.PlayAgain", "7.Home" }.Select(k.Get).ToArray();
        // Setting tag on the script sets its object's tag, so both belts carry "belt".
        foreach (string belt in new[] { "belt1", "belt2" }) k.Add<MoveBelt>(belt).tag = "belt";
        k.Comp<AudioSource>("music");
        k.Add<ItemControl>("PizzaItemPrefab");
        k.Comp<AudioSource>("PizzaItemPrefab");
        // The "item" tag is what CouponControl searches for when a coupon is dropped.
        k.Prefab("PizzaItemPrefab", "item");
        k.Add<CouponControl>("CouponPrefab");
        k.Hold("CouponPrefab", "item_pic", "sticker");
        // The coupon's children item_pic and sticker stay out of the grid with it.
        k.Prefab("CouponPrefab", "kupon");
        k.Prefab("EmptyPage");
        k.Prefab("Tacka_Isk");
        k.Prefab("Tacka_Uk");
        k.Place("Indikator", new Vector3(1024, 40, 5));
        Rating(k);
        // This Place comes after Rating; it only records the position that Finish applies.
        k.Place("goMenu_Zadnji", new Vector3(1031, 485, -7));
        k.Finish();
    }

    static void ConnectDots()
    {
        var k = new SceneKit(true);
        // The dots of the pictures take the middle and lower part of the view.
        k.Free(-22, -16, 22, 8);
        k.Alias("Home_Dugme", "btnHome").Alias("Help_dugme", "Dugme_help");
        // Here Tekstovi holds just the three rating words.
        k.Add<Jezici>(null).Tekstovi = k.Texts("good_text", "bad_text", "exellent_text");
        k.Add<HelpDugme>(null);
        k.Add<GameTimer>("Igra");
        k.Add<LoadLevelData>("Igra");
        k.Add<LineStretch>("Igra");
        // The four game scripts share the Igra object.
        var dugmici = k.Add<AnimateButton>("Igra");
        dugmici.ListaDugmica = new[] { "btnHome", "Exit", "1.Share", "3.More_Games", "4.PlayAgain", "7.Home" }.Select(k.Get).ToArray();
        k.Place("btnHome", new Vector3(20, 0, -16.5f));
        k.Place("Dugme_help", new Vector3(20, 0, -14.5f));
        k.Prefab("zvezdaPrefab");
        // The line prefab is flattened to a thin bar.
        k.Prefab("linija").transform.localScale = new Vector3(1, 0.1f, 0.2f);
        k.Comp<AudioSource>("music");
        Rating(k);
        k.Place("goMenu_Zadnji", Vector3.zero);
        k.Hide("zavrsnaSlika");
        k.Finish();
    }

    static void MoreGames()
    {
        var k = new SceneKit(false);
        // Size gives a Prozor array field three children, Prozor0..2, when Prozor has none.
        k.Alias("Home_dugme", "Home_Dugme").Size("Prozor", 3);
        k.Add<MoreGames>(null);
        k.Add<SecendClass>(null);
        var dugmici = k.Add<AnimateButton>(null);
        dugmici.ListaDugmica = new[] { k.Get("Home_Dugme") };
        string[] cards = Numbered("eTabla", 3);
        k.Kids("eTabla", cards);
        // Each of eTabla0..2 holds its own picture, as in the kitchen's recipe cards.
        foreach (string c in cards) k.Hold(c, "slika_" + c);
        k.Finish();
    }
}
