// One short test a job of shared/jobs.md, through the scenes that the example makes and the
// stand-in's loop. The scripts share static state, so the tests run one at a time.
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    [Fact]
    public void PlayLoadsTheGameWhereTheCartFollowsTheMouse()
    {
        Scenes.Start();
        Assert.True(Host.Click("PlayGame"));
        Host.Wait(1 / 60f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Input.mousePosition = new Vector3(1440, 0, 0);
        Host.Wait(1);
        Assert.Equal(5, Host.Find("Player").transform.position.x, 3);
    }
}
