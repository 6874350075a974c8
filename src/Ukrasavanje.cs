/*
 * Drives the pizza decoration menu: on each left click that Kitchen.ne_klikici does not block, it
 * raycasts from the camera and compares the hit with its buttons. The main panel has two pages:
 * category buttons on the first, and outbound links plus a scene switch on the second. Choosing a
 * category hides the panel, shows goMeni with that category's texture and activates the matching
 * Pizza group. Groups with a nonzero next_pages entry are paged by the two-digit number at the
 * start of each child's name, and TouchPizza.IzabraniMeni carries the chosen category from click
 * to click. Close and PlavaTrakica slide the whole menu in and out with iTween, keeping
 * Kitchen.close_menu and f_close_menu in step.
 */
using UnityEngine;
using System.Collections;

public class Ukrasavanje : MonoBehaviour {

	public AudioSource 	za_dugmice;
	public Camera		kamera;
	public GameObject Skripta;
	/// <summary>
	/// Entries 0–5 are the category buttons and 6–9 the second-page buttons, so at least ten
	/// entries are needed because the loops and Update index up to 9. The parent of entry 0 is the
	/// main panel whose texture and active state are switched.
	/// </summary>
	public GameObject[] Meni_glavni;
	/// <summary>
	/// One item container per category, indexed like Meni_glavni 0–5; each child's name must start
	/// with two digits so RedniBroj can place it on a page.
	/// </summary>
	public GameObject[] Pizza;

	public GameObject goMeni;
	public GameObject goMeniBack;

	public GameObject goBack;
	public GameObject goNext;
	public GameObject goBack2;
	public GameObject goNext2;

	public GameObject goBack_glavna;
	public GameObject goNext_glavna;

	public GameObject Close;

	public GameObject goMeniUkrasavanje;
	public GameObject animMeniUkrasavanje;
	public GameObject Daska;
	public GameObject Tanjir;
	public GameObject Testo;
	public GameObject Ploca;
	public GameObject eObj;
	/// <summary>
	/// Items per page for each category; 0 means the category is not paged, and SelectMeniBr then
	/// leaves the active state of its children as it finds it.
	/// </summary>
	int[] next_pages;
	bool druga_strana;
	/// <summary>
	/// Static mirror of Kitchen.close_menu, copied again after every open or close.
	/// </summary>
	public 	static bool f_close_menu;
	public int ukrasi_meni;

	public GameObject PlavaTrakica;
	public GameObject goMeni_Glavni;

	public GameObject ZutaTrakica;

	/// <summary>
	/// Position of animMeniUkrasavanje captured just before an opening tween, so ZatvoriMeni can
	/// move it back there.
	/// </summary>
	private Vector3 start_poz;

	private void Start()
	{
		next_pages = new int[6];
		next_pages [0] = 0;
		next_pages [1] = 0;
		next_pages [2] = 0;
		// Only categories 3 and 4 are paged, with 12 and 9 items per page.
		next_pages [3] = 12;
		next_pages [4] = 9;
		next_pages [5] = 0;
		
		druga_strana = false;
		

		// The menu starts on the first main page: categories visible, second-page buttons hidden.
		goBack_glavna.SetActive (false);
		goNext_glavna.SetActive (true);
		
		for (int i = 0; i < 6; i++) {
			Meni_glavni[i].SetActive (true);
		}
		
		for (int i = 6; i < 10; i++) {
			Meni_glavni[i].SetActive (false);
		}


		f_close_menu = Kitchen.close_menu;
		ukrasi_meni = -1;

	}

	/// <summary>
	/// Reads the page number from the first two characters of the name, so a name starting "05"
	/// gives 5. A name shorter than two characters makes Substring throw
	/// ArgumentOutOfRangeException, and non-digit characters make int.Parse throw FormatException.
	/// </summary>
	private int RedniBroj(GameObject deo)	{
		return int.Parse(deo.name.Substring(0,2));
	}

	/// <summary>
	/// Each Sacekaj coroutine turns off the colliders of fixed children of one category for 0.2 s
	/// and then turns them back on; Update starts it right after SelectMeniBr(i, true). The
	/// GetChild indices are hierarchy positions, not the name numbers RedniBroj reads.
	/// </summary>
	private IEnumerator Sacekaj()
	{
		Pizza [0].transform.GetChild (0).gameObject.GetComponent<Collider> ().enabled = false;
		yield  return new WaitForSeconds(.2f);
		Pizza [0].transform.GetChild (0).gameObject.GetComponent<Collider> ().enabled = true;
		Debug.Log ("sacekja");
	}

