/*
 * Runs a 60-second round and then its results screen. Start runs the 3-2-1-GO countdown, which
 * shows the clock and records gameStartTime. The countdown then sends "PokreniTraku" to each
 * object tagged "belt" and "Pokreni" to this object. Update refreshes the clock until PodesiVreme
 * finds the time has run out and starts Kraj. Kraj stops the belts and items, turns SpojenoKupona
 * into one to five stars, saves the best count and adds the stars to the "Igra2" total. Taps on
 * goLancic slide goMenu_Zadnji open or closed, and Share saves a screenshot and passes its path to
 * the Android activity.
 */
using UnityEngine;
using System.Collections;
using System.IO;
   
public class coupon_GameTimer : MonoBehaviour
{
	public AudioSource music;
	
	public Camera kamera;
	public TextMesh TM_TIME;
	public TextMesh TM_COUNT_DOWN;
	/// <summary>
	/// bStart is set when the countdown ends and bFinish when time runs out; Update runs the clock
	/// only between the two.
	/// </summary>
	public bool bStart;
	public bool bFinish;
	public GameObject FinishScreen;
	public GameObject Home_Dugme;
	public GameObject goRate;
	int f_text = 0;
	public GameObject[] ZvezdiceRate;
	public GameObject Good;
	public GameObject exellent_text;
	public GameObject good_text;
	public GameObject Bad;
	public GameObject bad_text;
	public GameObject eTablaRate;
	public GameObject goMenu_Zadnji;
	public GameObject goLancic;
	/// <summary>
	/// f_close_zadnji holds the menu state last tweened to, while close_zadnji holds the requested
	/// state.
	/// </summary>
	public bool f_close_zadnji = false;
	public GameObject Dugme_help;
	public GameObject camGlavna;
	
	public GameObject DugmeLevo;
	public GameObject DugmeDesno;
	
	/// <summary>
	/// Round length in seconds.
	/// </summary>
	int gameTime = 60;
	/// <summary>
	/// Set when the countdown ends, so its four seconds do not count against the round.
	/// </summary>
	float gameStartTime;
	public static bool close_zadnji = false;
	public static int PropustenoKupona;
	/// <summary>
	/// Both counters are reset in Start; Kraj reads SpojenoKupona for the star count.
	/// </summary>
	public static int SpojenoKupona;
	
	private string putanjaf = string.Empty;
	private string imefajla = string.Empty;
	bool buttonExit = false;
	
	/// <summary>
	/// Calls at once, so a scene load in the same frame does not stop it; in the editor it does
	/// nothing, and the Java activity call happens only on a device.
	/// </summary>
	private static IEnumerator Dogadjaj(string dog, string dog2)
	{
  		if (!Application.isEditor) 
		{
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{ 
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{ 
					// Passes both strings to the activity's Java method "Dogadjaj".
					obj_Activity.Call("Dogadjaj", new object[] { dog , dog2 });
				}	
			}
		}
		
		yield break;
	}
	
	private IEnumerator PozoviCB(string s)
	{
		if (!Application.isEditor) 
		{
			// The interstitial is shown only on a device; the string argument is not passed on.
			Adtools_3.showInterstitial(string.Empty);
			yield return null;
		}
	}
	
	void PodesiVreme() {
		// Example: gameStartTime 4.0 and timeSinceLevelLoad 30.5 give 60 - 30.5 + 4 = 33.5 seconds
		// left.
		float gameTimer =  (gameTime - Time.timeSinceLevelLoad + gameStartTime);
		// Kraj sets bFinish, and Update stops calling this method, so Kraj is started only once.
		if(gameTimer < 0) {
			gameTimer = 0;
			bFinish = true;
			StartCoroutine(Kraj());
		}
		int minutes = Mathf.FloorToInt(gameTimer / 60F);
        // Flooring shows 33.5 as "00:33". The display reads "00:00" only once the time has run
        // out.
        int seconds = Mathf.FloorToInt(gameTimer % 60F);
        TM_TIME.text = minutes.ToString().PadLeft(2,'0')+":"+seconds.ToString().PadLeft(2,'0');
	}
	
    void Start()
    {
		StartCoroutine(Odbrojavanje());
		SpojenoKupona = 0;
		PropustenoKupona = 0;
		// Screenshots are saved in this subfolder under Application.persistentDataPath.
		putanjaf = "/PizzaMaker/";
		
		CrtajHome();
    }

