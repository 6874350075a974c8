/*
 * Plays a timed intro and then loads the "Osnova" scene. Start makes the backdrop opaque black,
 * makes the goList overlay transparent, plays the first clip and starts two coroutines that run
 * side by side. UbrzajVilu fades goList in at 5.4 s and swaps goVilaList for goVilaKisa.
 * PojaviVilu lights and darkens the backdrop and loads the next scene about 14.7 s in (7.7 + 5 + 1
 * + 1). A tap on SkipSve loads "LoadingHome" 0.1 s later instead.
 */
using UnityEngine;
using System.Collections;
 
public class Pocetak : MonoBehaviour
{
    public Camera kamera;
    
    public GameObject PocetakPlay;
    public GameObject goVila;
    public GameObject goVilaList;
	public GameObject goList;
	public GameObject goVilaKisa;
	Color colorCrno;
	
	public GameObject SkipSve;
	

    void Start()
    {
		colorCrno.a = 1.0f;
		colorCrno.r = 0.0f;
		colorCrno.g = 0.0f;
		colorCrno.b = 0.0f;
		// Renderer.material returns this object's own material instance, so only this backdrop is
		// recolored.
		PocetakPlay.GetComponent<Renderer>().material.SetColor("_Color", colorCrno);
		PocetakPlay.SetActive(true);
		//set to transparen for logo with vila.
		Color BojaLista = goList.GetComponent<Renderer>().material.color;
		// Color is a struct, so this alpha change has no effect until the next SetColor writes it
		// back.
		BojaLista.a = 0.0f;
		
		goList.GetComponent<Renderer>().material.SetColor("_Color", BojaLista);
		goVilaList.SetActive(true);
		goVilaList.GetComponent<Animation>().Play("ListicVila");
		StartCoroutine(UbrzajVilu());
		StartCoroutine(PojaviVilu());
		// cb_jednom is reset to 0 each time the intro starts.
		PlayerPrefs.SetInt("cb_jednom",0);
    }
	
	private IEnumerator PojaviVilu()
	{
		// By 7.7 s UbrzajVilu has already shown goList, at 5.4 s.
		yield return new WaitForSeconds(7.7f);
		PocetakPlay.GetComponent<Animation>().Play("OsvetliPozadinu");
		PocetakPlay.GetComponent<ParticleSystem>().Play();
		
		yield return new WaitForSeconds(5f);
		PocetakPlay.GetComponent<Animation>().Play("ZatamniPozadinu");
		goList.GetComponent<Animation>().Play("ZatamniList");
		
		yield return new WaitForSeconds(1f);
		// goList is disabled one second after its darken clip starts, so that clip is stopped at
		// that point.
		goList.SetActive(false);
		yield return new WaitForSeconds(1f);
		PocetakPlay.GetComponent<Animation>().Play("OsvetliPozadinu");
		Application.LoadLevel("Osnova");
	}
	
	private IEnumerator UbrzajVilu()
	{
		yield return new WaitForSeconds(5.4f);
		goList.SetActive(true);
		goList.GetComponent<Animation>().Play("OsvetliList");
		goList.GetComponent<Animation>()["OsvetliList"].speed = 1.0f;
		// Waits for the clip's own length, so goVilaList is hidden only after the fade-in ends,
		// whatever the clip's duration.
		yield return new WaitForSeconds(goList.GetComponent<Animation>()["OsvetliList"].length);
		goVilaList.SetActive(false);
		yield return new WaitForSeconds(0.3f);
		
		goVilaKisa.SetActive(true);
		goVilaKisa.GetComponent<Animation>().Play("VilaKisa2");
		// goVilaKisa stays visible for 2 s after its clip ends.
		yield return new WaitForSeconds(goVilaKisa.GetComponent<Animation>()["VilaKisa2"].length+2f);
		goVilaKisa.SetActive(false);
	}
	
	private IEnumerator PauzaPoslaPlay()
	{
		PocetakPlay.GetComponent<Animation>().Play("ZatamniPozadinu");
		// Waits for the whole darken clip plus 0.1 s, so the backdrop is disabled only after the
		// clip has finished.
		yield return new WaitForSeconds(PocetakPlay.GetComponent<Animation>()["ZatamniPozadinu"].length);
		yield return new WaitForSeconds(0.1f);
		PocetakPlay.SetActive(false);
	}
	
	private IEnumerator LoadingHome()
    {
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("LoadingHome");
    }
	
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
        {
              Ray ray = kamera.ScreenPointToRay(Input.mousePosition);
              RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
               // Physics.Raycast reports only the nearest collider, so a collider in front of
               // SkipSve blocks the skip.
               if (hit.transform == SkipSve.transform){
                   
                   Debug.Log("SKIP SVE");
				   StartCoroutine(LoadingHome());
               }
                
            }
      	}
	}


}
