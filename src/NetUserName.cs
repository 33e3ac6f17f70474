/*
 * Saves the username field's text as user_name in setting row 1 through the shared PreConducter
 * command. It then shows the name in the loaded-name label and empties the field.
 */
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System.Data;

public class NetUserName : MonoBehaviour
{
    PreConducter Precon;
	public InputField username;
    public Text loadedusername;

    public void OnEnd() 
        { 
			Precon = PreConducter.Precons;

			string sqlQuery = "UPDATE setting SET user_name = @user_name WHERE id = 1";
			Precon.dbcmd.CommandText = sqlQuery;
			IDbDataParameter nameParam = Precon.dbcmd.CreateParameter();
			nameParam.ParameterName = "@user_name";
			nameParam.Value = username.text;
			Precon.dbcmd.Parameters.Add(nameParam);
			Precon.reader = Precon.dbcmd.ExecuteReader();
			Precon.reader.Close();
			Precon.reader = null;
			Precon.dbcmd.Parameters.Clear();

			loadedusername.text = username.text;
			// The field is cleared only after both the database write and the label have read its
			// text.
			username.text = string.Empty;
	}
}
