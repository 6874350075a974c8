using UnityEngine;

namespace GardeRo.UI
	{
	/// <summary>
	/// One button of AnimateButton's list: a press shrinks it to 90% of its size and a release
	/// brings it back, each over vremeAnimacije seconds, stepped by Animiranje every frame.
	/// </summary>
	public class mButton {

	public GameObject btn;
	public bool bSendMessage;
	float vremeAnimacije;
	Vector3 pocetnaSkala;
	float trenutno = 1f;
	float cilj = 1f;

	public mButton(GameObject _btn, float _vremeAnimacije)
		{
		btn = _btn;
		vremeAnimacije = _vremeAnimacije;
		pocetnaSkala = _btn.transform.localScale;
		}

	public void btnDownAnim()
		{
		cilj = 0.9f;
		}

	public void btnUpAnim()
		{
		cilj = 1f;
		}

	public void Animiranje()
		{
		if(trenutno == cilj || !btn)
			return;
		float korak = 0.1f * Time.deltaTime / vremeAnimacije;
		trenutno = trenutno < cilj ? Mathf.Min(cilj, trenutno + korak) : Mathf.Max(cilj, trenutno - korak);
		btn.transform.localScale = pocetnaSkala * trenutno;
		}
	}
}
