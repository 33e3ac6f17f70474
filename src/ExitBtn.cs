/*
 * Closes the shared database connection and nulls it on PreConducter before loading screen "U10",
 * so any later use of Precon.dbconn sees null.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Mono.Data.Sqlite;

public class ExitBtn : MonoBehaviour
{
    PreConducter Precon;

    public void OnExitBtn() 
    {
			Precon = PreConducter.Precons;
			Precon.dbconn.Close();
			Precon.dbconn = null;
			SMGameEnvironment.Instance.SceneManager.LoadScreen("U10");
	}
}
