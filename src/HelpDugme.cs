/*
 * Places Help_dugme at the bottom-right corner on Start, then logs a tap on it only while
 * Kitchen.ne_klikici is false.
 */
using UnityEngine;

public class HelpDugme : MonoBehaviour {
	public Camera kamera;
	public GameObject Help_dugme;
	
	
	void Start () {
			CrtajHelp();
			
	}

	
	void CrtajHelp()
	{
		// Same corner rule as GuiClass: bounds projected to pixels, centre set half the button
		// size in from the right and bottom edges at depth 1, depth restored.
		Vector3 pos = kamera.WorldToScreenPoint(new Vector3(Help_dugme.transform.GetComponent<Renderer>().bounds.min.x, 
			Help_dugme.transform.GetComponent<Renderer>().bounds.max.y, 0));
        Vector3 posmax = kamera.WorldToScreenPoint(new Vector3(Help_dugme.transform.GetComponent<Renderer>().bounds.max.x, 
			Help_dugme.transform.GetComponent<Renderer>().bounds.min.y, 0));

        Rect koordinate = new Rect(pos.x, Screen.height - pos.y, posmax.x - pos.x, pos.y - posmax.y);

        Vector3 tacka = new Vector3(Screen.width - (koordinate.width / 2), (koordinate.height / 2), 1);//na sredinu uz ivice
		Vector3 pozicija = kamera.ScreenToWorldPoint(tacka);
		pozicija.z = Help_dugme.transform.position.z;
        Help_dugme.transform.position = pozicija;
		Help_dugme.SetActive(true);

	}
	
	
	
	// Update is called once per frame
	//STATE MACHINE ZA AKCIJU DUGMICA
	void Update () {
		

	  if (Input.GetMouseButtonDown(0))
	  {
	  // Taps are ignored while Kitchen.ne_klikici is true; a hit only writes a log line.
	  if(Kitchen.ne_klikici==false  ){//dozvoljava deo animacije
			Ray ray = kamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if (Physics.Raycast(ray, out hit))
			{
				
				if (hit.transform == Help_dugme.transform)
				{
					Debug.Log("Help");
				}
			}
	  }
		}
		
	}
}
