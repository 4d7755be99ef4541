/*
 * Raises GameManager's ballGoingOutOfPlay while this object is inside a collider named Out and
 * clears it on exit; each serve also resets it.
 */
using UnityEngine;

public class CheckIfBallGoingOut : MonoBehaviour {

	protected virtual void OnTriggerEnter( Collider other) 
	{
		if (other.name == "Out") 
		{
			GameManager.instance.ballGoingOutOfPlay = true;

		}
	}

	protected virtual void OnTriggerExit( Collider other) 
	{
		if (other.name == "Out") 
		{
			GameManager.instance.ballGoingOutOfPlay = false;

		}
	}
	
	
}
