/*
 * Toggles a pause menu. The static toggle flag tracks the state, time scale switches between 0 and
 * 1, Blur shows or hides, and both cameras' audio listeners are turned off or on together.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
	public static bool toggle;
	public GameObject Blur;
	public GameObject topcam;
	public GameObject freecam;

	public void OnMenu()
	{
		if (toggle == false) 
		{
			Time.timeScale = 0f;
			toggle = true;
			Blur.SetActive(true);
			topcam.GetComponent<AudioListener>().enabled = false;
			freecam.GetComponent<AudioListener>().enabled = false;
        }
        else
        {
			toggle = false;
			Time.timeScale = 1f;
			Blur.SetActive(false);
			topcam.GetComponent<AudioListener>().enabled = true;
			freecam.GetComponent<AudioListener>().enabled = true;
		}
	}
}
