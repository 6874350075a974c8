/*
 * Slides the belt right at the shared speed after PokreniTraku, and resets it to a fixed start
 * once x passes 2399.
 */
using UnityEngine;

public class MoveBelt : MonoBehaviour {
	
	Vector3 startPos;
	float speed;
	bool bMove;
	
	void Start () 
	{
		startPos = new Vector3(-1771,478,3);
		speed = Level_PizzaCoupon.speed;
	}

	void ZaustaviTraku()
	{
		bMove = false;
	}
	

	void PokreniTraku()
	{
		bMove = true;
	}
	
	void Update () 
	{
		if(bMove==true)
		{
			transform.position += Time.deltaTime*Vector3.right*speed;
			if(transform.position.x > 2399)
			{
				transform.position = startPos;
			}
		}

	}
}
