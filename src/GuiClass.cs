/*
 * Drives the main menu scene. It places corner buttons by turning their renderer bounds into
 * screen size, runs named button presses through PressButtonAction, and reads raw mouse and Escape
 * input in Update. A score is rebuilt from saved PlayerPrefs values and star totals; crossing an
 * unlock threshold for the first time shows a pizza banner and stores a flag for that index.
 * Reward-video calls reach Adtools_3 only outside the editor, and the string handlers
 * OdgledanVideo and NemaVideo add earned amounts and switch the video prompt. Static fields such
 * as soundOn, br_ach, f_slider2 and game_score are shared with other scripts.
 */
using UnityEngine;
using System.Collections;

public class GuiClass : MonoBehaviour 
{	
	public Camera kamera;
	public Texture Menu;
	public Font new_font;
	public Font font_default;
	public GameObject Menu_glavni;
	public GameObject []Menu_dugmici;
	public GameObject []Menu_jezici;
	public GameObject []CollZastave;
	public GameObject goMenu;
	public GameObject goBack;
	public GameObject goIntro;
	public GameObject goMenu_dugmici;
	public GameObject goCancel;
	
	public GameObject Dugme_settings;
	public GameObject Dugme_achivment;
	
	public GameObject text_off;
	public GameObject text_on;
	public GameObject SkipBtn;
	public GameObject SkriptaIntro;
	public GameObject PitalicaZvezdica;
	
	public static bool showMoreGui; //pritiskom na meni kopce usmerava nas na pravu stranicu
	public static bool flGui;
	private bool f_showMoreGui;
	private bool menu_btn;
	public static bool prikaziMeni; //globalna za prikaz tutoriala
	/// <summary>
	/// Both are set in Start from Screen.width/10, an integer division done before the float
	/// conversion, so a 1085 px wide screen gives 108, not 108.5.
	/// </summary>
	private float x,y;
	private int jezik_next;
	public static bool soundOn;
	private GUIStyle testStyle=new GUIStyle();
	public GameObject []Exit_Meni;
	//Ach
	public GameObject goScene;
	public GameObject goProzor;
	public GameObject goAchivment;
	public GameObject goAch_rank;
	public GameObject Ach_back;
	public GameObject sum_text_zvz;
	public GameObject []TrofejiAch;
	public GameObject goBackAch;
	/// <summary>
	/// Index of the trophy row in view, kept between 0 and 14 by PomeriGore and PomeriDole;
	/// AnimacijaAch turns it into the target z of goTrofeji.
	/// </summary>
	public static int br_ach;//globalna varijabla za brojac trofeja iz Achivmenta
	/// <summary>
	/// Only Start sets this, to true, so the drag handling in Update runs whenever the mouse button
	/// is held.
	/// </summary>
	private bool f_slider;
	public static bool f_slider2; //za pomeranje Trofeja
	/// <summary>
	/// Mouse position from the last frame, the baseline for measuring a vertical drag in Update.
	/// </summary>
	private Vector2 prethodnoM; //globalna
	public GameObject Ach_dugme;
	/// <summary>
	/// f_ZvezdiceRate compares the old value with the newly computed one, so an unlock fires only
	/// on the call that crosses a threshold.
	/// </summary>
	public static int game_score; //globalan skor za implementaciju eventa osvajanje pizze. menja se u f-ji za rank

	public GameObject goTrofeji;
	public GameObject goAch_Unlock;
	public GameObject goPizza_Unlock;
	public GameObject goBedz_unlock;
	
	//video promenljive
	public GameObject PorukaVideo;
	public GameObject GledajVideoBtn;
	public GameObject ima_video_text;
	public GameObject nema_video_text;
	
	//menu rate
	public GameObject coll_adc;
	public GameObject zvezdica_adc;
	public GameObject No_button;
	public GameObject Yes_button;
	
	//proveri da li ima reward videa
	IEnumerator TestADCV4VC (){
		if (!Application.isEditor) {
			Adtools_3.DaLiImaVideo ();
		}
		yield return null;
	}
	
