using UnityEngine;

/// <summary>
/// The meter that fills toward a smash.
/// </summary>
public class SmashMeter : MonoBehaviour {

	public float fill;

	public void ResetSlider ()
	{
		fill = 0f;
	}
}
