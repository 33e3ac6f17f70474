/*
 * Stores the dropdown's selected index as the play mode, both on PreConducter.playmode for other
 * scripts and in setting row 1, using the shared command.
 */
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System.Data;

public class PlayMode : MonoBehaviour
{
    PreConducter Precon;
    public Dropdown droplist;

	public void Onmodechange()
	{
        Precon = PreConducter.Precons;
		// Dropdown.value is the zero-based option index, so the first entry saves 0.
		Precon.playmode = droplist.value;

		string sqlQuery = "UPDATE setting SET play_mode = @play_mode WHERE id = 1";
		Precon.dbcmd.CommandText = sqlQuery;
		IDbDataParameter modeParam = Precon.dbcmd.CreateParameter();
		modeParam.ParameterName = "@play_mode";
		modeParam.Value = Precon.playmode;
		Precon.dbcmd.Parameters.Add(modeParam);
		Precon.reader = Precon.dbcmd.ExecuteReader();
		Precon.reader.Close();
		Precon.reader = null;
		Precon.dbcmd.Parameters.Clear();
	}
    }
