/*
 * Buys the item whose price is in PreConducter's nowworth when the shared gold covers it. On
 * success it deducts the gold, marks inventory rows with that worth as sold, saves the gold to
 * userinfo row 1, mirrors the sold flags into Itemsold, refreshes the gold label and plays the
 * money clip. When gold is short, only the error clip plays and nothing is written. Every query
 * reuses the single command on PreConducter.Precons, resetting its text and clearing its
 * parameters after each run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System.Data;

public class BuyButton : MonoBehaviour
{
    PreConducter Precon;
    string DBpath;
    IDbConnection dbconn;
    public AudioClip money;
    public AudioClip error;

    public void OnBuy() 
    {
            Precon = PreConducter.Precons;
            // Equal amounts pass, so gold can reach exactly zero; for example, 100 gold buying a
            // 100-worth item leaves 0.
            if (Precon.nowgold >= Precon.nowworth)
            {
                Precon.nowgold -= Precon.nowworth;
                // Rows are matched by price, not id, so every item that shares this worth is
                // marked sold at once.
                string sqlQuery = "UPDATE inventory SET sold = 1 WHERE worth = @worth";
                Precon.dbcmd.CommandText = sqlQuery;
                IDbDataParameter worthParam = Precon.dbcmd.CreateParameter();
                worthParam.ParameterName = "@worth";
                worthParam.Value = Precon.nowworth;
                Precon.dbcmd.Parameters.Add(worthParam);
                Precon.reader = Precon.dbcmd.ExecuteReader();
                Precon.reader.Close();
                Precon.reader = null;
                Precon.dbcmd.Parameters.Clear();
                sqlQuery = "UPDATE userinfo SET gold = @gold WHERE id = 1";
                Precon.dbcmd.CommandText = sqlQuery;
                IDbDataParameter goldParam = Precon.dbcmd.CreateParameter();
                goldParam.ParameterName = "@gold";
                goldParam.Value = Precon.nowgold;
                Precon.dbcmd.Parameters.Add(goldParam);
                Precon.reader = Precon.dbcmd.ExecuteReader();
                Precon.reader.Close();
                Precon.reader = null;
                Precon.dbcmd.Parameters.Clear();
                sqlQuery = "SELECT id FROM inventory WHERE worth = @worth";
                Precon.dbcmd.CommandText = sqlQuery;
                IDbDataParameter selectWorthParam = Precon.dbcmd.CreateParameter();
                selectWorthParam.ParameterName = "@worth";
                selectWorthParam.Value = Precon.nowworth;
                Precon.dbcmd.Parameters.Add(selectWorthParam);
                Precon.reader = Precon.dbcmd.ExecuteReader();
                while (Precon.reader.Read())
                {
                    Precon.i = Precon.reader.GetInt32(0);
                    // Inventory ids start at 1 while the array starts at 0, so id 3 sets
                    // Itemsold[2].
                    Precon.Itemsold[Precon.i - 1] = 1;
                }
                Precon.reader.Close();
                Precon.reader = null;
                Precon.dbcmd.Parameters.Clear();
                Precon.goldvalue.text = Precon.nowgold.ToString();
                Precon.auds.clip = money;
                Precon.auds.Play();
		}
		else 
		{
                Precon.auds.clip = error;
                Precon.auds.Play();
		}
	}
}
