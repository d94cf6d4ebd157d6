using StandIn;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void LevelStartsWithoutErrors()
    {
        Player player = Scene.LoadLevel(2);
        Engine.Frames(30);
        Assert.Empty(Engine.Exceptions);
    }
}
