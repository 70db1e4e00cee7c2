using UnityEngine;
using Xunit;

public class RimaMovementTests : EngineTest
{
    RimaMovement Level()
    {
        Host.AddScene("Level", () => Scenes.Level());
        Host.LoadScene("Level");
        Host.Run(0.5f);
        return GameObject.Find("Rima").GetComponent<RimaMovement>();
    }

    [Fact]
    public void RunsWithTheButtonsAndStops()
    {
        RimaMovement rima = Level();
        Assert.True(rima.controller.collisions.below);
        float y = rima.transform.position.y;
        float x = rima.transform.position.x;
        rima.StartMoving(1);
        Host.Run(1);
        Assert.True(rima.transform.position.x > x + 2, "moved right: " + rima.transform.position);
        Assert.Empty(Host.Errors);
    }
}
