/*
 * Moves the Elementi[1] object through a static Stanje sequence that both its own taps and other
 * scripts, such as Sina_Brasno, advance. A tap before state 5 plays the shelf clip and sets state
 * 4. Update then turns 4 into 5 and counts it in Kitchen.TrenutnaA. Each later even state (6, 8,
 * 10, 12, 14) moves to the next odd state. In doing so it shifts the texture offset by a fifth: 0,
 * 1/5, 2/5, 3/5, 4/5. At state 15, when Kitchen.DeloviUCiniji is exactly 7, the finishing clip
 * plays after 2.2 s and ZadnjiSastojak is enabled.
 */
using UnityEngine;
using System.Collections;
 
public class Sina_Cinija : MonoBehaviour
{
    
    public GameObject[] Elementi;
    public GameObject goElementi;
    public GameObject ZadnjiSastojak;
    public Camera kamera;
    public static int Stanje;
	public static bool Pokrenuto;
	float index = 1;
	/// <summary>
	/// With 3 columns, updateTiling alternates offsets 2/3 and 1/3.
	/// </summary>
	public static float columns = 3.0f;
    public static float rows = 1f;
    public static float framesPerSecond = 2.0f;
	

    void Start()
    {
    	
    }
	
	IEnumerator JustWait()
	{
		// The finishing clip starts 2.2 s after this coroutine starts.
		yield return new WaitForSeconds(2.2f);
		Elementi[1].GetComponent<Animation>().Play("CinijaGotova");
	}
    
    IEnumerator WaitForAnimation(float sec)
    {
        yield return new WaitForSeconds(sec);
		// Clears only this class's Pokrenuto, not Kitchen.PokrenutaAnimacija.
		Pokrenuto = false;
    }
    
    IEnumerator updateTiling(double cekaj)
    {
        double startTime = Time.realtimeSinceStartup;
        while(Time.realtimeSinceStartup < startTime + cekaj)
		{
		        	index++;
		            if(index>=3){
		            	index = 1;
		            }
		            Vector2 offset = new Vector2 (index/columns,0);

		            Elementi[1].transform.GetComponent<Renderer>().material.mainTextureOffset = offset;
		            yield return new WaitForSeconds(1.0f/framesPerSecond);

		}
		// When the timed loop ends, Stanje is set to 3 and the offset to 0.67, about the last
		// third of the texture.
		Stanje = 3;
		Pokrenuto = false;
		Elementi[1].transform.GetComponent<Renderer>().material.mainTextureOffset = new Vector2 (0.67f,0);
    }
	
	void Update()
	{
			if (Stanje == 1)
			{
				if (!Pokrenuto)
				{
					Elementi[1].GetComponent<Animation>().Play("CinijaNaPolici");
					Stanje = 2;
				}
			}
				
			if (Stanje == 4)
			{
				// This runs in the frame after a tap sets 4, so TrenutnaA grows once for each tap
				// before state 5.
				Stanje = 5;
				Kitchen.TrenutnaA++;
			}
			
			if (Stanje == 6)
			{
				// Each of these blocks moves to an odd state right away, so an offset is set only
				// once for each time another script raises Stanje.
				Elementi[1].transform.GetComponent<Renderer>().material.mainTextureOffset = new Vector2 (0,0);
				Stanje = 7;
			}

			if (Stanje == 8)
			{
				Elementi[1].transform.GetComponent<Renderer>().material.mainTextureOffset = new Vector2 (1.0f/5.0f,0);
				Stanje = 9;
			}
			
			if (Stanje == 10)
			{
				Elementi[1].transform.GetComponent<Renderer>().material.mainTextureOffset = new Vector2 (2.0f/5.0f,0);
				Stanje = 11;
			}
			
			if (Stanje == 12)
			{
				Elementi[1].transform.GetComponent<Renderer>().material.mainTextureOffset = new Vector2 (3.0f/5.0f,0);
			
				Stanje = 13;
			}
			
			if (Stanje == 14)
			{
				Elementi[1].transform.GetComponent<Renderer>().material.mainTextureOffset = new Vector2 (4.0f/5.0f,0);
			
				Stanje = 15;
			}
			
			// The count must equal 7 exactly; any other value leaves state 15 in place.
			if (Kitchen.DeloviUCiniji == 7)
			{
				if (Stanje == 15)
				{
					if(!Pokrenuto)
					{
						StartCoroutine(JustWait());
                		Pokrenuto = true;
                		// This wait starts now, while the clip starts 2.2 s later, so Pokrenuto
                		// clears about 2.2 s before CinijaGotova ends.
                		StartCoroutine(WaitForAnimation(Elementi[1].GetComponent<Animation>()["CinijaGotova"].length));
                		// Moving to 16 stops this block from running again in later frames.
                		Stanje = 16;
                		ZadnjiSastojak.SetActive(true);
						Debug.Log("ZadnjiSastojak activan");
					}
				}
			}
		
		if (Input.GetMouseButtonDown(0))
        {
              Ray ray = kamera.ScreenPointToRay(Input.mousePosition);
              RaycastHit hit;
              if (Physics.Raycast(ray, out hit))
              {
               	if (hit.transform == Elementi[1].transform){
               		Debug.Log("Cinija Stanje"+Stanje);
               		
               		// Pokrenuto is not checked here, so a tap before state 5 restarts the animation.
               		// The state-4 block above counts the bowl.
               		if(Stanje < 5)
               		{
                		Elementi[1].GetComponent<Animation>().Play("CinijaSaPolice");
                		Pokrenuto = true;
                		StartCoroutine(WaitForAnimation(Elementi[1].GetComponent<Animation>()["CinijaSaPolice"].length));
                		Stanje = 4;
					}
				}
			}
		}
	}
	
}
