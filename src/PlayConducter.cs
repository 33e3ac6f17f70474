/*
 * Reads the current mission number at start. Only for mission 2 does it play the jet clip and swap
 * the extra camera for the hero rig.
 */
using UnityEngine;
using System.Data;
using Mono.Data.Sqlite;
using UnityEngine.UI;

public class PlayConducter : MonoBehaviour 
{

    private PreConducter Precon;

    public static int nowmission;


    public GameObject CloudStrifeSet;
    public GameObject Othercamera;
    public Animation anim;
    public AnimationClip jet;

    public bool animflag = true;




	// Use this for initialization
	void Start () 
    {
        Precon = PreConducter.Precons;

        string PlayConductstr = "SELECT * FROM other WHERE id = 1";
        Precon.dbcmd.CommandText = PlayConductstr;

        Precon.reader = Precon.dbcmd.ExecuteReader();
        while (Precon.reader.Read())
        {


            // Column 1 of row 1. The field is static, so if no row is read, the earlier value
            // stays.
            nowmission = Precon.reader.GetInt32(1);

        }
        Precon.reader.Close();
        Precon.reader = null;


     

	}
	
	// Update is called once per frame
	void Update () 
    {

        if (nowmission == 2)
        {

            if (animflag)
            {
                // On the first frame the jet clip starts with the hero rig hidden; once it has
                // ended, the rig shows and the extra camera goes off.
                if (anim.clip != jet)
                {

                    anim.clip = jet;
                    anim.Play();
                    CloudStrifeSet.SetActive(false);
                }
                else if (!anim.isPlaying)
                {

                    animflag = false;

                    CloudStrifeSet.SetActive(true);
                    Othercamera.SetActive(false);


                }

            }
        }
       

	}
}