	//poziv adc videa
	IEnumerator PozoviADC_v4vc (){
		if (!Application.isEditor) {
			Adtools_3.PrikaziRewardVideo ();
		}
		yield return null;
	}
	
	
	/// <summary>
	/// Stores s in Jezici.v4vc_amont and localizes again with the saved language, then adds s as a
	/// number to the saved "zaradjene" total, so a saved 5 and s = "3" give 8. If s does not parse,
	/// the exception is swallowed and the total stays the same, but the message and recount below
	/// still run.
	/// </summary>
	public void OdgledanVideo(string s){
		Debug.Log ("Primio"+s);
		Jezici.v4vc_amont=s;
		int _Wjezik=PlayerPrefs.GetInt("Wjezik", 0);
		kamera.SendMessage("Lokalizuj", _Wjezik);
		int _zaradjene=PlayerPrefs.GetInt("zaradjene", 0);
		try{
			_zaradjene=_zaradjene+int.Parse(s);
		PlayerPrefs.SetInt("zaradjene", _zaradjene);
		}catch(System.Exception){}
		StartCoroutine(Ugasi_PorukaVideo());
		// The recount computes the new score and compares it with the old one, so a threshold
		// crossed by a video unlocks a pizza.
		StartCoroutine(ZvezdiceRate());
	}
	/// <summary>
	/// Shows the video message for two seconds, then hides it.
	/// </summary>
	IEnumerator Ugasi_PorukaVideo(){
		PorukaVideo.SetActive(true);
		yield return new WaitForSeconds(2);
		PorukaVideo.SetActive(false);
		
	}
	
	/// <summary>
	/// Only the exact string "0" counts as no video: it swaps the texts, stops the star animation
	/// and turns it. Any other string, including the "1" sent by RotirajZvezdicu, shows the
	/// available text and plays the animation. A null s throws at Equals.
	/// </summary>
	public void NemaVideo(string s){
		
		Debug.Log ("NemaVideo'"+s+"'");
		if(s.Equals("0")){
			ima_video_text.SetActive(false);
			nema_video_text.SetActive(true);
			//Stop aniamcije
			zvezdica_adc.GetComponent<Animation>().Stop();
			zvezdica_adc.transform.rotation=Quaternion.Euler(0, 180, 0);//okrece crni deo ka nema videa
		}else{
			ima_video_text.SetActive(true);
			nema_video_text.SetActive(false);
			//Start animacije
			zvezdica_adc.GetComponent<Animation>().Play();
		}
		
		
	}
	
	//poziv adc videa
	IEnumerator PozoviADC_V4VC_Pitalica (){
		Debug.Log ("Pitalica video zvezdica!");
		if (!Application.isEditor) {
			Adtools_3.PrikaziRewardVideo ();
		}
		yield return null;
	}
	
	
    /// <summary>
    /// Setup order matters here. RemComInt is copied before the camera messages, and soundOn is
    /// loaded before Init_soundOn reads it. ZvezdiceRate then rebuilds game_score and may show an
    /// unlock banner on entry.
    /// </summary>
    void Start()
	{
		Jezici.RemComInt= Jezici.idJezik;//zbog UcitajCom f-je
		kamera.SendMessage("UpdateJezika");
		kamera.SendMessage ("LokalizujCom");
		x=Screen.width/10;
		y=x;
		showMoreGui = false;
		flGui = false;
		// showMoreGui was just set to false, so this is always true at start.
		f_showMoreGui=!showMoreGui;
		StartCoroutine(PrikaziMeni());
		prikaziMeni=true;
		menu_btn=true;
		jezik_next=0;
		soundOn=Jezici.UcitajBool("soundOn");
		Init_soundOn();//za logo
		Debug.Log ("sound on"+soundOn);
		//zvezdice rate
		StartCoroutine(ZvezdiceRate());
		//ach
		br_ach=0;
		f_slider=true;
		f_slider2=true;
		//video
		StartCoroutine(TestADCV4VC ());
		StartCoroutine(RotirajZvezdicu());
	}
	
	
	//obezbedjivanje da meni ne bude vidljiv za levo vrhu na intro movie
	IEnumerator PrikaziMeni()
	{
		yield return new WaitForSeconds(0.1f);

		CrtajMenu();
		CrtajAch_dugme();
		CrtajRank();
		
		
	}
	
