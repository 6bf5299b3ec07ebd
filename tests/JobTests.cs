using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    [Fact]
    public void StreetSpawnsPlayerAndFourTiles()
    {
        new TestScene();
        AGR2GameManager game = Object.FindObjectOfType<AGR2GameManager>();
        Assert.Equal(new[] { 2f, 4f, 6f, 8f }, game.Tiles.Select(t => t.transform.position.z));
        Assert.All(game.Tiles, t => Assert.Equal(t.transform, t.GroundObject.transform.parent));
        Assert.Same(game.PlayerObject.transform, Object.FindObjectOfType<csSmoothFollow>().target);
    }
}
