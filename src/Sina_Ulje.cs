/*
 * Moves the oil item through the shared Stanje steps: shelf clip at 1, lift on click to 4, and
 * table once Sina_Cinija.Stanje is at least 5. A bowl click sets 6 and adds to
 * Kitchen.DeloviUCiniji. A 1.0 s texture flip follows, then at 7 an exit clip plays and
 * Kitchen.TrenutnaA and Sina_Cinija.Stanje each rise by one.
 */
using UnityEngine;
using System.Collections;

public class Sina_Ulje : MonoBehaviour {

	public GameObject[] Elementi;
	public Camera kamera;
	public static int Stanje;
	public static bool Pokrenuto;
	private float index = 1;
	public static float columns = 4;
	public static float rows = 1;
	public static float framesPerSecond = 2;

	void Start () {
		Stanje = 0;
		Pokrenuto = false;
	}

	IEnumerator WaitForAnimation(float sec)
	{
		yield return new WaitForSeconds(sec);
		Pokrenuto = false;
		Kitchen.PokrenutaAnimacija = false;
	}

	/// <summary>
	/// With cekaj 1.0 and 0.5 s waits, about two frames show, at x offsets 0.5 then 0.25. It then
	/// hands over to Stanje 7 and parks the offset at 0.75.
	/// </summary>
	IEnumerator updateTiling(double cekaj)
	{
		double sTime = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup < sTime+cekaj)
		{
			index ++;
			if(index >= 3){
				index = 1;
			}
			Vector2 offset = new Vector2(index/columns,0);
			Elementi[5].transform.GetComponent<Renderer>().material.mainTextureOffset =offset;
			yield return new WaitForSeconds(1.0f/framesPerSecond);
		}
		Stanje = 7;
		Kitchen.PokrenutaAnimacija = false;
		Pokrenuto = false;
		Elementi[5].transform.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0.75f,0.0f);
		
	}	


	// Update is called once per frame
	void Update () {
		if(Stanje == 1 && !Pokrenuto)
		{
			Elementi[5].GetComponent<Animation>().Play("UljeNaPolici");
			Stanje = 2;
		}

		// Holds at 4 until Sina_Cinija.Stanje reaches 5.
		if(Sina_Cinija.Stanje >= 5 &&  Stanje == 4 && !Pokrenuto)
		{
			Elementi[5].GetComponent<Animation>().Play("UljeNaStolu");
			Pokrenuto = false;
			Stanje = 5;
		}
		// Pokrenuto is raised first so the coroutine starts only once.
		if(Stanje == 6 && !Pokrenuto)
		{
			Pokrenuto = true;
			StartCoroutine(updateTiling(1.0));
		}  

		// Moves on to 8 immediately so the counter increments are not repeated.
		if(Stanje == 7 && !Pokrenuto)
		{
			Elementi[5].GetComponent<Animation>().Play("UljeIzCinije");
			Stanje = 8;
			Kitchen.TrenutnaA++;
			Sina_Cinija.Stanje++;
		}          

		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = kamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit)) 
			{
				if(hit.transform == Elementi[5].transform)
				{
					Debug.Log("Ulje Stanje" + Stanje);
					if(Stanje < 4 && !Pokrenuto)
					{
						Elementi[5].GetComponent<Animation>().Play("UljeSaPolice");
						Pokrenuto = true;
						StartCoroutine(WaitForAnimation(Elementi[5].GetComponent<Animation>()["UljeSaPolice"].length));
						Stanje = 4;
						Kitchen.DeloviNaS++;
					}
					
					// The Kitchen lock prevents this clip from starting while another ingredient's
					// clip runs.
					if(!Kitchen.PokrenutaAnimacija && Stanje == 5)
					{
						Kitchen.PokrenutaAnimacija = true;
						if(!Pokrenuto)
						{
							Elementi[5].GetComponent<Animation>().Play("UljeUCiniju");
							Pokrenuto = true;
							StartCoroutine(WaitForAnimation(Elementi[5].GetComponent<Animation>()["UljeUCiniju"].length));
							Kitchen.DeloviUCiniji ++;
							Stanje = 6;
						}
					}
				}
			}
		}
	}
}