	//meni
	void CrtajMenu()
	{

		// Projects the top-left (min.x, max.y) and bottom-right (max.x, min.y) corners of the
		// bounds to screen pixels. Screen y grows upward, so the height is pos.y minus posmax.y.
		// Only the width and height of the Rect are used below.
		Vector3 pos = kamera.WorldToScreenPoint(new Vector3(Dugme_settings.transform.GetComponent<Renderer>().bounds.min.x, Dugme_settings.transform.GetComponent<Renderer>().bounds.max.y, 0));
        Vector3 posmax = kamera.WorldToScreenPoint(new Vector3(Dugme_settings.transform.GetComponent<Renderer>().bounds.max.x, Dugme_settings.transform.GetComponent<Renderer>().bounds.min.y, 0));

        Rect koordinate = new Rect(pos.x, Screen.height - pos.y, posmax.x - pos.x, pos.y - posmax.y);
		
		// Puts the button centre half its size in from the right and bottom edges: a 100x60 px
		// button on a 1080 px wide screen gives (1030, 30). The 29.2 is the depth used for
		// ScreenToWorldPoint.
		Vector3 tacka=new Vector3(Screen.width - (koordinate.width / 2),(koordinate.height / 2),29.2f);//na sredinu uz ivice

		Vector3 pozicija = kamera.ScreenToWorldPoint(tacka);
		
		// Keeps the button's own depth, so only x and y come from the projection.
		pozicija.z = Dugme_settings.transform.position.z;

        Dugme_settings.transform.position = pozicija;
		
		Dugme_settings.SetActive(true);

	}
	
	/// <summary>
	/// Uses the same bottom-right rule as CrtajMenu, for Ach_dugme.
	/// </summary>
	void CrtajAch_dugme()
	{
		Vector3 pos = kamera.WorldToScreenPoint(new Vector3(Ach_dugme.transform.GetComponent<Renderer>().bounds.min.x, 
			Ach_dugme.transform.GetComponent<Renderer>().bounds.max.y, 0));
        Vector3 posmax = kamera.WorldToScreenPoint(new Vector3(Ach_dugme.transform.GetComponent<Renderer>().bounds.max.x, 
			Ach_dugme.transform.GetComponent<Renderer>().bounds.min.y, 0));

        Rect koordinate = new Rect(pos.x, Screen.height - pos.y, posmax.x - pos.x, pos.y - posmax.y);

        Vector3 tacka = new Vector3(Screen.width - (koordinate.width / 2), (koordinate.height / 2), 29.2f);//na sredinu uz ivice
		Vector3 pozicija = kamera.ScreenToWorldPoint(tacka);
		pozicija.z = Ach_dugme.transform.position.z;
        Ach_dugme.transform.position = pozicija;
		Ach_dugme.SetActive(true);

	}
	
	/// <summary>
	/// Mirror of the corner rule for the left edge: the centre goes at half the width plus one
	/// pixel from the left, touching the bottom.
	/// </summary>
	void CrtajRank()
	{
		Vector3 pos = kamera.WorldToScreenPoint(new Vector3(goAch_rank.transform.GetComponent<Renderer>().bounds.min.x, 
			goAch_rank.transform.GetComponent<Renderer>().bounds.max.y, 0));
        Vector3 posmax = kamera.WorldToScreenPoint(new Vector3(goAch_rank.transform.GetComponent<Renderer>().bounds.max.x, 
			goAch_rank.transform.GetComponent<Renderer>().bounds.min.y, 0));

        Rect koordinate = new Rect(pos.x, Screen.height - pos.y, posmax.x - pos.x, pos.y - posmax.y);

        Vector3 tacka = new Vector3((koordinate.width / 2)+1, (koordinate.height / 2), 29.2f);//na sredinu uz ivice
		Vector3 pozicija = kamera.ScreenToWorldPoint(tacka);
		pozicija.z = goAch_rank.transform.position.z;
        goAch_rank.transform.position = pozicija;
		goAch_rank.SetActive(true);

	}
	
