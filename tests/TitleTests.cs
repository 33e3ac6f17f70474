/*
 * Checks the timed scene changes: intro to title, the title's video and key skip, credits back to
 * the lobby, and the exit and ending scenes that set World.quit.
 */
using UnityEngine;
using UnityEngine.Video;
using Xunit;

public class TitleTests : Play
{
    [Fact]
    public void IntroLoadsTheTitleWhenItsVideoEnds()
    {
        // The intro is still shown at 290 frames, and the title has loaded by 302.
        Do("frames 290");
        Assert.True(Shown("Intro"));
        Do("frames 12");
        Assert.True(Shown("GUIConductor"));
    }

    [Fact]
    public void TitleMenuAndMusicComeOnWhenTheVideoEndsOrAKeyIsPressed()
    {
        Go("U1");
        Assert.True(Shown("tv1") && !Shown("tv2"));
        Do("frames 610");
        Assert.True(Shown("tv2") && !Shown("tv1"));
        Assert.True(Get<AudioSource>("GUIConductor").isPlaying);

        Go("U1");
        // Two Space presses skip straight to the menu state: the music is playing, the title is at
        // y 134 and the play button's animator is off.
        Do("press Space", "press Space");
        var music = Get<AudioSource>("GUIConductor");
        Assert.True(Shown("tv2") && music.isPlaying && !music.mute);
        Assert.Equal(134, Find("title").transform.localPosition.y);
        Assert.False(Get<Animator>("playbtn").enabled);
        Do("click playbtn", "frames 1");
        Assert.True(Shown("PreConducter"));
    }

    [Fact]
    public void CreditsReturnToTheLobbyAfter230Seconds()
    {
        Go("U2");
        Go("U4");
        // Credits are still shown at 13700 frames and have returned to the lobby by 13900.
        Do("frames 13700");
        Assert.True(Shown("Credit"));
        Do("frames 200");
        Assert.True(Shown("PreConducter"));
    }

    [Fact]
    public void ExitClosesTheDatabaseAndTheEndingQuits()
    {
        Go("U2");
        Do("click exitbtn");
        // Exit clears the connection at once, and the end scene appears two frames later.
        Assert.Null(PreConducter.Precons.dbconn);
        Do("frames 2");
        Assert.True(Shown("EndScene"));
        Do("press Space");
        Assert.True(World.quit);

        World.quit = false;
        // U10 doesn't quit within 200 frames, and has quit by 400.
        Go("U10");
        Do("frames 200");
        Assert.False(World.quit);
        Do("frames 200");
        Assert.True(World.quit);
    }
}
