/*
 * Drives the player hero. At start it reads stats, volumes and camera mode through the shared
 * PreConducter command. Each frame it runs one animation-locked state (victory, damaged, attacking
 * or dead); when none holds, it updates the HUD, takes attack input, turns the camera and moves
 * the hero. Trigger contacts set the damage and mission flags that Update consumes. Several fields
 * are static so that MonsterSpawner and Zombie read or write them directly. Every query shares one
 * command and reader, so each must close and null the reader and clear parameters before the next.
 */
using UnityEngine;
using System;
using System.Data;
using Mono.Data.Sqlite;
using UnityEngine.UI;

public class CloudStrife : MonoBehaviour 
{
	[W_Header("Evrenia Character", "", 20, "YellowColor")]
	public string space0;
	
	/// <summary>
	/// Shared PreConducter instance, taken first in Start because ReadDBValue uses it straight
	/// away.
	/// </summary>
	private PreConducter Precon;


	[W_Header("Animation Components", "", 13, "GreenColor")] public string space1;

    public Animation anim;
    public AnimationClip walk;
    public AnimationClip walk_normal;
    public AnimationClip normal;
    public AnimationClip normal_starblade;
    public AnimationClip normal_walk;
    public AnimationClip run;
    /// <summary>
    /// One clip is picked at random per click; it must not be empty, since attacki indexes it
    /// directly.
    /// </summary>
    public AnimationClip[] attack;
    public AnimationClip dead;
    public AnimationClip defend;
    public AnimationClip damaged;
    public AnimationClip victory;

	[W_Header("Character Components", "", 13, "GreenColor")] public string space2;

    public GameObject freecam;
    public GameObject topcam;
    public GameObject pivot;
    public GameObject Cloud_Strife;
    /// <summary>
    /// Weapon collider, disabled in Start and enabled only while the attack state lasts.
    /// </summary>
    public BoxCollider item;
    /// <summary>
    /// Disabled on every frame Q is held and re-enabled on the first frame without Q.
    /// </summary>
    public CapsuleCollider CC;

	[W_Header("Direction Components", "", 13, "GreenColor")] public string space3;

    /// <summary>
    /// Trails the hero's position and turns with the free camera's yaw; the nine direction objects
    /// below supply the target rotations used by Motion.
    /// </summary>
    public GameObject direct;
    public GameObject forward;
    public GameObject leftward;
    public GameObject rightward;
    public GameObject backward;
    public GameObject forleftward;
    public GameObject forrightward;
    public GameObject backleftward;
    public GameObject backrightward;
    GameObject directionPos;

	[W_Header("EF sound Components", "", 13, "GreenColor")] public string space4;

    public AudioSource bgaud;
    public AudioSource aud;
    public AudioClip footstepsnd;
    public AudioClip attack1snd;
    public AudioClip deadaud;
    public AudioClip damagedaud;
    public AudioClip victoryaud;


	[W_Header("Numeral Components", "", 13, "GreenColor")] public string space5;

    private int MiddleFlag;
    private bool AttackFlag;
    /// <summary>
    /// Set by touching a "tifa"-tagged collider. It is static, so Start resets it.
    /// </summary>
    public static bool mission_complete_flag = false;
    private bool damage_flag = false;
    private int attacki;
    /// <summary>
    /// Loaded from userinfo in ReadDBValue; each living Zombie copies cloud_damage every frame.
    /// </summary>
    public static int cloud_health;
    public static int cloud_damage;
    public static int cloud_speed;
    public static float ef_sound;
    public static float bg_sound;
    /// <summary>
    /// 0 selects the top camera; any other value selects the free camera.
    /// </summary>
    public static int playmode;
    public static int gold = 0;
    /// <summary>
    /// 0 while the monster wave runs; MonsterSpawner sets it to 1 after the last kill, and
    /// OnGameState then shows the Tifa object.
    /// </summary>
    public static int task_id = 0;
    /// <summary>
    /// Overwritten on every moving frame with 0.07 for walking or 0.2 for running, in units per
    /// frame.
    /// </summary>
    private float movespeed = 0.1f; //主角移动速度

	/// <summary>
	/// Item index chosen by OnAnimChoose and consumed by SetInventory.
	/// </summary>
	private int animationchoose;

	[W_Header("Other GameObjects", "", 13, "GreenColor")] public string space6;

