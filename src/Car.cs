/*
 * Counts blade hits in flag and spawns a firework on every hit. After the first hit it spawns fume
 * once, and on the fifth hit it destroys the object.
 */
using UnityEngine;

public class Car : MonoBehaviour {

    int flag;
    bool fume_flag = false;
    public GameObject fume;
    public GameObject firework;

    void Start()
    {
        


    }


    void Update()
    {

        switch (flag)
        {

          case 1:
                if (fume_flag == false)
                {
                    Instantiate(fume, this.transform.position, Quaternion.identity);
                    fume_flag = true;
                }
                break;

          case 5:
                Destroy(gameObject);
                break;


        }



    }


    void OnTriggerEnter(Collider colss)
    {

        if (colss.gameObject.tag == "blade")
        {


            Instantiate(firework, colss.transform.position,Quaternion.identity);
           

            // Hits two to four match no case, so only the firework appears.
            flag++;

        }


    }



}
