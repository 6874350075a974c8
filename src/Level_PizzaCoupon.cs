/*
 * Builds a coupon-matching level: it loads item textures and stickers from Resources, shuffles
 * them, and lays one coupon per texture across pages spaced 2048 units apart under a single
 * holder. It shuffles again so pizza items arrive in a different order from the coupons. After
 * Pokreni, items spawn one at a time, and each timer hands off to Update, which schedules the
 * next. The page buttons shift the holder and move the indicator dot, and ZaustaviIteme halts all
 * tagged items and coupons by message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class Level_PizzaCoupon : MonoBehaviour
{
	UnityEngine.Object[] textures;
	UnityEngine.Object[] stickers;
	public GameObject PizzaItemPrefab;
	public GameObject CouponPrefab;
	public GameObject EmptyPage;
	public GameObject[] Pages;
	
	GameObject PagesHolder;
	Vector3 start_pos;	
	Vector3 coupon_pos;	

	int kreiranoItema=0;
	int ukupnoItema = 1;
	int pages;
	bool bCreateItem = false;
	/// <summary>
	/// Shared belt speed, which MoveBelt reads once in its Start.
	/// </summary>
	public static int speed = 80;


	enum MovePage {stop,levo,desno};
	MovePage movePage;
	int currentVisiblePage=0;
	void Start()
	{
		start_pos = new Vector3(-40,560,-5);		
		movePage = MovePage.stop;
		textures = Resources.LoadAll("PizzaCoupon/elementi");
		stickers = Resources.LoadAll("PizzaCoupon/Stickers");
		coupon_pos = new Vector3(200,200,-3);		
		ukupnoItema = textures.Length;


		// The first shuffle sets the coupon order; the second reorders the same array, so
		// CreateItem's spawn sequence differs from the coupon layout.
		PromesajIteme();
		CreateCoupons();
		PromesajIteme();
		l = GameObject.Find("btnMoveLeft");
		r = GameObject.Find("btnMoveRight");
		KreirajTacke();

	}

	public GameObject Indikator;
	Vector3[] TACKE_poz;
	Vector3 TACKE_poz_uk;
	public GameObject Tacka_Uk;
	public GameObject Tacka_Isk;
	void KreirajTacke()
	{
		TACKE_poz = new Vector3[textures.Length];
		// Integer division happens before the float conversion: with 11 textures the step is 200,
		// so the dots sit at x -15, 185 and 385.
		float step = 2000/(textures.Length-1);

		for(int i = 0; i < 3; i++)
		{
			
			GameObject go = (GameObject)Instantiate(Tacka_Isk);
			go.transform.parent = Indikator.transform;
			go.transform.localPosition = new Vector3(-15+i*step, 0, 0);
			TACKE_poz[i] = go.transform.localPosition;
		}
		
		tacUK = (GameObject)Instantiate(Tacka_Uk);
		tacUK.transform.parent = Indikator.transform;
		PodesiUklucenuTacku();



	}
	GameObject tacUK;
	
	void PodesiUklucenuTacku()
	{
		// Only the first three pages have a dot, so other page indices leave the active dot where
		// it is.
		if(currentVisiblePage>=0 && currentVisiblePage < 3)
		tacUK.transform.localPosition = TACKE_poz[currentVisiblePage] + Vector3.up;
	}

	void Pokreni()
	{
		bGameStart = true;
		StartCoroutine(CreateItemTimer(0.1f));
	}

	bool bStop;
	void ZaustaviIteme()
	{
		bStop = true;
		GameObject[] items = GameObject.FindGameObjectsWithTag("item");
		Debug.Log("UKUPNO: "+items.Length);
		for(int i = 0; i < items.Length; i++){
			items[i].SendMessage("Zaustavi1");
			Debug.Log("P"+i);
		}			
		GameObject[] kupon = GameObject.FindGameObjectsWithTag("kupon");
		Debug.Log("UKUPNO: "+kupon.Length);
		for(int i = 0; i < kupon.Length; i++){
			kupon[i].SendMessage("Zaustavi");
		}		
	}

	/// <summary>
	/// StartCoroutine runs this body up to the yield at once, so bCreateItem becomes false in the
	/// same frame and Update does not start a second timer. When the wait ends, bCreateItem is set
	/// back to true, which tells Update to schedule the next spawn.
	/// </summary>
	IEnumerator CreateItemTimer(float time1)
	{
		if(kreiranoItema<ukupnoItema)
		{
			bCreateItem = false;
			yield return new WaitForSeconds(time1);
			if(!bStop)
			{
				bCreateItem = true;
				CreateItem();
				kreiranoItema++;
			}
		}
	}
	bool bImaKupona = false;
	void PressButtonAction(string _btnName)
	{
		switch(_btnName)
		{
			case "btnHome":
				Debug.Log("Start page!");
			break;
			
			case "btnMoveLeft":
				if(bImaKupona && !bStop && bGameStart)
				{
					
					movePage = MovePage.levo;
					// Subtracting Vector3.left adds 2048 to x, which brings the previous page into
					// place.
					PagesHolder.transform.position -= Vector3.left*2048f;
					currentVisiblePage--;
					GetComponent<AudioSource>().Play();
					
					PodesiUklucenuTacku();
				}
			break;
					
			case "btnMoveRight":
				if(bImaKupona && !bStop && bGameStart)
				{
					
					movePage = MovePage.levo;
					// This moves the holder 2048 units in negative x, which brings the next page
					// into place.
					PagesHolder.transform.position -= Vector3.right*2048f;
					currentVisiblePage++;
					
					GetComponent<AudioSource>().Play();
					
					PodesiUklucenuTacku();
				}
			break;
		}
	}



	void PromesajIteme()
	{
		int length = textures.Length;
		
		for ( int i = 0; i < 40; i++ )
		{   
			// The integer overload of Random.Range excludes its maximum, so a and b fall within 0
			// to length-1.
			int a = Mathf.FloorToInt(UnityEngine.Random.Range(0,length));
			int b = Mathf.FloorToInt(UnityEngine.Random.Range(0,length));           
			UnityEngine.Object tempGO = textures[a]; 
			textures[a] = textures[b];
			textures[b] = tempGO;
		}
	}
	public static int score = 0;
	
	void CreateCoupons()
	{
		PagesHolder = (GameObject)Instantiate(EmptyPage);
		PagesHolder.transform.position = Vector3.zero;
		PagesHolder.transform.name = "PagesHolder";
		
		int couponOnSinglePage = 10;
		// There are ten coupons per page, rounded up: 23 textures give 3 pages, and j=20 starts
		// page index 2.
		pages = Mathf.CeilToInt((float)textures.Length/couponOnSinglePage);
		int br = 0;
		Pages = new GameObject[pages];
		for(int i = 0; i < pages; i++)
		{
			Pages[i] = (GameObject)Instantiate(EmptyPage);
			Pages[i].transform.position = new Vector3(i*2048,20,-1);
			Pages[i].transform.name = "Page"+(i+1).ToString().PadLeft(2,'0');

			Pages[i].transform.parent = PagesHolder.transform;
		}

		for(int j = 0; j < textures.Length; j++)
		{

			if(j > 0 && j % couponOnSinglePage == 0)
				br++;

			GameObject c_obj = (GameObject)Instantiate(CouponPrefab);
			

			// real is the slot on the current page, from 0 to 9. Slots 0-2 get x 200, 450, 700;
			// slots 3-5 get 1050, 1300, 1550; slots 6-7 go to the lower row at 350, 600; slots 8-9
			// go to the lower row at 1150, 1400.
			int real = j-br*couponOnSinglePage;

			float row = 0;

			float subX_pos = 200+250*real;
			if(real > 2) 
			{
				subX_pos = 300+250*real;								
			}

			if(real >5)
			{
				subX_pos = 100+250*(real-5);
				row = 180;
			}
			
			if(real >7)
			{
				subX_pos = 400+250*(real-5);
				row = 180;
			}


			c_obj.transform.parent = Pages[br].transform;

			c_obj.transform.localPosition = coupon_pos+new Vector3(subX_pos,80-row,0);
			
					
			c_obj.transform.localScale = new Vector3(256,256,1);
			
			Texture2D t2d = textures[j] as Texture2D;
			
			GameObject kid1 = c_obj.transform.FindChild("item_pic").gameObject;
			kid1.GetComponent<Renderer>().material.mainTexture = t2d;
			
			// The coupon name is the texture name prefixed with c, while CreateItem names each
			// item with the bare texture name.
			c_obj.transform.name = "c"+t2d.name;
			
			int idx = Mathf.FloorToInt(UnityEngine.Random.Range(0,stickers.Length));
			
			Texture2D t2ds = stickers[idx] as Texture2D;
			
			GameObject kid2 = c_obj.transform.FindChild("sticker").gameObject;
			kid2.GetComponent<Renderer>().material.mainTexture = t2ds;
			
		}
	}
	
	void CreateItem()
	{
			GameObject c_obj = (GameObject)Instantiate(PizzaItemPrefab);
			float visina = UnityEngine.Random.Range(30,80);
			c_obj.transform.position = start_pos + new Vector3(0,visina,0);
			c_obj.transform.localScale = new Vector3(350,350,200);
			
			// kreiranoItema indexes the shuffled textures in order, so each texture spawns as an
			// item once.
			Texture2D t2d = textures[kreiranoItema] as Texture2D;
			c_obj.GetComponent<Renderer>().material.mainTexture = t2d;
			c_obj.transform.name = t2d.name;

	}
	bool bGameStart;

	GameObject l ;
	GameObject r ;
	
	void Update()
	{       
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("Osnova");
		}
		// Spawning and button placement continue only while objects tagged kupon remain.
		GameObject[] kuponi = GameObject.FindGameObjectsWithTag("kupon");
		bImaKupona = false;
		if(kuponi.Length>0)
		{
			bImaKupona = true;
			if(bCreateItem == true)
			{
				// The extra delay falls linearly with level time: at 11 s it is 1.7, giving a wait
				// of 2.8–3.9 s, and from 48.4 s onward it is 0, giving 1.1–2.2 s.
				float time = 2.2f - Time.timeSinceLevelLoad/22f;
				if(time < 0)
					time = 0;
				float time1 = UnityEngine.Random.Range(1.1f+time,2.2f+time);
		
				StartCoroutine(CreateItemTimer(time1));
			}

			// A y of -1000 moves a button far below the others. The first page keeps only the
			// right button at y 100, the last page keeps only the left one, and middle pages keep
			// both.
			if(currentVisiblePage == 0)
			{
				l.transform.position = new Vector3(250,-1000,-2);
				r.transform.position = new Vector3(1790,100,-2);
				
			}
			else 
			{
				if(currentVisiblePage == pages-1)
				{
					l.transform.position = new Vector3(250,100,-2);
					r.transform.position = new Vector3(1790,-1000,-2);
				}
				else
				{
					l.transform.position = new Vector3(250,100,-2);
					r.transform.position = new Vector3(1790,100,-2);
				}

			}	
		}
			
	
	}

}
