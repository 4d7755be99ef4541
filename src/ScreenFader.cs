using UnityEngine;

/// <summary>
/// Fades the screen in from black while sceneStarting is set, then clears the flag.
/// </summary>
public class ScreenFader : MonoBehaviour {

	public float fadeSpeed = 1.5f;
	public float blackness = 1f;
	public bool sceneStarting;

	void Update ()
	{
		if (sceneStarting)
		{
			blackness = Mathf.Lerp (blackness, 0f, fadeSpeed * Time.deltaTime);
			if (blackness <= 0.05f)
			{
				blackness = 0f;
				sceneStarting = false;
			}
		}
	}
}
