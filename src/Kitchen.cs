/*
 * Runs one scene through a sequence of stages. It starts with a swipeable carousel of nine recipe
 * cards, each with stars and a lock threshold. Next comes a step where Testo grows under a
 * vertical back-and-forth drag, then a ten-second countdown the player must stop in time. The last
 * stage is a star rating that compares Jezici.delovi_na_pizzi with the chosen recipe. Update is
 * the hub: it polls mouse input, raycasts clicks onto scene objects, and reacts to the integer
 * rerna_radi, which coroutines and PressButtonAction set (1 flicker, 2 score, 3 fail). The
 * carousel index br_recepata is 0-based and always equals slika_next - 1, while resource names,
 * PlayerPrefs keys and the Jezici tables use br_recepata + 1.
 */
using UnityEngine;
using System.Collections;

public class Kitchen : MonoBehaviour {
    
    //audio 
    public AudioSource za_alarm;
    public AudioSource za_padajuci_meni;
    /// <summary>
    /// Faded to 0.1 while the rating is shown, then back to 0.5 after five seconds by
    /// PovecajMuziku, or at once when the "Exit" button is pressed.
    /// </summary>
    public AudioSource za_background;
    
    /// <summary>
    /// Used for every screen/world conversion and click raycast in this class; only the rolling
    /// drag in Update reads Camera.main instead.
    /// </summary>
    public Camera kamera;
    /// <summary>
    /// Receives the message "ZatvoriGornjiMeni" when RernaBtn is pressed while close_gornji is
    /// true.
    /// </summary>
    public GameObject Skripta;
    
    public GameObject BackgroundK;
    public GameObject Rerna;
    public GameObject dugmeVideo;
    
    
    /// <summary>
    /// Start reads the position and scale of the first seven entries, so the array needs at least
    /// seven objects.
    /// </summary>
    public GameObject[] Elementi;
    /// <summary>
    /// Sized for nine entries, but Start fills only indices 0 to 6, together with Skala below.
    /// </summary>
    private Vector3[] Pozicija;
    private Vector3[] Skala;
    //brojevi koji se povecavaju sa svakim dodavanjem zatim se proveravaju koju je akciju 
    //uraditi
    public static int TrenutnaA = 1;
    /// <summary>
    /// When this reaches 8, Update advances the Sina_* step chain keyed on TrenutnaA; Start and
    /// both scene-reload paths reset it to 0.
    /// </summary>
    public static int DeloviNaS;
    /// <summary>
    /// Reset to 0 in Start and before each reload of the "Kitchen" scene.
    /// </summary>
    public static int DeloviUCiniji;
    /// <summary>
    /// Clicking this shows Sto, Daska, Oklagija and Testo, and hides itself, goElementi and Skip.
    /// </summary>
    public GameObject ZadnjiSastojak;
    public GameObject Sto;
    public GameObject Daska;
    public GameObject Tanjir;
    /// <summary>
    /// Its localScale grows by 1 in x and z for each counted drag reversal, up to 5.
    /// LopataAnimacija drops it to local y -10, and the success path puts it back at (0.5, 0.4).
    /// </summary>
    public GameObject Testo;
    /// <summary>
    /// Visible only while LopataAnimacija plays its clip.
    /// </summary>
    public GameObject Lopata;
    public GameObject Oklagija;
    //element grupe elemenata
    public GameObject goElementi;
    
    public GameObject Menu_Zadnji;
    
    //da li je pokrenuta animacija padajuceg menija
    public static bool PokrenutaAnimacija;
    
    public GameObject Ploca;
    public GameObject Skip;
    /// <summary>
    /// Placed at the left screen edge by initPozicijaMenia. Its first child receives "ZatvoriMeni"
    /// when RernaBtn is pressed while close_menu is true.
    /// </summary>
    public GameObject goMeniUkrasavanje;
    public GameObject animMeniUkrasavanje;
    
    /// <summary>
    /// Anchored to the bottom-right corner by CrtajRerna_btn, and hidden again as soon as
    /// LopataAnimacija starts.
    /// </summary>
    public GameObject RernaBtn;
    //plamen sa unutrasnje strane rerne
    public GameObject goVatra;
    public GameObject goVarnice;
    /// <summary>
    /// Shown only on the successful-stop path in Update.
    /// </summary>
    public GameObject Maska;
    
    //menu
    public GameObject goMenu_Gornji;
    //lancic za skidanje i serenje menija
    public GameObject goLancic;
    /// <summary>
    /// Receives the texture "Recepti/recept-N" of the opened recipe, where N is br_recepata + 1.
    /// </summary>
    public GameObject goProzor;
    
    //recepti
    public GameObject[] Recepti;
    public GameObject goRecepti;
    public GameObject eObj;
    /// <summary>
    /// 1-based carousel position in the range 1 to 9. PomeriDesno and PomeriLevo change it and then
    /// derive br_recepata from it.
    /// </summary>
    int slika_next=1;
    //da li je kliknuto na neku od slika otvara se recept i parametrima se podesava
    //koji recept se prikazuje
    public GameObject IzabraniRecept;
    //brojac koji broji koji je recept kliknut ovo smo sni i za ucitavanje ostalih recepata
    public static int br_recepata;
    /// <summary>
    /// Five card slots. Slot i shows recipe texture br_recepata + i - 1, so slot 2 holds the
    /// selected card, and slots whose number would fall outside 1 to 9 are hidden.
    /// </summary>
    public GameObject[] eTabla;
    //zaystavlja animaije receptata da se vrte
    public static bool ne_klikici=false;
    
    /***************/
    //promenljive za povlacenje testa
    float lastPos,deltaPret;
    /// <summary>
    /// Counts qualifying direction reversals of the drag. Every count of 1 is turned into one
    /// growth step and reset at once.
    /// </summary>
    int br_promena = 0;
    /// <summary>
    /// uzeta_oklagija enables drag tracking. kliknuta_oklagija stops a second click from restarting
    /// the pick-up animations; both are cleared when Testo reaches scale 5.
    /// </summary>
    bool uzeta_oklagija, kliknuta_oklagija;
    /// <summary>
    /// Accumulates Time.deltaTime so that drag direction is sampled only every half second.
    /// </summary>
    float ticker = 0;
    
    /***************/
    
    public static bool close_menu = false;
    
    /// <summary>
    /// True when goMenu_Gornji sits at (0, 8, 0) and false after it has been moved to z 37.
    /// goLancic toggles it.
    /// </summary>
    public static bool close_gornji = true;
    //zapisuje promene u close_gornji promenljivoj kako se ne bi 
    //punilo animacijama
    public bool f_close_gornji;
    /// <summary>
    /// Pointer position at mouse-down. The swipe test on release measures the horizontal distance
    /// from here.
    /// </summary>
    private Vector2 prethodnoM;
    
    //za RernaTajmer i tajmer za rernu
    public TextMesh TajmerRerna;
    /// <summary>
    /// PokreniTajmer shows goTajmerRerna and RernaStop. The success path hides goRernaTajmer and
    /// RernaStop, and the failure path hides goTajmerRerna and RernaStop.
    /// </summary>
    public GameObject goTajmerRerna, goRernaTajmer, RernaStop, Tajmer_boja;
    /// <summary>
    /// Its particle emission rate is set to preostalo * 10 during the last five seconds, and it is
    /// shown and hidden together with the timer.
    /// </summary>
    public GameObject RernaDim;
    /// <summary>
    /// Setting this to true starts the countdown. Update notices the change through timStartX and
    /// records the start time on that frame.
    /// </summary>
    public static bool timStart = false;
    /// <summary>
    /// Time.time at the frame where Update first sees timStart turn true.
    /// </summary>
    public static float timSt = 0;
    /// <summary>
    /// Makes sure a timeout sets rerna_radi to 3 only once per run of the timer.
    /// </summary>
    bool istekloVreme;
    /// <summary>
    /// timEnd is the countdown length in seconds (PokreniTajmer sets 10); timTr is the time elapsed
    /// since timSt.
    /// </summary>
    float timEnd, timTr;
    /// <summary>
    /// Last timStart value Update has seen, kept for edge detection. The else branch of the timer
    /// keeps it in step while the timer is stopped.
    /// </summary>
    bool timStartX;
    
