/*
 * Loads "Osnova" when a click or tap ray from kamera hits Back_btn's collider; Start does nothing.
 */
using UnityEngine;
 
public class SecendClass : MonoBehaviour
{
    
    public Camera kamera;
    
	public GameObject Back_btn;
	
    void Start()
    {
    }
	
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
        {
              Ray ray = kamera.ScreenPointToRay(Input.mousePosition);
              RaycastHit hit;
              // Only the nearest hit counts, so another collider in front of Back_btn blocks the
              // return.
              if (Physics.Raycast(ray, out hit))
              {
               		if (hit.transform == Back_btn.transform){
                   		Application.LoadLevel("Osnova");
                   		Debug.Log("Back");
					}
              }

        }
	}


}
