extern alias rack;
using System.IO;
using Xunit;
using rack::solrilin.locators.lightning.hardware;

public class RackTests
{
    [Fact]
    public void SavedConfigurationReadsBack()
    {
        string file = Path.GetTempFileName();
        var saved = new LightningDeviceSettings();
        saved.setValue("LOC", 123);
        saved.setValue("BRT", 4);
        ((int[])saved.getObject("SEG"))[1] = 7;
        Assert.True(saved.SaveConfig(file));

        var read = new LightningDeviceSettings();
        Assert.True(read.ReadConfig(file));
        Assert.Equal("123", read.getString("LOC"));
        Assert.Equal(4, read.getInt("BRT"));
        Assert.Equal(3, read.getInt("PAT"));
        Assert.Equal(7, ((int[])read.getObject("SEG"))[1]);
        Assert.Equal(file, read.getFilename());
    }
}
