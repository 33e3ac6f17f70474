/*
 * Lowers the background music one step per call: the scrollbar and the audio volume each drop by
 * 0.1, and the scrollbar size is saved as bg_sound in setting row 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Data;
using Mono.Data.Sqlite;

public class BGsounddec : MonoBehaviour 
{
    private PreConducter Precon;

    private IDbConnection dbconn;
    private string DBpath;

    public Scrollbar bg_scroll;



    public AudioSource BG;



    public void OnBGSoundDec()
    {


        Precon = PreConducter.Precons;

        bg_scroll.size = bg_scroll.size - 0.1f;
        BG.volume = BG.volume - 0.1f;

   
        string sqlQuery = "UPDATE setting SET bg_sound = @bg_sound WHERE id = 1";
        Precon.dbcmd.CommandText = sqlQuery;
        IDbDataParameter soundparam = Precon.dbcmd.CreateParameter();
        soundparam.ParameterName = "@bg_sound";
        // The stored value is the scrollbar size, not the audio volume, so a size of 0.5 is saved
        // as 0.4.
        soundparam.Value = bg_scroll.size;
        Precon.dbcmd.Parameters.Add(soundparam);

        Precon.reader = Precon.dbcmd.ExecuteReader();
        Precon.reader.Close();
        Precon.reader = null;
        Precon.dbcmd.Parameters.Clear();


    }


}