	public GameObject BlurCam;
	public GameObject freecams;
	public GameObject topcams;
	public GameObject MenuBtn;
	public GameObject DeadTxt;
	public GameObject Tifa;

	[W_Header("GUI Components", "", 13, "GreenColor")] public string space7;

	public Text task;
	public Text health;

	[W_Header("DataBase Components", "", 13, "GreenColor")] public string space8;

    public int nowmission;
    /// <summary>
    /// Column 1 of every returned row is read, so the last row read wins.
    /// </summary>
    public string about_get_nowmission = "SELECT * FROM other";
    
    public GameObject Star;
    public GameObject Navi;
    public GameObject BottomR;
    public GameObject BottomL;
    public GameObject Top;
    public GameObject Main;
    public GameObject Final;
    public GameObject Japan;
    public GameObject Dragon;
    public GameObject Chain;




    /// <summary>
    /// Order matters: ReadDBValue must run before OnSetCam and OnSetSoundSetting, which use the
    /// playmode and volumes it loads, and OnAnimChoose must run before SetInventory.
    /// </summary>
    void Start()
    {
        Precon = PreConducter.Precons;
        mission_complete_flag = false;
        task_id = 0;

        ReadDBValue();

      
        InitialMicellanous();

        OnSetCam();

        OnSetSoundSetting();

        OnAnimChoose();

        SetInventory();

    }

    void Update() 
    {


        // Each state below replays its clip while the Animation component still reports playing,
        // then returns, so only one state runs per frame. Victory outranks damage, damage outranks
        // attack, and normal control runs only when none is active.
        if (cloud_health > 0)
        {


            if (mission_complete_flag == true)
            {

                if (anim.isPlaying)
                {
                    anim.clip = victory;
                    anim.Play();
                    aud.pitch = 1;
                    aud.clip = victoryaud;
                    aud.Play();
                    return;
                }
                
                

                // Runs once the victory clip has stopped: the mission row is marked done in the
                // database and the U2 scene is requested.
                MissionBtnShow();
                SMGameEnvironment.Instance.SceneManager.LoadScreen("U2");

            }
            
            if (damage_flag == true)
            {
                if(anim.isPlaying){
                    anim.clip = damaged;
                    anim.Play();
                    aud.pitch = 1;
                    aud.clip = damagedaud;
                    aud.Play();
                    return;
                } 
                    
                    // The damage state ends on the first frame no clip is playing.
                    damage_flag = false;
            }

            if (AttackFlag == true)
            {

                if (anim.isPlaying)
                {
                    anim.clip = attack[attacki];                 
                    anim.Play();
                    aud.pitch = 1;
                    aud.clip = attack1snd;
                    aud.Play();
                    // The weapon collider stays on for the whole swing, so blade hits can register
                    // only during an attack.
                    item.enabled = true;
                    return;
                }
                
                AttackFlag = false;
                item.enabled = false;
                
            }
            

            // Attack input set here takes effect through the attack state on the next frame;
            // camera then movement follow.
            OnGameState();

            AttackSet();

            CameraMotion();

            Motion();

            

        }
        else
        {
            
            // Health at zero or below: the death clip plays out first.
            if (anim.isPlaying)
            {
                anim.clip = dead;
                anim.Play();
                aud.pitch = 1;
                aud.clip = deadaud;
                aud.Play();
                return;
            }

            
            // After the death clip, the blur camera comes up, both audio listeners go off, the
            // menu button hides and the death text shows; any key then returns to U2.
            BlurCam.SetActive(true);
            topcams.GetComponent<AudioListener>().enabled = false;
            freecams.GetComponent<AudioListener>().enabled = false;
            MenuBtn.SetActive(false);
            DeadTxt.SetActive(true);
            if (Input.anyKeyDown)
            {
                SMGameEnvironment.Instance.SceneManager.LoadScreen("U2");
            }
            
        }


    }


    /// <summary>
    /// Slerp with t 0.5 pulls direct and freecam partway toward the hero each frame, so they trail
    /// it smoothly. Mouse X is tripled; while the right button is held, yaw turns freecam and
    /// direct together and pitch turns pivot.
    /// </summary>
    void CameraMotion() //Camera控制函数
    {
        float motionX = Input.GetAxis("Mouse X") * 3;

        float motionY = Input.GetAxis("Mouse Y") * 1;

        direct.transform.position = Vector3.Slerp(direct.transform.position, this.transform.position, 0.5f);

        freecam.transform.position = Vector3.Slerp(freecam.transform.position, this.transform.position, 0.5f);

        if (Input.GetKey(KeyCode.Mouse1))
        {

            freecam.transform.Rotate(0, motionX, 0);
            pivot.transform.Rotate(-motionY, 0, 0);
            direct.transform.Rotate(0, motionX, 0);


        }

    }


