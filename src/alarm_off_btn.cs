/*
 * Hides the alarm, shows the GUI and restores normal time speed when any key is pressed.
 */
using UnityEngine;

public class alarm_off_btn : MonoBehaviour
{
    public GameObject GUI;
    public GameObject Alarm;
    void Update()
    {
        if(Input.anyKeyDown)
        {
            GUI.SetActive(true);
            Alarm.SetActive(false);
            Time.timeScale = 1;
        }
    }
}