	/// <summary>
	/// Left-bottom placement like CrtajRank, but projected at depth 1 instead of 29.2. With a
	/// perspective camera that depth changes the world x and y found, even though z is reset
	/// afterwards.
	/// </summary>
	void CrtajBack()
	{
		Vector3 pos = kamera.WorldToScreenPoint(new Vector3(goBack.transform.GetComponent<Renderer>().bounds.min.x, 
			goBack.transform.GetComponent<Renderer>().bounds.max.y, 0));
        Vector3 posmax = kamera.WorldToScreenPoint(new Vector3(goBack.transform.GetComponent<Renderer>().bounds.max.x, 
			goBack.transform.GetComponent<Renderer>().bounds.min.y, 0));

        Rect koordinate = new Rect(pos.x, Screen.height - pos.y, posmax.x - pos.x, pos.y - posmax.y);

        Vector3 tacka = new Vector3((koordinate.width / 2)+1, (koordinate.height / 2), 1);//na sredinu uz ivice
		Vector3 pozicija = kamera.ScreenToWorldPoint(tacka);
		pozicija.z = goBack.transform.position.z;
        goBack.transform.position = pozicija;
		goBack.SetActive(true);

	}
	
	/// <summary>
	/// Places goIntro at the bottom-right corner, projected at depth 1.
	/// </summary>
	void CrtajAch()
	{
		Vector3 pos = kamera.WorldToScreenPoint(new Vector3(goIntro.transform.GetComponent<Renderer>().bounds.min.x, 
			goIntro.transform.GetComponent<Renderer>().bounds.max.y, 0));
        Vector3 posmax = kamera.WorldToScreenPoint(new Vector3(goIntro.transform.GetComponent<Renderer>().bounds.max.x, 
			goIntro.transform.GetComponent<Renderer>().bounds.min.y, 0));

        Rect koordinate = new Rect(pos.x, Screen.height - pos.y, posmax.x - pos.x, pos.y - posmax.y);

        Vector3 tacka = new Vector3(Screen.width - (koordinate.width / 2), (koordinate.height / 2), 1);//na sredinu uz ivice
		Vector3 pozicija = kamera.ScreenToWorldPoint(tacka);
		pozicija.z = goIntro.transform.position.z;
        goIntro.transform.position = pozicija;
		goIntro.SetActive(true);

	}
	
	//Achivment
	
	void CrtajBackAch()
	{
		// Places goBackAch at the bottom-left corner at depth 1, shown when the achievement view
		// opens.
		Vector3 pos = kamera.WorldToScreenPoint(new Vector3(goBackAch.transform.GetComponent<Renderer>().bounds.min.x, 
			goBackAch.transform.GetComponent<Renderer>().bounds.max.y, 0));
        Vector3 posmax = kamera.WorldToScreenPoint(new Vector3(goBackAch.transform.GetComponent<Renderer>().bounds.max.x, 
			goBackAch.transform.GetComponent<Renderer>().bounds.min.y, 0));

        Rect koordinate = new Rect(pos.x, Screen.height - pos.y, posmax.x - pos.x, pos.y - posmax.y);

        Vector3 tacka = new Vector3((koordinate.width / 2)+1, (koordinate.height / 2), 1);//na sredinu uz ivice
		Vector3 pozicija = kamera.ScreenToWorldPoint(tacka);
		pozicija.z = goBackAch.transform.position.z;
        goBackAch.transform.position = pozicija;
		goBackAch.SetActive(true);

	}

	
	/// <summary>
	/// Applies the loaded soundOn to the on/off labels and the global listener volume; 0.9 matches
	/// the level set by the "2.Muzika" toggle.
	/// </summary>
	void Init_soundOn(){
		if(soundOn==false){//ako nije on iskljuci muziku
			text_off.SetActive(true);
			text_on.SetActive(false);			
			AudioListener.volume=0f;
		}else{
			text_off.SetActive(false);
			text_on.SetActive(true);
			AudioListener.volume=0.9f;
		}
	}

	/// <summary>
	/// Waits 0.1 s, rebuilds the score, then writes it to the star total text.
	/// </summary>
	IEnumerator  ZvezdiceRate(){ 
		yield return new WaitForSeconds(0.1f);
		f_ZvezdiceRate();
		sum_text_zvz.GetComponent<TextMesh>().text = game_score.ToString();
	}
	
	/// <summary>
	/// Each unlock starts its own copy, so the banner hides three seconds after the last start that
	/// reaches it.
	/// </summary>
	IEnumerator  UgasigoPizza_Unlock(){
		Debug.Log("U enumeratoru goPizza_Unlock");
		yield return new WaitForSeconds(3);
		goPizza_Unlock.SetActive(false);
	}
	