    void AttackSet()
    {

        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            AttackFlag = true;
            // The int overload excludes the upper bound, so with 3 clips attacki is 0, 1 or 2.
            attacki = UnityEngine.Random.Range(0, attack.Length);
        }


    }


    /// <summary>
    /// Q (defend) overrides all movement. W or S, combined with A or D, picks a diagonal target.
    /// The hero turns 30% of the way toward that target's rotation each frame, then steps forward
    /// along its own facing, so S walks it toward the backward object's heading rather than
    /// reversing. Running 10 frames covers 2 units; walking covers 0.7.
    /// </summary>
    void Motion() 
    {
        if (Input.GetKey(KeyCode.Q))
        {

            anim.clip = defend;
            anim.Play();
            CC.enabled = false;

        }
        else
        {

            CC.enabled = true;

            if (Input.GetKey(KeyCode.W))
            {

                if (Input.GetKey(KeyCode.A))
                {
                    directionPos = forleftward;
                }
                else if (Input.GetKey(KeyCode.D))
                {
                    directionPos = forrightward;
                }
                else
                {
                    directionPos = forward;
                }


                // Running raises the footstep pitch to 3 for a faster step rhythm; walking uses
                // 1.2.
                if (Input.GetKey(KeyCode.LeftShift))
                {
                    anim.clip = run;
                    movespeed = 0.2f;
                    aud.pitch = 3;

                }
                else
                {
                    anim.clip = walk;
                    movespeed = 0.07f;
                     aud.pitch = 1.2f;
                }

                this.transform.Translate(0, 0, movespeed);
                this.transform.rotation = Quaternion.Slerp(this.transform.rotation, directionPos.transform.rotation, 0.3f);
                anim.Play();
                OnFootStepSound();

            }
            else if (Input.GetKey(KeyCode.S))
            {

                if (Input.GetKey(KeyCode.A))
                {
                    directionPos = backleftward;
                }
                else if (Input.GetKey(KeyCode.D))
                {
                    directionPos = backrightward;
                }
                else
                {
                    directionPos = backward;
                }


                if (Input.GetKey(KeyCode.LeftShift))
                {
                    anim.clip = run;
                    movespeed = 0.2f;
                    aud.pitch = 3;

                }
                else
                {
                    anim.clip = walk;
                    movespeed = 0.07f;
                    aud.pitch = 1.2f;
                }

                this.transform.Translate(0, 0, movespeed);
                this.transform.rotation = Quaternion.Slerp(this.transform.rotation, directionPos.transform.rotation, 0.3f);
                anim.Play();
                OnFootStepSound();

            }
            else if (Input.GetKey(KeyCode.A))
            {



                if (Input.GetKey(KeyCode.LeftShift))
                {
                    anim.clip = run;
                    movespeed = 0.2f;
                    aud.pitch = 3;

                }
                else
                {
                    anim.clip = walk;
                    movespeed = 0.07f;
                    aud.pitch = 1.2f;
                }

                directionPos = leftward;

                this.transform.Translate(0, 0, movespeed);
                this.transform.rotation = Quaternion.Slerp(this.transform.rotation, directionPos.transform.rotation, 0.3f);
                anim.Play();
                OnFootStepSound();
            }
            else if (Input.GetKey(KeyCode.D))
            {



                if (Input.GetKey(KeyCode.LeftShift))
                {
                    anim.clip = run;
                    movespeed = 0.2f;
                    aud.pitch = 3;

                }
                else
                {
                    anim.clip = walk;
                    movespeed = 0.07f;
                    aud.pitch = 1.2f;
                }

                directionPos = rightward;

                this.transform.Translate(0, 0, movespeed);
                this.transform.rotation = Quaternion.Slerp(this.transform.rotation, directionPos.transform.rotation, 0.3f);
                anim.Play();
                OnFootStepSound();
            }
            else
            {

                // With no movement key held, the idle clip plays.
                anim.clip = normal;
                anim.Play();

            }
        }

    }


    void MiddleAnimation()
    {

        if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.D))
        {
            MiddleFlag = 1;

        }
        if (Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.D))
        {
            MiddleFlag = 2;

        }
        switch (MiddleFlag)
        {

            case 1:

                if (anim.isPlaying)
                {
                    anim.clip = normal_walk;
                    anim.Play();
                    return;

                }
                MiddleFlag = 0;

                break;

            case 2:

                if (anim.isPlaying)
                {
                    anim.clip = walk_normal;
                    anim.Play();
                    return;

                }
                MiddleFlag = 0;

                break;





        }

    }


    /// <summary>
    /// A footstep starts only when aud is silent, so it never cuts off an attack, damage or other
    /// clip on the same source.
    /// </summary>
    void OnFootStepSound() //走路音计算函数
    {
        if (aud.isPlaying == false)
        {

            aud.clip = footstepsnd;
            aud.Play();


        }


    }


    void OnSetCam()
    {


        if (playmode == 0)
        {
            topcam.SetActive(true);
            freecam.SetActive(false);

        }
        else
        {
            topcam.SetActive(false);
            freecam.SetActive(true);
        }



    }


    void InitialMicellanous()
    {

        item.enabled = false;

    }


    /// <summary>
    /// A "monsterhand" contact subtracts the current level's monster damage and raises the damage
    /// state. For example, 100 health at level 1 (40 damage) drops to 60, then 20, then -20 on the
    /// third hit, which switches Update to the death branch.
    /// </summary>
    void OnTriggerEnter(Collider cols) //碰撞计算函数
    {

        if (cols.gameObject.tag == "monsterhand")
        {

            cloud_health = cloud_health - MonsterSpawner.monsterdamage;
            damage_flag = true;



        }

        if (cols.gameObject.tag == "tifa")
        {

            mission_complete_flag = true;


        }
        


    }


    /// <summary>
    /// userinfo columns 2 to 4 hold text and go through int.Parse, which throws on non-numeric
    /// text. If no row matches, the statics keep their earlier values. The setting query names its
    /// columns, so index 2 is play_mode and indexes 0 and 1 are the volumes.
    /// </summary>
    void ReadDBValue()
    {
        string cmdext_userinfo = "SELECT * FROM userinfo WHERE id = 1";
        Precon.dbcmd.CommandText = cmdext_userinfo;

        Precon.reader = Precon.dbcmd.ExecuteReader();
        while (Precon.reader.Read())
        {
            cloud_health = int.Parse(Precon.reader.GetString(2));
            cloud_damage = int.Parse(Precon.reader.GetString(3));
            cloud_speed = int.Parse(Precon.reader.GetString(4));


        }
        // The reader must be closed and nulled before the shared command runs its next query.
        Precon.reader.Close();
        Precon.reader = null;

        string cmdext_setting = "SELECT ef_sound,bg_sound,play_mode FROM setting WHERE id = 1";
        Precon.dbcmd.CommandText = cmdext_setting;
        Precon.reader = Precon.dbcmd.ExecuteReader();
        while (Precon.reader.Read())
        {
            playmode = Precon.reader.GetInt32(2);
            ef_sound = float.Parse(Precon.reader.GetString(0));
            bg_sound = float.Parse(Precon.reader.GetString(1));
        }
        Precon.reader.Close();
        Precon.reader = null;



    }


    void OnSetSoundSetting() //播放音量设置函数
    {

        bgaud.volume = bg_sound;
        aud.volume = ef_sound;

    }


    /// <summary>
    /// The remaining count is MonsterCnt minus cnt: 50 spawned with 12 killed shows "Monsters:38".
    /// </summary>
    void OnGameState()
    {

        if (task_id == 0)
        {
            task.text = "Monsters:" + (MonsterSpawner.MonsterCnt - MonsterSpawner.cnt).ToString();
            Tifa.SetActive(false);
        }
        else
        {
            Tifa.SetActive(true);
            task.text = "Find Tifa";
        }

        health.text = cloud_health.ToString();






    }


