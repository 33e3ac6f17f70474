using UnityEngine;

public class Credit : MonoBehaviour
{
    float times;
    // Start is called before the first frame update
    void Start()
    {
        times = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if(Time.time - times > 230)
        {
            SMGameEnvironment.Instance.SceneManager.LoadScreen("U2");
        }
    }
}
