/*
 * Loads the scene named in scenename once the video stops playing; trig makes LoadScreen run only
 * once.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Video;

public class Intro : MonoBehaviour
{
	public VideoPlayer vp;
	bool trig = true;
	public string scenename = string.Empty;

	void Update()
	{
		if (!vp.isPlaying && trig)
		{
			SMGameEnvironment.Instance.SceneManager.LoadScreen(scenename);
			trig = false;
		}
	}
}
