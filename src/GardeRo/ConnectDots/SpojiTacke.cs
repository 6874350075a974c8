/*
 * Holds the connect-the-dots data that LoadLevelData reads from XML: a list of Slika pictures,
 * each with a texture name, a closed-outline flag and its ordered Zvezda points. DodajSliku builds
 * one picture from scene objects and appends it to ListaSlika.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

namespace GardeRo.ConnectDots
{
    /// <summary>
    /// One point of a picture, stored as the source object's name and world position; the empty
    /// constructor lets XmlSerializer create it.
    /// </summary>
    public class Zvezda
    {

        public string name;

        public float x;
        public float y;
        public float z; 

        public Zvezda()
        {
        }
    }

    public class SpojiTacke
    {
        public List<Slika> ListaSlika = new List<Slika>();

        public SpojiTacke()
        { 
        }

        public void DodajSliku(string _nazivSlike, GameObject[] _zvezde, string _zatvorena)
        {
            Slika sl = new Slika();
            sl.nazivSlike = _nazivSlike;
            sl.zatvorena = _zatvorena;
            // Positions are copied as floats when this runs, so later moves of the objects are not
            // reflected, and the array order becomes the point order.
            foreach (GameObject gObject in _zvezde)
            {
                Zvezda zv = new Zvezda();
                zv.name = gObject.name;
                zv.x = gObject.transform.position.x;
                zv.y = gObject.transform.position.y;
                zv.z = gObject.transform.position.z;
                sl.zvezde.Add(zv);
            }
            ListaSlika.Add(sl);
        }
    }
    public class Slika
    {
        public string nazivSlike = string.Empty;
        /// <summary>
        /// LoadLevelData trims and lowercases this value and treats only "da" as a closed outline.
        /// </summary>
        public string zatvorena = "da";
        public List<Zvezda> zvezde = new List<Zvezda>();
    }
}
