/*
 * Reads the difficulty level at start and picks monster damage and count from it. It then spawns
 * that many prefabs at random spawn points and, each frame, marks the hero's task done once enough
 * kills have been counted.
 */
using UnityEngine;
using System;
using System.Data;
using Mono.Data.Sqlite;
using UnityEngine.UI;

public class MonsterSpawner : MonoBehaviour 
{

    private PreConducter Precon;

    public GameObject[] spawn_position;
    public static int MonsterCnt;

    int i;
    int j;
    public GameObject MonsterPrefab;
    /// <summary>
    /// Incremented by each dying Zombie.
    /// </summary>
    public static int cnt = 0;
    public static int monsterdamage;
    public static int level;



    void Start()
    {

        cnt = 0;
        ReadLevel();

        // A level other than 0, 1 or 2 leaves monsterdamage and MonsterCnt at their earlier static
        // values.
        switch (level)
        {

            case 0:
                monsterdamage = 20;
                MonsterCnt = 50;
                break;


            case 1:
                monsterdamage = 40;
                MonsterCnt = 70;
                break;

            case 2:
                monsterdamage = 80;
                MonsterCnt = 100;
                break;

        }

        for (i = 0; i < MonsterCnt; i++)
        {

            // The upper bound is exclusive, so j covers every spawn point, and several monsters
            // can share one.
            j = UnityEngine.Random.Range(0, spawn_position.Length);
            Instantiate(MonsterPrefab, spawn_position[j].transform.position, Quaternion.identity);
        }
   
    }

    // Update is called once per frame
    void Update()
    {

        // With MonsterCnt 50, this fires once cnt reaches 50.
        if (cnt > (MonsterCnt-1))
        {

            CloudStrife.task_id = 1;

        }

    }


    void ReadLevel()
    {

        Precon = PreConducter.Precons;

        string readlevelstr1 = "SELECT * FROM setting WHERE id = 1";
        Precon.dbcmd.CommandText = readlevelstr1;

        Precon.reader = Precon.dbcmd.ExecuteReader();
        while (Precon.reader.Read())
        {

            // The level is column 4 of the setting row; the last row read wins.
            level = Precon.reader.GetInt32(4);

        }
        Precon.reader.Close();
        Precon.reader = null;


    }
}
