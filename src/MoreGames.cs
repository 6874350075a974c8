/*
 * Runs a swipeable carousel of game boards. The three boards eTabla[0..2] show the previous,
 * current and next game textures from Resources. A horizontal drag steps the current game through
 * a slide animation, and releasing over the middle window Prozor[1] opens a store URL for the
 * centered game. br_games (zero-based) and slika_next (one-based) track the centered game, and
 * ne_klikici blocks moves while a slide runs. Start also places the home button and requests an
 * interstitial through Adtools_3.
 */
using UnityEngine;
using System.Collections;

public class MoreGames : MonoBehaviour
{
    public Camera kamera;
    public GameObject[] eTabla;
    public GameObject[] Prozor;
    public GameObject Levo;
    public GameObject Desno;
    public GameObject Home_dugme;

    private int slika_next;
    private int br_games;

    /// <summary>
    /// Texture names used by the boards run from game-1 to game-7, and the click handler maps
    /// indices 0 to 6, so changing this needs matching textures and URLs.
    /// </summary>
    private int max_games = 7;

    /// <summary>
    /// Set while a slide animation runs; moves and store links are ignored until it clears.
    /// </summary>
    private bool ne_klikici = false;
    private Vector2 prethodnoM;
    

    public void PozoviPozoviADC()
    {
        StartCoroutine(PozoviADC());

    }

    IEnumerator PozoviADC()
    {
        if (!Application.isEditor)
        {
            Adtools_3.showInterstitial();
        }
        yield return null;
    }

    public void PozoviPozoviADC_samojednom()
    {
        StartCoroutine(PozoviADC_samojednom());

    }

    IEnumerator PozoviADC_samojednom()
    {
        if (!Application.isEditor)
        {
            Adtools_3.showInterstitial();
        }
        yield return null;
    }
 
    
    // Use this for initialization
    void Start()
    {
        // Starts on the first game: the middle board shows game-1 and the right board shows
        // game-2, with the left board hidden.
        slika_next = 1;
        br_games = 0;

        IscrtajMoreGames();

        ne_klikici = false;

        CrtajHome();
        
        PozoviPozoviADC_samojednom();
    }

    /// <summary>
    /// Example with br_games 2: the left board shows game-2, the middle game-3 and the right
    /// game-4. At br_games 0 the left board is hidden, and at 6 the right one is.
    /// </summary>
    void IscrtajMoreGames()
    {
        Debug.Log("zadnja tabla");

        if (br_games - 1 >= 0)
        {
            eTabla[0].SetActive(true);
            Texture tekstura = Resources.Load("MoreGames/game-" + (br_games)) as Texture;
            eTabla[0].transform.GetChild(0).GetComponent<Renderer>().material.mainTexture = tekstura;
        }
        else
        {
            eTabla[0].SetActive(false);
        }
        if (br_games >= 0)
        {
            eTabla[1].SetActive(true);
            Texture tekstura = Resources.Load("MoreGames/game-" + (br_games + 1)) as Texture;
            eTabla[1].transform.GetChild(0).GetComponent<Renderer>().material.mainTexture = tekstura;
        }
        else
        {
            eTabla[1].SetActive(false);
        }
        if (br_games + 1 < max_games)
        {
            eTabla[2].SetActive(true);
            Texture tekstura = Resources.Load("MoreGames/game-" + (br_games + 2)) as Texture;
            eTabla[2].transform.GetChild(0).GetComponent<Renderer>().material.mainTexture = tekstura;
        }
        else
        {
            eTabla[2].SetActive(false);
        }
    }

    IEnumerator AnimacijaGames(bool levo)
    {
        // Locks input first so a drag in the following frames cannot start a second slide.
        ne_klikici = true;
        if (levo == true)
        {
            // A move to the next game plays MoreGamesLevo; a move back plays MoreGamesDesno.
            eTabla[0].transform.parent.GetComponent<Animation>().Play("MoreGamesLevo");
        }
        else
        {
            eTabla[0].transform.parent.GetComponent<Animation>().Play("MoreGamesDesno");
        }
        // Waits for the MoreGamesDesno clip length plus 0.01 s in both directions; only then are
        // the boards reset to MoreGamesSredina and retextured for the new index.
        yield return new WaitForSeconds(eTabla[0].transform.parent.GetComponent<Animation>()["MoreGamesDesno"].length + 0.01f);
        eTabla[0].transform.parent.GetComponent<Animation>().Play("MoreGamesSredina");
        IscrtajMoreGames();
        ne_klikici = false;
    }

    void PomeriLevo()
    {
        Debug.Log("levo");
        if (ne_klikici == false)
        {
            if (slika_next > 1)
            {
                slika_next = slika_next - 1;
                if (slika_next < 1) slika_next = 1;

                br_games = slika_next - 1;
                StartCoroutine(AnimacijaGames(false));

            }

        }
    }

