/*
 * Runs the title screen. The intro video on tv1 plays until it ends or a key is pressed; then tv1
 * is swapped for tv2, the AudioSource is unmuted and clip ac starts. Once tv2 is showing, a key
 * press stops the title, play button and footer animators and snaps them to fixed positions.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class GUIConductor : MonoBehaviour
{

	[W_Header("Evrenia Logo Controller", "", 20, "YellowColor")]
	public string space1;

	GameObject tv1;
	GameObject tv2;
	public GameObject title;	//timelinetitle
	public GameObject playbtn;	//startowanie
	public GameObject footer;	//creditsfooter

	VideoPlayer vp;
	AudioSource auds;



	public AudioClip ac;

	bool tv2state;

	// Start is called before the first frame update
	void Start()
	{
		tv1 = GameObject.FindGameObjectWithTag("tv1");
		tv2 = GameObject.FindGameObjectWithTag("tv2");
		tv2.SetActive(false);
		tv2state = false;

		vp = tv1.GetComponent<VideoPlayer>();
		auds = transform.GetComponent<AudioSource>();
	}

	// Update is called once per frame
	void Update()
	{
		//za≥atwienie gui bez timelinu
		if (tv2state && Input.anyKeyDown)
		{
			title.GetComponent<Animator>().enabled = false;
			playbtn.GetComponent<Animator>().enabled = false;
			footer.GetComponent<Animator>().enabled = false;

			title.transform.localPosition = new Vector3(3, 134, 0);
			playbtn.transform.localPosition = new Vector3(-19, -77, 0);
			footer.transform.localPosition = new Vector3(86, -306, 0);
		}
		// This check comes after the skip block, so the press that ends the video does not also
		// skip the animations; a second press does.
		if (!vp.isPlaying || Input.anyKeyDown)
		{
			tv1.SetActive(false);
			tv2.SetActive(true);
			tv2state = true;
			transform.GetComponent<AudioSource>().mute = false;

			// This block runs every frame after the swap, so the check keeps the clip from
			// restarting each frame.
			if (!auds.isPlaying)
			{
				auds.clip = ac;
				auds.Play();
			}
		}
	}
}
