/*
 * On each left click, casts a ray from kamera into the scene and checks the hit object against six
 * button groups. A button in the first group textures and shows the Premazi object at once and
 * sends its code to kamera. A button in any other group only records the chosen part in
 * TouchPizza's static fields. Every matched button is also passed to Ploca's IEAnimObj handler.
 */
using UnityEngine;

public class DeloviKlik : MonoBehaviour {

	public Camera kamera;
	public GameObject[] DugmiciPremazi;
	public GameObject[] DugmiciSirevi;
	public GameObject[] DugmiciMeso;
	public GameObject[] DugmiciPovrce;
	public GameObject[] DugmiciZacini;
	public GameObject[] DugmiciKecap;
	
	public GameObject goMeniUkrasavanje;
    public GameObject Daska;
	public GameObject Tanjir;
	public GameObject Testo;	
	public GameObject Ploca;	
	public GameObject Premazi;
	
	
	void Start () {
	
	}

	
	void Update () {
		
		if (Input.GetMouseButtonDown(0))
		{
		Ray ray = kamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray,out hit))
			{ 	
				for(int d1=0; d1<DugmiciPremazi.Length; d1++)
				{
					if(hit.transform == DugmiciPremazi[d1].transform)
					{
					Debug.Log("DugmiciPremazi"+(d1+1));	
					Premazi.SetActive(true);					
					// Button index d1 maps to a one-based resource name, so the second button (d1
					// = 1) loads "1.Premazi/premaz-2".
					Texture pTexture = Resources.Load ("1.Premazi/premaz-" + (d1 + 1)) as Texture;
					Premazi.GetComponent<Renderer>().material.mainTexture = pTexture;
					// Clearing TouchDelovi means a part picked earlier from another group is no
					// longer held once a spread is chosen.
					TouchPizza.TouchDelovi = "";
					// The code is "a" plus the two-digit button number, so the second button sends
					// "a02".
					kamera.SendMessage("DodajElementNaPicu","a"+ (d1 + 1).ToString("00"));
					Ploca.SendMessage("IEAnimObj",DugmiciPremazi[d1]);
					}
				
				}
				
				for(int d2=0; d2<DugmiciSirevi.Length; d2++)
				{
					if(hit.transform == DugmiciSirevi[d2].transform)
					{
					Debug.Log("DugmiciSirevi"+(d2+1));
					// Each group below follows the same pattern and differs only in folder,
					// LejerDela (1 to 5) and code letter (b to f). For example, the third cheese
					// button (d2 = 2) stores "2.Sirevi/sir-3" and "b03".
					TouchPizza.TouchDelovi = "2.Sirevi/sir-"+(d2+1);
					TouchPizza.ModelDela = 1;
					TouchPizza.LejerDela = 1;
					TouchPizza.TouchDelovi2 = "b"+(d2+1).ToString("00");	
					Ploca.SendMessage("IEAnimObj",DugmiciSirevi[d2]);
					}
				
				}
				
				for(int d3=0; d3<DugmiciMeso.Length; d3++)
				{
					if(hit.transform == DugmiciMeso[d3].transform)
					{
					Debug.Log("DugmiciMeso"+(d3+1));
					TouchPizza.TouchDelovi = "3.Meso/meso-"+(d3+1);
					TouchPizza.ModelDela = 1;
					TouchPizza.LejerDela = 2;
					TouchPizza.TouchDelovi2 = "c"+(d3+1).ToString("00");	
					Ploca.SendMessage("IEAnimObj",DugmiciMeso[d3]);
					}
				
				}
				
				for(int d4=0; d4<DugmiciPovrce.Length; d4++)
				{
					if(hit.transform == DugmiciPovrce[d4].transform)
					{
					Debug.Log("DugmiciPovrce"+(d4+1));
					TouchPizza.TouchDelovi = "4.Povrce/povrce-"+(d4+1);
					TouchPizza.ModelDela = 1;
					TouchPizza.LejerDela = 3;
					TouchPizza.TouchDelovi2 = "d"+(d4+1).ToString("00");	
					Ploca.SendMessage("IEAnimObj",DugmiciPovrce[d4]);
					}
				
				}				
				
				for(int d5=0; d5<DugmiciZacini.Length; d5++)
				{
					if(hit.transform == DugmiciZacini[d5].transform)
					{
					Debug.Log("DugmiciZacini"+(d5+1));
					TouchPizza.TouchDelovi = "5.Zacini/zacini-"+(d5+1);
					TouchPizza.ModelDela = 1;
					TouchPizza.LejerDela = 4;
					TouchPizza.TouchDelovi2 = "e"+(d5+1).ToString("00");	
					Ploca.SendMessage("IEAnimObj",DugmiciZacini[d5]);
					}
				
				}
				
				for(int d6=0; d6<DugmiciKecap.Length; d6++)
				{
					if(hit.transform == DugmiciKecap[d6].transform)
					{
					Debug.Log("DugmiciKecap"+(d6+1));
					TouchPizza.TouchDelovi = "6.Kecap/kecap-"+(d6+1);
					TouchPizza.ModelDela = 1;
					TouchPizza.LejerDela = 5;
					TouchPizza.TouchDelovi2 = "f"+(d6+1).ToString("00");	
					Ploca.SendMessage("IEAnimObj",DugmiciKecap[d6]);
					}
				
				}
			}
		}
	}
}
