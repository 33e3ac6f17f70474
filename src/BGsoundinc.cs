/*
 * Raises the background volume one 0.1 step on both the scrollbar and the audio source, then
 * stores the scrollbar size as bg_sound in setting row 1 through the command shared on
 * PreConducter.Precons.
 */
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System.Data;

public class BGsoundinc : MonoBehaviour
{
    PreConducter Precon;
    string DBpath;
    IDbConnection dbconn;
	public Scrollbar bg_scroll;
	public AudioSource BG;

    public void OnBGSoundInc()
	{
			Precon = PreConducter.Precons;
			bg_scroll.size += 0.1f;
			BG.volume += 0.1f;

			string sqlQuery = "UPDATE setting SET bg_sound = @bg_sound WHERE id = 1";
			Precon.dbcmd.CommandText = sqlQuery;
			IDbDataParameter soundParam = Precon.dbcmd.CreateParameter();
			soundParam.ParameterName = "@bg_sound";
			// The scrollbar size is saved, not the volume; Unity clamps Scrollbar.size to 0..1, so
			// a bar already at 1 stays 1.
			soundParam.Value = bg_scroll.size;
			Precon.dbcmd.Parameters.Add(soundParam);
			Precon.reader = Precon.dbcmd.ExecuteReader();
			Precon.reader.Close();
			Precon.reader = null;
			// The command object is shared, so the next caller adds its own parameters to this
			// same command.
			Precon.dbcmd.Parameters.Clear();
	}
}
