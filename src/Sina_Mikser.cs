/*
 * Runs the mixer through the same Stanje steps as the ingredients. It goes to the table and
 * accepts the bowl click only while Kitchen.DeloviUCiniji equals 6. At 6 it flips its texture for
 * 1.5 s, and at 7 it plays MikserIzCinije and advances the shared counters. Lifting it from the
 * shelf also sets Kitchen.TrenutnaA to 17. Pokrenuto and the Kitchen lock keep its clips from
 * overlapping.
 */
using UnityEngine;
using System.Collections;

public class Sina_Mikser : MonoBehaviour {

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
	/// index alternates 2, 1, because 3 wraps to 1, giving x offsets 0.5 and 0.25 on a 4-column
	/// sheet. The loop is bounded by unscaled real time, while each 0.5 s wait uses scaled time, so
	/// 1.5 s gives about three frames at normal speed. It ends with Stanje 7, both flags cleared
	/// and the offset parked at 0.75.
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
			Elementi[7].transform.GetComponent<Renderer>().material.mainTextureOffset =offset;
			yield return new WaitForSeconds(1.0f/framesPerSecond);
		}
		Stanje = 7;
		Kitchen.PokrenutaAnimacija = false;
		Pokrenuto = false;
		Elementi[7].transform.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0.75f,0.0f);
		
	}	


	// Update is called once per frame
	void Update () {
		if(Stanje == 1 && !Pokrenuto)
		{
			Elementi[7].GetComponent<Animation>().Play("MikserNaPolici");
			Stanje = 2;
		}

		// Waits for exactly six items in the bowl; the mixer's own bowl click raises the count to
		// 7.
		if(Kitchen.DeloviUCiniji == 6 && Stanje == 4 && !Pokrenuto)
		{
			Elementi[7].GetComponent<Animation>().Play("MikserNaStolu");
			Pokrenuto = false;
			Stanje = 5;
		}
		// Pokrenuto is raised first so later frames do not start a second coroutine.
		if(Stanje == 6 && !Pokrenuto)
		{
			Pokrenuto = true;
			StartCoroutine(updateTiling(1.5));
		}  

		if(Stanje == 7 && !Pokrenuto)
		{
			Elementi[7].GetComponent<Animation>().Play("MikserIzCinije");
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
				if(hit.transform == Elementi[7].transform)
				{
					Debug.Log("Mikser Stanje" + Stanje);
					
					// Any Stanje below 3 accepts the lift, and the step then jumps straight to 4.
					if(Stanje < 3 && !Pokrenuto)
					{
						Elementi[7].GetComponent<Animation>().Play("MikserSaPolice");
						Pokrenuto = true;
						StartCoroutine(WaitForAnimation(Elementi[7].GetComponent<Animation>()["MikserSaPolice"].length));
						Stanje = 4;
						Kitchen.DeloviNaS++;
						Kitchen.TrenutnaA = 17;
					}

					if(Kitchen.DeloviUCiniji == 6 && !Kitchen.PokrenutaAnimacija && Stanje == 5)
					{
						Kitchen.PokrenutaAnimacija = true;
						if(!Pokrenuto)
						{
							Elementi[7].GetComponent<Animation>().Play("MikserUCiniju");
							Pokrenuto = true;
							StartCoroutine(WaitForAnimation(Elementi[7].GetComponent<Animation>()["MikserUCiniju"].length));
							Kitchen.DeloviUCiniji ++;
							Stanje = 6;
						}
					}
				}
			}
		}
	}
}
