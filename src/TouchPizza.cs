/*
 * Lets the player place topping pieces on a pizza by clicking a board object, and drag pieces
 * already placed. Update ignores input while Kitchen.ne_klikici is set. Once a placed piece has
 * been selected and StanjePolice is not "x", holding the mouse button grabs and drags pieces
 * tagged "ZaMrdanje!". Clicking the board with a topping name in TouchDelovi spawns a textured
 * prefab at the cursor under Testo, records it in UnduTouch and raises that layer's height. The
 * public static fields are reset in Start.
 */
using UnityEngine;
using System.Collections;
using System;

public class TouchPizza : MonoBehaviour {

	public Camera kamera;
	/// <summary>
	/// Transform being dragged; set by Grab only for the "ZaMrdanje!" tag and cleared as soon as
	/// the mouse button is up.
	/// </summary>
	private Transform grabbed;
	private Transform grabbedLastValid;

	/// <summary>
	/// Gap between the grabbed piece's position and the ray hit point, so the piece keeps its spot
	/// relative to the cursor instead of jumping to it.
	/// </summary>
	private Vector3 offset;
    public Vector3 fingerPos;
    public Vector3 pozicija;

    public GameObject Ploca;
    public GameObject tmpObj;
    public GameObject NoviObjekat;
    public static string TouchDelovi=string.Empty;

    public Material[] mats;
    public int SelDeo;

    public int cp;

    public float xp;
    public float yp;

    public static string StanjePolice = string.Empty;

    /// <summary>
    /// Spawn height for each layer, indexed by LejerDela.
    /// </summary>
    public static float[] PrivremenaY;

    public static int ModelDela;
    public static int LejerDela;
    public static int IzabraniMeni;


    public Quaternion rot;

    public int UnduTouchBr;

    /// <summary>
    /// Placed pieces in creation order; a piece's index here is what SelDeo stores.
    /// </summary>
    public static System.Collections.ArrayList UnduTouch; 
    public static string TouchDelovi2 = string.Empty; 

    public GameObject pfV256;

    public GameObject Testo;
    public GameObject AnimObj;
    public GameObject goUkrasavanje;
                    
    void Start () 
	{
        // -1 means nothing is selected, so dragging stays off until a click hits a placed piece.
        SelDeo = -1;
        ModelDela = -1;
        LejerDela = 0;
        IzabraniMeni = 0;
        UnduTouch = new System.Collections.ArrayList();
        TouchDelovi = String.Empty;
        StanjePolice = String.Empty;
        TouchDelovi2 = String.Empty;
        // Six layers, so LejerDela must stay within 0 to 5 or the lookups throw.
        PrivremenaY = new float[6] { 0.5f, 1.5f, 2.5f, 3.5f, 4.5f, 5.5f };
    }
    /// <summary>
    /// Turns off the collider of every placed piece so raycasts pass through them; each entry is
    /// cast to GameObject, so the list must hold only GameObjects.
    /// </summary>
    void UgasiUndoKolajdere()
    {
        for(int i=0;i<UnduTouch.Count;i++)
        {
            tmpObj = (GameObject)UnduTouch[i];
            tmpObj.GetComponent<Collider>().enabled = false;
        }
    }


    /// <summary>
    /// Reverses UgasiUndoKolajdere, making placed pieces hittable by raycasts again.
    /// </summary>
    void UpaliUndoKolajdere()
    {
        for (int i=0;i<UnduTouch.Count;i++)
        {
            tmpObj = (GameObject)UnduTouch[i];
            tmpObj.GetComponent<Collider>().enabled = true;
        }
    }

