/*
 * Saves soundOn as true through Jezici.SnimiBool every time this object starts.
 */
using UnityEngine;
 
public class SamoNaPocetku : MonoBehaviour
{
    
    void Start()
    {
		Debug.Log("Samo na pocetku");
		Jezici.SnimiBool("soundOn", true);
	}
	
	void Update()
	{
	}
}
