/*
 * Equips the item whose worth matches PreConducter.nowworth. It clears every used flag in
 * inventory and sets used on matching rows. It then reads back the id of a used row to get an
 * index into PreConducter's item arrays. That index sets the player's damage, speed and item name,
 * both in the userinfo row and in the on-screen text fields. The inventory's used column is then
 * reloaded into Itemused, and a clip plays.
 */
using Mono.Data.Sqlite;
using System;
using System.Data;
using UnityEngine;
using UnityEngine.UI;

public class UseBtn : MonoBehaviour {
    PreConducter Precon;
    public AudioClip itemuse;
    
    public void OnUseBtn() {
        Precon = PreConducter.Precons;
        // Reset here because Itemused is filled further down by counting rows from index 0.
        Precon.i = 0;

        string allfalse = "UPDATE inventory SET used = 0 WHERE used = 1";
        Precon.dbcmd.CommandText = allfalse;
        Precon.reader = Precon.dbcmd.ExecuteReader();
        Precon.reader.Close();
        Precon.reader = null;

        string trueuse = "UPDATE inventory SET used = " + 1 + " WHERE worth = " + Precon.nowworth;
        Precon.dbcmd.CommandText = trueuse;
        Precon.reader = Precon.dbcmd.ExecuteReader();
        Precon.reader.Close();
        Precon.reader = null;


        string serch = "SELECT id FROM inventory WHERE used = 1";
        Precon.dbcmd.CommandText = serch;
        Precon.reader = Precon.dbcmd.ExecuteReader();
        while (Precon.reader.Read())
        {
            // Ids start at 1 while the arrays start at 0, so id 3 gives index 2. If several rows
            // are used, the last row read wins.
            Precon.itemselecter = Precon.reader.GetInt32(0) - 1;
        }
        Precon.reader.Close();
        Precon.reader = null;

        string Userinfodamage = "UPDATE userinfo SET damage = " + Precon.Itemdamage[Precon.itemselecter] + " WHERE id = 1";
        Precon.dbcmd.CommandText = Userinfodamage;
        Precon.reader = Precon.dbcmd.ExecuteReader();
        Precon.reader.Close();
        Precon.reader = null;

        // The stored speed is 10 plus the item's bonus, so a bonus of 2 gives 12. The label below
        // shows the same sum.
        string Userinfospeed = "UPDATE userinfo SET speed = " + (10 + Precon.Itemspeed[Precon.itemselecter]) + " WHERE id = 1";
        Precon.dbcmd.CommandText = Userinfospeed;
        Precon.reader = Precon.dbcmd.ExecuteReader();
        Precon.reader.Close();
        Precon.reader = null;

        // Single quotes are doubled so the name stays a valid SQL string literal, and a null name
        // is saved as empty.
        string Userinfoitem = "UPDATE userinfo SET item = '" + (Precon.Itemname[Precon.itemselecter] ?? string.Empty).Replace("'", "''") + "' WHERE id = 1";
        Precon.dbcmd.CommandText = Userinfoitem;
        Precon.reader = Precon.dbcmd.ExecuteReader();
        Precon.reader.Close();
        Precon.reader = null;

        Precon.dbcmd.CommandText = Precon.about_item;
        Precon.reader = Precon.dbcmd.ExecuteReader();
        while (Precon.reader.Read())
        {
            // Column 6 of each about_item row is copied into Itemused, in row order.
            Precon.Itemused[Precon.i] = Precon.reader.GetInt32(6);
            Precon.i++;
        }
        Precon.reader.Close();
        Precon.reader = null;

        Precon.damagevalue.text = Precon.Itemdamage[Precon.itemselecter].ToString();
        Precon.speedvalue.text = (10 + Precon.Itemspeed[Precon.itemselecter]).ToString();
        Precon.itemvalue.text = Precon.Itemname[Precon.itemselecter];
        Precon.auds.clip = itemuse;
        Precon.auds.Play();
    }
}
