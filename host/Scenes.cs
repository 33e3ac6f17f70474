// The scenes, built from code as Unity's editor would have laid them out. Art, models and clips are
// blank placeholders; an object is named after the script field that holds it, else after its script.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;

public static partial class Game
{
    /// <summary>
    /// Builders keyed by the scene names that Load receives; each runs after World.Clear, so every
    /// object it makes belongs to the fresh scene.
    /// </summary>
    static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>
    {
        ["U0"] = () =>
        {
            // Script also fills Intro's empty engine fields, so vp already holds an object made by
            // Fill when the next line sets its length.
            var intro = Script<Intro>(Obj("Intro"));
            // One frame is timeScale/60 game seconds, so at timeScale 1 the video stops playing
            // 300 frames after the scene starts.
            intro.vp.length = 5;
            intro.scenename = "U1";
        },
        ["U1"] = Title,
        ["U2"] = Lobby,
        ["U3"] = Field,
        ["U4"] = () => Obj("Credit").AddComponent<Credit>(),
        ["U10"] = () => Script<EndScene>(Obj("EndScene")).vp.length = 5,
    };

    static void Title()
    {
        Obj("tv1", null, "tv1").AddComponent<VideoPlayer>().length = 10;
        Obj("tv2", null, "tv2");
        var conductor = Obj("GUIConductor");
        conductor.AddComponent<AudioSource>().mute = true;
        var gui = Script<GUIConductor>(conductor);
        foreach (var o in new[] { gui.title, gui.playbtn, gui.footer }) o.AddComponent<Animator>();
        ToScene(gui.playbtn, "PlayBtn", "U2");
    }

    static void Lobby()
    {
        Obj("Main Camera").AddComponent<Camera>();
        foreach (var tag in "lg1 lg2 lg3 lg4 lg5 cl ml il sl ol".Split(' ')) Obj(tag, null, tag);
        var pc = Obj("PreConducter").AddComponent<PreConducter>();
        // Assigned before Fill runs at the end, so Fill keeps these and creates only what is still
        // empty.
        var gui = pc.GUI_component = Obj("GUI_component");
        pc.Alarm_GUI = Obj("Alarm_GUI");
        pc.missionbtn = new GameObject[6];
        pc.missionshadow = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // Buttons 0 to 4 are tagged m0 to m4 and load U3; button 5 is tagged ToSceneBtn and
            // loads U4.
            pc.missionbtn[i] = ToScene(Obj("missionbtn" + i, gui), i < 5 ? "m" + i : "ToSceneBtn", i < 5 ? "U3" : "U4");
            pc.missionshadow[i] = Obj("missionshadow" + i, gui);
            var marker = Obj("marker" + i, null, "m" + i); // hovered at screen point (100 * (i + 1), 100)
            // Example: with Main Camera at the origin, mouse 300 100 casts from (300, 100, 0)
            // along z and enters marker2's sphere at distance 80.
            marker.transform.position = new Vector3(100 * (i + 1), 100, 100);
            marker.AddComponent<SphereCollider>().radius = 20;
        }
        // Parented under GUI_component, so deactivating it hides every filled object through
        // activeInHierarchy.
        Fill(pc, null, gui);

        Click(pc.Buybtn, Script<BuyButton>(pc.Buybtn).OnBuy);
        Click(pc.UseBtn, Script<UseBtn>(pc.UseBtn).OnUseBtn);
        Click(pc.exitbtn, Script<ExitBtn>(pc.exitbtn).OnExitBtn);
        // Each button object is named after its script, and the script's fields are copied from
        // PreConducter's same-named fields, so both refer to the same objects.
        Button<BGsoundinc>(gui, pc, s => s.OnBGSoundInc);
        Button<BGsounddec>(gui, pc, s => s.OnBGSoundDec);
        Button<EFsoundinc>(gui, pc, s => s.OnEfSoundInc);
        Button<EFsounddec>(gui, pc, s => s.OnEfSoundDec);
        Button<ResetBtn>(gui, pc, s => s.OnResetBtn);

