/*
 * Drives a GameRun through scripted commands such as "scene", "wait" and "send", then checks what
 * SoundManager exposes: how many AudioSource components it holds, which SFX and music IDs it
 * reports, mixer levels and saved preferences. Each test creates its own GameRun in a using block,
 * so the run is disposed when the test ends. The static imports let Dat_Game flags and GameRun
 * helpers such as Playing and Find be used without a prefix. Wait times are chosen just before and
 * just after an expected delay or fade, so each pair of assertions pins down when the change
 * happens.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Dat_Game;
using static GameRun;

public class SoundTests
{
    /// <summary>
    /// Every assertion reads this same shared singleton instance.
    /// </summary>
    static SoundManager Sound => SoundManager.Instance;

    [Fact]
    public void SoundsEndLoopsLastAndMusicFadesOut()
    {
        using var run = new GameRun();
        run.Play("scene Menu");
        // The count taken before any Play call is the baseline, so later checks compare against
        // sources + 2 rather than an absolute number.
        int sources = Sound.GetComponents<AudioSource>().Length;
        Sound.Play(5);
        AudioSource loop = Sound.Play(6, true);
        Assert.Equal(sources + 2, Sound.GetComponents<AudioSource>().Length);
        // After 1.1 s the one-shot sound 5 is gone from currentSFXID, but the looping sound 6 is
        // still listed and still playing.
        run.Play("wait 1.1");
        Assert.Equal(new[] { 6 }, Sound.currentSFXID);
        Assert.True(loop.isPlaying);
        // Within 0.05 s of StopBGM(6), both the ID list and the component count are back to the
        // baseline, so stopping a loop also removes its AudioSource.
        Sound.StopBGM(6);
        run.Play("wait 0.05");
        Assert.Empty(Sound.currentSFXID);
        Assert.Equal(sources, Sound.GetComponents<AudioSource>().Length);

        Sound.PlayMusic(3);
        // With the last argument 2f, the switch from 3 to 4 appears only after about two seconds:
        // at 1.9 s the current ID is still 3, and at 2.1 s it is 4.
        Sound.PlayMusic(4, false, null, 2f);
        run.Play("wait 1.9");
        Assert.Equal(3, Sound.currentMusicID);
        run.Play("wait 0.2");
        Assert.Equal(4, Sound.currentMusicID);
        // StopMusic keeps ID 4 current for about a second: it is still 4 at 0.9 s, and by 1.1 s
        // the ID is 0 and nothing is playing.
        Sound.StopMusic();
        run.Play("wait 0.9");
        Assert.Equal(4, Sound.currentMusicID);
        run.Play("wait 0.2");
        Assert.Equal(0, Sound.currentMusicID);
        Assert.False(Sound.isMusicPlaying());
        // Stopping and then replaying music halfway through the fade must end with track 4 playing
        // at full volume 1, not stuck partly faded.
        Sound.PlayMusic(3);
        Sound.StopMusic();
        run.Play("wait 0.5");
        Sound.PlayMusic(4);
        run.Play("wait 1");
        Assert.True(Sound.currentMusicID == 4 && Sound.isMusicPlaying());
        Assert.Equal(1, Sound.GetComponents<AudioSource>().Single(s => s.clip == run.Host.sounds.AudioMusic[4]).volume);

        // Muting sets both mixer groups to -80, and unmuting brings music back to 0 and SFX back
        // to -10.
        Sound.MuteAll();
        Assert.Equal(-80, run.Mixer("musicVol"));
        Assert.Equal(-80, run.Mixer("sfxVol"));
        Sound.UnMuteAll();
        Assert.Equal(0, run.Mixer("musicVol"));
        Assert.Equal(-10, run.Mixer("sfxVol"));
    }

    [Fact]
    public void EachSceneKeepsItsLoopsAndPlaysItsMusic()
    {
        using var run = new GameRun();
        // Each scene's music ID, loops and wentInto flags are checked, with music arriving after
        // scene-specific delays of 8.1, 15.1, 3.1 and 16.1 seconds.
        run.Play("scene Cabane Plage");
        Assert.Equal(12, Sound.currentMusicID);
        Assert.True(wentIntoCabanePlage && Playing(25));

        // Rocher Int leaves wentIntoRocherInt false, and Cascade starts loop 27 while its music 25
        // becomes current only 8.1 s later.
        run.Play("scene Rocher Int");
        Assert.False(wentIntoRocherInt);
        run.Play("wait 10", "scene Cascade");
        Assert.True(Playing(27));
        run.Play("wait 8.1");
        Assert.Equal(25, Sound.currentMusicID);
        Assert.True(wentIntoCascade);

        // Batiment B_Int has no music for its first second while loops 39 and 40 run, and music 24
        // follows 15.1 s later.
        run.Play("scene Batiment B_Int", "wait 1");
        Assert.Equal(0, Sound.currentMusicID);
        Assert.Equal(new[] { 39, 40 }, Sound.currentSFXID.OrderBy(i => i));
        run.Play("wait 15.1");
        Assert.Equal(24, Sound.currentMusicID);

        // Assert.Same on the loop 40 source shows that moving into B_Int B keeps that AudioSource
        // running rather than recreating it, while loop 39 is stopped.
        AudioSource loop40 = Sound.GetComponents<AudioSource>().Single(s => s.clip == run.Host.sounds.AudioSFX[40]);
        run.Play("scene Batiment B_Int B", "wait 1");
        Assert.Equal(0, Sound.currentMusicID);
        Assert.Equal(new[] { 40 }, Sound.currentSFXID);
        Assert.Same(loop40, Sound.GetComponents<AudioSource>().Single(s => s.clip == run.Host.sounds.AudioSFX[40]));
        run.Play("wait 15.1");
        Assert.Equal(28, Sound.currentMusicID);

        run.Play("scene Batiment A_Int A", "wait 3.1");
        Assert.Equal(13, Sound.currentMusicID);
        Assert.True(wentIntoChambre);
        run.Play("scene Batiment A_Int B", "wait 16.1");
        Assert.Equal(23, Sound.currentMusicID);
        run.Play("scene Plage B", "wait 1.1");
        Assert.Equal(0, Sound.currentMusicID);
        Assert.False(wentIntoPlageB);

        // With cascadeAssechee set, B_Ext plays music 21 with only loop 24, and Cascade no longer
        // starts loop 27 and keeps 21 playing.
        cascadeAssechee = true;
        run.Play("scene Batiment B_Ext");
        Assert.Equal(21, Sound.currentMusicID);
        Assert.Equal(new[] { 24 }, Sound.currentSFXID);
        run.Play("scene Cascade", "wait 8.1");
        Assert.False(Playing(27));
        Assert.Equal(21, Sound.currentMusicID);
    }

    [Fact]
    public void TheWaterfallLoopIsNotStartedTwice()
    {
        using var run = new GameRun();
        // Entering B_Ext twice and then B_Int must still leave exactly one 39 in currentSFXID, so
        // a loop that is already running is not added again.
        run.Play("scene Batiment B_Ext", "scene Batiment B_Ext");
        Assert.Single(Sound.currentSFXID, 39);
        run.Play("scene Batiment B_Int");
        Assert.Single(Sound.currentSFXID, 39);
    }

    [Fact]
    public void OptionsSetTheMixerTheLevelsAndThePreferences()
    {
        using var run = new GameRun();
        // Each slider message updates the mixer or static volume, PlayerPrefs and prefs.txt under
        // DataPath together.
        run.Play("scene Options", "send SlidersMix VolumeMusic -20", "send SlidersMix VolumeSFX -30");
        Assert.Equal(-20, run.Mixer("musicVol"));
        Assert.Equal(-30, SoundManager.volumeSFX);
        Assert.Equal(-20, PlayerPrefs.GetFloat("musicVol"));
        Assert.Contains("sfxVol=-30", System.IO.File.ReadAllText(System.IO.Path.Combine(run.DataPath, "prefs.txt")));

        run.Play("send SlidersMix MuteMusic true", "send SlidersMix MuteSFX true");
        Assert.Equal(-80, run.Mixer("musicVol"));
        Assert.Equal(-80, SoundManager.volumeSFX);
        // Unmuting SFX takes the slider's current value -5 rather than the earlier -30, while
        // music stays muted at -80.
        Find("SliderSFX").GetComponent<UnityEngine.UI.Slider>().value = -5;
        run.Play("send SlidersMix MuteSFX false");
        Assert.Equal(-5, run.Mixer("sfxVol"));
        Assert.Equal(-5, PlayerPrefs.GetFloat("sfxVol"));
        Assert.Equal(-80, SoundManager.volumeMusic);
    }
}