	private IEnumerator Sacekaj1()
	{
		Pizza [1].transform.GetChild (2).gameObject.GetComponent<Collider> ().enabled = false;
		yield  return new WaitForSeconds(.2f);
		Pizza [1].transform.GetChild (2).gameObject.GetComponent<Collider> ().enabled = true;
		Debug.Log ("0sir0" + Pizza [1].transform.GetChild (2).gameObject);
	}

	private IEnumerator Sacekaj2()
	{
		Pizza [2].transform.GetChild (3).gameObject.GetComponent<Collider> ().enabled = false;
		yield  return new WaitForSeconds(.2f);
		Pizza [2].transform.GetChild (3).gameObject.GetComponent<Collider> ().enabled = true;
		Debug.Log ("0meso0" + Pizza [2].transform.GetChild (3).gameObject);
	}

	private IEnumerator Sacekaj3()
	{
		// These colliders are switched back on after the wait even if the paging logic has since
		// left these children inactive.
		Pizza [3].transform.GetChild (4).gameObject.GetComponent<Collider> ().enabled = false;
		Pizza [3].transform.GetChild (5).gameObject.GetComponent<Collider> ().enabled = false;

		Pizza [3].transform.GetChild (7).gameObject.GetComponent<Collider> ().enabled = false;
		Pizza [3].transform.GetChild (8).gameObject.GetComponent<Collider> ().enabled = false;

		Pizza [3].transform.GetChild (17).gameObject.GetComponent<Collider> ().enabled = false;
		Pizza [3].transform.GetChild (18).gameObject.GetComponent<Collider> ().enabled = false;

		Pizza [3].transform.GetChild (20).gameObject.GetComponent<Collider> ().enabled = false;
		Pizza [3].transform.GetChild (21).gameObject.GetComponent<Collider> ().enabled = false;

		yield  return new WaitForSeconds(.2f);
		Pizza [3].transform.GetChild (4).gameObject.GetComponent<Collider> ().enabled = true;
		Pizza [3].transform.GetChild (5).gameObject.GetComponent<Collider> ().enabled = true;

		Pizza [3].transform.GetChild (7).gameObject.GetComponent<Collider> ().enabled = true;
		Pizza [3].transform.GetChild (8).gameObject.GetComponent<Collider> ().enabled = true;

		Pizza [3].transform.GetChild (17).gameObject.GetComponent<Collider> ().enabled = true;
		Pizza [3].transform.GetChild (18).gameObject.GetComponent<Collider> ().enabled = true;

		Pizza [3].transform.GetChild (20).gameObject.GetComponent<Collider> ().enabled = true;
		Pizza [3].transform.GetChild (21).gameObject.GetComponent<Collider> ().enabled = true;
		Debug.Log ("0povrce0-" + Pizza [3].transform.GetChild (4).gameObject + Pizza [3].transform.GetChild (5).gameObject + Pizza [3].transform.GetChild (7).gameObject + Pizza [3].transform.GetChild (8).gameObject);
	}

	private IEnumerator Sacekaj4()
	{
		Pizza [4].transform.GetChild (11).gameObject.GetComponent<Collider> ().enabled = false;
		Pizza [4].transform.GetChild (12).gameObject.GetComponent<Collider> ().enabled = false;
		yield  return new WaitForSeconds(.2f);
		Pizza [4].transform.GetChild (11).gameObject.GetComponent<Collider> ().enabled = true;
		Pizza [4].transform.GetChild (12).gameObject.GetComponent<Collider> ().enabled = true;
		Debug.Log ("0zacini0-" + Pizza [4].transform.GetChild (11).gameObject + Pizza [4].transform.GetChild (12).gameObject);
	}

	private IEnumerator Sacekaj5()
	{
		Pizza [5].transform.GetChild (6).gameObject.GetComponent<Collider> ().enabled = false;
		Pizza [5].transform.GetChild (8).gameObject.GetComponent<Collider> ().enabled = false;
		yield  return new WaitForSeconds(.2f);
		Pizza [5].transform.GetChild (6).gameObject.GetComponent<Collider> ().enabled = true;
		Pizza [5].transform.GetChild (8).gameObject.GetComponent<Collider> ().enabled = true;
	}
	