    //drzi da li rerna radi 0 nema radi 1 , u toku je 2 trebalo da se uradi 3
    bool rerna_radi_anim = false;
    /// <summary>
    /// Values 2 and 3 are handled and reset to 0 in the same Update call. Value 1 keeps starting
    /// UpaliRernu until something else changes it.
    /// </summary>
    int rerna_radi = 0;
    //da bi se zvono mozda oglasilo i na preostalom vremenu 30,20,10
    int zadnjeVreme = 0;
    /// <summary>
    /// Whole seconds left, truncated; 4.9 s gives 4. The RernaStop button compares it with 5 to
    /// choose between success and failure.
    /// </summary>
    int preostalo = 0;
    //trenutna sirina ekrana
    float sirina;
    
    public TextMesh rerna_fail;
    
    //zvezdice za rate
    public GameObject goMenu_Zadnji, goRate;
    /// <summary>
    /// f_upotrbljeni counts matching (player part, recipe part) pairs during scoring; f_ima stores
    /// the recipe's part count.
    /// </summary>
    int f_upotrbljeni, f_ima;
    
    /// <summary>
    /// Five star objects on the selected card, lit by OsveziZvezdice from the stored best score.
    /// </summary>
    public GameObject[] Zvezdice;
    /// <summary>
    /// Five rating stars that NacrtajZvezdice reveals one at a time after a bake.
    /// </summary>
    public GameObject[] ZvezdiceRate;
    public GameObject ExitRate, DetailsRate, DetailsBack;
    public GameObject Details;
    /// <summary>
    /// Enables the swipe gesture. It is cleared when a recipe or the locked panel opens, and set
    /// again by the "ExitBack" button.
    /// </summary>
    bool f_slider;
    public GameObject Good,exellent_text,good_text;
    public GameObject Bad ,bad_text;
    /// <summary>
    /// PrikaziText reads it: 1 shows Good with good_text, 2 shows Bad with bad_text, 3 shows Good
    /// with exellent_text, and 0 shows nothing.
    /// </summary>
    int f_text;//da li je prikazan exellent ili bad text
    //katancici za izgled zakljucanih receptata
    public GameObject goKatancic, Text_Katancic, Katanac;
    
    public GameObject eTablaRate;
    /// <summary>
    /// NacrtajDetalje writes up to 15 entries here and in xOk, so both arrays need at least 15
    /// elements.
    /// </summary>
    public GameObject[] xDetails;
    
    //indikator aktivnog dela menija
    public GameObject Indikator;
    /// <summary>
    /// KreirajTacke writes nine entries into an array sized by the asset count of "Recepti", so
    /// that folder must yield at least nine assets.
    /// </summary>
    private Vector3[] TACKE_poz;
    private Vector3 TACKE_poz_uk;
    public GameObject Tacka_Uk;
    public GameObject Tacka_Isk;
    /// <summary>
    /// The highlight dot instance, moved over TACKE_poz[br_recepata] by PodesiUklucenuTacku.
    /// </summary>
    private GameObject tacUK;
    //zvezdice
    Object[] textures;
    
    //zvezdice za detaljizme recepata
    public GameObject[] xOk;
    
    
    //HOME DUGME, RERNA MRLJA, AGAIN MRLJA
    public GameObject Home_Dugme, RernaMrlja, StartAgainMrlja;
    
    
    /// <summary>
    /// Panel shown when a locked card is released on; it hides again on "ExitBack" or in
    /// nastaviSaKlikPosleVidea.
    /// </summary>
    public GameObject goZakljucano;
    public GameObject goShop;
    public GameObject goAcademy;
    public GameObject SkriptaMeniUkrasavanje;
    /// <summary>
    /// Pulses in a ping-pong scale loop while goMenu_Gornji is moved away, and is hidden when the
    /// menu comes back.
    /// </summary>
    public GameObject ZutaTrakica;
    
    /// <summary>
    /// Anchored to the bottom-left corner by CrtajBack when the locked panel opens.
    /// </summary>
    public GameObject goBack;
    
    //METODE
    
