/*
 * Pulses scale between min and tomax. timer climbs to zq and falls back to 0, so timer/zq sweeps
 * from 0 to 1 and back.
 */
using UnityEngine;

public class GiftAni : MonoBehaviour {

	public Vector3 min;
	public Vector3 tomax;
	public float zq = 0.5f;
	bool add;
	float timer;

	void Update()
	{
		if(timer>=zq)
		{
			add = false;
		}
		else if(timer <=0)
		{
			add = true;	
		}

		if(add)
		{
			timer+= TimeWJ.DeltaTime;
		}
		else
		{
			timer-=TimeWJ.DeltaTime;
		}
		transform.localScale = Vector3.Lerp(min,tomax,timer/zq);
	}


}
