/*
 * Checks that level records load their defaults from game data, that a saved value overrides them
 * when read back by key, and that ResetAll returns saved progress to its defaults.
 */
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;
using Xunit;

public class GameDataTests : Play
{
    [Fact]
    public void LevelRecordLoadsFromDataAndASavedValueWinsUntilResetAll()
    {
        GDELevelDataData level = Main.Sington().GetNowLevelData(1);
        Assert.True(level.isunlcok);
        Assert.Equal(60f, level.Time);
        Assert.Equal(100, level.exmoney);

        level.nowStars = 2;
        level.positions = new List<Vector3> { new Vector3(1, 0, 2.5f) };
        // Writes the edited positions so the record fetched again under "Level1" carries them.
        level.Set_positions();
        GDELevelDataData reloaded;
        Main.Sington().GetGameDate().TryGetCustom("Level1", out reloaded);
        Assert.Equal(2, reloaded.nowStars);
        Assert.Equal(new Vector3(1, 0, 2.5f), reloaded.positions[0]);

        // Clears saved stars and positions, while Time keeps its data value of 60.
        reloaded.ResetAll();
        Assert.Equal(0, reloaded.nowStars);
        Assert.Null(reloaded.positions);
        Assert.Equal(60f, reloaded.Time);
    }

    [Fact]
    public void NoLevelPastTheLast()
    {
        // Levels exist up to 3; asking for 4 returns null.
        Assert.NotNull(Main.Sington().GetNowLevelData(3));
        Assert.Null(Main.Sington().GetNowLevelData(4));
    }
}