	/// <summary>
	/// Score is the absolute value of stars plus the two saved game totals plus video earnings.
	/// Example: thresholds {10, 20}, old score 8, new score 21, both flags 0: both unlock in one
	/// call and start two hide timers. The saved flag stops a later recount from unlocking the same
	/// index again.
	/// </summary>
	public void f_ZvezdiceRate(){
		
		//ovde ide skor trenutna 
		
		int _Igra1=PlayerPrefs.GetInt("Igra1", 0);
		int _Igra2=PlayerPrefs.GetInt("Igra2", 0);
		int _zaradjene=PlayerPrefs.GetInt("zaradjene", 0);

        int pom_sum_zvz = Jezici.SumZvezdice_tot();
		int pom_game_score=game_score;
		game_score=Mathf.Abs(pom_sum_zvz+_Igra1+_Igra2+_zaradjene);
		
		for(int i=0;i<Jezici.otkljucaj_pizza_zvezdice.Length;i++){
			if(game_score>=Jezici.otkljucaj_pizza_zvezdice[i] && pom_game_score<Jezici.otkljucaj_pizza_zvezdice[i] 
				&& Jezici.f_otkljucana_pizza[i]==0){// prvi put prelazimo zadatu granicu
				
				goPizza_Unlock.SetActive(true);
				StartCoroutine(UgasigoPizza_Unlock());
				Jezici.f_otkljucana_pizza[i]=1;
				PlayerPrefs.SetInt("f_otkljucana_pizza"+i, Jezici.f_otkljucana_pizza[i]);//cuvamo koja je otkljucana
			}
		}
		
	}
	
	
	/// <summary>
	/// Tweens goTrofeji over 2 s with a spring ease to z = 6.5*br_ach - 3; br_ach 2 gives z 10.
	/// Both branches use the same target, so levo does not change the motion. Kitchen.ne_klikici is
	/// cleared again before this returns.
	/// </summary>
	void AnimacijaAch(bool levo){
		Kitchen.ne_klikici=true;
	if(levo){
			iTween.MoveTo(goTrofeji, iTween.Hash("position", new Vector3(0,2.2f, 6.5f*br_ach-3), "time", 2, 
				"loopType", "none","delay", 0, "easeType", "spring"));
				
		}else{

			iTween.MoveTo(goTrofeji, iTween.Hash("position", new Vector3(0,2.2f, 6.5f*br_ach-3), "time", 2, 
				"loopType", "none","delay", 0, "easeType", "spring"));
			
		}
		
		
		Kitchen.ne_klikici=false;
		f_slider2=true;
		
		
	}	
	
	//akcij
	void PomeriGore(){
		Debug.Log("gore");
		// Steps only while Kitchen.ne_klikici is false; at 14 the index stays put and no tween
		// starts.
		if(Kitchen.ne_klikici==false ){//dozvoljava deo animacije
		if(br_ach<14){
			br_ach=br_ach+1;
			AnimacijaAch (false);
		}
		if(br_ach>14)br_ach=14;
		}
		
		
	}
	void PomeriDole(){
		Debug.Log("dole");
		// Steps down to 0 at the lowest; at 0 nothing moves.
		if(Kitchen.ne_klikici==false ){//dozvoljava deo animacije
		if(br_ach>=1){//ogranicavanje da ne zadje u pole za prikaz recepata
			br_ach=br_ach-1;
			AnimacijaAch (true);
		}
		if(br_ach<0)br_ach=0;
		}
		
	}
	
	/// <summary>
	/// After 0.3 s, hides the language panel (the parent of the first Menu_jezici entry) and brings
	/// back the menu buttons, matching the cancel path in Update.
	/// </summary>
	IEnumerator IEUpaliJezike()
	{
		yield return new WaitForSeconds(0.3f);
		
		Menu_jezici[0].transform.parent.gameObject.SetActive(false);
		goMenu_dugmici.SetActive(true);
		goBack.SetActive(true);
		goIntro.SetActive(true);
		
	}
	
