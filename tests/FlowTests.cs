/*
 * Checks the scene flow and ambient motion through GameRun commands: the splash screen handing
 * over to the menu, the beach introduction with its sounds and fade, the outro returning to the
 * menu, the drifting clouds, the animated grass and eyes, and a press button on the beach. Tests
 * read the active scene through Scene and sounds through Playing and SoundManager, comparing sound
 * and music ids as plain numbers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Dat_Game;
using static GameRun;

public class FlowTests
{
    /// <summary>
    /// Name of the scene SceneManager reports as active, compared with the names passed to "scene"
    /// commands.
    /// </summary>
    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// The splash gives way to Menu between 3.9 and 4.1 seconds. Loading Plage again after the
    /// introduction skips it, enables the BGM player and keeps only sounds 24 and 25 while dropping
    /// 40. The fade panel then goes from nearly opaque to transparent within about one second.
    /// </summary>
    [Fact]
    public void SplashIntroFadeAndOutroLeadFromSceneToScene()
    {
        using var run = new GameRun();
        // The two waits bracket the splash length: the scene is still Splash at 3.9 seconds and
        // Menu at 4.1.
        run.Play("wait 3.9");
        Assert.Equal("Splash", Scene);
        run.Play("wait 0.2");
        Assert.Equal("Menu", Scene);

        run.Play("scene Plage");
        Assert.True(Playing(58) && Playing(59));
        Assert.Equal(11, SoundManager.Instance.currentMusicID);
        Assert.Equal(0, Find("PanelFade(Clone)").GetComponent<Image>().color.a);
        run.Play("send Introduction SFX");
        Assert.True(Playing(70));
        run.Play("wait 4.5");
        Assert.True(Playing(24) && Playing(25));
        run.Play("send Introduction Cinematique");
        Assert.True(Intro);
        Assert.Null(Find("Introduction"));

        // Sound 40 is started by hand so the reload can be seen to stop everything except 24 and
        // 25.
        SoundManager.Instance.Play(40, true);
        run.Play("scene Plage", "wait 0.02");
        Assert.Null(Find("Introduction"));
        Assert.True(Find("BGM").GetComponent<BGM_Player>().enabled);
        Assert.Equal(new[] { 24, 25 }, SoundManager.Instance.currentSFXID.OrderBy(i => i));
        Image fade = Find("PanelFade(Clone)").GetComponent<Image>();
        Assert.True(fade.color.a > 0.9f);
        run.Play("wait 0.98");
        Assert.True(fade.color.a <= 0);

        run.Play("scene Outro", "send Outroduction Poum");
        Assert.True(Playing(93) && Playing(95));
        run.Play("send Outroduction GoToMenu");
        Assert.Equal("Menu", Scene);
    }

    /// <summary>
    /// One of the four pooled clouds starts active, 0 to 50 units above the pooler, and drifts
    /// left. Pausing with Cancel freezes it, and after resuming and 4 seconds at least two clouds
    /// are active. Grass and eye animators get speeds between 0.35 and 1.3.
    /// </summary>
    [Fact]
    public void CloudsGrassEyesAndPressedButtonMove()
    {
        using var run = new GameRun();
        run.Play("scene Plage", "wait 0.1");
        Transform pooler = Find("NuagesPooler").transform;
        Assert.Equal(4, pooler.childCount);
        GameObject cloud = pooler.Cast<Transform>().Select(t => t.gameObject).Single(g => g.activeSelf);
        float y = cloud.transform.position.y - pooler.position.y;
        Assert.InRange(y, 0, 50);
        Assert.StartsWith("nuage", cloud.GetComponent<SpriteRenderer>().sprite.name);
        float x = cloud.transform.position.x;
        run.Play("wait 0.5");
        Assert.True(cloud.transform.position.x < x);
        // The cloud's x is read after the pause key and compared half a second later, so any
        // movement while paused fails the test.
        run.Play("key Cancel");
        x = cloud.transform.position.x;
        run.Play("wait 0.5");
        Assert.Equal(x, cloud.transform.position.x);
        run.Play("key Cancel", "wait 4");
        Assert.True(pooler.Cast<Transform>().Count(t => t.gameObject.activeSelf) >= 2);

        foreach (string parent in new[] { "Herbes", "Yeux" })
            foreach (Transform child in Find(parent).transform)
                Assert.InRange(child.GetComponent<Animator>().speed, 0.35f, 1.3f);

        SpriteRenderer button = Find("BoutonPresse").GetComponent<SpriteRenderer>();
        // A plain click leaves the button showing "relache"; only after the drag command does it
        // show "presse".
        run.Play("click BoutonPresse");
        Assert.Equal("relache", button.sprite.name);
        run.Play("drag BoutonPresse 0 0");
        Assert.Equal("presse", button.sprite.name);
    }
}
