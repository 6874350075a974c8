using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays one dot picture: the dots are tapped in order from Point1, each step draws a line from
/// the dot before; a closed outline also joins the last dot to the first. A finished picture
/// shows, counts in GameTimer.SpojeneSlike, and 1 s later the next one comes.
/// </summary>
public class LineStretch : MonoBehaviour {

	public Camera kamera;
	public GameObject[] zadatiCrtez;
	public GameObject zavrsnaSlika;
	public GameObject linija;
	public bool bZatvorenaLinija;

	int sledecaTacka;
	bool bGotovo = true;
	List<GameObject> linije = new List<GameObject>();

	public void StartPic()
	{
		ObrisiLinije();
		sledecaTacka = 0;
		bGotovo = false;
		zavrsnaSlika.SetActive(false);
	}

	public void ObrisiStvarno()
	{
		StopAllCoroutines();
		bGotovo = true;
		foreach (GameObject tacka in GameObject.FindGameObjectsWithTag("Tacka"))
			Destroy(tacka);
		ObrisiLinije();
		zavrsnaSlika.SetActive(false);
	}

	void ObrisiLinije()
	{
		foreach (GameObject l in linije)
			Destroy(l);
		linije.Clear();
	}

	/// <summary>Sets a line halfway between the two dots, as long as the distance and turned to run from a to b.</summary>
	void NacrtajLiniju(GameObject a, GameObject b)
	{
		Vector3 pocetak = a.transform.position;
		Vector3 kraj = b.transform.position;
		Vector3 smer = kraj - pocetak;
		GameObject l = Instantiate(linija, (pocetak + kraj) / 2f, Quaternion.Euler(0, -Mathf.Atan2(smer.z, smer.x) * Mathf.Rad2Deg, 0)) as GameObject;
		l.transform.localScale = new Vector3(smer.magnitude, l.transform.localScale.y, l.transform.localScale.z);
		// A line takes no taps, so it never hides a dot.
		if (l.GetComponent<Collider>())
			l.GetComponent<Collider>().enabled = false;
		linije.Add(l);
	}

	void Update()
	{
		if (bGotovo || zadatiCrtez == null || sledecaTacka >= zadatiCrtez.Length)
			return;
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = kamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit) && zadatiCrtez[sledecaTacka] && hit.transform == zadatiCrtez[sledecaTacka].transform)
			{
				if (sledecaTacka > 0)
					NacrtajLiniju(zadatiCrtez[sledecaTacka - 1], zadatiCrtez[sledecaTacka]);
				sledecaTacka++;
				if (sledecaTacka == zadatiCrtez.Length)
				{
					if (bZatvorenaLinija)
						NacrtajLiniju(zadatiCrtez[zadatiCrtez.Length - 1], zadatiCrtez[0]);
					StartCoroutine(ZavrsiSliku());
				}
			}
		}
	}

	IEnumerator ZavrsiSliku()
	{
		bGotovo = true;
		zavrsnaSlika.SetActive(true);
		GetComponent<GameTimer>().SpojeneSlike++;
		yield return new WaitForSeconds(1f);
		foreach (GameObject tacka in GameObject.FindGameObjectsWithTag("Tacka"))
			Destroy(tacka);
		ObrisiLinije();
		LoadLevelData podaci = GetComponent<LoadLevelData>();
		podaci.PostaviSliku(podaci.indeksSlike + 1);
	}
}
