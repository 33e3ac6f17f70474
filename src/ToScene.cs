/*
 * Loads the scene named in the inspector when a button fires, first recording which mission was
 * picked. The button's tag chooses an update of nowmission in the other table, where tags m0 to m4
 * map to values 2 to 6.
 */
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;


public class ToScene : MonoBehaviour
{

    PreConducter Precon;
    public string scenename = string.Empty;
    public string missiontag = string.Empty;

    public string set_nowmission;
    public bool flag = true;
    public void OnM1()
    {
        Precon = PreConducter.Precons;
        missiontag = this.transform.tag;
        switch (missiontag)
        {
            case "m0":
                set_nowmission = "UPDATE other SET nowmission = 2 WHERE id = 1";
                break;
            case "m1":
                set_nowmission = "UPDATE other SET nowmission = 3 WHERE id = 1";
                break;
            case "m2":
                set_nowmission = "UPDATE other SET nowmission = 4 WHERE id = 1";
                break;
            case "m3":
                set_nowmission = "UPDATE other SET nowmission = 5 WHERE id = 1";
                break;
            case "m4":
                set_nowmission = "UPDATE other SET nowmission = 6 WHERE id = 1";
                break;
            // These tags clear flag, so no database write happens before the scene loads.
            case "ToSceneBtn":
            case "PlayBtn":
                flag = false;
                break;
        }
        // This is also true for a tag not listed in the switch, and set_nowmission then keeps
        // whatever it already held.
        if (flag == true)
        {
            Precon.dbcmd.CommandText = set_nowmission;
            Precon.reader = Precon.dbcmd.ExecuteReader();
            Precon.reader.Close();
            Precon.reader = null;
        }
        // Runs for every tag, whether or not the update was made.
        SMGameEnvironment.Instance.SceneManager.LoadScreen(scenename);
    }
}
