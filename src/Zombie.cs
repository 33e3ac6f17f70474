/*
 * Runs one monster. It patrols random points while the hero is more than 20 units away, chases
 * when closer, and attacks in bursts within 2 units, enabling its sphere collider only during the
 * attack clip. Blade contacts lower its life by the hero's damage. At zero it plays its death
 * clip, waits, awards experience in the database, adds to the spawner's kill count and to gold,
 * then destroys itself. A damaged state locks out all other behaviour until the Animation
 * component stops.
 */
using UnityEngine;
using System;
using System.Data;
using Mono.Data.Sqlite;

public class Zombie : MonoBehaviour 
{
	[W_Header("AI Monster", "", 20, "RedColor")]
	public string space0;
	private PreConducter Precon;

	public GameObject Cloud;
    public GameObject bloodprefab;

    public GameObject[] Patrolpos;
    GameObject next_pos;

    public Animation anim;
    public AnimationClip normal;
    public AnimationClip walk;
    public AnimationClip attack;
    public AnimationClip dead;
    public AnimationClip damage;


    float distence;
    float next_pos_distence;
    float waittime;
    float desttime;
    /// <summary>
    /// With cloud_damage 100, the fifth blade hit takes 470 to -30 and starts the death branch.
    /// </summary>
    int life = 470;
    public int nowexp;
    public int nowexpnum;
    bool damaged;
    /// <summary>
    /// Gates OnRandomPosChoose, so a new patrol point is picked only after the previous one is
    /// reached.
    /// </summary>
    bool random_flag = true;


    UnityEngine.AI.NavMeshAgent agent;

    public AudioSource auds;
    public AudioClip normalaud;
    public AudioClip attackaud;
    public AudioClip deadaud;

    public SphereCollider sc;
    /// <summary>
    /// Copied every living frame, so a hit uses the hero's damage value at that moment.
    /// </summary>
    int CloudDamage;


    void Start()
    {
        Precon = PreConducter.Precons;

        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        Cloud = GameObject.FindGameObjectWithTag("Player");

        // next_pos must be set here, before Update's patrol branch reads it.
        OnRandomPosChoose();

    }



    void Update()
    {

        if (life > 0)
        {
            
             CloudDamage = CloudStrife.cloud_damage;


            // While damaged, Update returns early on every frame any clip is playing, so no
            // patrol, chase or attack runs.
            if (damaged == true)
            {
                if (anim.isPlaying)
                {
                    anim.clip = damage;
                    anim.Play();
                    return;
                }

                damaged = false;
                

                
            }

            


            distence = Vector3.Distance(this.transform.position, Cloud.transform.position);

            if (distence > 20)
            {
                
                

                    next_pos_distence = Vector3.Distance(this.transform.position, next_pos.transform.position);

                    if (next_pos_distence > 5)
                    {
                        agent.destination = next_pos.transform.position;
                        anim.clip = walk;
                        anim.Play();
                        if (auds.isPlaying == false)
                        {
                            auds.clip = normalaud;
                            auds.Play();
                        }
                        sc.enabled = false;
                    }
                    else 
                    {

                        // Within 5 units of the patrol point, the flag is re-armed and another
                        // point is drawn, which can be the same one.
                        random_flag = true;
                        OnRandomPosChoose();


                    }
                
            	}

                else if (distence < 2)
                {

                    // waittime counts frames spent in range. After 40, the attack clip plays with
                    // the sphere collider on; when the clip stops the count restarts at 0, giving
                    // alternating idle and attack phases.
                    waittime++;

                    if (waittime > 40)
                    {
                        if (anim.isPlaying)
                        {
                            // The attack sound starts once, with the attack clip.
                            if (anim.clip != attack)
                            {
                                auds.clip = attackaud;
                                auds.Play();
                            }
                            anim.clip = attack;
                            anim.Play();
                            sc.enabled = true;
                        }
                        else
                        {
                            waittime = 0;
                        }


                    }
                    else
                    {
                        anim.clip = normal;
                        anim.Play();
                        if (auds.isPlaying == false)
                        {
                            auds.clip = normalaud;
                            auds.Play();
                        }
                        sc.enabled = false;
                    }

                    // Setting the destination to its own position holds the agent still while it
                    // faces the hero.
                    agent.destination = this.transform.position;
                    this.transform.LookAt(Cloud.transform);





                }
                else
                {
                    agent.destination = Cloud.transform.position;
                    anim.clip = walk;
                    anim.Play();
                    if (auds.isPlaying == false)
                    {
                        auds.clip = normalaud;
                        auds.Play();
                    }
                    sc.enabled = false;
                }


           


        }
        else
        {

            // A dying monster neither hits nor moves.
            sc.enabled = false;
            agent.destination = this.transform.position;

            if (!anim.isPlaying)
            {

                // desttime counts 100 frames after the death clip stops before rewards are
                // granted.
                desttime++;

                if (desttime > 100)
                {

                OnExpUp();
                // Each death adds one kill, which MonsterSpawner compares with MonsterCnt, and 30
                // gold.
                MonsterSpawner.cnt++;
                CloudStrife.gold = CloudStrife.gold + 30;
                Destroy(gameObject);


                }
                
            }
            else
            {

                if (anim.clip != dead)
                {
                    auds.clip = deadaud;
                    auds.Play();
                }
                anim.clip = dead;
                anim.Play();
            }

          
        

        }



    }



    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "blade")
        {
            // Blood spawns at the blade's position, not the monster's.
            Instantiate(bloodprefab,col.gameObject.transform.position,Quaternion.identity);
            life = life - CloudDamage;
            damaged = true;


        }
    }



    /// <summary>
    /// Reads exp from column 7 of userinfo (the last row wins), adds 5, 10 or 20 by level, and
    /// writes the result to row 1. Level 1 with 100 stored writes 110; a level outside 0 to 2
    /// leaves nowexp at its previous value.
    /// </summary>
    void OnExpUp()
    {

        string readexpstr = "SELECT * FROM userinfo";
        Precon.dbcmd.CommandText = readexpstr;

        Precon.reader = Precon.dbcmd.ExecuteReader();
        while (Precon.reader.Read())
        {

            
            nowexpnum = Precon.reader.GetInt32(7);

        }

        Precon.reader.Close();
        Precon.reader = null;


        
        switch (MonsterSpawner.level)
        {

            case 0:

                nowexp = nowexpnum + 5;

                break;
            case 1:

                nowexp = nowexpnum + 10;

                break;
            case 2:

                nowexp = nowexpnum + 20;

                break;

        }




        string writeexpstr = "UPDATE userinfo SET exp = @exp WHERE id = 1";
        Precon.dbcmd.CommandText = writeexpstr;
        IDbDataParameter expparam = Precon.dbcmd.CreateParameter();
        expparam.ParameterName = "@exp";
        expparam.Value = nowexp;
        Precon.dbcmd.Parameters.Add(expparam);

        Precon.reader = Precon.dbcmd.ExecuteReader();
        Precon.reader.Close();
        Precon.reader = null;
        // The shared command keeps parameters between queries, so @exp is cleared here.
        Precon.dbcmd.Parameters.Clear();



    }


    void OnRandomPosChoose() 
    {

        if (random_flag == true)
        {
            next_pos = Patrolpos[UnityEngine.Random.Range(0, Patrolpos.Length)];
            random_flag = false;
        }
        
    
    }



 


}
