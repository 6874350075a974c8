/*
 * Moves the yeast item through a numbered Stanje sequence: a shelf clip at 1, a lift click that
 * jumps to 4, a table clip once Sina_Cinija.Stanje reaches 5, a second click that plays the bowl
 * clip on goKvasac2 and sets 6, and at 7 a hand-off that bumps Kitchen.TrenutnaA and
 * Sina_Cinija.Stanje. Pokrenuto blocks new steps while this item's clip runs, and
 * Kitchen.PokrenutaAnimacija blocks across every ingredient. Coroutines clear both flags once the
 * clip's length has passed.
 */
using UnityEngine;
using System.Collections;

public class Sina_Kvasac : MonoBehaviour {

	public GameObject[] Elementi;
	public GameObject goKvasac2;
	public Camera kamera;
	/// <summary>
	/// Static, so other scripts can read the step; Start resets it to 0.
	/// </summary>
	public static int Stanje;
	public static bool Pokrenuto;
	private float index = 1;
	public static float columns = 6;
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
	/// Clears the flags when the bowl clip ends, then hides goKvasac2 a further 0.1 s later.
	/// </summary>
	IEnumerator WaitForAnimation1(float sec)
	{
		yield return new WaitForSeconds(sec);
		Pokrenuto = false;
		Kitchen.PokrenutaAnimacija = false;
		yield return new WaitForSeconds(0.1f);
		goKvasac2.SetActive(false);
	}

	/// <summary>
	/// index steps 2, 3, 4, then wraps to 1, giving x offsets 2/6, 3/6, 4/6, 1/6 every 0.5 s at 2
	/// fps. It keeps its value between runs. When the loop ends it sets Stanje 7, clears both flags
	/// and parks the offset at a fixed point.
	/// </summary>
	IEnumerator updateTiling(double cekaj)
	{
		double sTime = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup < sTime+cekaj)
		{
			index ++;
			if(index >= 5){
				index = 1;
			}
			Vector2 offset = new Vector2(index/columns,0);
			Elementi[2].transform.GetComponent<Renderer>().material.mainTextureOffset =offset;
			yield return new WaitForSeconds(1.0f/framesPerSecond);
		}
		Stanje = 7;
		Kitchen.PokrenutaAnimacija = false;
		Pokrenuto = false;
		Elementi[2].transform.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0.37f,0.33f);
		
	}	


	// Update is called once per frame
	void Update () {
		if(Stanje == 1 && !Pokrenuto)
		{
			Elementi[2].GetComponent<Animation>().Play("KvasacNaPolici");
			goKvasac2.GetComponent<Animation>().Play("KvasacNaPolici");
			Stanje = 2;
		}

		if(Sina_Cinija.Stanje >= 5 &&  Stanje == 4 && !Pokrenuto)
		{
			goKvasac2.GetComponent<Animation>().Play("Kvasac2");
			Pokrenuto = false;
			Stanje = 5;
		}
		if(Stanje == 6 && !Pokrenuto)
		{
			Pokrenuto = true;
		}  

		// Stanje moves to 8 in the same step, so both counters rise only once.
		if(Stanje == 7 && !Pokrenuto)
		{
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
				if(hit.transform == Elementi[2].transform)
				{
					Debug.Log("Kvasac Stanje" + Stanje);

					// This branch leaves Stanje at 4 and the next one needs 5, so one click cannot
					// both lift the item and put it in the bowl.
					if(Stanje < 4 && !Pokrenuto)
					{
						Elementi[2].GetComponent<Animation>().Play("KvasacSaPolice");
						Pokrenuto = true;
						StartCoroutine(WaitForAnimation(Elementi[2].GetComponent<Animation>()["KvasacSaPolice"].length));
						Stanje = 4;
						Kitchen.DeloviNaS++;
					}

					// The shared Kitchen lock is tested so no other ingredient's clip overlaps
					// this one.
					if(!Kitchen.PokrenutaAnimacija && Stanje == 5)
					{
						Kitchen.PokrenutaAnimacija = true;
						if(!Pokrenuto)
						{
							goKvasac2.GetComponent<Animation>().Play("Kvasac2UCiniju");
							Pokrenuto = true;
							StartCoroutine(WaitForAnimation1(goKvasac2.GetComponent<Animation>()["Kvasac2UCiniju"].length));
							Kitchen.DeloviUCiniji ++;
							Stanje = 6;
						}
					}
				}
			}
		}
	}
}
