/*
 * Checks the lobby scene: the profile it reads from the database, its tab and panel switching, and
 * marker hovering. It also covers the shop, equipping, volume, user name, reset, the battery alarm
 * and the mission buttons. Each test edits rows with Sql before Go("U2") and reads the results
 * back from UI texts and the database.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LobbyTests : Play
{
    /// <summary>
    /// Returns the texts in the same order as the names, so they can be compared as one array.
    /// </summary>
    static string[] Texts(params string[] names) => names.Select(Text).ToArray();

    [Fact]
    public void LobbyShowsTheStoredProfileOnAFreshDatabase()
    {
        Go("U2");
        // The fresh database shows level 1, health 580 and gold 1500.
        Assert.Equal(new[] { "1", "580", "1500" }, Texts("levelvalue", "healthvalue", "goldvalue"));
    }

    [Fact]
    public void LobbyStartReadsTheDatabaseAndLevelsUpPastAThousandExperience()
    {
        Sql("UPDATE userinfo SET exp = 2500");
        Sql("UPDATE setting SET bg_sound = '0.3', user_name = 'Ann'");
        Sql("UPDATE other SET nowmission = 4");
        Go("U2");
        // 2500 experience becomes level 3 with 500 left over. Compared with the reset values of
        // 580 and 87, the two level-ups add 100 health and 14 damage.
        Assert.Equal(new[] { "3", "680", "101", "500" }, Texts("levelvalue", "healthvalue", "damagevalue", "expvalue"));
        // The levelled values are also written back; Sql joins the columns of the first row with
        // "|".
        Assert.Equal("3|680|101|500", Sql("SELECT level, health, damage, exp FROM userinfo"));
        Assert.Equal("Ann", Text("username"));
        Assert.Equal(0.3f, Get<AudioSource>("BG").volume, 3);
        // Item name index 8 is DaggerChain, which is inventory id 9 in the shop test, so the list
        // is zero-based.
        Assert.Equal("DaggerChain", PreConducter.Precons.Itemname[8]);
        // Only mission 1 is unlocked here, so only its button shows, and a stored nowmission of 4
        // is put back to 1.
        Assert.True(Shown("missionbtn0") && !Shown("missionbtn1"));
        Assert.Equal("1", Sql("SELECT nowmission FROM other"));
    }

    [Fact]
    public void TabsSwitchLightsAndPanelsAndTheViewerShowsOneCharacter()
    {
        Go("U2");
        Do("click Tab2", "frames 1");
        Assert.True(Shown("lg2") && Shown("il") && !Shown("lg1") && !Shown("introlist") && !Shown("exitbtn"));
        Do("click Tab3", "frames 1");
        Assert.True(Shown("lg3") && Shown("cl") && Shown("Cloud_Strife") && !Shown("Monster"));
        Do("click MonsterBtn", "frames 1");
        Assert.True(Shown("Monster") && !Shown("Cloud_Strife"));
        Do("click Tab4", "frames 1");
        Assert.True(Shown("sl") && !Shown("Monster"));
        Do("click Lanbtn", "frames 1");
        Assert.True(Shown("ol") && !Shown("sl"));
        Do("click Tab1", "frames 1");
        Assert.True(Shown("lg1") && Shown("ml") && Shown("introlist"));
        // The private calls list of Tab1's onClick event is read by reflection, and after all the
        // tab switching it must hold exactly one listener.
        var listeners = typeof(UnityEngine.Events.UnityEvent).GetField("calls", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        Assert.Single((System.Collections.IList)listeners.GetValue(Get<Button>("Tab1").onClick));
    }

    [Fact]
    public void PointerOverAMarkerShowsItsIntroAlone()
    {
        Go("U2");
        // Collects which of the six marker intros m0 to m5 are shown.
        string[] Intros() => Enumerable.Range(0, 6).Select(i => "m" + i + "intro").Where(Shown).ToArray();
        Do("mouse 300 100", "frames 1");
        // The pointer at (300,100) is over marker 2 alone, and at (10,500) it is over no marker.
        Assert.Equal(new[] { "m2intro" }, Intros());
        Do("mouse 10 500", "frames 1");
        Assert.Empty(Intros());
    }

    [Fact]
    public void ShopBuysOnlyWithEnoughGold()
    {
        Go("U2");
        // Mainblade shows neither the buy button nor the use button.
        Do("click Tab2", "click Mainblade", "frames 1");
        Assert.False(Shown("Buybtn") || Shown("UseBtn"));
        Do("click Starblade", "frames 1");
        Assert.True(Shown("Buybtn") && !Shown("UseBtn"));
        Do("click Buybtn", "frames 1");
        // Buying Starblade takes 1500 down to 1200 and marks inventory id 1 as sold.
        Assert.Equal("1200", Text("goldvalue"));
        Assert.Equal("1200|1", Sql("SELECT gold, (SELECT sold FROM inventory WHERE id = 1) FROM userinfo"));
        Assert.True(Shown("UseBtn") && !Shown("Buybtn"));

        // At 1200 gold, DaggerChain (id 9) can't be bought: gold and sold stay the same, and the
        // button's error clip is loaded into the shared audio source.
        Do("click DaggerChainbtn", "frames 1", "click Buybtn");
        Assert.Equal("1200|0", Sql("SELECT gold, (SELECT sold FROM inventory WHERE id = 9) FROM userinfo"));
        Assert.Same(Get<BuyButton>("Buybtn").error, PreConducter.Precons.auds.clip);
    }

    [Fact]
    public void UseEquipsTheItemInTheProfile()
    {
        Sql("UPDATE inventory SET sold = 1 WHERE id = 1");
        Go("U2");
        Do("click Tab2", "click Starblade", "frames 1", "click UseBtn", "frames 1");
        // Equipping Starblade sets damage 95, speed 11 and the item name in both the texts and the
        // database; the group_concat result shows id 1 as the only used item.
        Assert.Equal(new[] { "95", "11", "StarBlade" }, Texts("damagevalue", "speedvalue", "itemvalue"));
        Assert.Equal("95|11|StarBlade", Sql("SELECT damage, speed, item FROM userinfo"));
        Assert.Equal("1", Sql("SELECT group_concat(id) FROM inventory WHERE used = 1"));
        Assert.False(Shown("UseBtn"));
    }

    [Fact]
    public void VolumeButtonsMoveSourceScrollbarAndDatabaseWithinZeroAndOne()
    {
        Go("U2");
        var (bg, ef) = (Get<AudioSource>("BG"), Get<AudioSource>("EF"));
        Do("click BGsoundinc", "click EFsounddec");
        // Volumes start at 0.5, and one step is 0.1 in either direction. Floats are compared
        // within 1e-3.
        Assert.Equal(new[] { 0.6f, 0.6f, 0.4f, 0.4f }, new[] { bg.volume, Get<Scrollbar>("bg_scroll").size, ef.volume, Get<Scrollbar>("ef_scroll").size }, (a, b) => System.Math.Abs(a - b) < 1e-3);
        // The stored values are parsed as doubles and rounded to one decimal before comparing.
        Assert.Equal("0.6|0.4", string.Join("|", Sql("SELECT bg_sound, ef_sound FROM setting").Split('|').Select(v => double.Parse(v).ToString("0.0"))));
        // Eight more steps would give 1.4 and -0.4, so the checks show both are clamped to 1 and
        // 0.
        for (int i = 0; i < 8; i++) Do("click BGsoundinc", "click EFsounddec");
        Assert.Equal((1f, 0f), (bg.volume, ef.volume));
        Assert.Equal("1|0", string.Join("|", Sql("SELECT bg_sound, ef_sound FROM setting").Split('|').Select(v => double.Parse(v).ToString())));
        // One step back from the limits gives 0.9 and 0.1.
        Do("click BGsounddec", "click EFsoundinc");
        Assert.Equal(0.9f, bg.volume, 3);
        Assert.Equal(0.1f, ef.volume, 3);
    }

    [Fact]
    public void TypedUserNameIsStoredShownAndTheFieldCleared()
    {
        Go("U2");
        // The typed name is stored and shown, and then the input field is emptied.
        Do("type NetUserName Blue Fox");
        Assert.Equal("Blue Fox", Text("username"));
        Assert.Equal("Blue Fox", Sql("SELECT user_name FROM setting"));
        Assert.Equal("", Get<InputField>("NetUserName").text);
    }

    [Fact]
    public void ResetPutsDatabaseAndTextsBackToTheFirstState()
    {
        Sql("UPDATE missionlist SET state = 1");
        Go("U2");
        // The purchase, the volume change and both dropdown picks are made first, so that reset
        // has something to undo.
        Do("click Tab2", "click Starblade", "frames 1", "click Buybtn", "click BGsoundinc", "pick playmodes 1", "pick standarddropdown 2");
        Do("click ResetBtn");
        Assert.Equal("1500", Text("goldvalue"));
        Assert.Equal(0.5f, Get<AudioSource>("BG").volume);
        Assert.Equal("1|580|87|5|MainBlade|1500|0", Sql("SELECT level, health, damage, speed, item, gold, exp FROM userinfo"));
        Assert.Equal("0.5|0.5|0|0", Sql("SELECT ef_sound, bg_sound, play_mode, standard FROM setting"));
        // After reset, only item 6 is sold, only item 6 is used and only mission 1 is unlocked.
        Assert.Equal("6|6|1", Sql("SELECT group_concat(id), (SELECT group_concat(id) FROM inventory WHERE used = 1), (SELECT group_concat(id) FROM missionlist WHERE state = 1) FROM inventory WHERE sold = 1"));
    }

    [Fact]
    public void BatteryIsShownAndALowBatteryPausesWithTheAlarmUntilAKey()
    {
        Go("U2");
        // An unknown level of -1 leaves the normal battery GUI up.
        Do("battery -1 Unknown", "frames 1");
        Assert.True(Shown("GUI_component") && !Shown("Alarm_GUI"));
        Do("battery 0.5 Charging", "frames 1");
        // A level of 0.5 is shown as 50%.
        Assert.Equal("50%", Text("battery_level"));
        Assert.True(Shown("charging"));
        // A discharging level of 0.1 swaps in the alarm and sets timeScale to 0; Space restores
        // both.
        Do("battery 0.1 Discharging", "frames 1");
        Assert.True(Shown("Alarm_GUI") && !Shown("GUI_component"));
        Assert.Equal(0, Time.timeScale);
        Do("press Space");
        Assert.True(Shown("GUI_component") && !Shown("Alarm_GUI") && !Shown("charging"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MissionButtonsStoreTheMissionAndLoadTheirScenes()
    {
        Sql("UPDATE missionlist SET state = 1");
        Go("U2");
        // Button 3 stores nowmission 5 and loads the scene with MonsterSpawner; ToScene returns to
        // the lobby.
        Do("click missionbtn3", "frames 1");
        Assert.Equal("5", Sql("SELECT nowmission FROM other"));
        Assert.True(Shown("MonsterSpawner"));
        Do("click ToScene", "frames 1");
        Assert.True(Shown("PreConducter"));
        // Button 5 loads the credits, and nowmission reads 1 afterwards.
        Do("frames 1", "click missionbtn5", "frames 1");
        Assert.True(Shown("Credit"));
        Assert.Equal("1", Sql("SELECT nowmission FROM other"));
    }
}