    void Update()
	{
		if (bStart && !bFinish)	PodesiVreme();
		if (Input.GetMouseButtonDown(0))
        {
			Ray ray = kamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit))
			{
				if (hit.transform == goLancic.transform)
				{		
					Debug.Log("goLancic");
					close_zadnji = !close_zadnji;
					// Toggling always makes the two values differ, so each tap tweens the menu: to
					// y 485 when opening and to y 1280 when closing.
					if (close_zadnji != f_close_zadnji)
					{
						if (!close_zadnji)
						{
							iTween.MoveTo(goMenu_Zadnji, iTween.Hash("position", new Vector3(1031f,1280f,-7f), "time", 1, "loopType", "none", "delay", 0,"easeType","spring"));	
						
						}
						else
						{
							iTween.MoveTo(goMenu_Zadnji, iTween.Hash("position", new Vector3(1031f,485f,-7f), "time", 1, "loopType", "none", "delay", 0,"easeType","spring"));
						}
						f_close_zadnji = close_zadnji;
						
					}
				}
			}
		}
	}
	
	private void CrtajHome()
	{
		Vector3 wanted1, wanted2;
        Rect rekt1;
           
        wanted1 = kamera.WorldToScreenPoint (new Vector3 (Home_Dugme.transform.GetComponent<Renderer>().bounds.min.x, Home_Dugme.transform.GetComponent<Renderer> ().bounds.max.y, 0));
        wanted2 = kamera.WorldToScreenPoint (new Vector3 (Home_Dugme.transform.GetComponent<Renderer>().bounds.max.x, Home_Dugme.transform.GetComponent<Renderer> ().bounds.min.y, 0));
        // wanted1 is the top-left and wanted2 the bottom-right corner in screen pixels. The rect
        // flips y to top-down GUI coordinates and takes the button's pixel width and height.
        rekt1 = new Rect (wanted1.x, Screen.height - wanted1.y, wanted2.x - wanted1.x, wanted1.y - wanted2.y);

		// Half the button size plus 2 pixels from the right edge and from the bottom of the screen
		// places its center so that the whole button stays in view.
		Vector3 tacka = new Vector3 (Screen.width - (rekt1.width/2)-2, (rekt1.height/2)+2, 1f); // za dno desno
		Vector3 pozicija = kamera.ScreenToWorldPoint (tacka);
		// ScreenToWorldPoint used a depth of 1, so the button's own z is restored.
		pozicija.z = Home_Dugme.transform.position.z;
		Home_Dugme.transform.position = pozicija;
		Home_Dugme.SetActive (true);
	}
	
	private void PressButtonAction(string _btnName)
    {  
		// Names must match exactly; an unknown name does nothing.
		switch(_btnName)
        {  
			case "btnHome":
			{
				Debug.Log("Home dugme");
				Application.LoadLevel("LoadingHome");
                break;
			}
			case "Exit":
			{
				Debug.Log("ExitRate");
				GameObject muzika = GameObject.Find("music");
				// Raises the music back to 0.5 after Kraj lowered it to 0.1.
				iTween.AudioTo(muzika, iTween.Hash("audiosource", music, "volume", 0.5f, "time", 1.0f));
				goRate.SetActive(false);
				StartCoroutine(UpaliZadnjiMenu());
                break;
			}
			case "1.Share":
			{
				Debug.Log("Share");
				StartCoroutine(Dogadjaj("73","Shop"));
				StartCoroutine(Share());
                break;
			}
			case "3.More_Games":
			{
				Debug.Log("More Games");
				StartCoroutine(Dogadjaj("71","Shop"));
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio+Games");
                break;
			}
			case "4.PlayAgain":
			{
				Debug.Log("Start Again");
				StartCoroutine(Dogadjaj("70","Shop"));
				Application.LoadLevel("pizza coupon");
                break;
			}
			case "7.Home":
			{
				Debug.Log("Home");
		    	StartCoroutine(Dogadjaj("72","Shop"));
				Application.LoadLevel("Osnova");
                break;
			}
        }
    }
	
	private IEnumerator UpaliZadnjiMenu()
	{
		// buttonExit blocks a second call during the 0.5 s wait. That call skips the menu and
		// clears the flag.
		if (!buttonExit) 
		{
			buttonExit = true;
			yield return new WaitForSeconds(0.5f);
			goMenu_Zadnji.SetActive(true);
			iTween.MoveTo(goMenu_Zadnji, iTween.Hash("position", new Vector3(1031f,485f,-7f), "time", 1, "loopType", "none", "delay", 0,"easeType","spring"));
			// The menu is in view now, so the first chain tap slides it out.
			close_zadnji = true;
			f_close_zadnji = close_zadnji;
		}
		buttonExit = false;
	}
	
	private IEnumerator Exit()
	{
		yield return new WaitForSeconds(3f);
		goRate.SetActive(false);
		Application.LoadLevel("Osnova");
	}
	
	private IEnumerator Odbrojavanje()
    {
        // Four one-second steps pass before the round starts.
        float time1 = 1.0f;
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
        bStart = true;
        gameStartTime = Time.timeSinceLevelLoad;
		GameObject[] belts = GameObject.FindGameObjectsWithTag("belt");
		foreach (GameObject belt in belts)
        {
			belt.SendMessage("PokreniTraku");
        }
		gameObject.SendMessage("Pokreni",1.0f);
    }
	
	private IEnumerator Kraj()
    {
		// Set here too, so the clock stops even if Kraj is started some other way.
		bFinish = true;
		Debug.Log("times up");
		yield return new WaitForSeconds(0.5f);
		TM_COUNT_DOWN.GetComponent<Renderer>().enabled = true;
		GameObject[] belts = GameObject.FindGameObjectsWithTag("belt");
		foreach (GameObject belt in belts)
        {
			belt.SendMessage("ZaustaviTraku");
        }
		
		gameObject.SendMessage("ZaustaviIteme");
		
		TM_COUNT_DOWN.text = "TIME'S UP!";
        yield return new WaitForSeconds(2.0f);
        TM_COUNT_DOWN.GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds(1.0f);
        TM_TIME.GetComponent<Renderer>().enabled = false;
		StartCoroutine(Dogadjaj("21","Shop"));
		
		
		DugmeLevo.SetActive(false);
		DugmeDesno.SetActive(false);
		
		Debug.Log("SpojenoKupona"+SpojenoKupona);
		// Bands: 0-4 coupons give 1 star, 5-6 give 2, 7-9 give 3, 10-15 give 4 and 16 or more give
		// 5. For example, 8 passes the >4 and >6 checks but not >9, so it gets 3 stars and f_text
		// 1.
		int brZvezdica = 1;
		f_text = 2;
		if(SpojenoKupona>4)
		{
			brZvezdica = 2;
			f_text = 2;
		}
		if(SpojenoKupona>6)
		{
			brZvezdica = 3;
			f_text = 1;
		}
		if(SpojenoKupona>9)
		{
			brZvezdica = 4;
			f_text = 1;
		}
		if(SpojenoKupona>15)
		{
			brZvezdica = 5;
			f_text = 3;
		}
		if(brZvezdica==1)
		{
			// Only a one-star result shows an interstitial.
			StartCoroutine(PozoviCB("jednaZvezdicaShop"));
		}

		// Stores the round's count only when it beats the stored best.
		if(Jezici.br_osvojenih_kupona < SpojenoKupona)
		{
			Jezici.br_osvojenih_kupona = SpojenoKupona;
			PlayerPrefs.SetInt("br_osvojenih_kupona",Jezici.br_osvojenih_kupona);
		}
		StartCoroutine(NacrtajZvezdice(brZvezdica));
		
		GameObject muzika = GameObject.Find("music");
		iTween.AudioTo(muzika, iTween.Hash("audiosource", music, "volume", 0.1f, "time", 1.0f));
		goRate.SetActive(true);
		
		yield return new WaitForSeconds(1.0f);
		Debug.Log("Ukupno Spojeno:"+SpojenoKupona);
		Debug.Log("Ukupno Promaseno:"+PropustenoKupona);
		
		// Adds to a running total: a stored 7 plus 3 stars gives 10.
		PlayerPrefs.SetInt("Igra2",brZvezdica+PlayerPrefs.GetInt("Igra2",0));
    }
	
	IEnumerator NacrtajZvezdice(int brZvezdica)
	{
		yield return new WaitForSeconds(0.5f);
		// Always loops five times, so ZvezdiceRate needs five entries. Stars past brZvezdica stay
		// hidden. Each shown star grows from (2, 0.3, 2) to full size, 0.3 s after the one before.
		for(int i=0; i<5; i++)
		{
			ZvezdiceRate[i].SetActive(false);
			if (i+1<=brZvezdica)
			{
				ZvezdiceRate[i].SetActive(true);
				ZvezdiceRate[i].transform.localScale = new Vector3(2f,0.3f,2f);
				iTween.ScaleTo( ZvezdiceRate[i],iTween.Hash("x", 1f, "y", 1f, "z",1f,"time",1,"easetype","spring"));
				yield return new WaitForSeconds(0.3f);
			}
		}
		eTablaRate.transform.localRotation = Quaternion.identity;
		yield return new WaitForSeconds(0.5f);
		// The text appears only after all stars have animated.
		PrikaziText();
		
	}
	
	void PrikaziText()
	{
		// f_text comes from Kraj: 1 shows good, 2 shows bad and 3 shows excellent.
		if(f_text == 1)
		{
			Good.SetActive(true);
			good_text.SetActive(true);
			iTween.ScaleTo( good_text,iTween.Hash("x", 1.2f, "y", 1f, "z",0.5f,"time",0.2,"easetype","spring"));
			exellent_text.SetActive(false);
			Bad.SetActive(false);
		}
		if(f_text == 2)
		{
			Bad.SetActive(true);
			bad_text.SetActive(true);
			iTween.ScaleTo( bad_text,iTween.Hash("x", 1.2f, "y", 1f, "z",0.5f,"time",0.2,"easetype","spring"));
			Good.SetActive(false);
			good_text.SetActive(false);
			exellent_text.SetActive(false);
		}
		if(f_text == 3)
		{
			Good.SetActive(true);
			exellent_text.SetActive(true);
			iTween.ScaleTo( exellent_text,iTween.Hash("x", 1.2f, "y", 1f, "z",0.5f,"time",0.2,"easetype","spring"));
			good_text.SetActive(false);
		}
	}
	
	public void ZatvoriZadnji()
	{
		// Both flags are cleared, so the next chain tap opens the menu again.
		close_zadnji = false;
		f_close_zadnji = false;
		iTween.MoveTo(goMenu_Zadnji, iTween.Hash("position", new Vector3(1031f,1280f,-7f), "time", 1, "loopType", "none", "delay", 0,"easeType","spring"));	
	}
	
	void SkloniDokSlikas()
	{
		// Moves the menu and help button to local y -5; Vrati puts them back at 8 and 29.
		goMenu_Zadnji.transform.localPosition = new Vector3(goMenu_Zadnji.transform.localPosition.x,-5f,goMenu_Zadnji.transform.localPosition.z);
		Dugme_help.transform.localPosition = new Vector3(Dugme_help.transform.localPosition.x,-5f,Dugme_help.transform.localPosition.z);
		goLancic.SetActive(true);
	}
	
	void Vrati()
	{
		goMenu_Zadnji.transform.localPosition = new Vector3(goMenu_Zadnji.transform.localPosition.x,8f,goMenu_Zadnji.transform.localPosition.z);
		Dugme_help.transform.localPosition = new Vector3(Dugme_help.transform.localPosition.x,29f,Dugme_help.transform.localPosition.z);
		goLancic.SetActive(true);
	}
	
	
	private IEnumerator Share()
	{
		yield return null;
		yield return new WaitForFixedUpdate ();
		// ReadPixels reads what is currently drawn, so it must wait for WaitForEndOfFrame, when
		// the frame is complete.
		yield return new WaitForEndOfFrame ();

		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
		tex.ReadPixels (new Rect (0, 0, width, height), 0, 0);
		yield return null;
		yield return null;
		// ReadPixels fills the texture's CPU-side data; Apply uploads it to the GPU.
		tex.Apply ();
		
		camGlavna.SetActive(true);
		
		byte[] bytes = tex.EncodeToPNG();
		// The PNG bytes already hold the image, so the texture can be destroyed.
		Object.Destroy(tex);
		
		if (!Directory.Exists(Application.persistentDataPath+putanjaf))
		{
			Directory.CreateDirectory(Application.persistentDataPath+putanjaf);
		}
		
		int red_broj = 1;
		string ime = "CPhoto";
		bool exists = true;
		// Finds the first unused number: with CPhoto1.png and CPhoto2.png present, red_broj ends
		// at 3.
		while (exists)
		{
			if (File.Exists(Application.persistentDataPath+putanjaf+ime+red_broj.ToString()+".png"))
			{
   				red_broj++;
			}
			else
			{
   				exists = false;
			}
		}
				
		imefajla = Application.persistentDataPath+putanjaf+ime+red_broj.ToString()+".png";
		
		File.WriteAllBytes(imefajla, bytes);
		Debug.Log(imefajla);
		
		if (!Application.isEditor) 
		{
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){ 
					using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity")) 
					{ 
						// Sends the full path of the saved PNG to the activity's "Share" method,
						// only on a device.
						obj_Activity.Call("Share", new object[] { imefajla }); 
					}	
				}
		}
	}
	
}
