/*
 * Runs the end-of-game menu. A click on goLancic slides the goMenu_Zadnji panel between two
 * positions with iTween. Button names passed to PressButtonAction either load another scene or
 * start one of four screen-capture coroutines. Each capture turns on the capture camera, moves the
 * menu out of view, reads the finished frame, restores the cameras and menu, and writes a PNG
 * under persistentDataPath in the subfolder set by Start. On a device the capture then hands the
 * file path to a method of the current Android activity.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ZadnjiMeni : MonoBehaviour
{
   	
	public Camera kamera;	
	public GameObject[] Dugmici;
	//
	public GameObject cam, camGlavna, Ploca, Maska, Sto, goZadnjiMenu;
	public GameObject goMenu, Testo, Dugme_help;
	
	/// <summary>
	/// Being static, this flag can be read or set from any script. Update and ZatvoriZadnji pair
	/// false with the panel at z 37 and true with the panel at z 0.
	/// </summary>
	public static bool close_zadnji; 
	/// <summary>
	/// The state last applied to the panel. Update starts a tween only when close_zadnji differs
	/// from this value, then syncs the two.
	/// </summary>
	public bool f_close_zadnji; 
	public GameObject goLancic, goMenu_Zadnji, Svetlo;
	
	/// <summary>
	/// imefajla keeps the path of the most recently written file, which is the value sent to the
	/// Android activity.
	/// </summary>
	string imefajla = string.Empty, putanjaf = string.Empty;	


	// -- Poziva Android aktivnost
 	private static IEnumerator Dogadjaj (string dog, string dog2)
	{		
		// The editor has no Android activity, so the Java call is skipped there. With no earlier
		// yield, the call runs at once inside StartCoroutine.
		if(!Application.isEditor)
		{
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity"))
				{
					// Both strings go unchanged to the activity's Java method "Dogadjaj", for
					// example "73" and "Kitchen" for the Share button.
					obj_Activity.Call ("Dogadjaj", dog, dog2 );
				}
			}
		}
		yield break;
	}

	void Start()
	{	
		
			putanjaf = "/PizzaMaker/";			
		

		// The flags start true and equal, so the first goLancic click flips the state to false and
		// tweens the panel to z 37.
		close_zadnji = true;
		f_close_zadnji = close_zadnji;		
	}

	
	void Slikaj()
	{
		Debug.Log("Slikaj BEEEE");
	
	}	

	private IEnumerator Slika()
	{
		Debug.Log("Slikaj");
	
	  yield return new WaitForSeconds (1f);
		

}


	private IEnumerator SlikaCekaj()
	{
	  yield return new WaitForSeconds (1f);
	Dugme_help.SetActive(true);	
	goZadnjiMenu.SetActive(true);
	}

	// --
	void SkloniDokSlikas()
	{
		// Setting y to -5 takes the panel and help button out of the captured view. Vrati restores
		// them to 8 and 29, so those values must match the scene's normal layout.
		goMenu_Zadnji.transform.localPosition = new Vector3(goMenu_Zadnji.transform.localPosition.x, -5, goMenu_Zadnji.transform.localPosition.z);

		Dugme_help.transform.localPosition = new Vector3(Dugme_help.transform.localPosition.x, -5, Dugme_help.transform.localPosition.z);
		goLancic.SetActive(false);
	}
	
	// --
	void Vrati()
	{		
		goMenu_Zadnji.transform.localPosition = new Vector3(goMenu_Zadnji.transform.localPosition.x, 8, goMenu_Zadnji.transform.localPosition.z);

		Dugme_help.transform.localPosition = new Vector3(Dugme_help.transform.localPosition.x, 29, Dugme_help.transform.localPosition.z);
		goLancic.SetActive(true);
	}
	
	// --
	public void ZatvoriZadnji()
	{	
		// Both flags are set false together, so the next goLancic click flips to true, differs
		// from the stored state, and tweens the panel back to z 0.
		close_zadnji = false;
		f_close_zadnji = false;
		iTween.MoveTo (goMenu_Zadnji, iTween.Hash ("position", new Vector3 (0, 9, 37), "time", 1, "loopType", "none", "delay", 0, "easeType", "spring"));		
	}

	// --
	void PressButtonAction(string _btnName)
	{
		Debug.Log(_btnName);
		switch (_btnName) 
		{
		case "1.Share":
			Debug.Log("Share");
			StartCoroutine(Dogadjaj("73", "Kitchen"));
			StartCoroutine(Share());
		break;
			
		case "2.Facebook":
			Debug.Log("Facebook");
			StartCoroutine(Facebook());
			// The flag is saved under the key "f_share_fb" in PlayerPrefs, so it survives
			// restarts.
			Jezici.f_share_fb = 1;
			PlayerPrefs.SetInt("f_share_fb",Jezici.f_share_fb);
			
		break;

		case "3.More_Games":
		
			Debug.Log("More Games");			
			StartCoroutine(Dogadjaj("60", "MoreGames"));
			Application.LoadLevel("MoreGames");		
		break;

		case "4.PlayAgain":
		
			Debug.Log("Start Again");			
			StartCoroutine(Dogadjaj("70", "Kitchen"));
			
				Application.LoadLevel("Kitchen");
			
			// These are static fields of other classes, so values set here stay set through the
			// scene load.
			Kitchen.TrenutnaA = 1; 		Kitchen.DeloviNaS = 0;	Kitchen.DeloviUCiniji = 0;
			Sina_Cinija.Stanje = 1;
			
		break;

		case "5.Save":
			Debug.Log("Save Image");
			StartCoroutine (SaveToSD ());
		break;

		case "6.Wallpapers":
			Debug.Log("Wallpaper");
			StartCoroutine(Wallpaper());
		break;
		
		case "7.Home":
			Debug.Log("Home");
			StartCoroutine(Dogadjaj("72", "Kitchen"));
			Application.LoadLevel("Osnova");
		break;

		}
	}
	
	// -- 
	void Update()
	{    		
			if (Input.GetMouseButtonDown (0))
			{					
				Ray ray = kamera.ScreenPointToRay (Input.mousePosition);

				RaycastHit hit1; 
				// The ray can hit any collider, but only a hit on goLancic's own transform toggles
				// the panel. Clicks on other objects are ignored here.
				if (Physics.Raycast (ray, out hit1) && hit1.transform == goLancic.transform) 
				{					
					Debug.Log("goLancic");
					close_zadnji = !close_zadnji;

					if(close_zadnji != f_close_zadnji)
					{						
						if(close_zadnji == false)							
						{							
							iTween.MoveTo( goMenu_Zadnji, iTween.Hash("position", new Vector3(0f, 9f, 37f), "time", 1, "loopType", "none", "delay", 0, "easeType", "spring"));
						}
						else
						{
							iTween.MoveTo( goMenu_Zadnji, iTween.Hash("position", new Vector3(0f, 9f, 0f), "time", 1, "loopType", "none", "delay", 0, "easeType", "spring"));
						}

						f_close_zadnji = close_zadnji;
					}



				}
	    	}
    }

	// -- Save To Sd
	IEnumerator SaveToSD()
	{
		// Yielding first lets the frame that handled the button press finish before any camera or
		// UI changes.
		yield return null;
		
			cam.SetActive(true);						
			SkloniDokSlikas();
			// The capture must wait for the end of the frame, because ReadPixels copies what has
			// been rendered so far. The wait makes sure the frame read has the capture camera on
			// and the menu moved away.
			yield return new WaitForFixedUpdate();
			yield return new WaitForEndOfFrame();
			int width = Screen.width;
			int height = Screen.height;
			// The texture is screen-sized RGB24 with no mipmaps. For a 1280 by 720 screen, the
			// whole screen from the corner (0,0) is copied.
			Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);				
			tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
			
			yield return null;		
			yield return null;		
			tex.Apply();
			
			// This undoes the camera switch from the start of the coroutine. Main camera back on,
			// capture camera off.
			camGlavna.SetActive(true);
			cam.SetActive(false);
			
			Vrati();
		
			byte[] bytes = tex.EncodeToPNG();
	
			// The PNG bytes are already encoded, so the texture can be freed before the file is
			// written.
			Destroy(tex);
			if(!Directory.Exists(Application.persistentDataPath + putanjaf))	
			{
				Directory.CreateDirectory(Application.persistentDataPath + putanjaf);
			}
			
			// The search takes the first free number. If Photo1.png and Photo2.png exist, the loop
			// ends at 3 and writes Photo3.png.
			int red_broj = 1;
			string ime = "Photo";
			bool exists = true;
			while(exists)
			{				
				if(File.Exists(Application.persistentDataPath + putanjaf + ime +  red_broj.ToString() + ".png"))
				{
					red_broj++;
				}
				else
				{
					exists = false;
				}
			}			
			
			imefajla = Application.persistentDataPath + putanjaf + ime + red_broj.ToString() + ".png";
			File.WriteAllBytes(imefajla, bytes);
			
			Debug.Log(imefajla);

		if(!Application.isEditor)
		{
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity"))
				{
					// The full path goes to the activity's Java method "SaveToSD".
					obj_Activity.Call ("SaveToSD", imefajla );
				}
			}
			
		}
		
	}
	// -- Wallpaper
	IEnumerator Wallpaper()
	{
			yield return null;
			int width = Screen.width;
			int height = Screen.height;
		
			cam.SetActive(true);
							
			SkloniDokSlikas();
			yield return new WaitForFixedUpdate();
			yield return new WaitForEndOfFrame();
			Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);				
			tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
			
			yield return null;		
			yield return null;		
			tex.Apply();
			
			camGlavna.SetActive(true);
			cam.SetActive(false);
			
			Vrati();

			byte[] bytes = tex.EncodeToPNG();
	
			Destroy(tex);
			if(!Directory.Exists(Application.persistentDataPath + putanjaf))	
			{
				Directory.CreateDirectory(Application.persistentDataPath + putanjaf);
			}
			 
			string ime = "Wallpaper";			

			// A fixed name is used, so each wallpaper capture overwrites the previous
			// Wallpaper.png.
			imefajla = Application.persistentDataPath + putanjaf + ime + ".png";
			File.WriteAllBytes(imefajla, bytes);
			
			Debug.Log(imefajla);

		if(!Application.isEditor)
		{
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity"))
				{
					// The path goes to the activity's Java method "wallpaper".
					obj_Activity.Call ("wallpaper", imefajla );
				}
			}
			
		}
	}
	
	// -- Share 
	IEnumerator Share()
	{
			yield return null;

			cam.SetActive(true);
			
			SkloniDokSlikas();
			
			yield return new WaitForFixedUpdate();
			yield return new WaitForEndOfFrame();
			int width = Screen.width;
			int height = Screen.height;
			Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);				
			tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
			
			yield return null;		
			yield return null;		
			tex.Apply();
			
			camGlavna.SetActive(true);
			cam.SetActive(false);
			
			Vrati();

			byte[] bytes = tex.EncodeToPNG();
	
			Destroy(tex);
			if(!Directory.Exists(Application.persistentDataPath + putanjaf))	
			{
				Directory.CreateDirectory(Application.persistentDataPath + putanjaf);
			}
			
			int red_broj = 1;
			// The "CPhoto" prefix numbers shared captures apart from saved "Photo" files, using
			// the same first-free-number search.
			string ime = "CPhoto";
			bool exists = true;
			while(exists)
			{				
				if(File.Exists(Application.persistentDataPath + putanjaf + ime +  red_broj.ToString() + ".png"))
				{
					red_broj++;
				}
				else
				{
					exists = false;
				}
			}			
			
			imefajla = Application.persistentDataPath + putanjaf + ime +  red_broj.ToString() + ".png";
			File.WriteAllBytes(imefajla, bytes);
			
			Debug.Log(imefajla);
		
		if(!Application.isEditor)
		{
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity"))
				{
					// The path goes to the activity's Java method "Share".
					obj_Activity.Call ("Share", imefajla );
				}
			}
		}
	}

	// -- Facebook
	IEnumerator Facebook()
	{
			yield return null;

			cam.SetActive(true);
			
			SkloniDokSlikas();
			
			yield return new WaitForFixedUpdate();
			yield return new WaitForEndOfFrame();
			int width = Screen.width;
			int height = Screen.height;
			Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);				
			tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
			
			yield return null;		
			yield return null;		
			tex.Apply();
			
			camGlavna.SetActive(true);
			cam.SetActive(false);
			
			Vrati();

			byte[] bytes = tex.EncodeToPNG();		
			
			Destroy(tex);
			if(!Directory.Exists(Application.persistentDataPath + putanjaf))	
			{
				Directory.CreateDirectory(Application.persistentDataPath + putanjaf);
			}
			
			string ime = "Facebook";
			
			// The fixed name means each call replaces Facebook.png. imefajla is updated only after
			// the write succeeds.
			File.WriteAllBytes(Application.persistentDataPath + putanjaf + ime + ".png", bytes);
			Debug.Log(Application.persistentDataPath + putanjaf + ime + ".png");
			imefajla = Application.persistentDataPath + putanjaf + ime + ".png";

		if(!Application.isEditor)
		{
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity"))
				{
					// The path goes to the activity's Java method "facebook".
					obj_Activity.Call ("facebook", imefajla );
				}
			}
		}
	}	
}
