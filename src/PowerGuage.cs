using UnityEngine;

/// <summary>
/// The fire button's power gauge; each serve releases the button.
/// </summary>
public class PowerGuage : MonoBehaviour {

	public bool buttonPressed;
}
