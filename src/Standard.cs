/*
 * Saves the dropdown's chosen index as the standard setting, both on PreConducter.Precons and in
 * the settings row with id 1, when the selection handler runs.
 */
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;

public class Standard: MonoBehaviour {
    PreConducter Precon;
    public Dropdown standardlist;
    public void OnLevelechange()
    {
        Precon = PreConducter.Precons;
        Precon.standard = standardlist.value;
        string lvedata = "UPDATE setting SET standard = " + Precon.standard + " WHERE id = 1";
        Precon.dbcmd.CommandText = lvedata;
        Precon.reader = Precon.dbcmd.ExecuteReader();
        Precon.reader.Close();
        Precon.reader = null;
    }
}