	/// <summary>
	/// After one second, reads Adtools_3.imaRewardVideo and sends "1" or "0" to NemaVideo to set
	/// the star prompt.
	/// </summary>
	IEnumerator RotirajZvezdicu()
	{
		yield return new WaitForSeconds(1);
		if(Adtools_3.imaRewardVideo){
			NemaVideo("1");
		}else{
			NemaVideo("0");		
		}
		
		
	}
	
		//STATE MACHINE ZA AKCIJU DUGMICA
    void PressButtonAction(string _btnName)
    {
        Debug.Log(_btnName);
		// Each case matches an exact button name; any other name only gets logged.
		switch(_btnName)
        {   
			// Shows the main menu, places goBack and goIntro, hides the corner buttons and the
			// star prompt, and resets the scene's local y to 0.
			case "Menu_Dugme":
			     	
			 	Debug.Log("MenuDugme");
			
			  	//uvek inicijalne vrednosti kada se pojavi meni
			 	Menu_glavni.SetActive(true);
			 	CrtajBack();
				CrtajAch();
			 	Dugme_settings.SetActive(false);
			 	PitalicaZvezdica.SetActive(false);
				
					
				//ach
				Ach_dugme.SetActive(false);
				goAch_rank.SetActive(false);
				//ugasiti last vreme used sl. put
				goProzor.SetActive(false);
				goScene.transform.localPosition=new Vector3(goScene.transform.localPosition.x, 0, goScene.transform.localPosition.z);
			 break;
			 
			 // Swaps the corner buttons for the achievement panel and trophies, and places its
			 // back button.
			 case "Ach_Dugme":
			 	//ach
			 	Debug.Log("achivment");
			 	Dugme_settings.SetActive(false);
				Ach_dugme.SetActive(false);
				goAch_rank.SetActive(false);
			 	goAchivment.SetActive(true);

				goTrofeji.SetActive(true);
				CrtajBackAch();
			 break;
			 
			 // Closes the menu, brings back the corner buttons and asks again whether a reward
			 // video exists.
			 case "Back":
			 		Debug.Log("Back");

					goMenu.SetActive(false);
					//obezb. da ne moze pro desno od dugmeta settings
				 	Dugme_settings.SetActive(true);
					Ach_dugme.SetActive(true);
					goAch_rank.SetActive(true);

				//video
				StartCoroutine(TestADCV4VC ());
			 break;
			 
			 // The volume is set back only when soundOn is true, so a muted player stays muted.
			 case "Achievement":
					Debug.Log("achivment u meniu");
					//ach
					goMenu.SetActive(false);
			 		goAchivment.SetActive(true);
					goTrofeji.SetActive(true);
					
					if(soundOn){
						AudioListener.volume = 0.9f;		
					}
			 break;
			
			 case "Back_Ach":
					Debug.Log("Back_Ach");
			 		//ach
			 		goAchivment.SetActive(false);
					goTrofeji.SetActive(false);
					 Dugme_settings.SetActive(true);
					Ach_dugme.SetActive(true);
					goAch_rank.SetActive(true);

			 break;
			 
			 // Closes the exit dialog opened by Escape and turns goScene back on, which Escape had
			 // turned off.
			 case "No":
				 Debug.Log("No");
					Exit_Meni[0].transform.parent.gameObject.SetActive(false);
			 		goScene.SetActive(true);
					goScene.transform.localPosition=new Vector3(goScene.transform.localPosition.x, 0, goScene.transform.localPosition.z);
			 break;
			 
			 // Saves soundOn as true before quitting, so the next Start loads with sound on.
			 case "Yes":
			 	Debug.Log("Yes");
				Jezici.SnimiBool ("soundOn", true);
					Application.Quit();
			 break;
			 
			 
			/////////////// case iz menija
			 
			case "1.Jezici":
				Debug.Log("Jezici");
					goMenu_dugmici.SetActive(false);
					Menu_jezici[0].transform.parent.gameObject.SetActive(true);
					goBack.SetActive(false);
					goIntro.SetActive(false);
			
			 break;
			 
			 // Flips the volume, labels and soundOn together, then saves the new state so Start
			 // restores it.
			 case "2.Muzika":
				  Debug.Log("Muzika");
				 if(soundOn==true){
					 AudioListener.volume=0f;
					text_off.SetActive(true);
					text_on.SetActive(false);
					soundOn=false; 
					
				}else{
					AudioListener.volume=0.9f;
					text_off.SetActive(false);
					text_on.SetActive(true);
					soundOn=true;
					
				}
					Jezici.SnimiBool ("soundOn", soundOn);
			 break;
			 
			 case "4.About"://menjam ovo u Gledaj video
				//video
				 Debug.Log("GledajVideo");
				 StartCoroutine(PozoviADC_v4vc());
			break;
			
			
			
			
			// Opens an external page through Application.OpenURL.
			case "5.Privacy":
				//WEB
				Application.OpenURL("https://privacy.example/privacy-policy");
				break;
				
        }




    }

