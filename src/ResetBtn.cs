/*
 * Restores default settings when the reset handler runs. Both volume scrollbars and audio sources
 * are set to half. A fixed series of SQL updates then rewrites the player row, the settings row,
 * the inventory flags and the mission states through the shared command on PreConducter.Precons.
 * Each statement reuses that one command and reader, and the reader is closed before the next
 * statement executes. Afterwards PreConducter's initial database routine runs and its reset clip
 * plays.
 */
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;

public class ResetBtn : MonoBehaviour {
    PreConducter Precon;
    public Scrollbar ef_scroll;
    public Scrollbar bg_scroll;
    public AudioSource BG;
    public AudioSource EF;
    public void OnResetBtn(){
        Precon = PreConducter.Precons;
        bg_scroll.size = 0.5f;
        BG.volume =  0.5f;
        ef_scroll.size = 0.5f;
        EF.volume = 0.5f;

        string userinforeset = "UPDATE userinfo SET level = 1 , health = 580 , damage = 87 , speed = 5 , item = 'MainBlade' , gold = 1500 , exp = 0 WHERE id = 1";
        Precon.dbcmd.CommandText = userinforeset;
        Precon.reader = Precon.dbcmd.ExecuteReader();
        Precon.reader.Close();
        Precon.reader = null;

        string settingreset = "UPDATE setting SET ef_sound = 0.5 , bg_sound = 0.5 ,play_mode = 0,standard = 0  WHERE id = 1";
        Precon.dbcmd.CommandText = settingreset;
        Precon.reader = Precon.dbcmd.ExecuteReader();
        Precon.reader.Close();
        Precon.reader = null;

        string Inventoryreset = "UPDATE inventory SET sold = 0";
        Precon.dbcmd.CommandText = Inventoryreset;
        Precon.reader = Precon.dbcmd.ExecuteReader();
        Precon.reader.Close();
        Precon.reader = null;

        // Every sold flag was cleared above, so after this update id 6 is the only row still sold,
        // and it is also marked used.
        string Inventoryreset2 = "UPDATE inventory SET sold = 1 ,used = 1  WHERE id = 6";
        Precon.dbcmd.CommandText = Inventoryreset2;
        Precon.reader = Precon.dbcmd.ExecuteReader();
        Precon.reader.Close();
        Precon.reader = null;

        string missionreset = "UPDATE missionlist SET state = 0";
        Precon.dbcmd.CommandText = missionreset;
        Precon.reader = Precon.dbcmd.ExecuteReader();
        Precon.reader.Close();
        Precon.reader = null;

        // All mission states were zeroed above, so mission 1 is left as the only one with state 1.
        string missionreset2 = "UPDATE missionlist SET state = 1 WHERE id = 1";
        Precon.dbcmd.CommandText = missionreset2;
        Precon.reader = Precon.dbcmd.ExecuteReader();
        Precon.reader.Close();
        Precon.reader = null;

        // Called only after all six updates have run, so anything it reads from the database sees
        // the reset values.
        Precon.OnDataBaseInitial();
        Precon.auds.clip = Precon.resetaud;
        Precon.auds.Play();
    }
}