        var mode = pc.playmodes.gameObject.AddComponent<PlayMode>();
        mode.droplist = pc.playmodes;
        pc.playmodes.onValueChanged.AddListener(mode.Onmodechange);
        var standard = pc.standarddropdown.gameObject.AddComponent<Standard>();
        standard.standardlist = pc.standarddropdown;
        pc.standarddropdown.onValueChanged.AddListener(standard.OnLevelechange);
        var name = Obj("NetUserName", gui).AddComponent<NetUserName>();
        // The input field sits on the same object; the type command sets its text and then calls
        // OnEnd.
        name.username = name.gameObject.AddComponent<InputField>();
        name.loadedusername = pc.username;
        name.username.onEndEdit.AddListener(name.OnEnd);

        var alarm = pc.Alarm_GUI.AddComponent<alarm_off_btn>();
        alarm.GUI = gui;
        alarm.Alarm = pc.Alarm_GUI;
        Script<CloudAnimation>(Obj("CloudAnimation"));
        Obj("AllRotate").AddComponent<AllRotate>();
    }

    static void Field()
    {
        var rig = Obj("CloudStrifeSet");
        var hero = Obj("CloudStrife", rig, "Player");
        var cs = hero.AddComponent<CloudStrife>();
        cs.CC = hero.AddComponent<CapsuleCollider>();
        // A separate object one unit ahead, because Triggers skips collider pairs on the same
        // object.
        cs.item = Obj("item", hero, "blade").AddComponent<BoxCollider>();
        cs.item.transform.localPosition = new Vector3(0, 0, 1);
        cs.topcam = cs.topcams = Obj("topcam");
        cs.freecam = cs.freecams = Obj("freecam");
        foreach (var cam in new[] { cs.topcam, cs.freecam })
        {
            cam.AddComponent<Camera>();
            cam.AddComponent<AudioListener>();
        }
        cs.pivot = Obj("pivot", cs.freecam);
        cs.attack = new[] { new AnimationClip { name = "attack0" }, new AnimationClip { name = "attack1" }, new AnimationClip { name = "attack2" } };
        cs.Tifa = Obj("Tifa", null, "tifa");
        cs.Tifa.transform.position = new Vector3(0, 0, 15);
        cs.Tifa.AddComponent<SphereCollider>();
        // Creates direct, the eight direction objects and CloudStrife's other empty fields as root
        // objects.
        Fill(cs, null, null);
        var turns = new Dictionary<string, float> { ["forward"] = 0, ["leftward"] = -90, ["rightward"] = 90, ["backward"] = 180,
            ["forleftward"] = -45, ["forrightward"] = 45, ["backleftward"] = -135, ["backrightward"] = 135 };
        foreach (var turn in turns)
        {
            // Each key must be a public GameObject field of CloudStrife, else GetField gives null
            // and this line throws.
            var direction = (GameObject)typeof(CloudStrife).GetField(turn.Key).GetValue(cs);
            // Children of direct, so each faces its yaw relative to wherever direct turns.
            direction.transform.parent = cs.direct.transform;
            direction.transform.localRotation = Quaternion.Euler(0, turn.Value, 0);
        }
        cs.BlurCam.SetActive(false);
        cs.DeadTxt.SetActive(false);
        var menu = cs.MenuBtn.AddComponent<Menu>();
        menu.Blur = cs.BlurCam;
        Fill(menu, cs, null);
        Click(cs.MenuBtn, menu.OnMenu);
        ToScene(Obj("ToScene"), "ToSceneBtn", "U2");

        var play = Obj("PlayConducter").AddComponent<PlayConducter>();
        play.CloudStrifeSet = rig;
        Fill(play, null, null);
        // topcam was made earlier, so Camera.main stays topcam while it is active.
        play.Othercamera.AddComponent<Camera>();
        play.jet.length = 3;

        var spawner = Obj("MonsterSpawner").AddComponent<MonsterSpawner>();
        // Spread 10 gives (10, 0, 70), (-10, 0, 70), (10, 0, 50) and (-10, 0, 50).
        spawner.spawn_position = Points("spawn", 10);
        var monster = spawner.MonsterPrefab = Obj("Zombie");
        var zombie = monster.AddComponent<Zombie>();
        monster.AddComponent<NavMeshAgent>();
        monster.AddComponent<SphereCollider>();
        zombie.sc = Obj("sc", monster, "monsterhand").AddComponent<SphereCollider>();
        zombie.sc.transform.localPosition = new Vector3(0, 0, 0.8f);
        zombie.sc.radius = 0.7f;
        zombie.Patrolpos = Points("patrol", 15);
        zombie.bloodprefab = Obj("bloodprefab");
        zombie.bloodprefab.AddComponent<bloodprefabs>();
        // Parent monster makes the new objects children of the zombie, so Instantiate copies them
        // with it and KeepOut removes them along with it.
        Fill(zombie, null, monster);
        // Kept out of World.objects, the prefabs get no Start, Update, collisions or tag lookups;
        // only their Instantiate copies join the scene.
        World.KeepOut(zombie.bloodprefab);
        World.KeepOut(monster);

        var car = Obj("Car");
        car.transform.position = new Vector3(5, 0, 5);
        car.AddComponent<SphereCollider>();
        var fires = Script<Car>(car);
        // Fill made fume and firework inside Script, so they exist here to be kept out.
        World.KeepOut(fires.fume);
        World.KeepOut(fires.firework);
        var target = Obj("Combat");
        target.transform.position = new Vector3(-5, 0, 5);
        target.AddComponent<Combat>().destroyOnDeath = true;
    }

    // Four points around (0, 0, 60), far from the hero's start.
    static GameObject[] Points(string name, float spread)
    {
        var points = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            points[i] = Obj(name + i);
            // x alternates +spread and -spread, and z is 60 + spread for i < 2, else 60 - spread.
            points[i].transform.position = new Vector3(i % 2 == 0 ? spread : -spread, 0, 60 + (i < 2 ? spread : -spread));
        }
        return points;
    }

    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent?.transform;
        return o;
    }

    static T Script<T>(GameObject o, object from = null) where T : MonoBehaviour
    {
        var script = o.AddComponent<T>();
        Fill(script, from, null);
        return script;
    }

    // Fills the fields a scene leaves empty: from the same-named field of `from`, else with a new object named after the field.
    static void Fill(object script, object from, GameObject parent)
    {
        foreach (var field in script.GetType().GetFields())
        {
            var type = field.FieldType;
            // Skips statics, fields already set and non-engine types; arrays such as GameObject[]
            // are not UnityEngine.Object, so scenes fill them by hand.
            if (field.IsStatic || field.GetValue(script) != null || !typeof(UnityEngine.Object).IsAssignableFrom(type)) continue;
            var same = from?.GetType().GetField(field.Name);
            // A from field of another type, or one still null, falls through to making a new
            // object.
            object value = same != null && type.IsAssignableFrom(same.FieldType) ? same.GetValue(from) : null;
            // Example: an empty Text field named score becomes a new object score carrying a Text;
            // other engine types, such as clips, are created bare.
            if (value == null && type == typeof(GameObject)) value = Obj(field.Name, parent);
            else if (value == null && typeof(Component).IsAssignableFrom(type)) value = Obj(field.Name, parent).AddComponent(type);
            else if (value == null)
            {
                value = Activator.CreateInstance(type); // a clip
                ((UnityEngine.Object)value).name = field.Name;
            }
            field.SetValue(script, value);
        }
    }

    /// <summary>
    /// Reuses an existing Button, so every call adds another listener to the same onClick.
    /// </summary>
    static void Click(GameObject o, UnityAction call) => (o.GetComponent<Button>() ?? o.AddComponent<Button>()).onClick.AddListener(call);

    static void Button<T>(GameObject parent, object from, Func<T, UnityAction> call) where T : MonoBehaviour
    {
        var o = Obj(typeof(T).Name, parent);
        Click(o, call(Script<T>(o, from)));
    }

    static GameObject ToScene(GameObject o, string tag, string scene)
    {
        o.tag = tag;
        var script = o.AddComponent<ToScene>();
        script.scenename = scene;
        Click(o, script.OnM1);
        return o;
    }
}
