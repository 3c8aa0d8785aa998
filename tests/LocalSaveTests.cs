/*
 * Checks that a save written after a purchase is read back at the next launch, and that a save
 * file that cannot be read gives way to a new 50-coin save.
 */
using System.IO;
using Xunit;

public class LocalSaveTests : World
{
    [Fact]
    public void NewSaveIsWrittenAndReadBackAtTheNextLaunch()
    {
        Launch();
        Assert.Equal(50, Data.coins);
        // The 30-coin balloon leaves 50 − 30 = 20 coins, and the purchase is written to the file
        // at once.
        Assert.True(SaveLoadData.instance.BuyBalloon(30, SaveLoadData.Balloon.RedBln));
        Assert.Equal(20, ReadSaveFile().coins);

        Launch();
        Assert.Equal(20, Data.coins);
        Assert.Equal(SaveLoadData.Balloon.RedBln, Data.currentBalloon);
        Assert.Contains(SaveLoadData.Balloon.RedBln, Data.openedBalloons);
        Assert.Equal(5, Data.records.Count);
    }

    [Fact]
    public void UnreadableSaveFileStartsANewSave()
    {
        // Text that is not a save makes Launch start the new save, and the next purchase
        // overwrites the file.
        File.WriteAllText(Path.Combine(dataPath, "saveFile.save"), "not a save");
        Launch();
        Assert.Equal(50, Data.coins);
        Assert.True(SaveLoadData.instance.BuyBalloon(30, SaveLoadData.Balloon.RedBln));
        Assert.Equal(20, ReadSaveFile().coins);
    }
}
