/*
 * Checks that scene objects follow Dat_Game flags and clicks: animator bools, colliders, delayed
 * reveals, cursor shapes chosen by the hovered object, and the short-lived CursorNope mark. Flags
 * are set directly on the static state, and a short wait lets the scene pick them up before
 * asserting.
 */
using UnityEngine;
using Xunit;
using static Dat_Game;
using static GameRun;

public class WorldTests
{
    /// <summary>
    /// Reports whether the named object's BoxCollider2D is currently enabled.
    /// </summary>
    static bool Collider(string name) => FindAny(name).GetComponent<BoxCollider2D>().enabled;

    [Fact]
    public void WorldObjectsFollowTheGameState()
    {
        using var run = new GameRun();
        run.Play("scene Plage");
        // Each of the eight objects is clicked while its flag is false, and every click must raise
        // nopeCounter by one.
        foreach (string door in new[] { "PorteRocher", "PorteBatimentA", "PorteBatimentB", "PorteChambre", "PortePlage", "EchelleBrisee", "LianesCascade", "CroixPlage" })
            run.Play("click " + door);
        Assert.Equal(8, nopeCounter);

        DoorRockOpened = DoorBatimentAOpened = DoorBatimentBOpened = DoorPlageOpened = DoorChambreOpened = EchellePhare = true;
        TrouPlageCreuse = lianesCascade = TrappeABatimentA = true;
        // One second after the flags are set, doors show Open, colliders are off, Note_10 is
        // visible and ClefB is shown.
        run.Play("wait 1");
        foreach (string door in new[] { "PorteRocher", "PorteBatimentA", "PorteBatimentB", "PorteChambre" })
            Assert.True(Anim(door).GetBool("Open"), door);
        Assert.True(Anim("PortePlage").GetBool("SMASH") && Anim("EchellePhare").GetBool("Echelle") && Anim("CroixPlage").GetBool("Creuse"));
        Assert.False(Collider("PorteRocher") || Collider("PorteBatimentA") || Collider("PorteBatimentB") || Collider("PortePlage") || Collider("LianesCascade"));
        Assert.True(Collider("Note_10") && FindAny("Note_10").GetComponent<SpriteRenderer>().enabled);
        Assert.True(FindAny("Note_7").GetComponent<NotesTake>().enabled);
        Assert.True(FindAny("ClefB").activeSelf && Anim("TrappeABatimentA").GetBool("Open"));

        // Clicking objects that are already open is not counted as a refusal, so nopeCounter stays
        // at 8.
        run.Play("click PorteRocher", "click CroixPlage", "click LianesCascade");
        Assert.Equal(8, nopeCounter);

        // Clearing the flags must undo the changes within 0.1 s, so the state sync works in both
        // directions.
        DoorRockOpened = TrappeABatimentA = false;
        run.Play("wait 0.1");
        Assert.True(Collider("PorteRocher"));
        Assert.False(Anim("PorteRocher").GetBool("Open") || FindAny("ClefB").activeSelf);
    }

    [Fact]
    public void ChestSkullAndDrawerOpenOnAClickAndRevealWhatTheyHold()
    {
        using var run = new GameRun();
        // The chest click sets its flag, Open and sounds 7 and 62 at once, but Pile appears only
        // after a delay somewhere under 0.8 s.
        run.Play("scene Plage", "click CoffreGrotte");
        Assert.True(CoffreGrotte && Anim("CoffreGrotte").GetBool("Open") && Playing(7) && Playing(62));
        Assert.False(FindAny("Pile").activeSelf);
        run.Play("wait 0.8");
        Assert.True(FindAny("Pile").activeSelf);

        // CraneRock toggles, so a second click closes it and disables the NoixCoco collider again.
        run.Play("click CraneRock");
        Assert.True(craneRockInt && Anim("CraneRock").GetBool("Open") && Collider("NoixCoco") && Playing(19));
        run.Play("click CraneRock");
        Assert.False(craneRockInt || Anim("CraneRock").GetBool("Open") || Collider("NoixCoco"));

        Assert.False(FindAny("Note_8").GetComponent<NotesTake>().enabled);
        // Opening the drawer disables its own collider and enables Note_8 pickup, and it stays
        // open after Plage is reloaded.
        run.Play("click TiroirPhare", "wait 0.2");
        Assert.True(Anim("TiroirPhare").GetBool("Open") && Playing(20));
        Assert.False(Collider("TiroirPhare"));
        Assert.True(FindAny("Note_8").GetComponent<NotesTake>().enabled);
        run.Play("click Note_8", "scene Plage");
        Assert.True(Anim("TiroirPhare").GetBool("Open"));
        Assert.False(Collider("TiroirPhare"));
    }

    [Fact]
    public void CursorFollowsTheTagUnderTheMouse()
    {
        using var run = new GameRun();
        run.Play("scene Plage");
        // Moves the mouse onto the object's position, waits 0.05 s for the cursor to update, and
        // returns the cursor's name.
        string CursorOver(string name)
        {
            Transform t = FindAny(name).transform;
            run.Play($"move {t.position.x} {t.position.y}", "wait 0.05");
            return Cursor.current.name;
        }
        Assert.Equal("pointer", CursorOver("Rames"));
        Assert.Equal("haut", CursorOver("GoToH"));
        Assert.Equal("bas", CursorOver("GoToB"));
        Assert.Equal("gauche", CursorOver("GoToG"));
        Assert.Equal("droite", CursorOver("GoToD"));
        Assert.Equal("defaut", CursorOver("Souche"));
        run.Play("click IconInv");
        Assert.Equal("pointer", CursorOver("Case2"));

        // While the notes view is open, Note 3 shows a pointer and world objects show the default
        // cursor; after two Cancel presses the game is paused and even a GoTo arrow shows the
        // default cursor.
        notes_iv[3] = true;
        run.Play("click IconInv", "click IconNotes");
        Assert.Equal("pointer", CursorOver("Note 3"));
        Assert.Equal("defaut", CursorOver("Rames"));
        run.Play("key Cancel", "key Cancel");
        Assert.True(Pause.isPaused);
        Assert.Equal("defaut", CursorOver("GoToH"));
    }

    [Fact]
    public void NopeMarkFollowsTheMouseAndGoesAfterAMoment()
    {
        using var run = new GameRun();
        // The mark sits at an offset of (+0.6, -0.4) from the mouse at 500,500, plays sound 72,
        // and disappears between 0.6 s and 0.7 s.
        run.Play("scene Plage", "click PorteRocher", "move 500 500");
        GameObject mark = Find("CursorNope(Clone)");
        Assert.Equal(new Vector3(500.6f, 499.4f, 0), mark.transform.position);
        Assert.True(Playing(72));
        run.Play("wait 0.6");
        Assert.NotNull(Find("CursorNope(Clone)"));
        run.Play("wait 0.1");
        Assert.Null(Find("CursorNope(Clone)"));
    }
}
