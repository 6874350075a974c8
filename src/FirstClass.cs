/*
 * Drives a Unity main-menu scene where a ray from each left click picks one of four scene objects.
 * Three of them record the chosen destination in static flags, open an instruction window with a
 * matching picture and shift goScene up, so a play button can later load that destination's
 * loading scene after half a second; the fourth loads its scene directly. On a start with a game
 * score of 0, an intro sequence plays with the destination colliders disabled, and tapping its
 * texts skips ahead. Achievement and badge pop-ups are shown briefly from flags on Jezici, and
 * many taps are reported to the Android activity through Dogadjaj.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FirstClass : MonoBehaviour{

	public Camera kamera;
	public GameObject[] Scene;
	public GameObject[] Prozor;
	public GameObject kitchen_text,shop_text,academy_text;
	public GameObject goScene,MeniDugme,AchDugme,Instrukcije;
	
	/// <summary>
	/// Only ucitana_igra is initialised to true; the other three start false. Being static, they
	/// keep their values when this scene is loaded again, so clearing ucitana_igra in Start keeps
	/// the intro from replaying in the same run.
	/// </summary>
	public static  bool kuhinja,shop,academy,ucitana_igra = true;
	
	/// <summary>
	/// menjaj_slike lets a running pizza-picture loop stop. krug_slika counts the loops started, so
	/// an older loop quits once a newer one begins.
	/// </summary>
	bool menjaj_slike,menjaj_usta;
	int krug_slika;
	
	public GameObject goUvod,prva_slika,druga_slika,treca_slika,hiljadu_zvezdica;
	public GameObject text1,text2,text3,text4,text5;
	
	public GameObject CollShop,CollAcademy,CollMoreGames,CollKitchen;
	
	public GameObject Usta;
	
	public GameObject goAch_Unlock ;
	
	/// <summary>
	/// Intro step from 0 to 5, advanced both by the Uvod coroutine and by taps on the intro texts.
	/// </summary>
	public int br_uvod = 0;
	public GameObject goBedz_unlock ;
	public GameObject bedz ;
	
	//Tap Tap new
	public GameObject PlayBtn,PlayBtnVidljivo;
	//Tap Tap new
	
	//Android
	private static IEnumerator Dogadjaj(string dog,string dog2){
		// After a 0.01 s wait, outside the editor, calls the Java method Dogadjaj on Unity's
		// current Android activity with both strings; in the editor nothing is sent. The using
		// blocks dispose both JNI wrappers.
		yield return new WaitForSeconds(0.01f);
		if(!Application.isEditor){
			using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
				using(AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity")){
					obj_Activity.Call("Dogadjaj",dog,dog2);
				}
				
			}
			
		}
	}
	//Android
	
	IEnumerator PozoviCB(){
		//CB
		int cb_jednom = PlayerPrefs.GetInt("cb_jednom",0);cb_jednom++;
		// The counter lives in PlayerPrefs, so it keeps growing across scene loads and app runs
		// rather than resetting with this object.
		PlayerPrefs.SetInt("cb_jednom",cb_jednom);
		
		if(cb_jednom == 1 && !Application.isEditor){
		}
		yield return null;
	}
	
	/// <summary>
	/// The camera is messaged first, then the intro is chosen: a game score of 0 with ucitana_igra
	/// still true plays the intro and clears the flag, otherwise the intro root is hidden.
	/// </summary>
	void Start(){
		
		Debug.Log("ucitana_igra" + ucitana_igra);
		
		kamera.SendMessage("f_ZvezdiceRate");

		br_uvod = 0;
		
		Debug.Log(GuiClass.game_score);
		if(GuiClass.game_score == 0 && ucitana_igra){
			ucitana_igra = false;
			StartCoroutine(Dogadjaj("1","Uvod"));
			//Uvod
			StartCoroutine(Uvod());
			//Uvod
		}else{
			goUvod.SetActive(false);
		}
		
		kuhinja = shop = false;	
		menjaj_slike = menjaj_usta = true;
		
		//Acivment
		StartCoroutine(PrikaziAcivment());
		//Acivment
		
		//Test AD
		StartCoroutine(TestADCV4VC());
		//Test AD
		
		//CB
		StartCoroutine(PozoviCB());
		//CB
		
		
	}
	
	//Test AD
	IEnumerator TestADCV4VC(){
		// Waits one second after the scene starts, then outside the editor calls
		// Adtools_3.DaLiImaVideo.
		yield return new WaitForSeconds(1f);
		if(!Application.isEditor){
			Adtools_3.DaLiImaVideo();
		}
		
		yield return null;
		
	}
	//Test AD
	//Acivment
	
	 IEnumerator PrikaziAcivment(){
		// Runs TestAcivment on the camera's scripts, then after 0.2 s shows the achievement pop-up
		// for 3 s if Jezici.f_acivment is set, and finally chains to the badge check.
		kamera.SendMessage("TestAcivment");
		
		yield return new WaitForSeconds(0.2f);
		
		if(Jezici.f_acivment){
			goAch_Unlock.SetActive(true);
			StartCoroutine(UgasigoAch_Unlock());
		}
		
		StartCoroutine(PrikaziAcivmentBedzevi());
		
	}
	
	IEnumerator PrikaziAcivmentBedzevi(){
		Debug.Log("PrikaziAcivmentBedzevi " + Jezici.f_acivment_bedz);
		
		yield return new WaitForSeconds(0.2f);
		
		if(Jezici.f_acivment_bedz){
			goBedz_unlock.SetActive(true);
			StartCoroutine(UgasigoBedz_unlock());
		}
		
		// The badge texture is loaded even when no pop-up is shown: for Jezici.int_ach_bedz = 3
		// the path is Bedzevi/bedz-3. If no such resource exists, the "as" cast gives null and
		// that null becomes the material's texture.
		Texture texture = Resources.Load("Bedzevi/bedz-" + Jezici.int_ach_bedz) as Texture;
		bedz.GetComponent<Renderer>().material.mainTexture = texture;
		
	}

	IEnumerator UgasigoBedz_unlock(){
		Debug.Log("U enumeratoru UgasigoBedz_unlock");
		yield return new WaitForSeconds(3f);
		// Hides the badge pop-up three seconds after it appeared; UgasigoAch_Unlock below does the
		// same for goAch_Unlock.
		goBedz_unlock.SetActive(false);
	}
	IEnumerator UgasigoAch_Unlock(){
		Debug.Log("U enumeratoru");
		yield return new WaitForSeconds(3f);
		goAch_Unlock.SetActive(false);
	}
	//Acivment
	
	void PressButtonAction(string _btnName){
		
		Debug.Log(_btnName);
		// Only "Exit" is handled. It undoes a destination tap from Update: it re-enables the menu
		// and achievement colliders, hides the window that holds Prozor[0], and returns goScene to
		// local y 0.
		switch (_btnName){
			case "Exit":
				Debug.Log("Exit btn");
				MeniDugme.GetComponent<Collider>().enabled = true;
				AchDugme.GetComponent<Collider>().enabled = true;
				Prozor[0].transform.parent.gameObject.SetActive(false);
				goScene.transform.localPosition = new Vector3(goScene.transform.localPosition.x,0,goScene.transform.localPosition.z);
				break;
		}
	}

	//Loding Kitchen
	IEnumerator LoadingKitchen(){
		// Each loader waits half a second before loading its scene by name.
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("LoadingK");
	}
	//Loding Kitchen
	
	//Loding Shop
	IEnumerator LoadingShop(){
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("LoadingS");
	}
	//Loding Shop
	//Loding Academy
	IEnumerator LoadingAcademy(){
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("LoadingA");
	}
	//Loding Academy
	
	//Uvod
	IEnumerator Uvod(){
		
		// The four destination colliders stay off during the intro so only the intro texts
		// respond. They come back at the end of this coroutine or when text5 is tapped.
		CollShop.GetComponent<Collider>().enabled = false;
		CollAcademy.GetComponent<Collider>().enabled = false;
		CollMoreGames.GetComponent<Collider>().enabled = false;
		CollKitchen.GetComponent<Collider>().enabled = false;
		
		//blok 1
		if(br_uvod == 0){
		// Each block sets br_uvod to its own step before waiting, and the next block runs only if
		// br_uvod equals that step. If text1 is tapped during this 5 s wait, Update shows text2;
		// when the wait ends, this block hides text1 and block 2 starts.
		br_uvod = 1;
		goUvod.SetActive(true);
		StartCoroutine(IEUsta());
		text1.SetActive(true);
		
		yield return new WaitForSeconds(5f);
		text1.SetActive(false);
		}
		//blok 1
		
		//blok 2
		if(br_uvod == 1){
		br_uvod = 2;
		text2.SetActive(true);
		yield return new WaitForSeconds(5f);
		text2.SetActive(false);
		}
		//blok 2
		
		//blok 3
		if(br_uvod == 2){
		br_uvod = 3;	
		text3.SetActive(true);
		yield return new WaitForSeconds(1f);
		if(br_uvod == 2){
		hiljadu_zvezdica.SetActive(true);
		yield return new WaitForSeconds(4f);
		}
		text3.SetActive(false);
		hiljadu_zvezdica.SetActive(false);	
		}
		//blok 3
		
		//blok 4
		if(br_uvod == 3){
		br_uvod = 4;	
		text4.SetActive(true);
		yield return new WaitForSeconds(2f);
		if(br_uvod == 3){
		prva_slika.SetActive(true);
		yield return new WaitForSeconds(2f);
			if(br_uvod == 3){
			druga_slika.SetActive(true);
			yield return new WaitForSeconds(2f);
				if(br_uvod == 3){
				treca_slika.SetActive(true);
				yield return new WaitForSeconds(2f);
					}
				}
			}
		text4.SetActive(false);
		prva_slika.SetActive(false);
		druga_slika.SetActive(false);
		treca_slika.SetActive(false);
		}
		//blok 4
		
		//blok 5
		if(br_uvod == 4){
		br_uvod = 5;
		text5.SetActive(true);
		yield return new WaitForSeconds(4f);
		text5.SetActive(false);
		goUvod.SetActive(false);
		}
		//blok 5
		
		CollShop.GetComponent<Collider>().enabled = true;
		CollAcademy.GetComponent<Collider>().enabled = true;
		CollMoreGames.GetComponent<Collider>().enabled = true;
		CollKitchen.GetComponent<Collider>().enabled = true;
		
	}
	//Uvod
	
	//Usta
	IEnumerator IEUsta(){
		// After 1 s, alternates the mouth texture between Usta/1 and Usta/2 every half second for
		// as long as menjaj_usta stays true.
		menjaj_usta = true;
		
		yield return new WaitForSeconds(1f);
		
		while(menjaj_usta){
		for (int i = 1; i < 3; i++){
		Texture texture = Resources.Load("Usta/" + i) as Texture;
		Usta.GetComponent<Renderer>().material.mainTexture = texture;
		yield return new WaitForSeconds(0.5f);
			}
		
		}	
		
		
	}
	//Usta
	//Menjam slike u Instrukcijama
	IEnumerator SlikeInstrukcije(int inst){
		// Clearing menjaj_slike first makes any pizza loop still running stop at its next check.
		// Case 1 sets it again and takes a new round number: a first Kitchen tap makes krug_slika
		// 1, and a second makes it 2, so the first loop sees 1 ≠ 2 and exits after its current
		// wait.
		menjaj_slike = false;
		
		switch(inst){
		
			case 0://Shop
				Texture texture = Resources.Load("Instrukcije/shop") as Texture;
				Instrukcije.GetComponent<Renderer>().material.mainTexture = texture;
			break;
			
			case 1://Pica
				menjaj_slike = true;
				int moj_krug = ++krug_slika;
				texture = Resources.Load("Instrukcije/Pizza/1") as Texture;
				Instrukcije.GetComponent<Renderer>().material.mainTexture = texture;
				// The loop keeps swapping between Pizza/1 and Pizza/2 every 2 seconds until
				// another tap clears menjaj_slike or starts a newer loop.
				while(menjaj_slike && moj_krug == krug_slika){
					
				for(int i = 1; i < 3; i++){
					texture = Resources.Load("Instrukcije/Pizza/" + i) as Texture;
					if(menjaj_slike && moj_krug == krug_slika){
						Instrukcije.GetComponent<Renderer>().material.mainTexture = texture;
						yield return new WaitForSeconds(2f);
						}
					}
				}
			break;
			
			case 2://Academy
				texture = Resources.Load("Instrukcije/dots") as Texture;
				Instrukcije.GetComponent<Renderer>().material.mainTexture = texture;
			break;
			
		}
		
	}
	
	//Loding More Games
	IEnumerator LoadingMoreGames(){
		yield return new WaitForSeconds(0.5f);
		// More Games skips the instruction window and goes straight to its loading scene.
		Application.LoadLevel("LoadingMG");
	}
	//Loding More Games
	
	void Update(){
		
		if(Input.GetMouseButtonDown(0)){
			// Only the first collider the ray hits is compared against the scene objects, intro
			// texts and play buttons, so a click acts on a single target.
			Ray myRay =  kamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			if(Physics.Raycast(myRay, out hit)){
				//ShoP <3
				if(hit.transform == Scene[0].transform){
					Debug.Log("Shop");
					//Android
					StartCoroutine(Dogadjaj("60","Shop"));
					//Android
					shop = true; kuhinja = academy = false;
					// Shop and Academy clear menjaj_slike so that a pizza loop from an earlier
					// Kitchen tap stops.
					menjaj_slike = false;
					StartCoroutine(SlikeInstrukcije(0));
					MeniDugme.GetComponent<Collider>().enabled = false;
					AchDugme.GetComponent<Collider>().enabled = false;
					kitchen_text.SetActive(false);
					shop_text.SetActive(true);
					academy_text.SetActive(false);
					Prozor[0].transform.parent.gameObject.SetActive(true);
					// Shifting goScene to local y 200 is undone by the Exit button, which puts it
					// back at 0.
					goScene.transform.localPosition = new Vector3(goScene.transform.localPosition.x,200,goScene.transform.localPosition.z);
				}	
				if(hit.transform == Scene[1].transform){
					Debug.Log("Kitchen");
					//Android
					StartCoroutine(Dogadjaj("60","Kitchen"));
					//Android
					kuhinja = true; shop = false; academy = false;
					menjaj_slike = true;
					StartCoroutine(SlikeInstrukcije(1));
					MeniDugme.GetComponent<Collider>().enabled = false;
					AchDugme.GetComponent<Collider>().enabled = false;
					kitchen_text.SetActive(true);
					shop_text.SetActive(false);
					academy_text.SetActive(false);
					Prozor[0].transform.parent.gameObject.SetActive(true);
					goScene.transform.localPosition = new Vector3(goScene.transform.localPosition.x,200,goScene.transform.localPosition.z);
				}
				
				if(hit.transform == Scene[2].transform){
					Debug.Log("MoreGames");
					//Android
					StartCoroutine(Dogadjaj("60","MoreGames"));
					//Android
					StartCoroutine(LoadingMoreGames());
				}	
				
				if(hit.transform == Scene[3].transform){
					Debug.Log("Academy");
					//Android
					StartCoroutine(Dogadjaj("60","Academy"));
					//Android
					kuhinja = false; shop = false; academy = true;
					menjaj_slike = false;
					StartCoroutine(SlikeInstrukcije(2));
					MeniDugme.GetComponent<Collider>().enabled = false;
					AchDugme.GetComponent<Collider>().enabled = false;
					kitchen_text.SetActive(false);
					shop_text.SetActive(false);
					academy_text.SetActive(true);
					Prozor[0].transform.parent.gameObject.SetActive(true);
					goScene.transform.localPosition = new Vector3(goScene.transform.localPosition.x,200,goScene.transform.localPosition.z);
					
				}	
				//ShoP <3
				
				//Uvod
				if(hit.transform == text1.transform){
					Debug.Log("text1");
					// A tap moves br_uvod to the tapped text's step and shows the next text. The
					// waiting Uvod block then finds a different step, and it and the blocks after
					// it follow the new value.
					br_uvod = 1;
					text1.SetActive(false);
					text2.SetActive(true);
				}
				if(hit.transform == text2.transform){
					Debug.Log("text2");
					br_uvod = 2;
					text2.SetActive(false);
					text3.SetActive(true);
					hiljadu_zvezdica.SetActive(true);
				}
				if(hit.transform == text3.transform){
					Debug.Log("text3");
					br_uvod = 3;
					text3.SetActive(false);
					hiljadu_zvezdica.SetActive(false);
					text4.SetActive(true);
					prva_slika.SetActive(true);
					druga_slika.SetActive(true);
					treca_slika.SetActive(true);
				}
				if(hit.transform == text4.transform){
					Debug.Log("text4");
					br_uvod = 4;
					text4.SetActive(false);
					prva_slika.SetActive(false);
					druga_slika.SetActive(false);
					treca_slika.SetActive(false);
					text5.SetActive(true);
				}
				if(hit.transform == text5.transform){
					Debug.Log("text5");
					br_uvod = 5;
					// Tapping text5 ends the intro at once, hiding its root and restoring the
					// colliders that Uvod disabled.
					goUvod.SetActive(false);
					
					CollShop.GetComponent<Collider>().enabled = true;
					CollAcademy.GetComponent<Collider>().enabled = true;
					CollMoreGames.GetComponent<Collider>().enabled = true;
					CollKitchen.GetComponent<Collider>().enabled = true;
				}	
				
				//Uvod
				
				//Tap Tap new
				
				
				if(hit.transform == PlayBtn.transform){
					// The flag set by the last destination tap picks both the reported name and
					// the scene to load. If no flag is set, nothing loads.
					Debug.Log("Play btn");
					//Android
					if(kuhinja){
					StartCoroutine(Dogadjaj("61","Kitchen"));
					StartCoroutine(LoadingKitchen());
					}
					if(shop){
					StartCoroutine(Dogadjaj("61","Shop"));	
					StartCoroutine(LoadingShop());
					}
					if(academy){
					StartCoroutine(Dogadjaj("61","Academy"));	
					StartCoroutine(LoadingAcademy());
					}				
					//Android
				}
				
				// The visible play button behaves exactly like PlayBtn.
				if(hit.transform == PlayBtnVidljivo.transform){
					Debug.Log("Play button vidljivo");
					//Android
					if(kuhinja){	
					StartCoroutine(Dogadjaj("61","Kitchen"));
					StartCoroutine(LoadingKitchen());
					}
					if(shop){
					StartCoroutine(Dogadjaj("61","Shop"));	
					StartCoroutine(LoadingShop());
					}
					if(academy){
					StartCoroutine(Dogadjaj("61","Academy"));	
					StartCoroutine(LoadingAcademy());
					}				
					//Android
				}
					
					//Tap Tap new
				
			}
		}
		
	}
	
	

	
}
