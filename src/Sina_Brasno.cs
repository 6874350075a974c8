/*
 * Moves the Elementi[0] object through a numbered Stanje sequence that Update polls every frame,
 * in step with the static state of Sina_Cinija and Kitchen. Taps take it from state below 4 to 4
 * and then from 5 to 6. Stanje 4 becomes 5 only once Sina_Cinija.Stanje is at least 5. In state 6,
 * updateTiling flips texture frames for one second and then sets state 7. State 7 plays the last
 * clip, adds to Kitchen.TrenutnaA and advances Sina_Cinija.Stanje. Pokrenuto is a static busy flag
 * that blocks new clips while one is running.
 */
using UnityEngine;
using System.Collections;
 
public class Sina_Brasno : MonoBehaviour
{
	/// <summary>
	/// With 4 columns, each texture offset step is a quarter of the texture width.
	/// </summary>
	public static float columns = 4f;
    public static float rows = 1f;
    public static float framesPerSecond = 3.0f;
    /// <summary>
    /// index alternates 2, 1, 2, 1 in updateTiling, giving offsets 0.5 and 0.25.
    /// </summary>
    float index = 1;
	
	
	public GameObject[] Elementi;
	public Camera kamera;
	
	public static int Stanje;
	public static bool Pokrenuto;
	
    void Start()
	{
		// The statics are reset here because static fields keep their values when a scene is
		// loaded again.
		Stanje = 0;
		Pokrenuto = false;
	}
	
	IEnumerator WaitForAnimation(float sec)
    {
        yield return new WaitForSeconds(sec);
		// Callers pass the clip length, so both busy flags clear when that clip ends.
		Pokrenuto = false;
		Kitchen.PokrenutaAnimacija = false;
    }
    
	
	IEnumerator updateTiling(double cekaj)
    {
        double startTime = Time.realtimeSinceStartup;
        // Uses the real-time clock, so the loop lasts cekaj seconds even if Time.timeScale
        // changes. At 3 frames per second, a 1 s run makes about three frame steps.
        while(Time.realtimeSinceStartup < startTime + cekaj)
		{
		        	index++;
		            if(index>=3){
		            	index = 1;
		            }
		            Vector2 offset = new Vector2 (index/columns,0);

		            Elementi[0].transform.GetComponent<Renderer>().material.mainTextureOffset = offset;
		            yield return new WaitForSeconds(1.0f/framesPerSecond);

		}
		Stanje = 7;
		Kitchen.PokrenutaAnimacija = false;
		Pokrenuto = false;
		// Offset 0.75 leaves the fourth quarter of the texture showing after the loop.
		Elementi[0].transform.GetComponent<Renderer>().material.mainTextureOffset = new Vector2 (0.75f,0);
    }
	
	void Update()
	{
		if (Stanje == 1)
			{
				if (!Pokrenuto)
				{
					Elementi[0].GetComponent<Animation>().Play("BrasnoNaPolici");
					Stanje = 2;
				}
			}
			
		if (Sina_Cinija.Stanje >= 5)
			{
				if (Stanje == 4)
				{
					if (!Pokrenuto)
					{
						Elementi[0].GetComponent<Animation>().Play("BrasnoNaStolu");
						Pokrenuto = false;
						Stanje = 5;
					}	
				}
			}
		
		if (Stanje == 6)
		{
			if (!Pokrenuto)
				{
					Pokrenuto = true;
					// Pokrenuto is set before the coroutine starts, so later frames in state 6 do
					// not start a second one.
					StartCoroutine(updateTiling(1));
				}
		}	
		
		if (Stanje == 7)
			{
				if (!Pokrenuto)
				{
					Elementi[0].GetComponent<Animation>().Play("BrasnoIzCinije");
					Stanje = 8;
					// This runs once, because Stanje moves to 8 in the same step.
					Kitchen.TrenutnaA++;
					Sina_Cinija.Stanje++;
				}
			}
			
		
		if (Input.GetMouseButtonDown(0))
        {
              Ray ray = kamera.ScreenPointToRay(Input.mousePosition);
              RaycastHit hit;
              if (Physics.Raycast(ray, out hit))
              {
               	if (hit.transform == Elementi[0].transform){
               		Debug.Log("Brasno Stanje"+Stanje);
               		
               		// Any tap before state 4 goes straight to 4, including from state 0 or 2.
               		if(Stanje < 4)
               		{
               			if(!Pokrenuto)
               			{
                			Elementi[0].GetComponent<Animation>().Play("BrasnoSaPolice");
                			Pokrenuto = true;
                			StartCoroutine(WaitForAnimation(Elementi[0].GetComponent<Animation>()["BrasnoSaPolice"].length));
                			Stanje = 4;
                			
                			Kitchen.DeloviNaS++;
						}
               		}
               		
               		if(Kitchen.PokrenutaAnimacija == false) //Da ne bi isto stavio na sto i u sudu 
               		{
	               		if (Stanje == 5)
	               		{
							// Kitchen.PokrenutaAnimacija is shared; WaitForAnimation or
							// updateTiling clears it again.
							Kitchen.PokrenutaAnimacija = true;
                   			if(!Pokrenuto)
                   			{
                   				Elementi[0].GetComponent<Animation>().Play("BrasnoUCiniju");
                   				Pokrenuto = true;
                   				StartCoroutine(WaitForAnimation(Elementi[0].GetComponent<Animation>()["BrasnoUCiniju"].length));
                   				// Counts this object in Kitchen.DeloviUCiniji, which Sina_Cinija
                   				// checks for the value 7.
                   				Kitchen.DeloviUCiniji++;
								Stanje = 6;
						
                   			}
	               		}
	               	}
				}
			}
		}
	}
	
}
