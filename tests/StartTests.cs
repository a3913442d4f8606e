/*
 * Starts from the splash, checks that Menu is active after five seconds, then moves Rames from
 * Plage through inventory Slot1 onto BarquePonton and checks the flag, the inventory and the
 * "state" dump.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void OarsOnTheBoatFromASplashStart()
    {
        using var run = new GameRun();
        run.Play("wait 5");
        Assert.Equal("Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        string output = run.Play("scene Plage", "click Rames", "click IconInv", "click Slot1", "click BarquePonton", "state");
        Assert.True(Dat_Game.RamesBateau);
        Assert.DoesNotContain(Dat_Game.objet.Rames, Dat_Game.objets_iv);
        Assert.Contains("RamesBateau = true", output);
        Assert.Contains("scene: Plage", output);
    }
}
