/*
 * Moves the sugar item through the shared Stanje steps. A shelf clip plays at 1, a click lifts it
 * to 4, and it moves to the table once Sina_Cinija.Stanje is at least 5. A second click puts it in
 * the bowl (6), the texture flips for 1.5 s, and at 7 an exit clip plays and Kitchen.TrenutnaA and
 * Sina_Cinija.Stanje are bumped. Each bowl entry adds one to Kitchen.DeloviUCiniji, the count the
 * mixer waits on.
 */
using UnityEngine;
using System.Collections;

public class Sina_Secer : MonoBehaviour {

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
	/// Alternates x offsets 0.5 and 0.25 every 0.5 s until the real-time limit passes. It then
	/// hands over to Stanje 7 and resets the offset to zero.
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
			Elementi[3].transform.GetComponent<Renderer>().material.mainTextureOffset =offset;
			yield return new WaitForSeconds(1.0f/framesPerSecond);
		}
		Stanje = 7;
		Kitchen.PokrenutaAnimacija = false;
		Pokrenuto = false;
		Elementi[3].transform.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0f,0.0f);
		
	}	


	// Update is called once per frame
	void Update () {
		if(Stanje == 1 && !Pokrenuto)
		{
			Elementi[3].GetComponent<Animation>().Play("SecerNaPolici");
			Stanje = 2;
		}

		// Stays at 4 until Sina_Cinija.Stanje has reached 5, even if the lift clip has ended.
		if(Sina_Cinija.Stanje >= 5 &&  Stanje == 4 && !Pokrenuto)
		{
			Elementi[3].GetComponent<Animation>().Play("SecerNaStolu");
			Pokrenuto = false;
			Stanje = 5;
		}
		if(Stanje == 6 && !Pokrenuto)
		{
			Pokrenuto = true;
			StartCoroutine(updateTiling(1.5));
		}  

		// Stanje moves to 8 at once, so the exit clip and both increments happen a single time.
		if(Stanje == 7 && !Pokrenuto)
		{
			Elementi[3].GetComponent<Animation>().Play("SecerIzCinije");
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
				if(hit.transform == Elementi[3].transform)
				{
					Debug.Log("Secer Stanje" + Stanje);
					
					if(Stanje < 4 && !Pokrenuto)
					{
						Elementi[3].GetComponent<Animation>().Play("SecerSaPolice");
						Pokrenuto = true;
						StartCoroutine(WaitForAnimation(Elementi[3].GetComponent<Animation>()["SecerSaPolice"].length));
						Stanje = 4;
						Kitchen.DeloviNaS++;
					}
					
					// Runs after the lift branch, which leaves Stanje at 4, so the bowl step needs
					// a later, separate click.
					if(!Kitchen.PokrenutaAnimacija && Stanje == 5)
					{
						Kitchen.PokrenutaAnimacija = true;
						if(!Pokrenuto)
						{
							Elementi[3].GetComponent<Animation>().Play("SecerUCiniju");
							Pokrenuto = true;
							StartCoroutine(WaitForAnimation(Elementi[3].GetComponent<Animation>()["SecerUCiniju"].length));
							Kitchen.DeloviUCiniji ++;
							Stanje = 6;
						}
					}
				}
			}
		}
	}
}
