using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void SavedHighScoreIsReadBackOnTheNextRun()
    {
        SaveData.Instance.highScore = 870;
        SaveData.Instance.Save();
        Fresh();
        Assert.Equal(870, SaveData.Instance.highScore);
    }
}
