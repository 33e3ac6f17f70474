/*
 * Lowers the effects volume one 0.1 step on the scrollbar and the audio source, then stores the
 * scrollbar size as ef_sound in setting row 1 through the shared PreConducter command.
 */
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System.Data;

public class EFsounddec : MonoBehaviour
{
    PreConducter Precon;
    string DBpath;
    IDbConnection dbconn;
	public Scrollbar ef_scroll;
	public AudioSource EF;

    public void OnEfSoundDec()
        { 
			Precon = PreConducter.Precons;
			// Both values clamp at 0, so a press at zero changes nothing but still rewrites the
			// row.
			ef_scroll.size -= 0.1f;
			EF.volume -= 0.1f;

			string sqlQuery = "UPDATE setting SET ef_sound = @ef_sound WHERE id = 1";
			Precon.dbcmd.CommandText = sqlQuery;
			IDbDataParameter soundParam = Precon.dbcmd.CreateParameter();
			soundParam.ParameterName = "@ef_sound";
			soundParam.Value = ef_scroll.size;
			Precon.dbcmd.Parameters.Add(soundParam);
			Precon.reader = Precon.dbcmd.ExecuteReader();
			Precon.reader.Close();
			Precon.reader = null;
			Precon.dbcmd.Parameters.Clear();
	}
}
