/*
 * Checks that after a wait of 12 the Sample scene is active, and that 6 more reach MainMenu. Test
 * parallelization is disabled for the assembly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void SplashDelaysReachTheMainMenu()
    {
        Host.Start();
        Host.Run("wait 12");
        Assert.Equal("Sample", SceneManager.GetActiveScene().name);
        Host.Run("wait 6");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }
}
