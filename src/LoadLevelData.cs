/*
 * Loads the picture list once in Start and builds a shuffled play order of picture indices.
 * PostaviSliku maps a position in that order to a picture, puts its texture on LineStretch's final
 * image, spawns one prefab per stored point and hands them to LineStretch. Start must run first,
 * because PostaviSliku relies on redosledSlika and myData.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.Linq;
using UnityEngine;

public class LoadLevelData : MonoBehaviour
{
   
    public GardeRo.ConnectDots.SpojiTacke myData ;
    private string _data;
    private string _FileLocation, _FileName = "SaveData.xml";
    int[] redosledSlika;
    public GameObject zvezdaPrefab;
    public int brSlike = 0;
    public int indeksSlike = 0;

    void Start()
    {
        try
        {
            _FileLocation = Application.dataPath;

            myData = new GardeRo.ConnectDots.SpojiTacke();

            LoadXML();

            // Replaces the empty instance made above with the contents of the loaded XML.
            myData = (GardeRo.ConnectDots.SpojiTacke)DeserializeObject(_data);
            int brElemeneta = myData.ListaSlika.Count;
            redosledSlika = new int[brElemeneta];
            // With no pictures the array is empty, so any PostaviSliku call falls through to the
            // finish branch.
            if (brElemeneta > 0)
            {
                for (int i = 0; i < brElemeneta; i++)
                {
                    redosledSlika[i] = i;
                }
                // random list od 0 do brSlika
                for (int i = 0; i < 40; i++)
                {
                    int a = Mathf.FloorToInt(UnityEngine.Random.Range(0, brElemeneta));
                    int b = Mathf.FloorToInt(UnityEngine.Random.Range(0, brElemeneta));
                    int temp = redosledSlika[b];
                    redosledSlika[b] = redosledSlika[a];
                    redosledSlika[a] = temp;
                }
            }            
        }
        catch (UnityException ex)
        {
            Debug.Log("GREKA! load-xml:" + ex.Message);
        }
    }

    public void PostaviSliku(int _brSlike)
    {  // SLIKA MOZE DA SE IGRA 

        // The argument is a position in the play order, not a picture index; with order [2,0,1], 0
        // selects picture 2.
        if (_brSlike < redosledSlika.Length )
        {
            indeksSlike = _brSlike;
            brSlike = redosledSlika[indeksSlike];
            // Overwrites the argument so the lookups below use the picture index.
            _brSlike = redosledSlika[indeksSlike]; // za svaki slucaj
            LineStretch DrawLine = GetComponent<LineStretch>();
            DrawLine.zadatiCrtez = new GameObject[myData.ListaSlika[brSlike].zvezde.Count];
            int brojac = 0;
            Texture mainimage = (Texture)Resources.Load("ConnectDots/Elementi/" + myData.ListaSlika[_brSlike].nazivSlike);
            DrawLine.zavrsnaSlika.GetComponent<Renderer>().material.mainTexture = mainimage;

            foreach (GardeRo.ConnectDots.Zvezda zvezda in myData.ListaSlika[_brSlike].zvezde)
            {
                GameObject obj1 = Instantiate(zvezdaPrefab) as GameObject;
                // Names are 1-based: Point1, Point2, and so on.
                obj1.transform.name = "Point" + (brojac + 1);
                obj1.transform.position = new Vector3(zvezda.x, zvezda.y, zvezda.z);
                obj1.tag = "Tacka";
                DrawLine.zadatiCrtez[brojac] = obj1;
                DrawLine.bZatvorenaLinija = myData.ListaSlika[_brSlike].zatvorena.ToLower().Trim() == "da";
                // StartPic runs once per point, each time with zadatiCrtez filled only up to the
                // current point.
                DrawLine.StartPic();
                brojac++;
            }
        }
        else
        {
            Debug.Log("FINISH GAME!!!");
            // DONE GAME!
        }
    }
	// Update is called once per frame
	void Update ()
    {
	
	}

    void LoadXML()
    {
        // Reads Resources/MyXML/SaveData as text; _FileLocation is not used for this.
        TextAsset value = (TextAsset)Resources.Load("MyXML/SaveData", typeof(TextAsset));
        _data = value.text;
    }

    #region Formatting
    string UTF8ByteArrayToString(byte[] characters)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        string constructedString = encoding.GetString(characters);
        return constructedString;
    }

    byte[] StringToUTF8ByteArray(string pXmlString)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        byte[] byteArray = encoding.GetBytes(pXmlString);
        return byteArray;
    }
    #endregion

    #region Serialization
    //Use this to Deserialize from a string :
    object DeserializeObject(string pXmlizedString)
    {
        XmlSerializer xs = new XmlSerializer(typeof(GardeRo.ConnectDots.SpojiTacke));
        // Encodes the string as UTF-8 bytes so XmlSerializer can read it from a stream.
        MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
        return xs.Deserialize(memoryStream);
    }

    #endregion

}
