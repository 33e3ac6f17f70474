/*
 * Counts frames and destroys the blood effect after 51 of them, whatever the frame rate.
 */
using UnityEngine;

public class bloodprefabs : MonoBehaviour {

    int time;

    // Update is called once per frame
    void Update()
    {
          
            time++;
            if (time > 50) 
            {
                Destroy(gameObject);
            }

        

    }


}