	/// <summary>
	/// Switches from the main panel to category i. When upali_kolajder is false, the items on the
	/// first page are shown but cannot be clicked.
	/// </summary>
	void SelectMeniBr(int i, bool upali_kolajder)
	{
		// All paging arrows are hidden first; only goNext is turned back on, and only for a paged
		// category.
		goNext.SetActive (false);
		goBack.SetActive (false);
		goBack2.SetActive (false);
		goNext2.SetActive (false);

		goMeni.SetActive (true);

		Meni_glavni [0].transform.parent.gameObject.SetActive (false);

		// For i = 3 this loads "Menu/menu-3"; the as-cast yields null if the asset is not a
		// Texture.
		Texture tex = Resources.Load ("Menu/menu-" + i) as Texture;
		goMeni.GetComponent<Renderer>().material.mainTexture = tex;


		for(int j = 0; j < 6; j++)
		{
			Pizza[j].SetActive(false);
			// Builds page one of a paged category, showing children numbered up to n and hiding
			// the rest. With n = 12, a child named "12…" is shown and "13…" is hidden. Collider
			// state is set only on the shown children.
			if (j == i && next_pages[i] > 0)
			{
				goNext.SetActive (true);
					for (int k = 0; k < Pizza[j].transform.childCount; k++)
					{
						if (RedniBroj(Pizza[j].transform.GetChild(k).gameObject) <= next_pages[i])
						{
							Pizza[j].transform.GetChild(k).gameObject.SetActive(true);
							Pizza[j].transform.GetChild(k).gameObject.GetComponent<Collider> ().enabled = upali_kolajder;
						}
						else 
						{
							Pizza[j].transform.GetChild(k).gameObject.SetActive(false);
						}
					}
				
			}
				
				
		}
		
		// Activated after the loop because the loop deactivates every group, including the chosen
		// one.
		Pizza[i].SetActive(true);
		
	}


	/// <summary>
	/// Returns the main panel to its first page: it swaps the panel texture and shows category
	/// buttons 0–5 instead of buttons 6–9.
	/// </summary>
	void f_goBack_glavna()
	{
		goBack_glavna.SetActive (false);
		goNext_glavna.SetActive (true);

		Texture tex = Resources.Load ("Menu/menu-glavni") as Texture;
		Meni_glavni [0].transform.parent.gameObject.GetComponent<Renderer> ().material.mainTexture = tex;


		for (int i = 0; i < 6; i++) {
			Meni_glavni[i].SetActive (true);
		}

		for (int i = 6; i < 10; i++) {
			Meni_glavni[i].SetActive (false);
		}


	}

	/// <summary>
	/// Shows the second main page, the mirror of f_goBack_glavna.
	/// </summary>
	void f_goNext_glavna()
	{
		goBack_glavna.SetActive (true);
		goNext_glavna.SetActive (false);

		Texture tex = Resources.Load ("Menu/menu-glavni1") as Texture;
		Meni_glavni [0].transform.parent.gameObject.GetComponent<Renderer> ().material.mainTexture = tex;
		

		for (int i = 0; i < 6; i++) {
			Meni_glavni[i].SetActive (false);
		}
		
		for (int i = 6; i < 10; i++) {
			Meni_glavni[i].SetActive (true);
		}
	}