    void UpdateHoldDrag()
    {
        // If we’re holding down the mouse button
        if (Input.GetMouseButton(0))
        {
            // Check if we have a grabbed object
            if (grabbed)
            {
                // Let’s drag it around!
                Drag();
            }
            else
            {
                // Let’s try to grab an object
                Grab();
            }
        }
        else
        {
            // Let’s make sure nothing is being grabbed
            grabbed = null;
        }
    }
    /// <summary>
    /// The first frame of a press grabs, and later frames drag, because UpdateHoldDrag only calls
    /// this while nothing is held.
    /// </summary>
    void Grab()
    {
        if(grabbed)
        {
            grabbed = null;
            return;
        }

        RaycastHit hit;
        Ray ray = kamera.ScreenPointToRay(Input.mousePosition);
       
        if (Physics.Raycast(ray, out hit))
        {
            grabbed = hit.transform;
                // The tag must match exactly; anything else is released at once.
                if (grabbed.tag == "ZaMrdanje!")
                {
                    grabbedLastValid = grabbed;
                    //offset will allow us to grab a precise point on the object instead of the generic "floor area" also used as a placeholder


                    if (Physics.Raycast(ray, out hit))
                        offset = grabbed.position - hit.point;
                    else  //if the second raytrace did not succeed, release the lock
                        grabbed = null;
                }
                else
                    grabbed = null;
        }
    }
    void Drag()
    {
        RaycastHit hit;
        Ray ray = kamera.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))
        {
            // The current y (the height) is kept, so dragging moves the piece in x and z.
            //no floor constraint
            grabbed.position = new Vector3(hit.point.x + offset.x, grabbed.position.y, hit.point.z + offset.z);
        }
    }






    /// <summary>
    /// Flashes AnimObj over a button. It shows AnimObj, runs a spring scale tween and fades alpha
    /// to 0 over 0.4 s. After 0.5 s it hides AnimObj and restores alpha to 1 so the next flash
    /// starts visible.
    /// </summary>
    IEnumerator IEAnimObj(GameObject dugme)
    {
        Debug.Log("IEAnimObj-enumerator");
        yield return new WaitForSeconds(0.01f);
        AnimObj.SetActive(true);
        // The highlight is placed at the button's x and z but at a fixed height of 10.
        AnimObj.transform.localPosition = new Vector3(dugme.transform.localPosition.x,
                                                    10f,
                                                    dugme.transform.localPosition.z);
        AnimObj.transform.localScale = new Vector3(0.2f, 1f, 0.2f);
        iTween.ScaleTo(AnimObj, iTween.Hash("x", 0.2f, "y", 1f, "z", 0.2f, "time", 0.4, "easetype", "spring"));
        iTween.FadeTo(AnimObj, iTween.Hash("alpha", 0, "time", 0.4f));
        yield return new WaitForSeconds(0.5f);
        AnimObj.SetActive(false);
        AnimObj.transform.localScale = new Vector3(0.2f, 1f, 0.2f);
        Color col = AnimObj.GetComponent<Renderer>().material.color;
        col.a = 1;
        AnimObj.GetComponent<Renderer>().material.color = col;
    }
    /// <summary>
    /// Starts the flash coroutine for the given button.
    /// </summary>
    void f_IEAnimObj(GameObject dugme)
    {
        StartCoroutine(IEAnimObj(dugme));
    }










    // Update is called once per frame
    void Update ()
    {
        if (!Kitchen.ne_klikici)
        {
            if ((SelDeo > -1) && (StanjePolice != "x"))
            {
                UpdateHoldDrag();
            }

            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = kamera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
					// Scans every placed piece; if the hit matches one, its index becomes SelDeo,
					// which enables dragging.
					for( int i=0; i<UnduTouch.Count; i++)
					{
						tmpObj = (GameObject)UnduTouch[i];
						mats = tmpObj.GetComponent<Renderer>().materials;
						
						if(tmpObj.transform == hit.transform)
						{
							grabbedLastValid = tmpObj.transform;
							
							SelDeo = i;
						}
					}

                    // New pieces are spawned only when the ray's first hit is the board itself.
                    if (hit.transform == Ploca.transform)
                    {
                        Debug.Log("Ploca radi");

                        cp = Input.touchCount;

                        Debug.Log("TouchDelovi"+TouchDelovi);
                        // An empty TouchDelovi means no topping is chosen, so the click places
                        // nothing.
                        if(!TouchDelovi.Equals(string.Empty))
                        {
                            kamera.SendMessage("DodajElementNaPicu",
                                                    TouchDelovi2);

                            // ModelDela 1 picks the pfV256 prefab; any other value leaves tmpObj
                            // holding whatever it last referenced.
                            switch (ModelDela)
                            {
                                case 1:
                                    tmpObj = pfV256;
                                break;
                                case 2:
                                break;
                                case 3:
                                break;
                                case 4:
                                break;
                            }

                            fingerPos = Input.mousePosition;
                            xp = fingerPos.x;
                            yp = fingerPos.y;
                            pozicija = kamera.ScreenToWorldPoint(fingerPos);

                            // The height comes from the current layer, not from the cursor.
                            pozicija.y = PrivremenaY[LejerDela];

                            // Random yaw; the integer Range excludes its maximum, so angles run 0
                            // to 358.
                            rot = Quaternion.Euler(0f, UnityEngine.Random.Range(0, 359), 0f);

                            // The texture is loaded from Resources using the topping name in
                            // TouchDelovi.
                            Texture casTekstura = Resources.Load(TouchDelovi) as Texture;

                            NoviObjekat = (GameObject)Instantiate(tmpObj, pozicija, rot);

                            Material[] mats = NoviObjekat.GetComponent<Renderer>().materials;


                            // The object has no parent yet, so this local y is its world y.
                            NoviObjekat.transform.localPosition = new Vector3(
                                                                    NoviObjekat.transform.localPosition.x,
                                                                    PrivremenaY[LejerDela],
                                                                    NoviObjekat.transform.localPosition.z);

                            // Assigning the parent keeps the world position, so the piece stays
                            // where it was placed.
                            NoviObjekat.transform.parent = Testo.transform;
                            NoviObjekat.GetComponent<Renderer>().material.mainTexture = casTekstura;



                            grabbedLastValid = NoviObjekat.transform;

                            if (UnduTouch == null)
                            {
                                NoviObjekat.SetActive(false);
                                UnduTouch.Add(NoviObjekat);
                                UnduTouch.Add(NoviObjekat);
                            }
                            else
                            {
                                UnduTouch.Add(NoviObjekat);
                            }

                            // Running count of pieces placed.
                            UnduTouchBr++;

                            // Each placement lifts the next piece in this layer slightly, for
                            // example 0.5 to 0.51 to 0.52 for layer 0, so stacked pieces do not
                            // sit at the same height.
                            PrivremenaY[LejerDela] = PrivremenaY[LejerDela] + 0.01f;
                        }

                    }
                }
            }
        }
	}
}
