/*
 * Drives GameRun through scripted commands to check when each of the fifteen achievements unlocks,
 * how the unlock notice is shown and queued, and what the achievements gallery displays. Each test
 * builds its own GameRun in a using block, sets static Dat_Game flags or counters directly, and
 * then waits briefly so the game can pick up the change. Unlocked reads the host's lesAchievements
 * array and Text reads a found object's UI Text, so the assertions compare plain index arrays and
 * strings.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Dat_Game;
using static GameRun;

public class AchievementTests
{
    /// <summary>
    /// Returns the ascending indices from 0 to 14 whose ach_unlocked is set, for example { 0, 8 }
    /// once the note and the skull are done, so tests can compare against literal arrays.
    /// </summary>
    static int[] Unlocked(GameRun run) => Enumerable.Range(0, 15).Where(i => run.Host.achievements.lesAchievements[i].ach_unlocked).ToArray();
    /// <summary>
    /// Throws if no object has the name or it lacks a Text component, so a missing notice shows up
    /// as a failure.
    /// </summary>
    static string Text(string name) => Find(name).GetComponent<Text>().text;

    /// <summary>
    /// Taking a note unlocks achievement 0 and shows its notice, which sits at anchored (-150, 50)
    /// one second later. After a reload, setting craneRockInt unlocks 8 and shows its notice.
    /// </summary>
    [Fact]
    public void ATakenNoteUnlocksAchievementAndItsNoticeSlidesInAndOut()
    {
        using var run = new GameRun();
        run.Play("scene Plage", "click Note_2");
        Assert.Equal(new[] { 0 }, Unlocked(run));
        Assert.Equal("Achievement Unlocked!", Text("Titre"));
        Assert.Equal("Achievement 0", Text("Nom"));
        run.Play("wait 1");
        Assert.Equal(new Vector2(-150, 50), Find("Achievement").GetComponent<RectTransform>().anchoredPosition);

        run.Play("scene Plage");
        craneRockInt = true;
        run.Play("wait 1");
        // Reloading Plage must leave exactly one AchievementsManager, the same static instance, so
        // earlier unlocks in the run stay recorded.
        Assert.Same(AchievementsManager._instance, UnityEngine.Object.FindObjectsOfType<AchievementsManager>().Single());
        Assert.Equal(new[] { 0, 8 }, Unlocked(run));
        Assert.Equal("Achievement 8", Text("Nom"));
    }

    /// <summary>
    /// Two flags set in the same frame unlock 2 and 4 together, but their notices come in turn. The
    /// notice for 2 is still up 6.5 seconds after the first wait, and the notice for 4 has replaced
    /// it by 7.
    /// </summary>
    [Fact]
    public void NoticesComeOneAtATime()
    {
        // The "Language=1" preference switches the notice title and names to French.
        using var run = new GameRun("Language=1");
        run.Play("scene Plage");
        cascadeAssechee = hasMadeSmoothie = true;
        run.Play("wait 1");
        Assert.Equal(new[] { 2, 4 }, Unlocked(run));
        Assert.Equal("Succès Débloqué!", Text("Titre"));
        Assert.Equal("Succès 2", Text("Nom"));
        run.Play("wait 5.5");
        Assert.Equal("Succès 2", Text("Nom"));
        run.Play("wait 0.5");
        Assert.Equal("Succès 4", Text("Nom"));
    }

    /// <summary>
    /// Brings each condition to one step short of its threshold and checks that the achievement is
    /// still locked after 1.1 seconds. It then crosses the threshold and expects the unlock within
    /// 0.05 seconds. For example, missDishesCounter 7 leaves achievement 3 locked and 8 unlocks it.
    /// </summary>
    [Fact]
    public void EachConditionUnlocksItsAchievementAtItsThreshold()
    {
        using var run = new GameRun();
        run.Play("scene Plage");
        // before sets the state just below the threshold and reach crosses it. id is the
        // achievement index, and sound says whether sound 88 must be playing right after the
        // unlock.
        var steps = new (Action before, Action reach, int id, bool sound)[]
        {
            (() => { }, () => cascadeAssechee = true, 2, false),
            (() => missDishesCounter = 7, () => missDishesCounter = 8, 3, false),
            (() => { }, () => hasMadeSmoothie = true, 4, false),
            (() => { }, () => secretMorseCodeFound = true, 5, true),
            (() => { }, () => clickedOnRedWords = true, 6, true),
            (() => resetTime = 7, () => resetTime = 8, 7, true),
            (() => { }, () => craneRockInt = true, 8, false),
            (() => { }, () => secretHackerCode = true, 9, true),
            (() => nopeCounter = 49, () => nopeCounter = 50, 10, true),
            (() => { }, () => ampoulePhare = true, 12, true),
            (() => { for (int i = 1; i < 12; i++) notes_iv[i] = true; }, () => notes_iv[12] = true, 13, false),
            (() => { }, () => lostPaulette = true, 14, true),
        };
        // All steps share one run, so achievements from earlier steps stay unlocked, and each step
        // asserts only on its own id.
        foreach (var step in steps)
        {
            step.before();
            run.Play("wait 1.1");
            Assert.DoesNotContain(step.id, Unlocked(run));
            step.reach();
            run.Play("wait 0.05");
            Assert.Contains(step.id, Unlocked(run));
            Assert.Equal(step.sound, Playing(88));
        }

        // Achievement 1 unlocks only on entering the Poste Radio scene; having both radio parts in
        // place is not enough while the player stays on the beach.
        pileDansPosteRadio = antenneDansPosteRadio = true;
        run.Play("wait 0.1");
        Assert.DoesNotContain(1, Unlocked(run));
        run.Play("scene Poste Radio");
        Assert.Contains(1, Unlocked(run));

        // Starting from 298, the first click on Souche leaves achievement 11 locked and the second
        // unlocks it, after which all fifteen are unlocked.
        clickCounter = 298;
        run.Play("click Souche");
        Assert.DoesNotContain(11, Unlocked(run));
        run.Play("click Souche");
        Assert.Contains(11, Unlocked(run));
        Assert.Equal(Enumerable.Range(0, 15), Unlocked(run));
    }

    /// <summary>
    /// Gallery slot SuccesN shows achievement N-1, so Succes4 describes achievement 3 and Succes10
    /// describes 9. A locked achievement, such as 14 behind Succes15, shows the hidden title.
    /// </summary>
    [Fact]
    public void GalleryShowsIconsCountAndTexts()
    {
        using var run = new GameRun();
        // Achievements 3 and 9 are set directly on the host before the gallery loads, so the
        // counter reads 2/15.
        run.Host.achievements.lesAchievements[3].ach_unlocked = true;
        run.Host.achievements.lesAchievements[9].ach_unlocked = true;
        run.Play("scene Achievements");
        Sprite Icon(int i) => Find("Succes" + (i + 1)).GetComponent<Image>().sprite;
        Assert.Equal("unlocked 3", Icon(3).name);
        Assert.Equal("locked 4", Icon(4).name);
        Assert.Equal("2/15 Unlocked", Text("Nombre Succes"));

        run.Play("click Succes4");
        Assert.Equal("Achievement 3", Text("Titre Succes"));
        Assert.Equal("Description 3", Text("Description Succes"));
        run.Play("click Succes15");
        Assert.Equal("Achievement hidden", Text("Titre Succes"));
        run.Play("click Succes10");
        Assert.Equal("Achievement 9", Text("Titre Succes"));

        // The language preference is changed and achievement 14 unlocked while the gallery is
        // open. The next click must then show the counter and the texts in French.
        PlayerPrefs.SetInt("Language", 1);
        lostPaulette = true;
        run.Play("wait 0.05", "click Succes15");
        Assert.Equal("3/15 Obtenus", Text("Nombre Succes"));
        Assert.Equal("Succès 14", Text("Titre Succes"));
        Assert.Equal("Description 14 (fr)", Text("Description Succes"));

        run.Play("click Retour");
        Assert.Equal("Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
