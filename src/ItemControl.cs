/*
 * Moves an item rightward at a speed read once from Level_PizzaCoupon.speed. If it passes x 1700
 * before PlayCashSound marks it, it counts as missed in coupon_GameTimer.PropustenoKupona. It is
 * destroyed past x 1900 or 30 seconds after Start.
 */
using UnityEngine;

public class ItemControl : MonoBehaviour
{
	
	private float createTime;
	private float speed;
	private bool bStop;

    private bool bOK;
    public bool bFailed;

    public AudioClip kasa;
    public AudioClip fail;

    /// <summary>
    /// Cleared on the first miss, so the fail sound and the counter fire once per item.
    /// </summary>
    private bool bIspitujItem = true;

    // Use this for initialization
	void Start () {
		createTime = Time.timeSinceLevelLoad;
		speed =Level_PizzaCoupon.speed;
	}

	/// <summary>
	/// While bStop is set, Update skips movement and every check, including both destroy checks.
	/// </summary>
	void Zaustavi1(){
		bStop = true;
	}

	// Update is called once per frame
	void Update ()
	{
		if (!bStop) {
			transform.position += Time.deltaTime * Vector3.right * speed;

            if (transform.position.x > 1700 && !bOK && bIspitujItem)
            {
                bIspitujItem = false;
                GetComponent<AudioSource>().PlayOneShot(fail);
                bFailed = true;
                coupon_GameTimer.PropustenoKupona++;
                Debug.Log("Prop:" + coupon_GameTimer.PropustenoKupona);
            }

            if (transform.position.x > 1900)
            {
                Destroy(gameObject);
            }
			if (Time.timeSinceLevelLoad - createTime > 30) {
				Destroy (gameObject);
			}
		} 
	}

    public void PlayCashSound()
    {
        bOK = true;
        GetComponent<AudioSource>().PlayOneShot(kasa);
    }
}
