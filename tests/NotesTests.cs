/*
 * Covers notes: taking one from the scene, the notebook opened from IconNotes with its thumbnails,
 * OpenNotev2 and CloseCurrentNote on InventorySystem, and the morse panel. That panel has the
 * buttons BoutonPoint, BoutonTrait and BoutonSuppr and eight display slots. Panel and Slots turn
 * the panel's children and the slot sprites into names, so tests compare plain arrays. The static
 * fields notes_iv, noteTook, notesOpen and lastNoteTook hold the shared note state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Dat_Game;
using static GameRun;

public class NotesTests
{
    /// <summary>
    /// Names of the NotesPanel children in order. The Where drops children Unity has already
    /// destroyed, since a destroyed object converts to false.
    /// </summary>
    static string[] Panel() => FindAny("NotesPanel").transform.Cast<Transform>().Where(t => t).Select(t => t.name).ToArray();

    /// <summary>
    /// Taking Note_12 marks it held and taken, plays sound 13 and opens NoteUI 12 with Language 1
    /// and Note 12. In the book, each held note gets a thumbnail and only the last note clicked
    /// stays open. A right click closes the open note first, then the book, and Cancel empties the
    /// panel without pausing.
    /// </summary>
    [Fact]
    public void TakenNotesOpenAndTheNotebookShowsThem()
    {
        using var run = new GameRun("Language=1");
        run.Play("scene Plage", "click Note_12");
        Assert.True(notes_iv[12] && noteTook[12] && notesOpen && Playing(13));
        Assert.Equal(new[] { "NoteUI 12" }, Panel());
        Animator note = Find("NoteUI 12").GetComponent<Animator>();
        Assert.Equal(1, note.GetFloat("Language"));
        Assert.Equal(12, note.GetFloat("Note"));

        run.Play("rclick", "click Note_1", "rclick");
        Assert.Equal(1, lastNoteTook);
        Assert.True(Playing(5) && Playing(85));
        Assert.False(notesOpen);

        notes_iv[10] = true;
        run.Play("click IconNotes");
        // The book lists only the held notes 1, 10 and 12, after its own Livre Notes child.
        Assert.Equal(new[] { "Livre Notes", "Note 1", "Note 10", "Note 12" }, Panel());
        Assert.Equal(new Vector3(-177, 100, 0), Find("Note 1").transform.localPosition);
        Sprite[] thumbs = run.Host.prefabs.note_thumb;
        Assert.Equal(thumbs[1], Find("Note 1").GetComponent<Image>().sprite);
        Assert.Equal(thumbs[0], Find("Note 12").GetComponent<Image>().sprite);

        // Opening note 10, then note 12 twice, leaves a single NoteUI 12.
        run.Play("click Note 10", "click Note 12", "click Note 12");
        Assert.Equal(new[] { "Livre Notes", "Note 1", "Note 10", "Note 12", "NoteUI 12" }, Panel());

        run.Play("drag NoteUI 12 40 2030");
        Assert.Equal(new Vector3(40, 30, 0), Find("NoteUI 12").transform.localPosition);

        run.Play("rclick");
        Assert.Equal(4, Panel().Length);
        Assert.True(notesOpen);
        run.Play("rclick");
        Assert.False(notesOpen || FindAny("NotesPanel").activeSelf);

        run.Play("click IconNotes", "key Cancel");
        Assert.False(notesOpen);
        Assert.Empty(Panel());
        Assert.False(Pause.isPaused);

        // After a reload the taken Note_1 is gone, while Note_2, never taken, is still there.
        run.Play("scene Plage");
        Assert.Null(Find("Note_1"));
        Assert.NotNull(Find("Note_2"));
    }

    /// <summary>
    /// "Note 7" and "Note 11" both open, and only the last one remains after the wait. "Note 2" is
    /// not held, so it changes nothing.
    /// </summary>
    [Fact]
    public void OpenNoteParsesOneAndTwoDigitNames()
    {
        using var run = new GameRun();
        run.Play("scene Plage");
        var inv = Find("Inventaire").GetComponent<InventorySystem>();
        notes_iv[7] = notes_iv[11] = true;
        inv.OpenNotev2("Note 7");
        inv.OpenNotev2("Note 11");
        run.Play("wait 0.05");
        Assert.Equal(new[] { "NoteUI 11" }, Panel());
        inv.OpenNotev2("Note 2");
        Assert.Equal(new[] { "NoteUI 11" }, Panel());
    }

    /// <summary>
    /// CloseCurrentNote returns false with nothing open and true when it closes a note. Closing a
    /// note that was opened alone also closes the notebook. Closing one opened from the book leaves
    /// the book open, and a further call returns false.
    /// </summary>
    [Fact]
    public void CloseCurrentNoteClosesTheNotebookOnlyWithoutTheBook()
    {
        using var run = new GameRun();
        run.Play("scene Plage");
        var inv = Find("Inventaire").GetComponent<InventorySystem>();
        Assert.False(inv.CloseCurrentNote());

        notes_iv[4] = true;
        inv.OpenNotev2(4);
        Assert.True(inv.CloseCurrentNote());
        Assert.False(notesOpen);

        run.Play("click IconNotes", "click Note 4");
        Assert.True(inv.CloseCurrentNote());
        run.Play("wait 0.05");
        Assert.True(notesOpen);
        Assert.False(inv.CloseCurrentNote());
    }

    /// <summary>
    /// Enters a morse sequence, clicking BoutonPoint for each '.' and BoutonTrait for any other
    /// character.
    /// </summary>
    static void Code(GameRun run, string symbols)
    {
        foreach (char c in symbols) run.Play(c == '.' ? "click BoutonPoint" : "click BoutonTrait");
    }

    /// <summary>
    /// Sprites of Trait1 to Trait8 in order, the slots where the entered symbols appear.
    /// </summary>
    static Sprite[] Slots() => Enumerable.Range(1, 8).Select(i => FindAny("Trait" + i).GetComponent<SpriteRenderer>().sprite).ToArray();

    /// <summary>
    /// In Cascade, "-.....-." opens the chest with sounds 45 and 67 and shows ClefA and Note_5. It
    /// also hides the buttons and resets the slots to "vide". The music id is 25 before, 0 from 1.1
    /// seconds after and 17 by about 3.6 seconds, and the chest is still open after a reload.
    /// </summary>
    [Fact]
    public void MorseCodeOpensTheChestOnce()
    {
        using var run = new GameRun();
        run.Play("scene Cascade", "wait 8.2");
        Assert.Equal(25, SoundManager.Instance.currentMusicID);
        Code(run, "-.....-.");
        Assert.True(soucheOpened && Playing(45) && Playing(67));
        Assert.True(Anim("CoffreSouche").GetBool("Open"));
        Assert.True(FindAny("ClefA").activeSelf && FindAny("Note_5").activeSelf);
        Assert.False(FindAny("BoutonPoint").activeSelf || FindAny("BoutonTrait").activeSelf || FindAny("BoutonSuppr").activeSelf);
        Assert.All(Slots(), s => Assert.Equal("vide", s.name));
        run.Play("wait 1.1");
        Assert.Equal(0, SoundManager.Instance.currentMusicID);
        Assert.False(Playing(45) || Playing(67));
        run.Play("wait 2.3");
        Assert.Equal(0, SoundManager.Instance.currentMusicID);
        run.Play("wait 0.2");
        Assert.Equal(17, SoundManager.Instance.currentMusicID);

        run.Play("scene Cascade");
        Assert.True(Anim("CoffreSouche").GetBool("Open"));
        Assert.False(FindAny("BoutonPoint").activeSelf);
    }

    /// <summary>
    /// Symbols fill the slots from the left, and BoutonSuppr clears them all. In Plage, the nine
    /// symbols ".-...--.." set secretMorseCodeFound with sound 88 but do not open the chest.
    /// </summary>
    [Fact]
    public void MorseSlotsFillLeftToRightAndTheSecretCodeIsKnown()
    {
        using var run = new GameRun();
        run.Play("scene Plage");
        Code(run, ".-");
        Assert.Equal(new[] { "point", "trait", "vide" }, Slots().Take(3).Select(s => s.name));
        run.Play("click BoutonSuppr");
        Assert.All(Slots(), s => Assert.Equal("vide", s.name));

        Code(run, ".-...--..");
        Assert.Equal("point", Slots()[7].name);
        Assert.True(secretMorseCodeFound && Playing(88));
        Assert.False(soucheOpened);

        // While the notebook is open, a BoutonTrait click must leave the first slot empty.
        notes_iv[1] = true;
        run.Play("click BoutonSuppr", "click IconNotes", "click BoutonTrait");
        Assert.Equal("vide", Slots()[0].name);
    }
}
