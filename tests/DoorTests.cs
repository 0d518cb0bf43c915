/*
 * Walks the player right into the first level's door: 150 frames of D leave the sprite's alpha
 * under 0.99, 250 more reach InterStage, and the save's first int is then 5.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class DoorTests : Play
{
    [Fact]
    public void WalkingIntoTheDoorFadesThePlayerSavesTheNextLevelAndLoadsInterStage()
    {
        Boot();
        Tap(KeyCode.Mouse0);
        Assert.Equal("Level1", Scene);
        GameObject player = Player;
        Hold(150, KeyCode.D);
        Assert.InRange(player.GetComponent<SpriteRenderer>().material.color.a, 0f, 0.99f);
        Hold(250, KeyCode.D);
        Assert.Equal("InterStage", Scene);
        using (BinaryReader reader = new BinaryReader(File.OpenRead(SavePath)))
        {
            Assert.Equal(5, reader.ReadInt32());
        }
    }
}