    private static IEnumerator Dogadjaj(string dog, string dog2)
    {
        // Waits 0.01 s first. Outside the editor it then calls the Java method "Dogadjaj" on the
        // current Android activity with both strings; in the editor nothing is sent.
        yield return new WaitForSeconds(0.01f);
        if (!Application.isEditor){
            // The using blocks dispose of the Java proxies once the call returns.
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    obj_Activity.Call("Dogadjaj",  dog, dog2);
                }
            }
        }   
    }
    
    private IEnumerator PozoviCB(string s)
    {
        // Outside the editor this asks Adtools_3 to show an interstitial under the given name. In
        // the editor the coroutine ends without yielding.
        if (!Application.isEditor) {
            Adtools_3.showInterstitial(s);
            yield return null;
        }
    }
    /// <summary>
    /// Copied from GuiClass.game_score in OsveziZvezdice and compared there with the unlock
    /// threshold of the selected card.
    /// </summary>
    public static int suma=0;
    
    /// <summary>
    /// Resets the static fields first, because statics keep their values when the scene is
    /// reloaded. OsveziZvezdice waits 0.1 s before reading GuiClass.game_score, so f_ZvezdiceRate,
    /// which runs at the end of Start, has already updated it by then.
    /// </summary>
    void Start(){
        
        Debug.Log ("Start");
        
        // The loaded assets are used only for their count, which KreirajTacke needs, so this must
        // run before that call.
        textures = Resources.LoadAll ("Recepti");
        //omogucava prikazivanje vatre time sto je trenutna 1 i trenutna treba biti 1
        TrenutnaA = 1; 
        DeloviNaS = 0; DeloviUCiniji = 0;
        Sina_Cinija.Stanje = 1;
        
        //trebalo bi inicijalizovati sve osnove elemente
        Pozicija = new Vector3[9];
        Skala = new Vector3[9];
        
        // Only seven elements are recorded, which matches the minimum length Elementi needs.
        for(int a = 0; a < 7; a++) {
            Pozicija[a] = Elementi[a].transform.position;
            Skala[a] = Elementi[a].transform.localScale;
        }
        
        // Sets the drag baseline so that the first half-second sample measures from the current
        // pointer height.
        lastPos = Input.mousePosition.y;
        uzeta_oklagija = false;
        kliknuta_oklagija = false;
        //provere da li se meni menjao!
        close_menu = false;
        close_gornji = true;
        f_close_gornji = close_gornji;
        
        
        slika_next=1;
        br_recepata=0;
        // With br_recepata at 0, slots 2, 3 and 4 show recipes 1, 2 and 3, and slots 0 and 1 are
        // hidden.
        IscrtajRecepte();
        ne_klikici = false;
        
        /**Rerna,timer**/
        timStart = false;
        zadnjeVreme = 0;
        rerna_radi = 0;
        rerna_radi_anim = false;
        sirina = Screen.width;
        
        // Cleared so that scoring and NacrtajDetalje split only what gets written after this
        // Start.
        Jezici.delovi_na_pizzi = string.Empty;
        StartCoroutine(OsveziZvezdice());
        f_slider = true;
        f_text = 0;
        // KreirajTacke also calls PodesiUklucenuTacku, so the highlight dot starts on dot 0.
        KreirajTacke();
        CrtajHome();
        f_ZvezdiceRate();
    }
    /// <summary>
    /// Spaces nine dots evenly under Indikator, starting at local x -15. korak uses integer
    /// division: with 9 assets, 40 / 8 = 5, so the dots sit at -15, -10, up to 25; with 10 assets,
    /// 40 / 9 = 4.
    /// </summary>
    private void KreirajTacke()
    {
        
        TACKE_poz = new Vector3[textures.Length];
        //koji je korak tj razmak izmedju dve tacke
        float korak = 40 / (textures.Length-1);
        for (int a = 0; a < 9; a++)
        {
            GameObject tacka = GameObject.Instantiate(Tacka_Isk) as GameObject;
            tacka.transform.parent = Indikator.transform;
            tacka.transform.localPosition = new Vector3(-15 + a*korak, 0, 0);
            TACKE_poz[a]=tacka.transform.localPosition ;
            
        }
        // Created after the nine dots so that PodesiUklucenuTacku can place it over an existing
        // recorded position.
        tacUK = GameObject.Instantiate(Tacka_Uk) as GameObject;
        tacUK.transform.parent = Indikator.transform;
        PodesiUklucenuTacku(); 
        
        
    }
    /// <summary>
    /// Only indices 0 to 8 move the dot; it sits one unit up from the plain dot at that index. Any
    /// other index leaves it where it was.
    /// </summary>
    private void PodesiUklucenuTacku(){
            if (br_recepata >= 0 && br_recepata < 9)
                tacUK.transform.localPosition = TACKE_poz[br_recepata] + Vector3.up;
    
        
    }
    
    /// <summary>
    /// Projects the renderer bounds' top-left and bottom-right corners to screen space to get the
    /// button's pixel size. It then centres the button half a width in from the right edge and half
    /// a height above the bottom, so it sits flush in the bottom-right corner at any resolution.
    /// Example: a 100 x 60 px button on a 1280 px wide screen gets its centre at (1230, 30).
    /// </summary>
    private void CrtajHome()
    {
        Vector3 maxOS = kamera.WorldToScreenPoint(new Vector3(Home_Dugme.transform.GetComponent<Renderer>().bounds.min.x,
                                                              Home_Dugme.transform.GetComponent<Renderer>().bounds.max.y, 0));
        Vector3 minOS = kamera.WorldToScreenPoint(new Vector3(Home_Dugme.transform.GetComponent<Renderer>().bounds.max.x,
                                                              Home_Dugme.transform.GetComponent<Renderer>().bounds.min.y, 0));
        
        // The y of the Rect is flipped to top-down, but only its width and height are used below.
        Rect dugmetOS = new Rect(maxOS.x, (Screen.height - maxOS.y), minOS.x - maxOS.x, maxOS.y - minOS.y);
        
        // A z of 1 is the distance from the camera given to ScreenToWorldPoint. The original z is
        // restored afterwards, so the object keeps its depth.
        Vector3 tacka = new Vector3(Screen.width - dugmetOS.width / 2, (dugmetOS.height) / 2, 1);

        Vector3 pozicija = kamera.ScreenToWorldPoint(tacka);
        pozicija.z = Home_Dugme.transform.position.z;
        Home_Dugme.transform.position = pozicija;
        Home_Dugme.SetActive(true);

    }
    
    //back
    private void CrtajBack()
    {
        // Same measurement as CrtajHome, but the centre goes half a width plus one pixel in from
        // the left edge, so the button sits in the bottom-left corner.
        Vector3 maxOS = kamera.WorldToScreenPoint(new Vector3(goBack.transform.GetComponent<Renderer>().bounds.min.x,
                                                              goBack.transform.GetComponent<Renderer>().bounds.max.y, 0));
        Vector3 minOS = kamera.WorldToScreenPoint(new Vector3(goBack.transform.GetComponent<Renderer>().bounds.max.x,
                                                              goBack.transform.GetComponent<Renderer>().bounds.min.y, 0));

        Rect dugmetOS = new Rect(maxOS.x, (Screen.height - maxOS.y), minOS.x - maxOS.x, maxOS.y - minOS.y);

        Vector3 tacka = new Vector3((dugmetOS.width) / 2+1, (dugmetOS.height) / 2, 1);
        

        Vector3 pozicija = kamera.ScreenToWorldPoint(tacka);
        pozicija.z = goBack.transform.position.z;
        goBack.transform.position = pozicija;
        goBack.SetActive(true);
    }
    /// <summary>
    /// Fills the five slots with consecutive recipe textures around br_recepata and hides any slot
    /// whose number would fall outside 1 to 9. Example: br_recepata 8 shows recipes 7, 8 and 9 in
    /// slots 0 to 2 and hides slots 3 and 4.
    /// </summary>
    private void IscrtajRecepte()
    { 
        Texture texture2;
        if (br_recepata-2 >= 0)
        {
            eTabla[0].SetActive(true);

            texture2 = Resources.Load("Recepti/recept-" + (br_recepata - 1)) as Texture;
            eTabla[0].transform.GetChild(0).GetComponent<Renderer>().material.mainTexture = texture2;
        }
        else
        {
            eTabla[0].SetActive(false);
        }
        
        if (br_recepata-1>=0)
        {
            eTabla[1].SetActive(true);

            texture2 = Resources.Load("Recepti/recept-" + (br_recepata - 0)) as Texture;
            eTabla[1].transform.GetChild(0).GetComponent<Renderer>().material.mainTexture = texture2;
        }
        else
        {
            eTabla[1].SetActive(false);
        }
        //velika postavljena
        if (br_recepata >= 0)
        {
            eTabla[2].SetActive(true);

            texture2 = Resources.Load("Recepti/recept-" + (br_recepata + 1)) as Texture;
            eTabla[2].transform.GetChild(0).GetComponent<Renderer>().material.mainTexture = texture2;
        }
        else
        {
            eTabla[2].SetActive(false);
        }
        
        if (br_recepata+1 < 9)
        {
            eTabla[3].SetActive(true);

            texture2 = Resources.Load("Recepti/recept-" + (br_recepata + 2)) as Texture;
            eTabla[3].transform.GetChild(0).GetComponent<Renderer>().material.mainTexture = texture2;
        }
        else
        {
            eTabla[3].SetActive(false);
        }
        
        if (br_recepata + 2 < 9)
        {
            eTabla[4].SetActive(true);

            texture2 = Resources.Load("Recepti/recept-" + (br_recepata + 3)) as Texture;
            eTabla[4].transform.GetChild(0).GetComponent<Renderer>().material.mainTexture = texture2;
        }
        else
        {
            eTabla[4].SetActive(false);
        }
    }
    
    /// <summary>
    /// The caller has already changed br_recepata before starting this. The slide clip is only
    /// visual: after it ends, the parent snaps back with "ReceptiSredina" and the textures are
    /// redrawn for the new index. ne_klikici blocks all input in Update while this runs.
    /// </summary>
    IEnumerator AnimacijaRecepti(bool levo)
    { // i sa animacijama
        ne_klikici = true;
        ObrisiZvezdice();
        
        if (levo)
        {
            eTabla[0].transform.parent.GetComponent<Animation>().Play("ReceptiLevo");
        }
        else
        {
            eTabla[0].transform.parent.GetComponent<Animation>().Play("ReceptiDesno");
        }
        
        // Both directions wait for the length of "ReceptiDesno", so "ReceptiLevo" must not be
        // longer than it or it will be cut short by "ReceptiSredina".
        yield return new WaitForSeconds(eTabla[0].transform.parent.GetComponent<Animation>()["ReceptiDesno"].length+0.01f);
        
        eTabla[0].transform.parent.GetComponent<Animation>().Play("ReceptiSredina");
        IscrtajRecepte();
        
        StartCoroutine(OsveziZvezdice());
        ne_klikici = false;
    }
    
    /// <summary>
    /// Reads the best stored score under "zvz" plus the 1-based recipe number, with 0 when the key
    /// is missing. It writes the threshold text and hides Katanac once the total reaches
    /// Jezici.otkljucaj_pizza_zvezdice[br_recepata]. Example: suma 12 against 10 shows "12 / 10"
    /// and the card is unlocked.
    /// </summary>
    IEnumerator OsveziZvezdice()
    {
        yield return new WaitForSeconds(0.1f);
        int zvz = PlayerPrefs.GetInt("zvz" + (br_recepata + 1));
        Debug.Log("zvz" + zvz);
        goKatancic.SetActive(true);
        suma = GuiClass.game_score;
        Text_Katancic.GetComponent<TextMesh>().text = suma + " / " + Jezici.otkljucaj_pizza_zvezdice[br_recepata];
        Katanac.SetActive(true);
        if (Jezici.otkljucaj_pizza_zvezdice[br_recepata] <= suma)
            Katanac.SetActive(false);


        for (int a = 0; a < 5; a++)
        {
            Zvezdice[a].SetActive(false);
            // Lights the first zvz of the five stars. For example, zvz = 3 lights stars 0, 1 and
            // 2.
            if (a + 1 <= zvz)
                Zvezdice[a].SetActive(true);
        }
    }
    /// <summary>
    /// Hides the card stars and the lock group while a slide is running; OsveziZvezdice shows them
    /// again afterwards.
    /// </summary>
    private void ObrisiZvezdice()
    {
        for (int a = 0; a < 5; a++)
        {
            Zvezdice[a].SetActive(false);
            goKatancic.SetActive(false);
        }
    }
    /// <summary>
    /// The total score is the absolute value of Jezici.SumZvezdice_tot() plus three stored
    /// counters, each of which reads as 0 when its key is missing. Example: 14 + 3 + 0 + 5 gives
    /// 19.
    /// </summary>
    public void f_ZvezdiceRate()
    {
        //bodovi za rank
        int _Igra1 = PlayerPrefs.GetInt("Igra1", 0);
        int _Igra2 = PlayerPrefs.GetInt("Igra2", 0);
        int _zaradjene = PlayerPrefs.GetInt("zaradjene", 0);
        int pom_sum_zvz = Jezici.SumZvezdice_tot();
        GuiClass.game_score = Mathf.Abs(pom_sum_zvz + _Igra1 + _Igra2 + _zaradjene);
    }
    /// <summary>
    /// Uses the same bottom-right anchoring as CrtajHome, applied to RernaBtn.
    /// </summary>
    private void CrtajRerna_btn()
    {
        Debug.Log("rerna btn");
        Vector3 RernamaxOS = kamera.WorldToScreenPoint(new Vector3(RernaBtn.transform.GetComponent<Renderer>().bounds.min.x,
                                                                   RernaBtn.transform.GetComponent<Renderer>().bounds.max.y, 0));
        Vector3 RernaminOS = kamera.WorldToScreenPoint(new Vector3(RernaBtn.transform.GetComponent<Renderer>().bounds.max.x,
                                                                   RernaBtn.transform.GetComponent<Renderer>().bounds.min.y, 0));

        Rect rernadugmetOS = new Rect(RernamaxOS.x, (Screen.height - RernamaxOS.y), RernaminOS.x - RernamaxOS.x, RernamaxOS.y - RernaminOS.y);
        Vector3 tacka = new Vector3(Screen.width - rernadugmetOS.width / 2, (rernadugmetOS.height) / 2, 1);

        Vector3 pozicija = kamera.ScreenToWorldPoint(tacka);
        pozicija.z = RernaBtn.transform.position.z;
        RernaBtn.transform.position = pozicija;
        RernaBtn.SetActive(true);

    }
    
    /// <summary>
    /// The 0.2 s wait happens before positioning. x and z come from the screen's bottom-left point
    /// at zero distance from the camera, and the menu keeps its own y.
    /// </summary>
    private IEnumerator initPozicijaMenia()
    {
        Debug.Log ("Init meni");
        
        yield return new WaitForSeconds(0.2f);
        
        Vector3 pozicija = kamera.ScreenToWorldPoint(Vector3.zero);
        
        pozicija.y = goMeniUkrasavanje.transform.position.y;
        
        goMeniUkrasavanje.transform.position = pozicija;
        
        goMeniUkrasavanje.SetActive(true);
        
    }
    /// <summary>
    /// Both clips start together, but the waits add their lengths one after the other. Testo is
    /// then moved to local y -10 and rerna_radi is set to 1, so Update begins the flicker. The
    /// countdown starts and the preparation objects and menus are hidden.
    /// </summary>
    private IEnumerator LopataAnimacija()
    {
        RernaBtn.SetActive(false);
        
        Debug.Log("MeniUkrasavanje");
        
        Lopata.SetActive(true);
        Lopata.GetComponent<Animation>().Play("Lopata");
        Testo.GetComponent<Animation>().Play("Testo");
        yield return new WaitForSeconds(Lopata.GetComponent<Animation>()["Lopata"].length +0.01f);
        yield return new WaitForSeconds(Testo.GetComponent<Animation>()["Testo"].length +0.01f);
        
        Testo.transform.localPosition = new Vector3(
             Testo.transform.localPosition.x,
            -10,
              Testo.transform.localPosition.z
        );
        
        //Pokrecemo rernu
        rerna_radi = 1;
        RernaDim.SetActive(true);
        StartCoroutine(PokreniTajmer());
        Lopata.SetActive(false);
        Rerna.SetActive(true);
        Sto.SetActive(false);
        Daska.SetActive(false);
        Ploca.SetActive(false);
        goMeniUkrasavanje.SetActive(false);
        goMenu_Gornji.SetActive(false);
    }
    /// <summary>
    /// Activates goMenu_Zadnji after half a second and springs it to (0, 8, 0).
    /// </summary>
    IEnumerator UpaliZadnjiMenu()
    {
        yield return new WaitForSeconds(0.5f);
        goMenu_Zadnji.SetActive(true);
        
        iTween.MoveTo(goMenu_Zadnji, iTween.Hash("position", new Vector3(0, 8, 0), "time", 1,
                                                 "loopType", "none", "delay", 0, "easeType", "spring"));

    }
    /// <summary>
    /// Runs once Testo reaches scale 5. It waits for the vanish clip plus one second, then reaches
    /// the same layout as the Skip button: menu positioned, Ploca shown, upper menu lowered and
    /// RernaBtn placed.
    /// </summary>
    private IEnumerator ieOklagija()
    {
        Oklagija.GetComponent<Animation>().Play("OklagijaNestani");
        
        yield return new WaitForSeconds(Oklagija.GetComponent<Animation>() ["OklagijaNestani"].length +0.01f);
        
        Oklagija.SetActive(false);
        
        yield return new WaitForSeconds(1);
        
        StartCoroutine(initPozicijaMenia());
        
        Ploca.SetActive(true);
        goMenu_Gornji.SetActive(true);
        iTween.MoveTo(goMenu_Gornji, iTween.Hash("position", new Vector3(0, 8, 0), "time", 1,
                                                 "loopType", "none", "delay", 0, "easeType", "spring"));
        
        CrtajRerna_btn();
        
    }
    /// <summary>
    /// Flips goVatra and goVarnice in x twice each, 0.1 s apart, so after 0.4 s both are back to
    /// their starting orientation. rerna_radi_anim stops Update from starting an overlapping run,
    /// and repeated runs give a steady flicker while rerna_radi is 1.
    /// </summary>
    private IEnumerator UpaliRernu()
    {
        rerna_radi_anim = true;
        
        yield return new WaitForSeconds(0.1f);
        
        goVatra.transform.localScale = new Vector3(
             goVatra.transform.localScale.x * -1,
             goVatra.transform.localScale.y,
              goVatra.transform.localScale.z
        );
        
        yield return new WaitForSeconds(0.1f);
        
        goVarnice.transform.localScale = new Vector3(
             goVarnice.transform.localScale.x * -1,
             goVarnice.transform.localScale.y,
              goVarnice.transform.localScale.z
        );
        
        yield return new WaitForSeconds(0.1f);
        
        goVatra.transform.localScale = new Vector3(
             goVatra.transform.localScale.x * -1,
             goVatra.transform.localScale.y,
              goVatra.transform.localScale.z
        );
        
        yield return new WaitForSeconds(0.1f);
        
        goVarnice.transform.localScale = new Vector3(
             goVarnice.transform.localScale.x * -1,
             goVarnice.transform.localScale.y,
              goVarnice.transform.localScale.z
        );
        rerna_radi_anim = false;
        
    }
    
    /// <summary>
    /// Sets f_close_gornji together with close_gornji, so the next goLancic click turns
    /// close_gornji true, differs from f_close_gornji, and moves the menu back to z 0.
    /// </summary>
    public void ZatvoriGornjiMeni()
    {
        close_gornji = false;
        f_close_gornji=false;
        iTween.MoveTo(goMenu_Gornji, iTween.Hash("position", new Vector3(0, 8, 37), "time", 1,
                                                 "loopType", "none", "delay", 0, "easeType", "spring"));
    }
    
    /// <summary>
    /// The slika_next &lt; 9 guard keeps it in the range 1 to 9. Example: slika_next 3 becomes 4
    /// and br_recepata becomes 3. Only the index changes at once; the visual swap happens in
    /// AnimacijaRecepti.
    /// </summary>
    private void PomeriDesno()
    {
        Debug.Log("desno");
        if (!ne_klikici && slika_next < 9)
        {
            slika_next += 1;
            if (slika_next > 9)
                slika_next = 9;
            br_recepata = slika_next-1; 
            StartCoroutine(AnimacijaRecepti(true));
            PodesiUklucenuTacku(); 
        }
    }
    
    /// <summary>
    /// Mirror of PomeriDesno: steps slika_next down while it is above 1 and derives br_recepata
    /// from it.
    /// </summary>
    private void PomeriLevo()
    {
        Debug.Log("levo");
        if (!ne_klikici && slika_next>1)
        {
            slika_next -= 1;
            if (slika_next < 1)
                slika_next = 1;
            br_recepata = slika_next - 1;
            StartCoroutine(AnimacijaRecepti(false));
            PodesiUklucenuTacku();
        }
    }
    /// <summary>
    /// Plays the alarm a second time half a second after the tick, but only in the final five
    /// seconds.
    /// </summary>
    IEnumerator DrugiBong()
    {
        yield return new WaitForSeconds(0.5f);
        za_alarm.Play();
    }
    /// <summary>
    /// Sets a ten-second limit. istekloVreme is cleared here so that a new run can time out again.
    /// </summary>
    private IEnumerator PokreniTajmer()
    {
        Debug.Log("pokreni tajmer");
        yield return new WaitForSeconds(0.1f);
        timEnd = 10;
        timStart = true;
        istekloVreme = false;
        RernaStop.SetActive(true);
        goTajmerRerna.SetActive(true);
    }
    /// <summary>
    /// Waits five seconds and then fades the background back to 0.5 over one second.
    /// </summary>
    private IEnumerator PovecajMuziku()
    {
        yield return new WaitForSeconds(5);
       iTween.AudioTo( kamera.gameObject, iTween.Hash("audiosource", za_background, "volume", 0.5f, "time", 1f));
    }
    //metoda za generisanje zvezdica ovde takodje se obavlja i prikaz ban 
    //texta
    IEnumerator NacrtajZvezdice(int brZvezdica)
    {
        // Each lit star pops from a flattened scale back to 1 and then waits 0.3 s; unlit stars
        // are hidden with no delay. Example: three stars take 0.5 s + 0.9 s before the board
        // resets.
        yield return new WaitForSeconds(0.5f);
        for (int a = 0; a < 5; a++)
        {
            ZvezdiceRate[a].SetActive(false);
            if (a + 1 <= brZvezdica)
            {
                    ZvezdiceRate[a].SetActive(true);
                    ZvezdiceRate[a].transform.localScale = new Vector3(2, 0.3f, 2);
                    iTween.ScaleTo(ZvezdiceRate[a], iTween.Hash("x", 1.0f, "y", 1.0f, "z", 1.0f,"time",1,"easetype","spring"));
                    yield return new WaitForSeconds(0.3f);
                
            }
        }
        
        eTablaRate.transform.localRotation = Quaternion.identity;
        yield return new WaitForSeconds(0.5f);
        PrikaziText();
        // The verdict text stays for two seconds and is then replaced by the Details panel and its
        // part list.
        yield return new WaitForSeconds(2f);
        
        
        bad_text.SetActive(false);
        good_text.SetActive(false);
        exellent_text.SetActive(false);
        Details.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        StartCoroutine(NacrtajDetalje());
    }
    /// <summary>
    /// Lists parts in two passes over delovi. Pass 0 shows parts that appear in the recipe with the
    /// mark "Rate/rate-1", and pass 1 shows the rest with "Rate/rate-2". br is shared between the
    /// passes, so the second list continues after the first, with at most 15 entries and a 0.5 s
    /// wait for each.
    /// </summary>
    IEnumerator NacrtajDetalje()
    {
        yield return new WaitForSeconds(0.1f);
        //setovanja informacija recepta
        Texture texture = null;
        int br = 0;
        string recept = Jezici.pizza_recepti[br_recepata+1];
        string[] delovi = Jezici.delovi_na_pizzi.Split(':');
        
        //prvo se generisu delovi koji su potrebni
        for (int e = 0; e < 2; e++)
        {
            
            // The loop stops one element short, so the text after the last ':' is never drawn.
            for (int i = 0; i < delovi.Length-1; i++)
	        {
                
                // The first character picks the texture folder, and characters 1 and 2 are parsed
                // as the number. Example: "c03" loads "3.Meso/meso-3". An entry shorter than three
                // characters makes Substring throw; an unknown letter loads "empty".
                switch (delovi[i].Substring(0,1))
                {
                    case "a" : 
                        texture = Resources.Load("1.Premazi/premaz-" + int.Parse(delovi[i].Substring(1,2))) as Texture; //uzima ostatak
                    break;
                    case "b":
                        texture = Resources.Load("2.Sirevi/sir-" + int.Parse(delovi[i].Substring(1,2))) as Texture; //uzima ostatak
                    break;
                    case "c":
                        texture = Resources.Load("3.Meso/meso-" + int.Parse(delovi[i].Substring(1,2))) as Texture; //uzima ostatak
                    break;
                    case "d":
                        texture = Resources.Load("4.Povrce/povrce-" + int.Parse(delovi[i].Substring(1,2))) as Texture; //uzima ostatak
                    break;
                    case "e":
                        texture = Resources.Load("5.Zacini/zacini-" + int.Parse(delovi[i].Substring(1,2))) as Texture; //uzima ostatak
                    break;
                    case "f":
                        texture = Resources.Load("6.Kecap/kecap-" + int.Parse(delovi[i].Substring(1,2))) as Texture; //uzima ostatak
                    break;
                    default:
                        texture = Resources.Load("empty") as Texture;
                    break;
                }

                // A match is any occurrence of the entry as a substring of the whole recipe
                // string, not a comparison against whole entries.
                if (recept.IndexOf(delovi[i]) > -1)
                {
                if (e == 0 && br < 15)
                {
                    xDetails[br].transform.localScale = new Vector3(0.5f, 1, 0.5f);
                    iTween.ScaleTo(xDetails[br], iTween.Hash("x", 0.15f, "y", 1, "z",0.15f, "time", 0.2, "easetype", "spring"));
                       
                    xDetails[br].GetComponent<Renderer>().material.mainTexture = texture;
                    
                    // texture is reused: the part image has already been given to xDetails, so
                    // this assignment only affects the mark shown in xOk.
                    texture = Resources.Load("Rate/rate-1") as Texture;    
                    
                    xOk[br].GetComponent<Renderer>().material.mainTexture = texture; 
                        

                     br++;
                    
                            yield return new WaitForSeconds(0.5f);
                    }
                }
                else
                {
                    if(e==1 && br<15)
                    {
                        xDetails[br].transform.localScale = new Vector3(0.5f, 1, 0.5f);
                        iTween.ScaleTo(xDetails[br], iTween.Hash("x", 0.15f, "y", 1, "z",0.15f, "time", 0.2, "easetype", "spring"));

                        
                        xDetails[br].GetComponent<Renderer>().material.mainTexture = texture;
                        
                        texture = Resources.Load("Rate/rate-2") as Texture;
                        xOk[br].GetComponent<Renderer>().material.mainTexture = texture;
                        
                        br++;
                        yield return new WaitForSeconds(0.5f);
                    }

                }

	        }

        }
        
    }
    /// <summary>
    /// Only the branch matching f_text runs, and each one starts a short spring scale on its text
    /// object.
    /// </summary>
    private void PrikaziText()
    {
        if (f_text == 1)
        {
            Good.SetActive(true);
            good_text.SetActive(true);
            iTween.ScaleTo(good_text, iTween.Hash("x", 1.2f, "y", 1, "z", 0.5f, "time", 0.2, "easetype", "spring"));
            exellent_text.SetActive(false);
            Bad.SetActive(false);
        }
        if (f_text == 2)
        {
            Bad.SetActive(true);
            bad_text.SetActive(true);
            iTween.ScaleTo(bad_text, iTween.Hash("x", 1.2f, "y", 1, "z", 0.5f, "time", 0.2, "easetype", "spring"));
            Good.SetActive(false);
            good_text.SetActive(false);
            exellent_text.SetActive(false);
        }
        if (f_text == 3)
        {
            Good.SetActive(true);
            exellent_text.SetActive(true);
            iTween.ScaleTo(exellent_text, iTween.Hash("x", 1.2f, "y", 1, "z", 0.5f, "time", 0.2, "easetype", "spring"));
            good_text.SetActive(false);
        }

    }
    /// <summary>
    /// Shows the stain and stops the timer and its visuals. Five seconds later it reloads
    /// "Kitchen". The static resets run after the LoadLevel call in the same step; because they are
    /// statics, the values carry into the reloaded scene, whose Start sets them again.
    /// </summary>
    private IEnumerator RernaNeuspesna()
    {
        yield return new WaitForSeconds(.1f);
        RernaMrlja.SetActive(true);
        iTween.ScaleTo(RernaMrlja, iTween.Hash("x", 14, "y", 1, "z", 8, "time", 1.5f, "easetype", "spring"));
        timStart = false;
        RernaStop.SetActive(false);
        goTajmerRerna.SetActive(false);
        RernaDim.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        StartAgainMrlja.SetActive(true);
        yield return new WaitForSeconds(5);
        Application.LoadLevel("Kitchen");
        
        TrenutnaA = 1;
        DeloviNaS = 0;
        DeloviUCiniji = 0;
        Sina_Cinija.Stanje = 1;
    }
    /// <summary>
    /// The ping-pong loop keeps running until ZutaTrakica is deactivated by the goLancic branch in
    /// Update.
    /// </summary>
    IEnumerator AnimacijaZutaTrakica()
    {
        yield return new WaitForSeconds(0.5f);
        ZutaTrakica.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        iTween.ScaleTo(ZutaTrakica, iTween.Hash("x", 1.7f, "y", 1, "z", 1.37f, "time", 1,
            "loopType", "pingPong", "easetype", "spring"));
    }
    /// <summary>
    /// Dispatches on a button name. "Home_Dugme" is tested with a separate if, so the chain below
    /// is still checked. For "RernaStop", truncated seconds left under 5 count as success (2) and
    /// anything else as failure (3). Example: 4.9 s left gives preostalo 4 and success; 7 s left
    /// gives failure.
    /// </summary>
    void PressButtonAction(string _btnName)
    {
        Debug.Log(_btnName);

        if (_btnName == "Home_Dugme")
        {
            Debug.Log("Home dugme");
            Application.LoadLevel("LoadingHome");
        }
        
        if (_btnName == "RernaBtn")
        {

            Debug.Log("RernaBtn");
            if (close_menu)
            {
                // Any open decorating or upper menu is closed before the bake begins.
                goMeniUkrasavanje.transform.GetChild(0).gameObject.SendMessage("ZatvoriMeni");
            }
			if(close_gornji){
				Skripta.SendMessage("ZatvoriGornjiMeni");
			}

            StartCoroutine(LopataAnimacija());
        }
        
        else if (_btnName == "RernaStop")
        {
            Debug.Log("RernaStop");
            if (preostalo < 5)
            {
                rerna_radi = 2;
            }
            else
            {

                rerna_radi = 3;
            }


        }
        else if (_btnName == "Exit")
        {
            Debug.Log("ExitRate");
            iTween.AudioTo(kamera.gameObject, iTween.Hash("audiosource", za_background, "volume", 0.5f, "time", 1f));
            goRate.SetActive(false);
            StartCoroutine(UpaliZadnjiMenu());
        }
        else if (_btnName == "ExitBack")
        {
            Debug.Log("ExitcrBack");
            f_slider = true;
            goZakljucano.SetActive(false);

        }

    
}
        
        /// <summary>
        /// State changes requested through rerna_radi are handled before input, so a stop or
        /// timeout is scored on the next frame after it is set. Everything from the Escape key
        /// onwards is skipped while ne_klikici is true.
        /// </summary>
        void Update(){

        // Starts a new flicker only once the previous one has finished.
        if (rerna_radi == 1 && !rerna_radi_anim){
            StartCoroutine(UpaliRernu());
        }
            if (rerna_radi == 2)
            {
                rerna_radi = 0;
                Debug.Log("uspesno!");
                // Both the recipe and the player's parts are ':'-separated lists. f_upotrbljeni
                // counts every equal pair, so a part that appears twice in one list is counted
                // once for each match.
                string[] srecept = Jezici.pizza_recepti[br_recepata + 1].Split(':'); 
                string[] delovi = Jezici.delovi_na_pizzi.Split(':');
                f_upotrbljeni = 0;

                f_ima = srecept.Length;
                Debug.Log("srecept" + srecept.Length);
                Debug.Log("delovi" + delovi.Length);
                if (delovi.Length > 0) //u suprotnom nista nema
                {
                    for (int j = 0; j < delovi.Length; j++)
                    {
                        for (int i = 0; i < srecept.Length; i++)
                        {
                            Debug.Log("i,j" + j + "," + i);
                            if (delovi[j].Equals(srecept[i]))
                            {
                                Debug.Log("i Equals" + delovi[j]);
                                f_upotrbljeni = f_upotrbljeni + 1;
                            }

                        }
                    }
                }
                // The best score is stored per recipe. A missing key reads as 0, as on the card, so
                // a first score of 1 is written too.
                int zvz = PlayerPrefs.GetInt("zvz" + (br_recepata + 1), 0);
                // Stars start from 5, lose one per recipe part left unmatched (capped at 5), lose
                // one per extra player part, and gain one, with a floor of 1. Example: 6 recipe
                // parts and 5 player parts with 4 matches give 5 - 2 - 1 + 1 = 3. With 6, 8 and 2
                // the result is -4, which is raised to 1.
                int nZvz = (Mathf.Abs(srecept.Length - f_upotrbljeni));
                if (nZvz > 5) nZvz = 5;
                nZvz = 5 - nZvz;
                nZvz = nZvz - (delovi.Length - f_upotrbljeni) + 1;

                if (nZvz < 1) nZvz = 1;

                if (nZvz > zvz) PlayerPrefs.SetInt("zvz" + (br_recepata + 1), nZvz);
                //dodatne zvezdice - suma

                int p = PlayerPrefs.GetInt("zvz_tot" + (br_recepata + 1),0);
                // Every result is added to the cumulative total for this recipe, both in
                // PlayerPrefs and in Jezici.pizza_zvezdice_tot, whether or not it beats the best
                // score.
                PlayerPrefs.SetInt("zvz_tot" + (br_recepata + 1), nZvz + p);
                Jezici.pizza_zvezdice_tot[br_recepata+1] = nZvz + p;
                StartCoroutine(NacrtajZvezdice(nZvz));

                //provera koliko koje pice je napravljeno
                Jezici.br_napravljenih_pica = Jezici.br_napravljenih_pica + 1;
                // The count of finished runs is saved after each success; runs that score exactly
                // 5 are also counted separately below.
                PlayerPrefs.SetInt("br_napravljenih_pica", Jezici.br_napravljenih_pica);

                if (nZvz == 5)
                {
                    Jezici.br_nap_pica_pet = Jezici.br_nap_pica_pet + 1;
                    PlayerPrefs.SetInt("br_nap_pica_pet", Jezici.br_nap_pica_pet);
                }

                // More than two stars selects the good text and two or fewer the bad text. The
                // check below overrides both with the excellent text when the score is exactly 5.
                if (nZvz > 2)
                    f_text = 1;
                else
                    f_text = 2;
                if (nZvz == 5)
                    f_text = 3;  //metoda NacrtajZvezdice objavljuje text
                // A one-star result also requests the interstitial named "jednaZvezdica".
                if (nZvz == 1)
                {
                    Debug.Log("chartboost_jednaZvezdica");
                    StartCoroutine(PozoviCB("jednaZvezdica"));
                }
                
                // The rating panel is shown now; NacrtajZvezdice, started above, fills it after
                // its first half-second wait.
                goRate.SetActive(true);


                //resetovanje
                iTween.AudioTo(kamera.gameObject, iTween.Hash("audiosource", za_background, "volume", 0.1f, "time", 1f));
                StartCoroutine(PovecajMuziku());
                // Stops the timer. On the next frame the timer branch resets timTr and timStartX
                // through its else part.
                timStart = false;
                goRernaTajmer.SetActive(false);
                RernaDim.SetActive(false);
                RernaStop.SetActive(false);
                Rerna.SetActive(false);
                Maska.SetActive(true);
                Sto.SetActive(true);
                Tanjir.SetActive(true);
                // Puts Testo back into view at (0.5, 0.4), undoing the drop to y -10 from
                // LopataAnimacija.
                Testo.transform.localPosition = new Vector3(
                      0.5f,
                      0.4f,
                      Testo.transform.localPosition.z
                    );
                // Reports code "21" with the 1-based recipe number; the failure path below reports
                // "22" the same way.
                StartCoroutine(Dogadjaj("21", "" + (br_recepata+1)));
            }
            if (rerna_radi == 3)
            {
                // Reset before starting the coroutines, so the failure is handled only once.
                rerna_radi = 0;
                Debug.Log("neuspesno!");
                StartCoroutine(PozoviCB("neuspesno"));
                StartCoroutine(RernaNeuspesna());
                StartCoroutine(Dogadjaj("22", "" + (br_recepata+1)));
            }
            
            if (!ne_klikici)
            {
                
                // Escape loads "Osnova" without resetting any static here; Start of this class
                // resets them if this scene loads again.
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    Application.LoadLevel("Osnova");
                }

                #region KITCHENrecepti
                // A release more than 10 px to the right of the press shows the previous card, and
                // more than 10 px to the left shows the next. Example: press at x 500 and release
                // at 420 gives -80 and calls PomeriDesno.
                if (f_slider)
                {
                    
                    
                    
                    if (Input.GetMouseButtonDown(0))
                    {
                        Debug.Log("Kliknes kuhinja!");
                        prethodnoM = Input.mousePosition;
                    }
                    if (Input.GetMouseButtonUp(0))
                    {
                        Vector2 trenutnoM = Input.mousePosition;
                        float razlikaM = trenutnoM.x - prethodnoM.x;
                        
                        if (razlikaM > 10)
                        {
                            PomeriLevo();
                        }
                        if (razlikaM < -10)
                        {
                            PomeriDesno();
                        }
                        
                        prethodnoM = trenutnoM;
                        
                    }
                }


                #endregion

                if (uzeta_oklagija)
                {


                    // Only the pointer's world z is used: the parent of Oklagija follows it in
                    // local z and keeps its x and y.
                    Vector3 posX = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                    Oklagija.transform.parent.localPosition = new Vector3(
                        Oklagija.transform.parent.localPosition.x,
                        Oklagija.transform.parent.localPosition.y,
                        posX.z
                        );

                    float deltaY = Input.mousePosition.y - lastPos;

                    ticker += Time.deltaTime;

                    // Every half second the vertical movement since the last sample is checked. A
                    // reversal counts when it is larger than 15 px and its sign differs from the
                    // previous sample's. Example: +40 px then -30 px counts once and grows Testo
                    // by 1 in x and z.
                    if (ticker > 0.5f)
                    {
                        ticker = 0;
                        if (Mathf.Abs(deltaY) > 15 && Mathf.Sign(deltaY) != Mathf.Sign(deltaPret))
                        {
                            Debug.Log(br_promena);
                            br_promena++;
                        }
                        if (br_promena == 1)
                        {
                            br_promena = 0;
                            Testo.transform.localScale += new Vector3(1, 0, 1);

                            // When Testo goes past 5 it is set to exactly 5, dragging stops and
                            // ieOklagija builds the next layout.
                            if (Testo.transform.localScale.x > 5)
                            {
                                Testo.transform.localScale = new Vector3(5, 1, 5);
                                uzeta_oklagija = false;
                                kliknuta_oklagija = false;
                                StartCoroutine(ieOklagija());
                            }
                        }

                        // The baseline and the previous delta are updated only at sample time, so
                        // each delta covers the whole half second.
                        lastPos = Input.mousePosition.y;
                        deltaPret = deltaY;
                    }


                }
                
                // Each odd TrenutnaA from 17 to 33 advances one Sina_* Stanje, clears its
                // Pokrenuto flag and steps TrenutnaA to the next even value. Even values fall to
                // default, so each step fires once. Cases 21, 23, 27, 31 and 33 also advance
                // Sina_Cinija.Stanje, and 31 and 33 both advance Sina_Mikser.
                if (DeloviNaS == 8)
                {
                    switch (TrenutnaA)
                    { 
                        case 17:
                            Sina_Cinija.Stanje = Sina_Cinija.Stanje + 1;
                            Sina_Cinija.Pokrenuto = false;
                            TrenutnaA = TrenutnaA + 1;
                            break;
                        case 19:
                            Sina_Brasno.Stanje = Sina_Brasno.Stanje + 1;
                            Sina_Brasno.Pokrenuto = false;
                            TrenutnaA = TrenutnaA + 1;
                            break;
                        case 21:
                            Sina_Secer.Stanje = Sina_Secer.Stanje + 1;
                            Sina_Secer.Pokrenuto = false;
                            TrenutnaA = TrenutnaA + 1;
                            Sina_Cinija.Stanje = Sina_Cinija.Stanje + 1;
                            break;
                        case 23:
                            Sina_Kvasac.Stanje = Sina_Kvasac.Stanje + 1;
                            Sina_Kvasac.Pokrenuto = false;
                            TrenutnaA = TrenutnaA + 1;
                            Sina_Cinija.Stanje = Sina_Cinija.Stanje + 1;
                            break;
                        case 25:
                            Sina_So.Stanje = Sina_So.Stanje + 1;
                            Sina_So.Pokrenuto = false;
                            TrenutnaA = TrenutnaA + 1;
                            break;
                        case 27:
                            Sina_Ulje.Stanje = Sina_Ulje.Stanje + 1;
                            Sina_Ulje.Pokrenuto = false;
                            TrenutnaA = TrenutnaA + 1;
                            Sina_Cinija.Stanje = Sina_Cinija.Stanje + 1;
                            break;
                        case 29:
                            Sina_Voda.Stanje = Sina_Voda.Stanje + 1;
                            Sina_Voda.Pokrenuto = false;
                            TrenutnaA = TrenutnaA + 1;
                            break;
                        case 31:
                            Sina_Mikser.Stanje = Sina_Mikser.Stanje + 1;
                            Sina_Mikser.Pokrenuto = false;
                            TrenutnaA = TrenutnaA + 1;
                            Sina_Cinija.Stanje = Sina_Cinija.Stanje + 1;
                            break;
                        case 33:
                            Sina_Mikser.Stanje = Sina_Mikser.Stanje + 1;
                            Sina_Mikser.Pokrenuto = false;
                            TrenutnaA = TrenutnaA + 1;
                            Sina_Cinija.Stanje = Sina_Cinija.Stanje + 1;
                            break;
                        default:

                            break;
                    }
                
            }
                if (timStart)
                {
                    // Edge detection: timSt is recorded only on the frame where timStart changes
                    // to true.
                    if (timStart != timStartX)
                    {
                        timStartX = timStart;
                        if (timStart)
                            timSt = Time.time;
                    }
                    timTr = Time.time - timSt;
                    // Once elapsed time reaches timEnd the failure state is set a single time;
                    // istekloVreme stays true until PokreniTajmer clears it.
                    if (timTr >= timEnd)
                    {
                        if (!istekloVreme)
                        {
                            istekloVreme = true;
                            rerna_radi = 3;

                        }
                    }
                    else
                    {

                        // Truncation means 9.7 s left shows as 9, so the display and the RernaStop
                        // test change on whole seconds.
                        preostalo = (int)(timEnd - timTr);
                        // Each new whole second under 30 plays the alarm at volume 1.5 - p/30,
                        // capped at 1. Example: 20 s left gives about 0.83; anything under 15 s
                        // gives 1, so a ten-second run is always at full volume.
                        if (preostalo < 30)
                        {
                            if (preostalo != zadnjeVreme)
                            {
                                zadnjeVreme = preostalo;
                                float fa = 1.5f - (preostalo / 30f);
                                if (fa > 1) fa = 1;
                                za_alarm.volume = fa;
                                za_alarm.Play();
                                // In the last five seconds the RernaStop clip plays, particles
                                // thin out (3 s left gives a rate of 30), a second tick follows
                                // after 0.5 s, and the font alternates between 70 on odd seconds
                                // and 80 on even ones.
                                if (preostalo < 5)
                                {
                                    RernaStop.GetComponent<Animation>().Play("RernaStop");
                                    RernaDim.GetComponent<ParticleSystem>().emissionRate = preostalo * 10;
                                    StartCoroutine(DrugiBong());
                                    if (preostalo % 2 > 0) TajmerRerna.fontSize = 70; else TajmerRerna.fontSize = 80;
                                }
                            }

                        }
                        
                        //--prikaz teksta koliko je preostalo uz tajmer
                        int minuti = preostalo / 60;
                        // Formats as mm:ss with zero padding, for example 7 seconds becomes
                        // "00:07".
                        string ispis = string.Format("{0:00}:{1:00}", minuti, preostalo % 60);

                        TajmerRerna.text = ispis;
                    }
                
            }
                else
                {
                    // Keeps timTr at 0 and timStartX false while the timer is stopped, so the next
                    // start is detected as a fresh edge.
                    timTr = 0;
                    timStartX = timStart;
                }
                if (Input.GetMouseButtonDown(0))
                {
                    // The ray is compared against each region's object in turn; a single hit
                    // transform can match at most one of them.
                    Ray ray = kamera.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;
                
                    if (Physics.Raycast(ray, out hit))
                    {

                        #region Rerna

                        if (hit.transform == Rerna.transform)
                        {
                        
                            //uzimanje peceneg proizvoda
                        
                            Texture texture = Resources.Load("Kitchen/rerna") as Texture;    
                        
                            // Swaps the background texture to "Kitchen/rerna" and lowers Rerna to
                            // local y -1.
                            BackgroundK.GetComponent<Renderer>().material.mainTexture = texture; 
                        
                            Rerna.transform.localPosition = new Vector3( 
                                                                    Rerna.transform.localPosition.x,
                                                                    -1,
                                                                    Rerna.transform.localPosition.z
                                                                    );
                        
                        
                            Debug.Log("Recepti");
                        }
                        #endregion Rerna

                        #region ZadnjiSastojak

                        if (hit.transform == ZadnjiSastojak.transform)
                        {
                            Debug.Log("ZadnjiSastojak");
                            Sto.SetActive(true);
                            Daska.SetActive(true);
                            Oklagija.SetActive(true);
                            Testo.SetActive(true);
                            ZadnjiSastojak.SetActive(false);
                            goElementi.SetActive(false);
                            Skip.SetActive(false);
                        
                        }
                        #endregion ZadnjiSastojak
    
                        #region Oklagija

                        if (hit.transform == Oklagija.transform)
                        {
                            Debug.Log("Oklagija");
                            
                            // Starts the drag only once. The pick-up animations play, and ticker
                            // is reset so the first sample comes after a full half second.
                            if (!kliknuta_oklagija)
                            {
                                uzeta_oklagija = true;
                                kliknuta_oklagija = true;
                                ticker = 0;
                                Oklagija.GetComponent<Animation>().Play("OkreniOklagiju");
                            
                                Oklagija.transform.parent.gameObject.GetComponent<Animation>().Play("OklagijaSredina");
                            
                            }
                        }
                        #endregion Oklagija


                        #region  GornjiMeni
                        //skrivanje gornjeg ukrasnog menija - zatvara padajuci

                        if (hit.transform == goLancic.transform)
                        {
                            Debug.Log("goLancic");
                            // The menu moves only when the toggled value differs from the recorded
                            // one, which stops repeated animations from piling up. Moving away
                            // starts the strip pulse; moving back hides the strip.
                            close_gornji = !close_gornji;
                            if (close_gornji != f_close_gornji)
                            {
                            
                                if (!close_gornji)
                                {
                                    iTween.MoveTo(goMenu_Gornji, iTween.Hash("position", new Vector3(0, 8, 37), "time", 1,
                                                                             "loopType", "none", "delay", 0, "easeType", "spring"));
                                
                                    StartCoroutine(AnimacijaZutaTrakica());
                                }
                                else
                                {
                                    ZutaTrakica.SetActive(false);
                                    iTween.MoveTo(goMenu_Gornji, iTween.Hash("position", new Vector3(0, 8, 0), "time", 1,
                                                                             "loopType", "none", "delay", 0, "easeType", "spring"));
                                    ZutaTrakica.SetActive(false);
                                
                                
                                }
                                f_close_gornji = close_gornji;
                            }
                        }

                        #endregion GornjiMeni


                        #region  Recepti


                        // Recepti[0] moves to the next card and Recepti[1] to the previous one,
                        // the same calls the swipe uses.
                        if (hit.transform == Recepti[0].transform)
                        {
                            
                            PomeriDesno();
                        }

                        if (hit.transform == Recepti[1].transform)
                        {
                            
                            PomeriLevo();
                        }

                        #endregion Recepti


                        #region CONTROLLS__-- GoShop -- GoAcademy



                        if (hit.transform == goShop.transform)
                        {
                            Debug.Log("goShop");
                            // Loads the "LoadingS" scene without resetting any statics here.
                            Application.LoadLevel("LoadingS");
                        }
                        if (hit.transform == goAcademy.transform)
                        {
                            Debug.Log("goAcademy");
                            Application.LoadLevel("LoadingA");
                        }
                        //video
                        if (hit.transform == dugmeVideo.transform)
                        {
                            Debug.Log("Da li se klikne na dugme za video");
                            

                            // The flag is cleared before the reward video is requested.
                            // nastaviSaKlikPosleVidea opens the locked recipe the same way an
                            // unlocked press does.
                            Adtools_3.pozivZaZvezdicu = false;
                            Adtools_3.PrikaziRewardVideo();
                            Debug.Log("Kad se odgleda video");
                            
                        }
                        //START AGAIN
                        if (hit.transform == StartAgainMrlja.transform)
                        {
                            Debug.Log("StartAgainMrlja");
                            Application.LoadLevel("Kitchen");
        
                            // The statics are reset as in RernaNeuspesna, so the reloaded scene
                            // starts the step chain from 1.
                            TrenutnaA = 1;
                            DeloviNaS = 0;
                            DeloviUCiniji = 0;
                            Sina_Cinija.Stanje = 1;
        
                        }


                        // Shortcut to the layout ieOklagija reaches after a full drag: Testo at
                        // scale 5 with the rolling step skipped, board and upper menu shown,
                        // RernaBtn placed, and the element group hidden.
                        if (hit.transform == Skip.transform)
                        {


                            Debug.Log("Skip radi!");
                    
                            Sto.SetActive(true);
                            Daska.SetActive(true);
                            Oklagija.SetActive(false);
                            Testo.SetActive(true);
                            Testo.transform.localScale = new Vector3(5, 1, 5);
                    
                            Ploca.SetActive(true);
                    
                            CrtajRerna_btn();
                            goMenu_Gornji.SetActive(true);

                            iTween.MoveTo(goMenu_Gornji, iTween.Hash("position", new Vector3(0, 8, 0), "time", 1,
                                                                     "loopType", "none", "delay", 0, "easeType", "spring"));
                            StartCoroutine(initPozicijaMenia());
                            ZadnjiSastojak.SetActive(false);
                            goElementi.SetActive(false);
                            Skip.SetActive(false);

                        }
                        #endregion CONTROLLS__


                        // Unlocked recipes open on press. Locked ones are handled on release
                        // below, unless that release ends a swipe that has started a slide, so
                        // one click never triggers both.
                        if (hit.transform == IzabraniRecept.transform && !Katanac.active)
                        {
                            // Opens the recipe: shows the element group, hides the carousel, puts
                            // the recipe texture on goProzor, reports code "20" with the 1-based
                            // number, and disables swiping and the dot indicator.
                            Debug.Log("Recept" + br_recepata);
                            goElementi.SetActive(true);
                            goRecepti.SetActive(false);
                            Texture texture = Resources.Load("Recepti/recept-" + (br_recepata + 1)) as Texture;
                            goProzor.GetComponent<Renderer>().material.mainTexture = texture;
                            StartCoroutine(Dogadjaj("20", "" + (br_recepata+1)));
                            f_slider = false;
                            Indikator.SetActive(false);


                            CrtajHome();
                        }


                    }
                }
                // Locked cards are handled on release and only when no slide is running. The swipe
                // test earlier in this frame may already have started one, which sets ne_klikici.
                if (Input.GetMouseButtonUp(0))
                {
                    Ray ray1 = kamera.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit1;
                    if (Physics.Raycast(ray1, out hit1))
                    {
                        if (hit1.transform == IzabraniRecept.transform && Katanac.active && !ne_klikici)
                        {
                            Debug.Log("ne radi nista-zakljucano");
                            f_slider = false;
                            goZakljucano.SetActive(true);
                            Debug.Log("Ima li video za prikaz: " + Adtools_3.imaRewardVideo);
                            // The video button appears only when Adtools_3 reports a reward video
                            // ready.
                            if (Adtools_3.imaRewardVideo)
                                dugmeVideo.SetActive(true);
                            else
                                dugmeVideo.SetActive(false);

                            CrtajBack();
                        }

                    }
                }

            }
            
           
            
        }
        
        
     
        
		/// <summary>
		/// Repeats the steps that open an unlocked recipe on press, and also hides the locked panel
		/// first.
		/// </summary>
		public void nastaviSaKlikPosleVidea(string ime)
    	{
        	Debug.Log("nastaviSaKlikPosleVidea");
            goZakljucano.SetActive(false);
        	goElementi.SetActive(true);
            goRecepti.SetActive(false);
            Texture texture = Resources.Load("Recepti/recept-" + (br_recepata + 1)) as Texture;
            goProzor.GetComponent<Renderer>().material.mainTexture = texture;
            StartCoroutine(Dogadjaj("20", "" + (br_recepata+1)));
            f_slider = false;
            Indikator.SetActive(false);


            CrtajHome();
    	}
}
