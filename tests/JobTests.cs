using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests : GameTest
{
    [Theory]
    [InlineData(1)]
    [InlineData(6)]
    [InlineData(11)]
    [InlineData(16)]
    [InlineData(21)]
    [InlineData(26)]
    public void Every_board_size_plays_to_its_finish_screen(int category)
    {
        StartPlaying(catReached: 29);
        OpenLevel(category, 1);
        Assert.DoesNotContain(".", Player.Board());
        SolveBoard();
        Assert.Equal("finish_scene", Gui.cur_scene);
    }
}
