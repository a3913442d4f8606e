/*
 * Covers pausing with Cancel, the pause menu buttons, quitting, and the JSON save file
 * gamesave.cbsave in the run's data folder. The save test fills every Dat_Game field that shares a
 * name with a Save field and captures them as text with Snapshot. It then writes the save by going
 * to the menu, erases the data with a new game, restarts the run and loads the save back,
 * expecting the same text. The output returned by run.Play is searched for the save, erase, load
 * and warning messages.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Dat_Game;
using static GameRun;

public class PauseSaveTests
{
    /// <summary>
    /// Whether the named UI Button can be clicked; used for the inventory and notes icons.
    /// </summary>
    static bool Interactable(string name) => Find(name).GetComponent<Button>().interactable;

    /// <summary>
    /// Cancel pauses the game: time scale goes to 0, the music and sfx mixers to -80, a pause panel
    /// appears at 0.9 alpha and the icons are disabled. Clicks in the scene are refused meanwhile.
    /// Cancel or BoutonReprendre resumes play and returns sfx to -10.
    /// </summary>
    [Fact]
    public void CancelPausesAndTheMenuButtonsResumeOrLeave()
    {
        using var run = new GameRun();
        run.Play("scene Plage", "key Cancel");
        Assert.True(Pause.isPaused);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(-80, run.Mixer("musicVol"));
        Assert.Equal(-80, run.Mixer("sfxVol"));
        Assert.Equal(0.9f, Find("PanelPause(Clone)").GetComponent<Image>().color.a, 3);
        Assert.NotNull(Find("BoutonReprendre"));
        Assert.False(Interactable("IconInv") || Interactable("IconNotes"));

        run.Play("click Rames", "click Note_1", "click IconInv", "click CraneRock");
        Assert.True(Pause.isPaused);
        Assert.False(itemTook[1] || noteTook[1] || isOpen);
        Assert.Equal(0, nopeCounter);

        run.Play("key Cancel");
        Assert.False(Pause.isPaused);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(-10, run.Mixer("sfxVol"));
        Assert.True(Interactable("IconInv"));
        Assert.Null(Find("BoutonReprendre"));

        run.Play("key Cancel", "click BoutonReprendre");
        Assert.False(Pause.isPaused);

        // From the pause menu, Options loads its scene, but ActiveScene.activename still names
        // Plage.
        run.Play("key Cancel", "click BoutonOptions");
        Assert.Equal("Options", SceneManager.GetActiveScene().name);
        Assert.Equal("Plage", ActiveScene.activename);
        Assert.False(Pause.isPaused);

        // After BoutonMenu, activename reads Options and the music mixer is at 0. BoutonContinuer
        // then loads the scene activename names.
        run.Play("key Cancel", "key Cancel", "key Cancel", "click BoutonMenu");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal("Options", ActiveScene.activename);
        Assert.Equal(0, run.Mixer("musicVol"));

        run.Play("click BoutonContinuer");
        Assert.Equal("Options", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void QuitSavesOnceFromTheMenuThenOnLeaving()
    {
        using var run = new GameRun();
        run.Play("scene Plage");
        // Play with no commands returns the output so far, which gives the number of saves logged
        // before quitting.
        int before = Regex.Matches(run.Play(), "Data Saved").Count;
        string output = run.Play("key Cancel", "key Cancel", "key Cancel", "click BoutonQuitter");
        Assert.True(Engine.HasQuit);
        Assert.True(File.Exists(Path.Combine(run.DataPath, "gamesave.cbsave")));
        // The button's save, then SaveDataOnDestroy's on quitting and on being destroyed.
        Assert.Equal(before + 3, Regex.Matches(output, "Data Saved").Count);
    }

    /// <summary>
    /// The Save fields other than ach_unlocked, each mapped to the Dat_Game static field of the
    /// same name.
    /// </summary>
    static FieldInfo[] Saved => typeof(Save).GetFields().Where(f => f.Name != "ach_unlocked").Select(f => typeof(Dat_Game).GetField(f.Name)).ToArray();

    /// <summary>
    /// One "name=value" line per field, with arrays written as comma-separated ints, so bools read
    /// 0 or 1 and enums their numbers.
    /// </summary>
    static string Snapshot() => string.Join("\n", Saved.Select(f => f.Name + "=" +
        (f.GetValue(null) is System.Array a ? string.Join(",", a.Cast<object>().Select(o => System.Convert.ToInt32(o))) : f.GetValue(null))));

    [Fact]
    public void SaveThenLoadFromTheMenuAfterARestartRestoresEveryFieldAndTheAchievements()
    {
        using var run = new GameRun();
        run.Play("scene Plage");
        int n = 1;
        foreach (FieldInfo f in Saved)
        {
            // Gives each field a value a new game would not have: bools become true and ints 1, 2,
            // 3 in turn. Each bool array sets the element at n modulo 13, and each int array sets
            // element 2; n advances after every use.
            if (f.FieldType == typeof(bool)) f.SetValue(null, true);
            else if (f.FieldType == typeof(int)) f.SetValue(null, n++);
            else if (f.FieldType == typeof(bool[])) ((bool[])f.GetValue(null))[n++ % 13] = true;
            else if (f.FieldType == typeof(int[])) ((int[])f.GetValue(null))[2] = n++;
        }
        objets_iv = new[] { objet.Pelle, objet.ClefC, objet.None, objet.Rames, objet.None, objet.None };
        string saved = Snapshot();
        run.Play("scene Menu");
        string json = File.ReadAllText(Path.Combine(run.DataPath, "gamesave.cbsave"));
        // Going to the menu writes the file, with the inventory stored as enum numbers: Pelle 8,
        // ClefC 11, None 0, Rames 1.
        Assert.Contains("\"objets_iv\":[8,11,0,1,0,0]", json);

        // A new game logs the erase and loads Plage with a 13-entry itemTook, an empty inventory
        // and no notes, while achievement 0 stays unlocked.
        Assert.Contains("Data Erased", run.Play("click BoutonNouvellePartie"));
        Assert.Equal("Plage", SceneManager.GetActiveScene().name);
        Assert.Equal(13, itemTook.Length);
        Assert.Equal(objet.None, objets_iv[3]);
        Assert.DoesNotContain(true, notes_iv);
        Assert.True(run.Host.achievements.lesAchievements[0].ach_unlocked);

        // Leaving the splash screen and the menu's other scenes must not write over the save.
        run.Restart();
        // After the restart, BoutonContinuer stays on Menu and achievement 0 is locked; the
        // LoadData message restores every field and the achievement.
        run.Play("wait 5", "scene Achievements", "scene Menu", "click BoutonContinuer");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.False(run.Host.achievements.lesAchievements[0].ach_unlocked);
        string output = run.Play("send SaveScript LoadData");
        Assert.Contains("Data Loaded!", output);
        Assert.Equal(saved, Snapshot());
        Assert.True(run.Host.achievements.lesAchievements[0].ach_unlocked);
    }

    /// <summary>
    /// LoadData on a deleted file, on text that does not parse and on "null" only logs a warning.
    /// The state stays as it was, with nopeCounter 3 and six slots.
    /// </summary>
    [Fact]
    public void AMissingOrUnreadableSaveIsOnlyWarnedAbout()
    {
        using var run = new GameRun();
        run.Play("scene Plage");
        string file = Path.Combine(run.DataPath, "gamesave.cbsave");
        File.Delete(file);
        nopeCounter = 3;
        Assert.Contains("Warning: Save file doesn't exist.", run.Play("send SaveScript LoadData"));

        File.WriteAllText(file, "not a save {");
        Assert.Contains("Warning: Save file is unreadable.", run.Play("send SaveScript LoadData"));
        File.WriteAllText(file, "null");
        run.Play("send SaveScript LoadData");
        // The count covers all output so far, so 2 means the "null" file was reported unreadable
        // just like the broken one.
        Assert.Equal(2, Regex.Matches(run.Play(), "Warning: Save file is unreadable.").Count);
        Assert.Equal(3, nopeCounter);
        Assert.Equal(6, objets_iv.Length);
    }
}
