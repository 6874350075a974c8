/*
 * Gives a set of buttons press feedback and turns a completed click into a PressButtonAction
 * message on this object. Start wraps each ListaDugmica entry in an mButton. While bEnableActions
 * is set, pressing a button plays zvuk and its down animation. A release runs every up animation
 * and, if the ray still lands on a button, schedules that button's action.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace GardeRo.UI
	{
	public class AnimateButton : MonoBehaviour {
		
	public GameObject[] ListaDugmica;
	public AudioSource zvuk;
	float vremeAnimacije = 0.03f;
	List<mButton> ListaZaAnimaciju = new List<mButton>();
	public bool bEnableActions=true;
		
		
	void Start () 
		{		
		for(int i=0;i<ListaDugmica.Length;i++)
			{			
			mButton newMBtn = new mButton(ListaDugmica[i], vremeAnimacije);			
			ListaZaAnimaciju.Add(newMBtn);			
			} 
		
		}		
	

		void Update () 
		{ 		
			
			//MOUSE pritisnut
			if(bEnableActions)
			{		
			if (Input.GetMouseButtonDown(0))
				{
				
				RaycastHit hit=new RaycastHit();								
				if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit))
				{
					for(int i=0; i< ListaZaAnimaciju.Count; i++)
					{						
					// Buttons are matched by object name, not by reference, so objects that share
					// a name all react.
					if( hit.transform.name == ListaZaAnimaciju[i].btn.transform.name )
						{ 
						Debug.Log("Down: "+hit.transform.name);						
						zvuk.Play();						
						ListaZaAnimaciju[i].btnDownAnim();
						}
					}
				}	
				}
			//MOUSE otpusten
			if (Input.GetMouseButtonUp(0))
				{				
				for(int i=0; i< ListaZaAnimaciju.Count; i++)
					{					
					ListaZaAnimaciju[i].btnUpAnim();
					}
				// pozivanje akcije
					RaycastHit hit2=new RaycastHit();								
					if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit2))
					{
					for(int i=0; i< ListaZaAnimaciju.Count; i++)
						{						
						if( hit2.transform.name == ListaZaAnimaciju[i].btn.transform.name )
							{ 
							Debug.Log("Up: "+hit2.transform.name);
							StartCoroutine( PozoviAkciju(hit2.transform.name) );
							ListaZaAnimaciju[i].bSendMessage = true;
							}
						}
					}
				}
				
				
			// Animations advance only while bEnableActions is set.
			for(int i=0; i< ListaZaAnimaciju.Count; i++)
				{
				ListaZaAnimaciju[i].Animiranje();
				}
			}		
		}
		
		IEnumerator PozoviAkciju(string _ime)
			{
			// The action waits for the animation time plus 0.1 s, which is 0.13 s in all.
			yield return new WaitForSeconds(vremeAnimacije+0.1f); 
			
			gameObject.SendMessage("PressButtonAction",_ime);
			
			}		
		}
	}