	void Update () 
	{
		// Acts only on the frame the left button goes down; one raycast serves every button test
		// below.
		if (!Kitchen.ne_klikici && Input.GetMouseButtonDown(0))
		{
			Ray ray = kamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			
			if (Physics.Raycast(ray, out hit))
			{
				for (int i = 0; i < 6; i++)
				{
					// The tests are separate ifs rather than else-ifs, so one object assigned to
					// two fields would trigger both handlers.
					if (hit.transform == Meni_glavni[i].transform)
					{	
						za_dugmice.Play ();

						Debug.Log("Meni-glavni" + Meni_glavni[i]);
						// Set before SelectMeniBr because the page handlers below use this static
						// to know which group to page.
						TouchPizza.IzabraniMeni = i;
						SelectMeniBr(i, true);
						if (i == 0)
						{
							Debug.Log("0premazi0");
							StartCoroutine(Sacekaj());	
						}
						if (i == 1)
						{
							Debug.Log ("0sir0");
							StartCoroutine(Sacekaj1());	
						}
						if (i == 2)
						{
							Debug.Log ("0meso0");
							StartCoroutine(Sacekaj2());	
						}
						if (i == 3)
						{
							Debug.Log("0povrce0");
							StartCoroutine(Sacekaj3());	
						}
						if (i == 4)
						{
							Debug.Log("0zacini0");
							StartCoroutine(Sacekaj4());	
						}
						if (i == 5)
						{
							StartCoroutine(Sacekaj5());	
						}
					}
				}
				// Buttons 6–9 are deactivated on the first main page, so the raycast cannot reach
				// their colliders until f_goNext_glavna shows them.
				if (hit.transform == Meni_glavni[6].transform)
				{
					Debug.Log ("facebook");
					
					Application.OpenURL("https://www.facebook.com/examplestudio");
				}
				if (hit.transform == Meni_glavni[7].transform)
				{
					Debug.Log ("twiteer");
					Application.OpenURL("https://twitter.com/ExampleStudio");
				}
				if (hit.transform == Meni_glavni[8].transform)
				{
					Debug.Log ("rate");
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.pizzamaker");
				}
				if (hit.transform == Meni_glavni[9].transform)
				{
					// Loads another scene by name, replacing the current one.
					Application.LoadLevel("MoreGames");
				}
				// Goes back from a category to the main panel and hides every item group.
				if(hit.transform == goMeniBack.transform)
				{
					Debug.Log ("Meni Back");
					goMeni.SetActive (false);
					Meni_glavni [0].transform.parent.gameObject.SetActive (true);
					for (int i = 0; i < 6; i++) {
						Pizza[i].SetActive (false);
					}
				}
				
				// Page two back to page one: it restores the base texture and shows only the
				// children numbered up to n.
				if (hit.transform == goBack.transform)
				{
					Debug.Log ("back");
					goNext.SetActive (true);
					goBack.SetActive (false);
					goBack2.SetActive(false);
					goNext2.SetActive (false);
					
					Texture tex = Resources.Load ("Menu/menu-" + TouchPizza.IzabraniMeni) as Texture;
					goMeni.GetComponent<Renderer>().material.mainTexture = tex;
				
					for(int j = 0; j < Pizza[TouchPizza.IzabraniMeni].transform.childCount; j++)
					{
							if (RedniBroj(Pizza[TouchPizza.IzabraniMeni].transform.GetChild(j).gameObject) <= next_pages[TouchPizza.IzabraniMeni])
							{
								Pizza[TouchPizza.IzabraniMeni].transform.GetChild(j).gameObject.SetActive(true);
							}
							else 
							{
								Pizza[TouchPizza.IzabraniMeni].transform.GetChild(j).gameObject.SetActive(false);
							}
					}
				}
				// Page three back to page two. The second test must run after the first, because
				// it hides the low numbers the first test turned on. With n = 9, child 5 ends up
				// hidden, 12 shown and 19 hidden.
				if (hit.transform == goBack2.transform)	//Nazad
				{
						Debug.Log ("back");
						goNext.SetActive (false);
						goBack.SetActive (true);
						goBack2.SetActive(false);
						goNext2.SetActive (true);
						
						
						// Page two uses the "-1" texture and page three uses the "-2" texture.
						Texture tex = Resources.Load ("Menu/menu-" + TouchPizza.IzabraniMeni + "-1") as Texture;
						goMeni.GetComponent<Renderer>().material.mainTexture = tex;
				
						for(int j = 0; j < Pizza[TouchPizza.IzabraniMeni].transform.childCount; j++)
						{
								if (RedniBroj(Pizza[TouchPizza.IzabraniMeni].transform.GetChild(j).gameObject) <= next_pages[TouchPizza.IzabraniMeni] * 2)
								{
									Pizza[TouchPizza.IzabraniMeni].transform.GetChild(j).gameObject.SetActive(true);
								}
								else 
								{
									Pizza[TouchPizza.IzabraniMeni].transform.GetChild(j).gameObject.SetActive(false);
								}
								if (RedniBroj(Pizza[TouchPizza.IzabraniMeni].transform.GetChild(j).gameObject) <= next_pages[TouchPizza.IzabraniMeni])
								{
									Pizza[TouchPizza.IzabraniMeni].transform.GetChild(j).gameObject.SetActive(false);
								}
								
						}
				}
				
				
				// Page one to page two shows the numbers in (n, 2n]. A third page exists when the
				// child count exceeds 2n: with n = 9 and 20 children, 20 − 18 = 2, so goNext2
				// appears. The count of children is compared, not the highest name number.
				if (hit.transform == goNext.transform)	//Prva strona sledeca
				{
						Debug.Log("next");
						goNext.SetActive (false);
						goBack.SetActive (true);
						if (Pizza[TouchPizza.IzabraniMeni].transform.childCount - next_pages[TouchPizza.IzabraniMeni] * 2 > 0)
						{
							goNext2.SetActive (true);
						}
						else
						{
							goNext2.SetActive (false);
						}
						
						Texture tex = Resources.Load ("Menu/menu-" + TouchPizza.IzabraniMeni + "-1") as Texture;
						goMeni.GetComponent<Renderer>().material.mainTexture = tex;
					
						for(int j = 0; j < Pizza[TouchPizza.IzabraniMeni].transform.childCount; j++)
						{

								if (RedniBroj(Pizza[TouchPizza.IzabraniMeni].transform.GetChild(j).gameObject) <= next_pages[TouchPizza.IzabraniMeni])
								{
									Pizza[TouchPizza.IzabraniMeni].transform.GetChild(j).gameObject.SetActive(false);
								}
								else 
								{
									Pizza[TouchPizza.IzabraniMeni].transform.GetChild(j).gameObject.SetActive(true);
								}
								if (RedniBroj(Pizza[TouchPizza.IzabraniMeni].transform.GetChild(j).gameObject) > next_pages[TouchPizza.IzabraniMeni] * 2)
								{
									Pizza[TouchPizza.IzabraniMeni].transform.GetChild(j).gameObject.SetActive(false);
								}

								
						}
				}
				
				// Page three shows every child numbered above 2n. Because there is no arrow past
				// this page, anything beyond the third page stays reachable here.
				if (hit.transform == goNext2.transform)		//Druga strana
				{
						Debug.Log ("next2");
						goNext.SetActive (false);
						goNext2.SetActive (false);
						goBack.SetActive (false);
						goBack2.SetActive (true);
					
						Texture tex = Resources.Load ("Menu/menu-" + TouchPizza.IzabraniMeni + "-2") as Texture;
						goMeni.GetComponent<Renderer>().material.mainTexture = tex;
						
						for(int j = 0; j < Pizza[TouchPizza.IzabraniMeni].transform.childCount; j++)
						{
								if (RedniBroj(Pizza[TouchPizza.IzabraniMeni].transform.GetChild(j).gameObject) <= next_pages[TouchPizza.IzabraniMeni] * 2)
								{
									Pizza[TouchPizza.IzabraniMeni].transform.GetChild(j).gameObject.SetActive(false);
								}
								else 
								{
									Pizza[TouchPizza.IzabraniMeni].transform.GetChild(j).gameObject.SetActive(true);
								}
						}
				}
				if  (hit.transform == goBack_glavna.transform)
				{
					f_goBack_glavna();
				}
				if (hit.transform == goNext_glavna.transform)
				{
					f_goNext_glavna();
				}

				// Toggles the menu. After the flip, false means it was open and now closes, and
				// true means it opens.
				if (hit.transform == Close.transform)
				{
					Debug.Log("Close meni:  " + Kitchen.close_menu + " " + f_close_menu);
					Kitchen.close_menu = !Kitchen.close_menu;
					if (Kitchen.close_menu == false)
					{
						ZatvoriMeni();
					}
					else
					{
						OtvoriMeni();
					}
					// The upper menu is closed whenever this menu is toggled, if Kitchen reports
					// that menu as open.
					if (Kitchen.close_gornji == true)
					{
						Skripta.SendMessage ("ZatvoriGornjiMeni");
					}
					f_close_menu = Kitchen.close_menu;

				}
				// PlavaTrakica always ends on the second main page.
				if (hit.transform == PlavaTrakica.transform)
				{
					Debug.Log ("PlavaTrakica");
					ZutaTrakica.SetActive (false);
					// If the menu is already open, this branch only swaps any open category view
					// for the main panel.
					if (Kitchen.close_menu == true)
					{
						goMeni.SetActive(false);
						goMeni_Glavni.SetActive (true);
						f_goNext_glavna ();
						f_close_menu = Kitchen.close_menu;
					}
					else
					{
						// If the menu is closed, this branch opens it like OtvoriMeni but sets the
						// flag itself, lands on the second page and does not touch goMeni or the
						// Pizza groups.
						Kitchen.close_menu = !Kitchen.close_menu;
						start_poz = animMeniUkrasavanje.transform.position;
						iTween.MoveTo(animMeniUkrasavanje, iTween.Hash("position", new Vector3(1f,9f,0f), "time", 1, "loopType", "none", "delay", 0, "easeType","spring"));
						iTween.MoveTo(eObj, iTween.Hash("position", new Vector3(19f,0,0), "time", 1, "loopType", "none", "delay", 0, "easeType","spring"));
						// Ploca jumps straight to x = 19, keeping its y and z, while eObj tweens
						// to the same x.
						Ploca.transform.localPosition = new Vector3(19f, Ploca.transform.localPosition.y, Ploca.transform.localPosition.z);
						f_goNext_glavna ();
					}
					if (Kitchen.close_gornji == true)
					{
						Skripta.SendMessage ("ZatvoriGornjiMeni");
					}
				}
			}
		}
	}
	/// <summary>
	/// Closes the menu: it clears both flags and tweens the panel back to start_poz and eObj back
	/// to the origin. Once animMeniUkrasavanje has started moving, it runs the hint coroutine.
	/// </summary>
	public void ZatvoriMeni()
	{
		Kitchen.close_menu = false;
		f_close_menu = false;
		iTween.MoveTo(animMeniUkrasavanje, iTween.Hash("position", start_poz, "time", 1, "loopType", "none", "delay", 0, "easeType","spring"));
		iTween.MoveTo(eObj, iTween.Hash("position", Vector3.zero, "time", 1, "loopType", "none", "delay", 0, "easeType","linear"));
		Ploca.transform.localPosition = new Vector3(0f, Ploca.transform.localPosition.y, Ploca.transform.localPosition.z);
		StartCoroutine (AnimacijaZutaTrakica ());
	}
	/// <summary>
	/// Opens the menu onto the first main page with every category view hidden. It leaves
	/// Kitchen.close_menu unchanged, so callers set that flag; Update flips it before calling here.
	/// </summary>
	public void OtvoriMeni()
	{
		Debug.Log ("Ukrasavanje Otvori Meni");
		ZutaTrakica.SetActive (false);
		goMeni.SetActive (false);
		Meni_glavni [0].transform.parent.gameObject.SetActive (true);
		for (int i = 0; i < 6; i++) {
			Pizza[i].SetActive (false);
		}
		f_goBack_glavna ();
		// start_poz is captured before the tween starts so that it holds the closed position.
		start_poz = animMeniUkrasavanje.transform.position;
		iTween.MoveTo(animMeniUkrasavanje, iTween.Hash("position", new Vector3(1,9f,0), "time", 1, "loopType", "none", "delay", 0, "easeType","spring"));
		iTween.MoveTo(eObj, iTween.Hash("position", new Vector3(19f,0,0), "time", 1, "loopType", "none", "delay", 0, "easeType","spring"));
		Ploca.transform.localPosition = new Vector3(19f, Ploca.transform.localPosition.y, Ploca.transform.localPosition.z);
	}

	/// <summary>
	/// Waits 0.5 s into the 1 s closing tween before showing the hint, unless the menu has opened
	/// again meanwhile. The pingPong scale then keeps looping until the object is deactivated.
	/// </summary>
	IEnumerator AnimacijaZutaTrakica()
	{
		yield return new WaitForSeconds (0.5f);
		if (Kitchen.close_menu) yield break;
		ZutaTrakica.SetActive (true);
		yield return new WaitForSeconds (0.1f);
		iTween.ScaleTo(ZutaTrakica, iTween.Hash("x", 1.7f,"y",1f, "z", 1.37f, "time", 1, "loopType", "pingPong", "easetype", "spring"));
	}
}
