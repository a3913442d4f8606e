/*
 * Checks that the Language preference, 0 or 1 in these tests, reaches Animator floats, translated
 * texts and the visible set of red words. It also checks that the Options buttons change the
 * language live and write it to prefs.txt in the run's data folder.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

public class LanguageTests
{
    /// <summary>
    /// Starting with Language=1 sets the Language float on PorteRocher, shows "Bonjour" and only
    /// MotsFR, and a click on the French red word counts.
    /// </summary>
    [Fact]
    public void TheLanguagePreferenceTranslatesAnimatorsTextsAndRedWords()
    {
        using var run = new GameRun("Language=1");
        run.Play("scene Plage");
        Assert.Equal(1, Anim("PorteRocher").GetFloat("Language"));
        Assert.Equal("Bonjour", Find("TexteTraduit").GetComponent<Text>().text);
        Assert.NotNull(Find("MotsFR"));
        Assert.Null(Find("MotsEN"));

        run.Play("click RedWord FR");
        Assert.True(Dat_Game.clickedOnRedWords);

        run.Play("scene Options");
        // This Animator is created after Options has loaded, yet the buttons still set its
        // Language float.
        var later = new GameObject("Later").AddComponent<Animator>();
        run.Play("click BoutonFrancais");
        Assert.Equal(1, later.GetFloat("Language"));
        run.Play("click BoutonAnglais", "wait 0.05");
        Assert.Equal(0, later.GetFloat("Language"));
        Assert.Contains("Language=0", File.ReadAllLines(Path.Combine(run.DataPath, "prefs.txt")));
        Assert.Equal("Hello", Find("TexteTraduit").GetComponent<Text>().text);
        Assert.NotNull(Find("MotsEN"));
        Assert.Null(Find("MotsFR"));
    }

    /// <summary>
    /// With English chosen, making MotsFR active by hand and moving MotsEN far to the left still
    /// does not let a click on the French red word count.
    /// </summary>
    [Fact]
    public void OnlyTheShownLanguagesWordsCount()
    {
        using var run = new GameRun("Language=0");
        run.Play("scene Plage", "move 0 0");
        FindAny("MotsFR").SetActive(true);
        FindAny("MotsEN").transform.position = new Vector3(-3000, 0, 0);
        Transform fr = FindAny("RedWord FR").transform;
        // Moves the pointer onto the French word through the host so the click lands on it.
        run.Host.Command($"move {fr.position.x} {fr.position.y}");
        run.Play("click RedWord FR");
        Assert.False(Dat_Game.clickedOnRedWords);
    }
}
