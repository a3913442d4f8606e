using Xunit;

public class KitchenTests
{
    [Fact]
    public void TwoIngredientsOnTheMachineGiveTheRecipeDish()
    {
        using var run = new GameRun();
        run.Play("scene Batiment B_Int B", "click Riz", "click Machine", "click Poisson", "click Machine");
        var machine = GameRun.Find("Machine").GetComponent<Cuisine_Machine>();
        Assert.True(Cuisine_Machine.isProcessing);
        run.Play("wait 5");
        Assert.Equal(Cuisine_Plat.PlatType.PoissonRiz, machine.lePlat.type);
        Assert.False(Cuisine_Machine.isProcessing);
        Assert.Equal(Cuisine_Aliment.AlimentsType.None, machine.alimA);
        Assert.Equal(Cuisine_Aliment.AlimentsType.None, machine.alimB);
    }
}
