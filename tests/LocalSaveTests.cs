using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LocalSaveTests : World
{
    static void Launch()
    {
        Engine.Build(() =>
        {
            var go = new GameObject("Services", typeof(SaveLoadData), typeof(Text), typeof(ScoreAndCoins), typeof(MissionsController));
            go.GetComponent<ScoreAndCoins>().scoreType = ScoreAndCoins.ScoreType.AllCoins;
            var missions = new[] { new Mission { missionType = MissionsController.MissionType.Distance, goal = 100 } };
            go.GetComponent<MissionsController>().missionSets = new[] { new MissionSet { mission = missions }, new MissionSet { mission = missions } };
        });
    }

    [Fact]
    public void NewSaveIsWrittenAndReadBackAtTheNextLaunch()
    {
        Launch();
        Assert.Equal(50, SaveLoadData.instance.data.coins);
        Assert.True(SaveLoadData.instance.BuyBalloon(30, SaveLoadData.Balloon.RedBln));
        WaitForSave();
        Assert.True(File.Exists(Path.Combine(dataPath, "saveFile.save")));

        Engine.Reset(typeof(GameController).Assembly);
        Launch();
        DataColector data = SaveLoadData.instance.data;
        Assert.Equal(20, data.coins);
        Assert.Equal(SaveLoadData.Balloon.RedBln, data.currentBalloon);
        Assert.Contains(SaveLoadData.Balloon.RedBln, data.openedBalloons);
        Assert.Equal(5, data.records.Count);
    }
}
