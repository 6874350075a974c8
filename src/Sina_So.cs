/*
 * Moves the salt item through the shared Stanje steps. A shelf clip plays at 1, a click lifts it
 * to 4, and it moves to the table once Sina_Cinija.Stanje is at least 5. A second click puts it in
 * the bowl and adds to Kitchen.DeloviUCiniji (6). A 1.5 s texture flip follows, then at 7 the exit
 * clip plays and the shared counters advance. Pokrenuto and the Kitchen lock keep clips from
 * overlapping.
 */
using UnityEngine;
using System.Collections;

public class Sina_So : MonoBehaviour {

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
	/// Alternates offsets 0.5 and 0.25, about three frames over 1.5 s at 2 fps. It then sets Stanje
	/// 7, clears both flags and resets the offset to zero.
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
			Elementi[4].transform.GetComponent<Renderer>().material.mainTextureOffset =offset;
			yield return new WaitForSeconds(1.0f/framesPerSecond);
		}
		Stanje = 7;
		Kitchen.PokrenutaAnimacija = false;
		Pokrenuto = false;
		Elementi[4].transform.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0f,0.0f);
		
	}	


	// Update is called once per frame
	void Update () {
		if(Stanje == 1 && !Pokrenuto)
		{
			Elementi[4].GetComponent<Animation>().Play("SoNaPolici");
			Stanje = 2;
		}

		// Holds at 4 until Sina_Cinija.Stanje reaches 5.
		if(Sina_Cinija.Stanje >= 5 &&  Stanje == 4 && !Pokrenuto)
		{
			Elementi[4].GetComponent<Animation>().Play("SoNaStolu");
			Pokrenuto = false;
			Stanje = 5;
		}

		// Setting Pokrenuto stops this branch from starting another coroutine while the flip runs.
		if(Stanje == 6 && !Pokrenuto)
		{
			Pokrenuto = true;
			StartCoroutine(updateTiling(1.5));
		}  

		// Reached only after updateTiling clears Pokrenuto; moving to 8 makes this run once.
		if(Stanje == 7 && !Pokrenuto)
		{
			Elementi[4].GetComponent<Animation>().Play("SoIzCinije");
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
				if(hit.transform == Elementi[4].transform)
				{
					Debug.Log("So Stanje" + Stanje);
					// Lifting jumps to 4 from any earlier step, and the flag stays up for the
					// clip's length.
					if(Stanje < 4 && !Pokrenuto)
					{
						Elementi[4].GetComponent<Animation>().Play("SoSaPolice");
						Pokrenuto = true;
						StartCoroutine(WaitForAnimation(Elementi[4].GetComponent<Animation>()["SoSaPolice"].length));
						Stanje = 4;
						Kitchen.DeloviNaS++;
					}
					
					if(!Kitchen.PokrenutaAnimacija && Stanje == 5)
					{
						Kitchen.PokrenutaAnimacija = true;
						if(!Pokrenuto)
						{
							Elementi[4].GetComponent<Animation>().Play("SoUCiniju");
							Pokrenuto = true;
							StartCoroutine(WaitForAnimation(Elementi[4].GetComponent<Animation>()["SoUCiniju"].length));
							Kitchen.DeloviUCiniji ++;
							Stanje = 6;
						}
					}
				}
			}
		}
	}
}
