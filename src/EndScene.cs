using UnityEngine;
using UnityEngine.Video;

public class EndScene : MonoBehaviour
{

    public VideoPlayer vp;

    // Update is called once per frame
    void Update()
    {
        if (!vp.isPlaying || Input.anyKeyDown)
        {
            Application.Quit();
        }
    }
}