    void PomeriDesno()
    {
        Debug.Log("desno");
        if (ne_klikici == false)
        {
            if (slika_next < max_games)
            {
                slika_next = slika_next + 1;
                if (slika_next > max_games) slika_next = max_games;

                br_games = slika_next - 1;
                StartCoroutine(AnimacijaGames(true));
            }
        }
    }

    void CrtajHome()
    {
        // Projects the renderer's top-left and bottom-right bounds corners to screen space to get
        // the button's on-screen width and height.
        Vector3 min_tacka = kamera.WorldToScreenPoint(new Vector3(Home_dugme.transform.GetComponent<Renderer>().bounds.min.x,
            Home_dugme.transform.GetComponent<Renderer>().bounds.max.y, 0));
        Vector3 max_tacka = kamera.WorldToScreenPoint(new Vector3(Home_dugme.transform.GetComponent<Renderer>().bounds.max.x,
           Home_dugme.transform.GetComponent<Renderer>().bounds.min.y, 0));
        Rect bounds = new Rect(min_tacka.x, Screen.height - min_tacka.y,
            max_tacka.x - min_tacka.x, (min_tacka.y - max_tacka.y));
        // Targets a screen point half the projected width in from the right edge and half the
        // height up from the bottom; z 1 is the distance passed to ScreenToWorldPoint, and the
        // button's own z replaces it next.
        Vector3 tacka = new Vector3(Screen.width - bounds.width / 2, bounds.height / 2, 1f);
        Vector3 pozicija = kamera.ScreenToWorldPoint(tacka);
        pozicija.z = Home_dugme.transform.position.z;
        Home_dugme.transform.position = pozicija;



        Home_dugme.SetActive(true);
    }

   void PressButtonAction(string btnName)
    {

        Debug.Log(btnName);
        switch (btnName)
        {
            case "Home_Dugme":
                Debug.Log("home");
                Application.LoadLevel("LoadingHome");
                break;
          
        }




    }

    

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            // Escape loads Osnova directly, without going through the LoadingHome scene that the
            // home button uses.
            Application.LoadLevel("Osnova");

        }
        if (Input.GetMouseButtonDown(0))
        {
            prethodnoM = Input.mousePosition;
        }
        if (Input.GetMouseButton(0))
        {
            Vector2 tekM = Input.mousePosition;
            // Measured against the previous frame: more than 10 pixels right in one frame steps
            // back a game, and more than 10 left steps forward, so slower drags do nothing.
            float delta = tekM.x - prethodnoM.x;
            if (delta > 10) PomeriLevo();
            if (delta < -10) PomeriDesno();
            prethodnoM = tekM;
        }

        if (Input.GetMouseButtonUp(0))
        {
            Ray ray1 = kamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit1;


            if (Physics.Raycast(ray1, out hit1))
            {
                // Only the middle window counts. The share flag is saved on every such hit, even
                // during a slide, while the store link also needs ne_klikici clear.
                if (hit1.transform == Prozor[1].transform)
                {
                    Debug.Log("Prozor"+br_games);
                    Jezici.f_share_mg = 1;
                    PlayerPrefs.SetInt("f_share_mg", Jezici.f_share_mg);

                    // Each index from 0 to 6 maps to one store URL.
                    if (br_games == 0 && !ne_klikici)
                    {
                        Debug.Log("achristmas");
                        Application.OpenURL("https://play.google.com/store/apps/details?id=com.dorsara.achristmasstorygame");
                    }
                    if (br_games == 1 && !ne_klikici)
                    {
                        Debug.Log("christmasdressup");
                        Application.OpenURL("https://play.google.com/store/apps/details?id=com.dorsara.christmascalrorex");
                    }
                    if (br_games == 2 && !ne_klikici)
                    {
                        Debug.Log("makeacake");
                        Application.OpenURL("https://play.google.com/store/apps/details?id=com.dorsara.makeacake");
                    }
                    if (br_games == 3 && !ne_klikici)
                    {
                        Debug.Log("dog");
                        Application.OpenURL("https://play.google.com/store/apps/details?id=com.gardero.mytalkingvirtualdog");
                    }
                    if (br_games == 4 && !ne_klikici)
                    {
                        Debug.Log("pig");
                        Application.OpenURL("https://play.google.com/store/apps/details?id=com.gardero.mytalkingvirtualpig");
                    }
                    if (br_games == 5 && !ne_klikici)
                    {
                        Debug.Log("mermaid");
                        Application.OpenURL("https://play.google.com/store/apps/details?id=com.calrorex.mermaiddressup");
                    }
                    if (br_games == 6 && !ne_klikici)
                    {
                        Debug.Log("ballerina");
                        Application.OpenURL("https://play.google.com/store/apps/details?id=com.calrorex.ballerinadressup");
                    }
                }
            }

        }

    }
}