/// <summary>
/// Reads the current mission id from column 1 of the other table, then sets that missionlist row's
/// state to 1 through a bound parameter. ExecuteReader runs the UPDATE and is closed at once.
/// </summary>
void MissionBtnShow()
    { 
        Precon.dbcmd.CommandText = about_get_nowmission;

        Precon.reader = Precon.dbcmd.ExecuteReader();
        while (Precon.reader.Read())
        {        
            nowmission = Precon.reader.GetInt32(1);

        }
        Precon.reader.Close();
        Precon.reader = null;

        string missionmodifystr = "UPDATE missionlist SET state = 1 WHERE id = @id";
        Precon.dbcmd.CommandText = missionmodifystr;
        IDbDataParameter missionparam = Precon.dbcmd.CreateParameter();
        missionparam.ParameterName = "@id";
        missionparam.Value = nowmission;
        Precon.dbcmd.Parameters.Add(missionparam);

        Precon.reader = Precon.dbcmd.ExecuteReader();
        Precon.reader.Close();
        Precon.reader = null;
        // The command is shared, so without clearing, @id would stay attached to the next query.
        Precon.dbcmd.Parameters.Clear();
    }


    /// <summary>
    /// Scans Itemused slots 0 to 8. The last slot equal to 1 wins; if none is 1, the default 0
    /// stays.
    /// </summary>
    void OnAnimChoose()
    {

        for (int i = 0; i < 9; i++) {

            if (Precon.Itemused[i] == 1)
            {

                animationchoose = i;

            }

        }

    }


    /// <summary>
    /// Each index shows one model, except 3, which shows BottomR and BottomL together, and 8, which
    /// shows Star with Chain. An index outside 0 to 8 changes nothing.
    /// </summary>
    void SetInventory()
    {

        switch (animationchoose)
        {

            case 0:
                Star.SetActive(true);
                Navi.SetActive(false);
                BottomR.SetActive(false);
                BottomL.SetActive(false);
                Top.SetActive(false);
                Main.SetActive(false);
                Final.SetActive(false);
                Japan.SetActive(false);
                Dragon.SetActive(false);
                Chain.SetActive(false);
                break;

            case 1:
                Star.SetActive(false);
                Navi.SetActive(true);
                BottomR.SetActive(false);
                BottomL.SetActive(false);
                Top.SetActive(false);
                Main.SetActive(false);
                Final.SetActive(false);
                Japan.SetActive(false);
                Dragon.SetActive(false);
                Chain.SetActive(false);
                break;

            case 2:
                Star.SetActive(false);
                Navi.SetActive(false);
                BottomR.SetActive(false);
                BottomL.SetActive(false);
                Top.SetActive(true);
                Main.SetActive(false);
                Final.SetActive(false);
                Japan.SetActive(false);
                Dragon.SetActive(false);
                Chain.SetActive(false);
                break;

            case 3:
                Star.SetActive(false);
                Navi.SetActive(false);
                BottomR.SetActive(true);
                BottomL.SetActive(true);
                Top.SetActive(false);
                Main.SetActive(false);
                Final.SetActive(false);
                Japan.SetActive(false);
                Dragon.SetActive(false);
                Chain.SetActive(false);
                break;

            case 4:
                Star.SetActive(false);
                Navi.SetActive(false);
                BottomR.SetActive(false);
                BottomL.SetActive(false);
                Top.SetActive(false);
                Main.SetActive(false);
                Final.SetActive(false);
                Japan.SetActive(true);
                Dragon.SetActive(false);
                Chain.SetActive(false);
                break;

            case 5:
                Star.SetActive(false);
                Navi.SetActive(false);
                BottomR.SetActive(false);
                BottomL.SetActive(false);
                Top.SetActive(false);
                Main.SetActive(true);
                Final.SetActive(false);
                Japan.SetActive(false);
                Dragon.SetActive(false);
                Chain.SetActive(false);
                break;


            case 6:
                Star.SetActive(false);
                Navi.SetActive(false);
                BottomR.SetActive(false);
                BottomL.SetActive(false);
                Top.SetActive(false);
                Main.SetActive(false);
                Final.SetActive(true);
                Japan.SetActive(false);
                Dragon.SetActive(false);
                Chain.SetActive(false);
                break;


            case 7:
                Star.SetActive(false);
                Navi.SetActive(false);
                BottomR.SetActive(false);
                BottomL.SetActive(false);
                Top.SetActive(false);
                Main.SetActive(false);
                Final.SetActive(false);
                Japan.SetActive(false);
                Dragon.SetActive(true);
                Chain.SetActive(false);
                break;


            case 8:
                Star.SetActive(true);
                Navi.SetActive(false);
                BottomR.SetActive(false);
                BottomL.SetActive(false);
                Top.SetActive(false);
                Main.SetActive(false);
                Final.SetActive(false);
                Japan.SetActive(false);
                Dragon.SetActive(false);
                Chain.SetActive(true);
                break;

        }

    }


}
