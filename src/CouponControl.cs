using UnityEngine;

/// <summary>
/// A coupon of the shop game: pressed, it follows the pointer; let go on the belt item of its own
/// pizza (named as the coupon without its leading "c") that was not missed, it is cashed and goes.
/// Anywhere else it goes back to where it was taken from.
/// </summary>
public class CouponControl : MonoBehaviour
{
	private bool bUzet;
	private bool bStop;
	private Vector3 pocetnaPozicija;

	void Zaustavi()
	{
		if (bUzet)
			transform.position = pocetnaPozicija;
		bUzet = false;
		bStop = true;
	}

	void Update ()
	{
		if (bStop)
			return;

		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)
				&& (hit.transform == transform || hit.transform.parent == transform))
			{
				bUzet = true;
				pocetnaPozicija = transform.position;
			}
		}

		if (!bUzet)
			return;

		Vector3 pokazivac = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if (Input.GetMouseButton(0))
		{
			transform.position = new Vector3(pokazivac.x, pokazivac.y, transform.position.z);
		}
		else if (Input.GetMouseButtonUp(0))
		{
			bUzet = false;
			foreach (GameObject item in GameObject.FindGameObjectsWithTag("item"))
			{
				Bounds b = item.GetComponent<Collider>().bounds;
				bool ispod = pokazivac.x >= b.min.x && pokazivac.x <= b.max.x && pokazivac.y >= b.min.y && pokazivac.y <= b.max.y;
				if (ispod && "c" + item.name == name && !item.GetComponent<ItemControl>().bFailed)
				{
					item.GetComponent<ItemControl>().PlayCashSound();
					coupon_GameTimer.SpojenoKupona++;
					Debug.Log("Spojeno:" + coupon_GameTimer.SpojenoKupona);
					Destroy(gameObject);
					return;
				}
			}
			transform.position = pocetnaPozicija;
		}
	}
}
