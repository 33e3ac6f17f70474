/*
 * Plays the field and mission scenes from the lobby and checks the results on screen, in static
 * game state and in the database. Most tests set rows with Sql or static fields first, then enter
 * a mission with Go or Mission. After that they drive keys, mouse and frame counts through Do.
 * Frame counts are chosen to fall either side of a timed change, so each pair of checks pins down
 * when that change happens.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class FieldTests : Play
{
    /// <summary>
    /// Monsters are found by their clone name, and their order follows World.objects, so [0] is
    /// simply the first clone listed.
    /// </summary>
    static GameObject[] Monsters() => World.objects.Where(o => o.name == "Zombie(Clone)").ToArray();

    [Fact]
    public void PlayModeIsStoredAndPicksTheFreeCamera()
    {
        Go("U2");
        // Dropdown option 1 is stored as play_mode 1 and makes the next mission use the free
        // camera; the fresh default of 0 gives the top camera, as the hero test below shows.
        Do("pick playmodes 1");
        Assert.Equal("1", Sql("SELECT play_mode FROM setting"));
        Do("click missionbtn0", "frames 2");
        Assert.True(Shown("freecam") && !Shown("topcam"));
    }

    [Fact]
    public void DifficultySetsMonsterCountAndDamage()
    {
        // Each row is indexed by difficulty level and holds {monster count, damage per hit}; for
        // example, level 2 expects 100 monsters that deal 80 each.
        int[][] expected = { new[] { 50, 20 }, new[] { 70, 40 }, new[] { 100, 80 } };
        for (int level = 0; level < 3; level++)
        {
            // The lobby is reloaded on every pass so that each count comes from a newly started
            // mission.
            Go("U2");
            Do("pick standarddropdown " + level);
            Assert.Equal(level.ToString(), Sql("SELECT standard FROM setting"));
            Do("click missionbtn0", "frames 2");
            Assert.Equal(expected[level], new[] { Monsters().Length, MonsterSpawner.monsterdamage });
        }
    }

    [Fact]
    public void FirstMissionPlaysTheJetClipThenShowsTheHero()
    {
        Go("U2");
        Do("click missionbtn0", "frames 2");
        // The timing is click plus 2 frames, then the jet camera; still the jet camera at 172
        // frames, and the hero alone by 187. This is why Mission waits 190 frames.
        Assert.True(Shown("Othercamera") && !Shown("CloudStrife"));
        Do("frames 170");
        Assert.True(Shown("Othercamera") && !Shown("CloudStrife"));
        Do("frames 15");
        Assert.True(Shown("CloudStrife") && !Shown("Othercamera"));
        Do("frames 5");
        Assert.True(Shown("CloudStrife"));
    }

    [Fact]
    public void HeroStartsWithTheStoredStatsCameraVolumesAndWeapon()
    {
        Sql("UPDATE userinfo SET health = '600', damage = '99'");
        Sql("UPDATE setting SET ef_sound = '0.3', bg_sound = '0.7'");
        // SQLite evaluates (id = 3) to 1 or 0, so item 3 becomes the only item marked used.
        Sql("UPDATE inventory SET used = (id = 3)");
        Mission();
        Assert.Equal((600, 99), (CloudStrife.cloud_health, CloudStrife.cloud_damage));
        Assert.True(Shown("topcam") && !Shown("freecam"));
        // bg_sound is checked on the bgaud source and ef_sound on aud.
        Assert.Equal((0.7f, 0.3f), (Get<AudioSource>("bgaud").volume, Get<AudioSource>("aud").volume));
        Assert.True(Shown("Top") && !Shown("Main"));
    }

    [Fact]
    public void KeysMoveTurnAndDefendTheHero()
    {
        Mission();
        var hero = Find("CloudStrife").transform;
        // Ten frames of W cover 0.7 units, or 0.07 per frame; ten more frames with LeftShift add
        // 2.0 units, or 0.2 per frame.
        Do("hold W", "frames 10");
        Assert.Equal(0.7f, hero.position.z, 2);
        Do("hold LeftShift", "frames 10", "release W LeftShift");
        Assert.Equal(2.7f, hero.position.z, 2);
        Do("hold D", "frames 30", "release D");
        Assert.True(hero.position.x > 1);
        // One frame of Q switches off the hero's capsule collider.
        Do("hold Q", "frames 1", "release Q");
        Assert.False(Get<CapsuleCollider>("CloudStrife").enabled);
        Do("mouse 0 0", "frames 1", "hold Mouse1", "mouse 100 0", "frames 1", "release Mouse1");
        // A 100-pixel right-drag turns direct until its forward vector has x 0.5, which is a 30
        // degree turn.
        Assert.Equal(0.5f, (Find("direct").transform.rotation * new Vector3(0, 0, 1)).x, 2);

        // In the lobby the same W key only switches the preview animation to the run clip.
        Go("U2");
        Do("hold W", "frames 1", "release W");
        Assert.Equal("run", Get<CloudAnimation>("CloudAnimation").anim.clip.name);
    }

    [Fact]
    public void SwingsKillMonstersForExperienceAndGoldAndBreakTheCar()
    {
        Mission();
        int gold = CloudStrife.gold;
        var monster = Monsters()[0];
        monster.transform.position = new Vector3(0, 0, 1.5f);
        // The damage is raised so that the swing below kills the monster placed 1.5 units along z.
        CloudStrife.cloud_damage = 470;
        Do("hold Q", "frames 45", "press Mouse0", "release Q");
        Assert.True(Shown("bloodprefab(Clone)"));
        Do("frames 48");
        Assert.True(Shown("bloodprefab(Clone)"));
        Do("frames 5");
        Assert.False(Shown("bloodprefab(Clone)"));
        var zombie = monster.GetComponent<Zombie>();
        Do("frames 35");
        // Health stays at the fresh 580, so the monster landed no hit; its collider is off and its
        // audio has stopped while it dies.
        Assert.Equal((580, false, false), (CloudStrife.cloud_health, zombie.sc.enabled, zombie.auds.isPlaying));
        Do("frames 165");
        // 165 frames later the monster is gone, and the kill has added 5 experience, one to the
        // kill count and 30 gold.
        Assert.DoesNotContain(monster, World.objects);
        Assert.Equal("5", Sql("SELECT exp FROM userinfo"));
        Assert.Equal((1, gold + 30), (MonsterSpawner.cnt, CloudStrife.gold));

        Find("Car").transform.position = new Vector3(0, 0, 1.2f);
        // Every swing at the car spawns one more firework, while exactly one fume exists
        // throughout; the fifth swing removes the car.
        for (int hit = 1; hit <= 5; hit++)
        {
            Do("press Mouse0", "frames 70");
            Assert.Equal(hit, World.objects.Count(o => o.name == "firework(Clone)"));
            Assert.Equal(1, World.objects.Count(o => o.name == "fume(Clone)"));
            Assert.Equal(hit < 5, Shown("Car"));
        }
    }

    [Fact]
    public void MonstersPatrolChaseAndAttackUntilTheHeroDies()
    {
        Mission();
        var monster = Monsters()[0];
        var agent = monster.GetComponent<NavMeshAgent>();
        var zombie = monster.GetComponent<Zombie>();
        // Before it sees the hero, the monster heads for one of the four patrol points.
        Assert.Contains(agent.destination, Enumerable.Range(0, 4).Select(i => Find("patrol" + i).transform.position));
        // Placed 3 units away, the monster retargets the hero within one frame.
        monster.transform.position = new Vector3(0, 0, 3);
        Do("frames 1");
        Assert.Equal(Find("CloudStrife").transform.position, agent.destination);
        Do("frames 100");
        // 580 minus one level-0 hit of 20 gives 560.
        Assert.Equal(560, CloudStrife.cloud_health);
        Do("frames 40");
        Assert.Same(zombie.normalaud, zombie.auds.clip);
        // At 20 health, one more hit of 20 is fatal; death shows the blur and text and hides the
        // menu button.
        CloudStrife.cloud_health = 20;
        Do("frames 200");
        Assert.True(Shown("DeadTxt") && Shown("BlurCam") && !Shown("MenuBtn"));
        Do("press Space");
        Assert.True(Shown("PreConducter"));
    }

    [Fact]
    public void ClearedWaveShowsTifaWhoOpensTheNextMissionAndTheNextMissionStartsOver()
    {
        Mission();
        Assert.False(Shown("Tifa"));
        // 50 matches the level-0 monster count, so writing it counts the wave as cleared.
        MonsterSpawner.cnt = 50;
        Do("frames 2");
        Assert.True(Shown("Tifa"));
        Assert.Equal("Find Tifa", Text("task"));
        // Reaching Tifa unlocks mission 2 (state 1) and leads back to the lobby, where its button
        // appears.
        Find("CloudStrife").transform.position = new Vector3(0, 0, 14.5f);
        Do("frames 80");
        Assert.Equal("1", Sql("SELECT state FROM missionlist WHERE id = 2"));
        Assert.True(Shown("missionbtn1"));

        // Replaying mission 1 starts it over: Tifa is hidden again and the task shows the full
        // count of 50, even though cnt was left at 50.
        Do("click missionbtn0", "frames 190");
        Assert.True(Shown("CloudStrife") && !Shown("Tifa"));
        Assert.Equal("Monsters:50", Text("task"));
    }

    [Fact]
    public void MenuButtonPausesAndResumes()
    {
        Mission();
        Do("click MenuBtn");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("BlurCam") && !Get<AudioListener>("topcam").enabled);
        // With timeScale 0, ten frames leave Time.time unchanged.
        float time = Time.time;
        Do("frames 10");
        Assert.Equal(time, Time.time);
        Do("click MenuBtn");
        Assert.Equal(1, Time.timeScale);
        Assert.True(!Shown("BlurCam") && Get<AudioListener>("topcam").enabled);
    }

    [Fact]
    public void AllRotateTurnsAndCombatLosesHealthAndDiesWhenSet()
    {
        Go("U2");
        Do("frames 89");
        // After 89 frames the forward vector of AllRotate points straight down.
        Assert.Equal(-1, (Find("AllRotate").transform.rotation * new Vector3(0, 0, 1)).y, 2);
        Go("U3");
        var combat = Get<Combat>("Combat");
        // With destroyOnDeath off, the object stays shown at 0 health; once the flag is on, a
        // further 1 damage hides it.
        combat.destroyOnDeath = false;
        Do("send Combat TakeDamage 100", "frames 1");
        Assert.Equal(0, combat.health);
        Assert.True(Shown("Combat"));
        combat.destroyOnDeath = true;
        Do("send Combat TakeDamage 1", "frames 1");
        Assert.False(Shown("Combat"));
    }
}
