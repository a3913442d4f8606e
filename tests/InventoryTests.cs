/*
 * Exercises the six-slot inventory: taking items from the scene, opening and closing the panel,
 * dragging an item from a slot onto a target, and the way DeleteItem shifts slots. Tests write the
 * static objets_iv, itemTook, isOpen and nopeCounter fields of Dat_Game directly to set up a case,
 * then read them back to check it. An item is used by clicking IconInv, then a SlotN, then a
 * target object; a right click or a drop elsewhere hands it back.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Dat_Game;
using static GameRun;

public class InventoryTests
{
    /// <summary>
    /// Six items clicked in turn land in slots 0 to 5 in click order. Each is marked taken, its
    /// scene sprite is hidden, and sound 92 plays along with the item's own sound and voice.
    /// </summary>
    [Fact]
    public void ClickedItemsGoToTheFirstFreeSlotWithTheirSounds()
    {
        using var run = new GameRun();
        run.Play("scene Plage");
        var taken = new (objet item, int sound, int voice)[]
        {
            (objet.Rames, 17, 74), (objet.Barre, 2, 76), (objet.Hache, 10, 73),
            (objet.Ampoule, 21, 77), (objet.Pelle, 32, 75), (objet.ClefC, 6, 78),
        };
        for (int i = 0; i < taken.Length; i++)
        {
            run.Play("click " + taken[i].item);
            Assert.Equal(taken[i].item, objets_iv[i]);
            Assert.True(itemTook[(int)taken[i].item]);
            Assert.True(Playing(92) && Playing(taken[i].sound) && Playing(taken[i].voice));
            Assert.False(FindAny(taken[i].item.ToString()).GetComponent<SpriteRenderer>().enabled);
        }
        Assert.True(Find("IconInv").GetComponent<Animator>().GetBool("Added"));

        // Clicking an item that was already taken must not add it a second time.
        run.Play("click Rames");
        Assert.Single(objets_iv, objet.Rames);
    }

    /// <summary>
    /// The ladder cannot be taken before the waterfall is dried, and the coconut is taken only
    /// after CraneRock has been clicked. The second CraneRock click must still leave craneRockInt
    /// false.
    /// </summary>
    [Fact]
    public void LadderNeedsTheDriedWaterfallAndCoconutTheOpenSkull()
    {
        using var run = new GameRun();
        run.Play("scene Plage", "click Echelle", "click NoixCoco");
        Assert.Equal(objet.None, objets_iv[0]);

        run.Play("click CraneRock", "click NoixCoco", "click CraneRock");
        Assert.Equal(objet.NoixCoco, objets_iv[0]);
        Assert.False(craneRockInt);

        // The short wait lets the game see the new flag before the ladder is clicked. The ladder
        // then goes to slot 1, behind the coconut, and its Animator gets Take.
        cascadeAssechee = true;
        run.Play("wait 0.1", "click Echelle");
        Assert.Equal(objet.Echelle, objets_iv[1]);
        Assert.True(Find("Echelle").GetComponent<Animator>().GetBool("Take"));
    }

    /// <summary>
    /// With all six slots filled, clicking Antenne still marks it taken, but it is stored in no
    /// slot.
    /// </summary>
    [Fact]
    public void ATakenItemIsLostWhenTheInventoryIsFull()
    {
        using var run = new GameRun();
        objets_iv = new[] { objet.Rames, objet.Barre, objet.Hache, objet.Ampoule, objet.Pelle, objet.ClefC };
        run.Play("scene Plage", "click Antenne");
        Assert.True(itemTook[(int)objet.Antenne]);
        Assert.DoesNotContain(objet.Antenne, objets_iv);
    }

    /// <summary>
    /// Opening shows BackInv and plays Inventaire_Open. Slot 1 shows the Rames sprite at full
    /// alpha, while the empty slot 2 has alpha 0. Pressing Cancel while the panel is open closes it
    /// instead of pausing.
    /// </summary>
    [Fact]
    public void InventoryPanelOpensClosesAndShowsItsItems()
    {
        using var run = new GameRun();
        run.Play("scene Plage", "click Rames", "click IconInv");
        Assert.True(isOpen && FindAny("BackInv").activeSelf && Playing((int)Dat_Sound.sfx.Inventaire_Open));
        Assert.True(Find("IconInv").GetComponent<Animator>().GetBool("InvOpen"));
        Image first = Find("Slot1").GetComponent<Image>(), second = Find("Slot2").GetComponent<Image>();
        Assert.Equal(run.Host.prefabs.objets_sprites[(int)objet.Rames], first.sprite);
        Assert.Equal(1, first.color.a);
        Assert.Equal(0, second.color.a);

        run.Play("click IconInv");
        Assert.False(isOpen || FindAny("BackInv").activeSelf);
        Assert.True(Playing((int)Dat_Sound.sfx.Inventaire_Close));
        Assert.False(Anim("IconInv").GetBool("InvOpen"));

        run.Play("click IconInv", "key Cancel");
        Assert.False(isOpen);
        Assert.False(Pause.isPaused);
    }

    /// <summary>
    /// While an item is being dragged, the OpenCloseInv message leaves the inventory open. Once the
    /// game is paused, neither that message nor a click opens it.
    /// </summary>
    [Fact]
    public void InventoryIsRefusedWhileAnItemIsHeldOrWhilePaused()
    {
        using var run = new GameRun();
        run.Play("scene Plage", "click Rames", "click IconInv", "click Slot1", "send Inventaire OpenCloseInv");
        Assert.True(isOpen && ItemDrag.dragmode);

        // rclick drops the item and the click closes the inventory. Cancel then pauses, and the
        // last two attempts to open it are refused.
        run.Play("rclick", "click IconInv", "key Cancel", "send Inventaire OpenCloseInv", "click IconInv");
        Assert.True(Pause.isPaused);
        Assert.False(isOpen);
    }

    /// <summary>
    /// Runs every usable item against its target in the kitchen scene, where the Machine is. Each
    /// use must set its flag, play its sound, close the inventory and remove the item without a
    /// single nope.
    /// </summary>
    [Fact]
    public void EachItemWorksOnItsTargetAndLeavesTheInventory()
    {
        using var run = new GameRun();
        run.Play("scene Batiment B_Int B");
        var machine = Find("Machine").GetComponent<Cuisine_Machine>();
        var uses = new (objet item, string target, System.Func<bool> done, int sound)[]
        {
            (objet.Rames, "BarquePonton", () => RamesBateau, (int)Dat_Sound.sfx.Rames),
            (objet.Echelle, "EchelleBrisee", () => EchellePhare, (int)Dat_Sound.sfx.Echelle),
            (objet.Barre, "PorteRocher", () => DoorRockOpened, (int)Dat_Sound.sfx.PorteBarre),
            (objet.ClefA, "PorteBatimentA", () => DoorBatimentAOpened, (int)Dat_Sound.sfx.Serrure),
            (objet.ClefB, "PorteBatimentB", () => DoorBatimentBOpened, (int)Dat_Sound.sfx.Serrure),
            (objet.Ampoule, "BocalPhare", () => ampoulePhare, (int)Dat_Sound.sfx.Ampoule),
            (objet.Pelle, "CroixPlage", () => TrouPlageCreuse, (int)Dat_Sound.sfx.Pelle),
            (objet.Pile, "BoxPile", () => pileDansPosteRadio, (int)Dat_Sound.sfx.RadioBattery),
            (objet.Antenne, "BoxAntenne", () => antenneDansPosteRadio, (int)Dat_Sound.sfx.RadioAntenne),
            (objet.ClefC, "PorteChambre", () => DoorChambreOpened, (int)Dat_Sound.sfx.Serrure2),
            (objet.NoixCoco, "Machine", () => machine.alimA == Cuisine_Aliment.AlimentsType.NoixCoco, 98),
        };
        foreach (var use in uses)
        {
            // Each round overwrites slot 1 and puts Hache in slot 2, so the shift after removal
            // shows up as { Hache, None }.
            objets_iv[0] = use.item;
            objets_iv[1] = objet.Hache;
            run.Play("click IconInv", "click Slot1", "click " + use.target);
            Assert.True(use.done(), use.item + " on " + use.target);
            Assert.True(Playing(use.sound), use.item + " sound");
            Assert.False(isOpen);
            Assert.Equal(new[] { objet.Hache, objet.None }, objets_iv.Take(2));
        }
        Assert.Equal(0, nopeCounter);
    }

    /// <summary>
    /// The first use of Hache on PortePlage opens the door and keeps the axe in slot 1; using it on
    /// LianesCascade then removes it.
    /// </summary>
    [Fact]
    public void TheAxeStaysAfterItsFirstUseAndGoesAfterTheSecond()
    {
        using var run = new GameRun();
        objets_iv[0] = objet.Hache;
        run.Play("scene Plage", "click IconInv", "click Slot1", "click PortePlage");
        Assert.True(DoorPlageOpened);
        Assert.Equal(objet.Hache, objets_iv[0]);
        run.Play("click IconInv", "click Slot1", "click LianesCascade");
        Assert.True(lianesCascade);
        Assert.Equal(objet.None, objets_iv[0]);
    }

    /// <summary>
    /// A wrong target counts one nope, spawns a CursorNope and keeps the drag going. A right click
    /// and a drop on Case4 both return Slot1 to (-300, 0, 0), and the drop keeps the panel open.
    /// Clicking IconInv while dragging ends the drag and closes the panel, leaving the item in slot
    /// 1 with no extra nope.
    /// </summary>
    [Fact]
    public void AWrongTargetIsANopeAndTheItemGoesBackOnRightClickOrDrop()
    {
        using var run = new GameRun();
        objets_iv[0] = objet.Rames;
        run.Play("scene Plage", "click IconInv", "click Slot1", "click BocalPhare");
        Assert.Equal(1, nopeCounter);
        Assert.NotNull(Find("CursorNope(Clone)"));
        Assert.True(ItemDrag.dragmode);

        Vector3 home = new Vector3(-300, 0, 0);
        run.Play("rclick");
        Assert.False(ItemDrag.dragmode);
        Assert.Equal(home, Find("Slot1").transform.localPosition);

        run.Play("click Slot1", "click Case4");
        Assert.False(ItemDrag.dragmode);
        Assert.True(isOpen);
        Assert.Equal(home, Find("Slot1").transform.localPosition);

        run.Play("click Slot1", "click IconInv");
        Assert.False(ItemDrag.dragmode || isOpen);
        Assert.Equal(objet.Rames, objets_iv[0]);
        Assert.Equal(1, nopeCounter);
    }

    /// <summary>
    /// Deleting Barre from { Rames, Barre, Hache, Pelle, None, ClefC } shifts everything after
    /// index 1 left by one and writes None into the last slot. Deleting Antenne, which is not held,
    /// still clears the last slot, so the Pile placed there becomes None.
    /// </summary>
    [Fact]
    public void DeleteItemShiftsTheLaterSlotsOrClearsTheLastWhenMissing()
    {
        using var run = new GameRun();
        run.Play("scene Plage");
        var inv = Find("Inventaire").GetComponent<InventorySystem>();
        objets_iv = new[] { objet.Rames, objet.Barre, objet.Hache, objet.Pelle, objet.None, objet.ClefC };
        inv.DeleteItem(objet.Barre);
        Assert.Equal(new[] { objet.Rames, objet.Hache, objet.Pelle, objet.None, objet.ClefC, objet.None }, objets_iv);
        objets_iv[5] = objet.Pile;
        inv.DeleteItem(objet.Antenne);
        Assert.Equal(new[] { objet.Rames, objet.Hache, objet.Pelle, objet.None, objet.ClefC, objet.None }, objets_iv);
    }
}