	// Update is called once per frame
	//STATE MACHINE ZA AKCIJU DUGMICA
	void Update () {
		//exit 
		if(Input.GetKeyDown(KeyCode.Escape))
	    {
			// Escape opens the exit dialog and hides the menu, scene and window; the "No" case
			// restores the scene.
			Exit_Meni[0].transform.parent.gameObject.SetActive(true);
	   		goMenu.SetActive(false);
	   		goScene.SetActive(false);
	   		goProzor.SetActive(false);
	   }
		
		//pomeranje Trofeja u achivmentu
		if(f_slider==true){//da je samo u ach meniju
				if (Input.GetMouseButtonDown(0))
					{
					prethodnoM=Input.mousePosition;
					}

					if(Input.GetMouseButton(0))
					{
					Vector2 trenutnoM=Input.mousePosition;
					// Movement is measured against the previous held frame, so one frame must move
					// more than 10 px to step. A 12 px upward move steps once; several 8 px moves
					// never step.
					float razlikaM=trenutnoM.y-prethodnoM.y;
						if(f_slider2==true){
							if(razlikaM>10){
							f_slider2=true;
							PomeriGore();
							}
							if(razlikaM<-10){
							f_slider2=true;
							PomeriDole();
							}
						prethodnoM=trenutnoM;
						}
					}

		}

		// Three separate release raycasts: coll_adc opens the star prompt, No_button closes it,
		// and Yes_button closes it and starts a reward video.
		if (Input.GetMouseButtonUp (0)) {
			Ray ray = kamera.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit)) {
				if (hit.transform == coll_adc.transform) {
					Debug.Log("coll_adc");
					PitalicaZvezdica.SetActive(true);
				}
			}
		}
		
		if (Input.GetMouseButtonUp (0)) {
			Ray ray = kamera.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit)) {
				if (hit.transform == No_button.transform) {
					Debug.Log ("Ne dugme da ugasi pitalicu");
					PitalicaZvezdica.SetActive (false);
				}
			}
		}
		
		if (Input.GetMouseButtonUp (0)) {
			Ray ray = kamera.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit)) {
				if (hit.transform == Yes_button.transform) {
				Debug.Log ("Ne dugme da ugasi pitalicu");
				PitalicaZvezdica.SetActive (false);
				StartCoroutine(PozoviADC_V4VC_Pitalica());
				}
			}
		}

	  if (Input.GetMouseButtonDown(0))
	  {
			Ray ray = kamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit))
			{
					//i-buttons
					for (int i=0; i<25; i++)
			        {
			            if (hit.transform == CollZastave[i].transform)
			          	{
							Debug.Log("jezik:"+i);
							StartCoroutine(IEUpaliJezike());
							kamera.SendMessage("Lokalizuj", i);
			                kamera.SendMessage("SnimiJezik", i);

			        	}
			        }
				
			//exit btn
			if (hit.transform == goCancel.transform)
			{
					Menu_jezici[0].transform.parent.gameObject.SetActive(false);
					goMenu_dugmici.SetActive(true);
					goBack.SetActive(true);
					goIntro.SetActive(true);
			}
		
			//Ach_Unlock
			if (hit.transform == goAch_Unlock.transform){
				Debug.Log("goAch_Unlock Exit");
				goAch_Unlock.SetActive(false);
			}
			//pizza_Unlock
			if (hit.transform == goPizza_Unlock.transform){
				Debug.Log("goPizza_Unlock Exit");
				goPizza_Unlock.SetActive(false);
			}
			if (hit.transform == goBedz_unlock.transform){
        Debug.Log("goBedz_unlock Exit");
        goBedz_unlock.SetActive(false);
			}
			


		}

		}
		
	}
}
