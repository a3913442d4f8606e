/*
 * Tests the cooking machine in scene Batiment B_Int B. Ingredients dropped on it fill alimA, then
 * alimB, and the second one starts a cooking run of about five seconds whose dish type ends up in
 * lePlat.type. Machine looks the component up again on each call, so it still works after a scene
 * reload. The static fields isProcessing, missDishesCounter, hasMadeSmoothie and noixCocoCassee
 * expose the machine's shared state.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Cuisine_Aliment.AlimentsType;
using static Dat_Game;
using static GameRun;

public class KitchenTests
{
    static Cuisine_Machine Machine() => Find("Machine").GetComponent<Cuisine_Machine>();

    /// <summary>
    /// The first ingredient hides its Image, goes into alimA and raises MachineH with sound 98. The
    /// second sets isProcessing, MachineB and the open trap with sound 97. Sound 96 follows at 2
    /// seconds; at 5 the trap closes, PoissonRiz is served and both ingredient slots return to
    /// None.
    /// </summary>
    [Fact]
    public void TwoIngredientsOnTheMachineGiveTheRecipeDish()
    {
        using var run = new GameRun();
        run.Play("scene Batiment B_Int B", "click Riz", "click Machine");
        Cuisine_Machine machine = Machine();
        Assert.Equal(Riz, machine.alimA);
        Assert.False(FindAny("Riz").GetComponent<Image>().enabled);
        Assert.True(machine.GetComponent<Animator>().GetBool("MachineH") && Playing(98));

        run.Play("click Poisson", "click Machine");
        Assert.True(Cuisine_Machine.isProcessing && machine.GetComponent<Animator>().GetBool("MachineB"));
        Assert.True(machine.animTrappe.GetBool("Open") && Playing(97));
        run.Play("wait 2");
        Assert.True(Playing(96));
        run.Play("wait 3");
        Assert.False(machine.animTrappe.GetBool("Open"));
        Assert.Equal(Cuisine_Plat.PlatType.PoissonRiz, machine.lePlat.type);
        Assert.False(Cuisine_Machine.isProcessing);
        Assert.Equal(None, machine.alimA);
        Assert.Equal(None, machine.alimB);
    }

    [Fact]
    public void RecipeTableIsSymmetricCountsMissesAndKeepsTheDishForTwins()
    {
        using var run = new GameRun();
        run.Play("scene Batiment B_Int B");
        Cuisine_Machine machine = Machine();
        // Adds both ingredients straight through AddAlimToTheMachine, skipping the drag, then
        // waits 5.1 seconds so cooking has ended before the dish is read.
        Cuisine_Plat.PlatType Cook(Cuisine_Aliment.AlimentsType a, Cuisine_Aliment.AlimentsType b)
        {
            machine.AddAlimToTheMachine(a);
            machine.AddAlimToTheMachine(b);
            run.Play("wait 5.1");
            return machine.lePlat.type;
        }
        // Order does not matter: Noix with Banane and Banane with Noix both give Cereales.
        Assert.Equal(Cuisine_Plat.PlatType.Cereales, Cook(Noix, Banane));
        Assert.Equal(Cuisine_Plat.PlatType.Cereales, Cook(Banane, Noix));
        Assert.Equal(Cuisine_Plat.PlatType.TerrinePoisson, Cook(Crabe, Poisson));
        // Two Mangue leave the previous TerrinePoisson in place and count no miss. Crabe with Riz
        // counts a miss in either order, bringing the counter to 2.
        Assert.Equal(Cuisine_Plat.PlatType.TerrinePoisson, Cook(Mangue, Mangue));
        Assert.Equal(0, missDishesCounter);
        Assert.Equal(Cuisine_Plat.PlatType.Miss, Cook(Crabe, Riz));
        Assert.Equal(Cuisine_Plat.PlatType.Miss, Cook(Riz, Crabe));
        Assert.Equal(2, missDishesCounter);
        Assert.Equal(Cuisine_Plat.PlatType.Smoothie, Cook(Banane, Mangue));
        Assert.True(hasMadeSmoothie);
    }

    /// <summary>
    /// Dropping Mangue on Souche is a nope and the drag continues. While Banane and Mangue cook,
    /// Noix dropped on the machine is refused, its Image stays visible and the drag ends. A coconut
    /// from the inventory is a nope on BarquePonton and again on Machine after moving to Plage, and
    /// it stays in slot 1.
    /// </summary>
    [Fact]
    public void DropsElsewhereOrWhileCookingAreRefused()
    {
        using var run = new GameRun();
        run.Play("scene Batiment B_Int B", "click Mangue", "click Souche");
        Assert.Equal(1, nopeCounter);
        Assert.True(ItemDrag.dragmode);
        Assert.Equal(None, Machine().alimA);

        run.Play("click Machine", "click Banane", "click Machine", "click Noix", "click Machine");
        Assert.True(Cuisine_Machine.isProcessing);
        Assert.True(Find("Noix").GetComponent<Image>().enabled);
        Assert.False(ItemDrag.dragmode);
        run.Play("wait 5");
        Assert.Equal(Cuisine_Plat.PlatType.Smoothie, Machine().lePlat.type);

        objets_iv[0] = objet.NoixCoco;
        run.Play("click IconInv", "click Slot1", "click BarquePonton", "rclick", "scene Plage", "click IconInv", "click Slot1", "click Machine");
        // One nope from Souche plus two from the coconut drops make 3.
        Assert.Equal(3, nopeCounter);
        Assert.Equal(objet.NoixCoco, objets_iv[0]);
    }

    /// <summary>
    /// A coconut placed on the machine leaves the inventory and sets coconutMagicDebug; reloading
    /// without cooking puts it back in slot 2 and clears the flag. Cooked with Riz, it gives
    /// NoixCocoCassee with sound 64. A later dish does not play that sound again, and a later
    /// reload no longer returns the coconut.
    /// </summary>
    [Fact]
    public void CoconutCracksOnceAndComesBackWhenLeftUncooked()
    {
        using var run = new GameRun();
        objets_iv[0] = objet.Rames;
        objets_iv[1] = objet.NoixCoco;
        run.Play("scene Batiment B_Int B", "click IconInv", "click Slot2", "click Machine");
        Assert.Equal(NoixCoco, Machine().alimA);
        // objets_iv[..2] copies the first two slots into a new array for comparison.
        Assert.Equal(new[] { objet.Rames, objet.None }, objets_iv[..2]);
        Assert.True(coconutMagicDebug);

        run.Play("scene Batiment B_Int B");
        Assert.Equal(new[] { objet.Rames, objet.NoixCoco }, objets_iv[..2]);
        Assert.False(coconutMagicDebug);

        run.Play("click IconInv", "click Slot2", "click Machine", "click Riz", "click Machine", "wait 5.1");
        Assert.True(noixCocoCassee);
        Assert.Equal(Cuisine_Plat.PlatType.NoixCocoCassee, Machine().lePlat.type);
        Assert.True(Playing(64));
        run.Play("wait 1.1", "click Poisson", "click Machine", "click Riz", "click Machine", "wait 5.1");
        Assert.False(Playing(64));

        run.Play("scene Batiment B_Int B");
        Assert.Equal(new[] { objet.Rames, objet.None }, objets_iv[..2]);
    }
}
