/*
 * Runs one timed round: a 3-2-1-GO countdown, a clock counting down from gameTime seconds, then a
 * results screen that turns the SpojeneSlike count into one to five stars and a rating message.
 * Start launches the countdown, and the end of the countdown sets bStart and the start time.
 * Update then refreshes the clock until it reaches zero, which sets bFinish and starts Kraj. Kraj
 * stores progress in PlayerPrefs, shows the finish screen and hands off to NacrtajZvezdice and
 * PrikaziText. Alongside this it handles button names, slides the last menu in and out, and saves
 * a screenshot to share on Android.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class GameTimer : MonoBehaviour {
	public AudioSource music;
	
	public Camera kamera;	
	public TextMesh TM_TIME;
	public TextMesh TM_COUNT_DOWN;
	public bool bStart;
	public bool bFinish;
		
	public GameObject FinishScreen;	
	public int SpojeneSlike;
	public GameObject goRate;
	public GameObject[] ZvezdiceRate;	
	int f_text=0;
	public GameObject Good;
	public GameObject exellent_text;
	public GameObject good_text;
	public GameObject Bad;
	public GameObject bad_text;	
	public GameObject eTablaRate;	
	public GameObject Home_Dugme;
	public GameObject goMenu_Zadnji;
	public GameObject goLancic;
	public static bool close_zadnji;
	public bool f_close_zadnji;
	public GameObject Dugme_help;
	public GameObject cam;
	public GameObject camGlavna;
	
	/// <summary>
	/// Round length in seconds, counted from the end of the countdown rather than from level load.
	/// </summary>
	public int gameTime = 45;
	
	private float gameStartTime;
	
	string putanjaf="";
	string imefajla="";
	
	#region Google Analytics
	/// <summary>
	/// Sends an analytics event through the Android activity's "Dogadjaj" method. It is skipped in
	/// the editor, where there is no Android activity. It is sent at once, so a scene load in the
	/// same frame does not stop it.
	/// </summary>
	static IEnumerator Dogadjaj(string dog, string dog2)
	{
		if(!Application.isEditor)
		{
		  using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
	   {
	       using(AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
		   {
	          obj_Activity.Call("Dogadjaj",dog,dog2);
		   }
	   }
		}
	    yield break;
	}
//-------------------------------------------------------Call for admob ingame interstitial-----------------------------------
	IEnumerator PozoviCB(string s) {
		if(!Application.isEditor)
			{
				Adtools_3.showInterstitial("");
				yield return null;
			}
	}
	#endregion
	
	
	void PodesiVreme()
		{
			// Remaining time is gameTime minus the seconds since the countdown ended. With
			// gameTime 45, a start at 4 s and 20.3 s since load, it is 28.7, shown as "0:29" after
			// rounding up.
			float tempTime = gameTime - Time.timeSinceLevelLoad + gameStartTime;
			// When time runs out the value is clamped to zero, and bFinish stops Update from
			// calling this again, so Kraj is started from here only once.
			if (tempTime < 0) {
				tempTime = 0;
				bFinish = true;
				StartCoroutine ( Kraj() );
			}
			// PadLeft keeps two digits, so 5 seconds left reads "0:05".
			TM_TIME.text = "0:" + Mathf.CeilToInt (tempTime).ToString(). PadLeft (2, '0');
		}
	void Start()
		{
					
			// Copies the current language id, then asks kamera to run its UpdateJezika and
			// LokalizujCom handlers.
			Jezici.RemComInt = Jezici.idJezik;
			kamera.SendMessage("UpdateJezika");
			kamera.SendMessage("LokalizujCom");
			// The finish screen waits at z 60 until Kraj moves it to (0, 13, 0).
			FinishScreen.transform.position = new Vector3(0,0,60);		
			StartCoroutine(Odbrojavanje());
			CrtajHome();
			f_text=0;
			// Both flags start true, so the first click on goLancic flips close_zadnji to false
			// and slides goMenu_Zadnji to (0, 9, 37).
			close_zadnji=true;
			f_close_zadnji=close_zadnji;
			putanjaf = "/PizzaMaker/";
		}
		
	void Update() 
	{
		// Escape, which Unity also raises for the Android back key, returns to the Osnova scene at
		// any point.
		if (Input.GetKeyDown(KeyCode.Escape))
			{
			Application.LoadLevel("Osnova");
			}
			
			if(bStart && !bFinish)
			{
			   PodesiVreme();
			}
			
		if(Input.GetMouseButtonDown(0))
			{
		Ray ray = kamera.ScreenPointToRay(Input.mousePosition);			
 		RaycastHit hit;		
		if (Physics.Raycast(ray,out hit))
			{
		if(hit.transform == goLancic.transform)
					{
					Debug.Log("goLancic");
						// Each click flips the static flag. The menu moves only when the flag
						// differs from the last state applied: false sends it to z 37 and true
						// brings it back to z 0.
						close_zadnji = !close_zadnji;	
								
						if(close_zadnji != f_close_zadnji)
						{
							if(close_zadnji == false)
							{
							iTween.MoveTo(goMenu_Zadnji, iTween.Hash("position", new Vector3(0,9,37), "time", 1, "loopType", "none", "delay", 0, "easeType", "spring"));
							}
							else
							{
							iTween.MoveTo(goMenu_Zadnji, iTween.Hash("position", new Vector3(0,9,0), "time", 1, "loopType", "none", "delay", 0, "easeType", "spring"));
							}
						 
						f_close_zadnji = close_zadnji;
						} 
					}
			}
			}
			
			
	}	
	#region Nacrtaj Home
	void CrtajHome()
	{
		// Converts the button's renderer bounds at their top-left (min x, max y) and bottom-right
		// (max x, min y) corners into screen pixels to learn its on-screen size.
		var pos = kamera.WorldToScreenPoint(new Vector3(Home_Dugme.transform.GetComponent<Renderer>().bounds.min.x,Home_Dugme.transform.GetComponent<Renderer>().bounds.max.y,0));
		var pos2 = kamera.WorldToScreenPoint(new Vector3(Home_Dugme.transform.GetComponent<Renderer>().bounds.max.x,Home_Dugme.transform.GetComponent<Renderer>().bounds.min.y,0));	
			// The rect's y is flipped to a top-left origin; only its width and height are used
			// below.
			Rect koordinate = new Rect(pos.x,Screen.height-pos.y,pos2.x-pos.x,pos.y-pos2.y);
			
			// Screen y counts from the bottom, so this centers the button half its size in from
			// the right and bottom edges, 29 units in front of the camera.
			var tacka = new Vector3(Screen.width - koordinate.width/2, koordinate.height/2, 29);	
			
			var pozicija = kamera.ScreenToWorldPoint(tacka);	
			// The button keeps its own z, so only its x and y come from the screen point.
			pozicija.z = Home_Dugme.transform.position.z;
			Home_Dugme.transform.position = pozicija;
			Home_Dugme.SetActive(true);
	}
	#endregion
	
	
	#region Dugmad
	/// <summary>
	/// Receives the button object names that AnimateButton passes through SendMessage; a name with
	/// no case does nothing.
	/// </summary>
	void PressButtonAction (string _btnName)
		{
		switch (_btnName)
			{
			
			case "btnHome":
				Debug.Log("Home dugme");
				Application.LoadLevel("LoadingHome");
			break;
			
			case "Exit":
				Debug.Log("ExitRate");
				// Puts the music back to half volume after Kraj lowered it to 0.1 for the results.
				GameObject muz = GameObject.Find("music");
				iTween.AudioTo(muz, iTween.Hash("audiosource", music, "volume", 0.5f, "time", 1f));
				goRate.SetActive(false);
				StartCoroutine(UpaliZadnjiMenu());
			break;			
			
			case "1.Share":
				Debug.Log("Share");
				StartCoroutine(Dogadjaj("73","Academy"));
				StartCoroutine(Share());
			break;
			
			case "3.More_Games":
				Debug.Log("More Games");
				StartCoroutine(Dogadjaj("60","MoreGames"));
				Application.LoadLevel("MoreGames");
			break;
			
			case "4.PlayAgain":
				Debug.Log("Start Again");
				StartCoroutine(Dogadjaj("70","Academy"));
				Application.LoadLevel("ConnectDots");
			break;
			
			case "7.Home":
				Debug.Log("Home");
				StartCoroutine(Dogadjaj("72","Academy"));
				Application.LoadLevel("Osnova");
			break;
			}
		}
	IEnumerator UpaliZadnjiMenu()
	{
	// Waits half a second after the rating panel is hidden, then shows the menu and springs it to
	// (0, 8, 0).
	yield return new WaitForSeconds(0.5f);
	goMenu_Zadnji.SetActive(true);
	iTween.MoveTo(goMenu_Zadnji, iTween.Hash("position", new Vector3(0,8,0), "time", 1, "loopType", "none", "delay", 0, "easeType", "spring"));
	}
	
	IEnumerator Exit()
		{
		yield return new WaitForSeconds(3);
		goRate.SetActive(false);
		Application.LoadLevel("Osnova");
		}
	#endregion
	
	
	IEnumerator Odbrojavanje()
		{
		
		float time1 = 1f;
		
		// The clock stays hidden while each number shows for one second, so play begins four
		// seconds after the call.
		TM_TIME.GetComponent<Renderer>().enabled = false;
		TM_COUNT_DOWN.GetComponent<Renderer>().enabled = true;
		TM_COUNT_DOWN.text = "3";
		
		yield return new WaitForSeconds(time1);
		TM_COUNT_DOWN.text = "2";
		
		yield return new WaitForSeconds(time1);
		TM_COUNT_DOWN.text = "1";
		
		yield return new WaitForSeconds(time1);
		TM_COUNT_DOWN.text = "GO";
		
		yield return new WaitForSeconds(time1);
		TM_COUNT_DOWN.GetComponent<Renderer>().enabled = false;
		TM_TIME.GetComponent<Renderer>().enabled = true;
		
		bStart= true;
		// The start flag and start time are set together, so PodesiVreme measures the round from
		// the end of GO.
		gameStartTime = Time.timeSinceLevelLoad;
		
		// Sends PostaviSliku with argument 0 to the components on this object.
		gameObject.SendMessage("PostaviSliku", 0);
		
		}
		
		
	IEnumerator Kraj()
		{	
		
		
		bFinish= true;
		Debug.Log("times up");
		
		yield return new WaitForSeconds(0.5f);	
			
		TM_COUNT_DOWN.GetComponent<Renderer>().enabled = true;
		TM_COUNT_DOWN.text = "TIME'S UP!";
		
		// ObrisiStvarno is sent to this object's components here and again after the results
		// appear.
		gameObject.SendMessage("ObrisiStvarno");
		yield return new WaitForSeconds(2);		
		TM_COUNT_DOWN.GetComponent<Renderer>().enabled = false;
		
		yield return new WaitForSeconds(1);
		
		TM_TIME.GetComponent<Renderer>().enabled = false;
		
		StartCoroutine(Dogadjaj("21","Academy"));
		
		// Brings the finish screen from its waiting z of 60 into view.
		FinishScreen.transform.position = new Vector3(0,13,0);
				
		Debug.Log("SpojeneSlike"+SpojeneSlike);
		// The thresholds are checked in rising order, so the last one passed wins: 3 or fewer
		// gives 1 star, 4–6 gives 2, 7–9 gives 3, 10–12 gives 4 and 13 or more gives 5. The
		// message is bad (2) up to 6, good (1) from 7 to 12 and excellent (3) above 12. For
		// example, 8 gives 3 stars and good.
		int brZvezdica=1;
		f_text = 2;
		if(SpojeneSlike > 3)
			{brZvezdica=2;
			f_text = 2;
			}
		if(SpojeneSlike > 6)
			{brZvezdica=3;
			f_text = 1;
			}

		if(SpojeneSlike > 9)
			{brZvezdica=4;
			f_text = 1;
			}

		if(SpojeneSlike > 12)
			{brZvezdica=5;
			f_text = 3;
			}
		// A one-star result also requests an interstitial ad.
		if(brZvezdica == 1)
		{
		StartCoroutine(PozoviCB("jednaZvezdicaAcademy"));
		}
		
		
		StartCoroutine(NacrtajZvezdice(brZvezdica));
		
		
		// Keeps only the best count seen, both in Jezici and in PlayerPrefs.
		if(Jezici.br_otkrivenih_sastojaka < SpojeneSlike)
			{			
			Jezici.br_otkrivenih_sastojaka = SpojeneSlike;
			PlayerPrefs.SetInt("br_otkrivenih_sastojaka", Jezici.br_otkrivenih_sastojaka);
			}

		GameObject muzika = GameObject.Find("music");
		// Music drops to 0.1 volume over one second while the results show.
		iTween.AudioTo(muzika, iTween.Hash("audiosource", music, "volume", 0.1f, "time", 1f));
		
		goRate.SetActive(true);
		
		gameObject.SendMessage("ObrisiStvarno");
		yield return new WaitForSeconds(1);
		Debug.Log("Spojeno:"+SpojeneSlike);
		// Igra1 is a running total: each round adds its stars to the stored value, which starts at
		// 0.
		PlayerPrefs.SetInt("Igra1",brZvezdica+PlayerPrefs.GetInt("Igra1",0));
		}
	
	IEnumerator NacrtajZvezdice(int brZvezdica)
		{
		yield return new WaitForSeconds(0.5f);
		// Needs at least five entries in ZvezdiceRate. All five stars are hidden, then the first
		// brZvezdica appear squashed to (2, 0.3, 2) and spring to full size 0.3 s apart; with 3
		// stars the loop waits 0.9 s in all.
		for(int i=0;i<5;i++)
			{
			ZvezdiceRate[i].SetActive(false);
				
				if((i+1)<=brZvezdica)
				{
				ZvezdiceRate[i].SetActive(true);
				
				ZvezdiceRate[i].transform.localScale = new Vector3(2,0.3f,2); 
				
				iTween.ScaleTo(ZvezdiceRate[i], iTween.Hash("x", 1f, "y", 1f,"z",1, "time", 1, "easetype", "spring"));
				
				yield return new WaitForSeconds(0.3f);
				}
			}
			
		// Resets the rating board's rotation before the message appears.
		eTablaRate.transform.localRotation = Quaternion.identity;
		yield return new WaitForSeconds(0.5f);		
		PrikaziText();	
		}
		
		void PrikaziText()
	{
		// f_text picks one message set (1 good, 2 bad, 3 excellent), and each set's text pops to a
		// scale of (1.2, 1, 0.5).
		if(f_text == 1)
		{		
		Good.SetActive(true);
		good_text.SetActive(true);
		iTween.ScaleTo(good_text, iTween.Hash("x", 1.2f, "y", 1f, "z", 0.5f, "time", 0.2, "easetype", "spring"));
		
		exellent_text.SetActive(false);
		Bad.SetActive(false);
		}
		
		if(f_text == 2)
		{
		Bad.SetActive(true);
		bad_text.SetActive(true);
		iTween.ScaleTo(bad_text, iTween.Hash("x", 1.2f, "y", 1f, "z", 0.5f, "time", 0.2, "easetype", "spring"));
		
		Good.SetActive(false);
		good_text.SetActive(false);
		exellent_text.SetActive(false);
		}
		
		if(f_text == 3)
		{
		Good.SetActive(true);
		exellent_text.SetActive(true);
		iTween.ScaleTo(exellent_text, iTween.Hash("x", 1.2f, "y", 1f, "z", 0.5f, "time", 0.2, "easetype", "spring"));

		good_text.SetActive(false);
		}
	}
		
		#region Za meni i help
		/// <summary>
		/// Forces both flags to false and slides the menu to z 37, so the next click on goLancic
		/// flips the flag to true and brings the menu back to z 0.
		/// </summary>
		public void ZatvoriZadnji()
		{
					
		close_zadnji = false;
		f_close_zadnji = false;
		iTween.MoveTo(goMenu_Zadnji, iTween.Hash("position", new Vector3(0,9,37), "time", 1, "loopType", "none", "delay", 0, "easeType", "spring"));	
			
					
		}
		
		/// <summary>
		/// Drops the last menu and the help button to local y -5, keeping their x and z; Vrati sets
		/// them to y 8 and 29.
		/// </summary>
		void SkloniDokSlikas()
		{
		goMenu_Zadnji.transform.localPosition = new Vector3(goMenu_Zadnji.transform.localPosition.x, -5, goMenu_Zadnji.transform.localPosition.z);
		Dugme_help.transform.localPosition = new Vector3(Dugme_help.transform.localPosition.x, -5, Dugme_help.transform.localPosition.z);
		goLancic.SetActive(true);
		}
		
		void Vrati()
		{
		goMenu_Zadnji.transform.localPosition = new Vector3(goMenu_Zadnji.transform.localPosition.x, 8, goMenu_Zadnji.transform.localPosition.z);
		Dugme_help.transform.localPosition = new Vector3(Dugme_help.transform.localPosition.x, 29, Dugme_help.transform.localPosition.z);
		
		goLancic.SetActive(true);
		}
		#endregion
		
	#region Share Picture and OpenGraph	
	IEnumerator Share() 
		{ 
			// Waiting for the end of the frame lets ReadPixels copy the fully rendered screen.
			yield return null; 
			yield return new WaitForFixedUpdate(); 
			yield return new WaitForEndOfFrame(); 
		
			int width = Screen.width; 
 			int height = Screen.height; 
 		
 			// Captures the whole screen as RGB24 without mipmaps; the texture is destroyed once it
 			// is encoded to PNG.
 			Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false );
 			tex.ReadPixels( new Rect( 0, 0, width, height ), 0, 0 ); 
			yield return null; 	
			yield return null; 	 
			tex.Apply(); 
			camGlavna.SetActive(true); 	  
			byte[] bytes = tex.EncodeToPNG(); 
			Destroy (tex); 			
      
			if(!Directory.Exists(Application.persistentDataPath+putanjaf))
				{
					Directory.CreateDirectory(Application.persistentDataPath+putanjaf);
				}
			int red_broj = 1;
			string ime = "CPhoto";			
			bool exists = true;
			// Picks the first free number: if CPhoto1.png and CPhoto2.png already exist in the
			// PizzaMaker folder, the new file becomes CPhoto3.png.
			while(exists)
			{
			if(File.Exists(Application.persistentDataPath+putanjaf+ime+red_broj+".png"))
				{ 
					red_broj++;
				}
			else{
				exists = false;
				}
			}		
			imefajla = Application.persistentDataPath+putanjaf+ime+red_broj+".png";			
			File.WriteAllBytes(imefajla, bytes); 			
			Debug.Log(imefajla);
			
			
			#region Call java static method from C#
			// On a device, the saved path goes to the Android activity's Share method; in the
			// editor the file is only written.
			if(!Application.isEditor)
				{ 
				using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		   			{ 
	       			using(AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity")) 
						{
	          				obj_Activity.Call("Share", imefajla); 
						} 
					} 
				}
			#endregion
			
		}
		#endregion
}
