extern alias prox;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using Xunit;
using prox::solrilin.locators.common.hardware;

/// <summary>
/// BSL430 passes its 10 KB DataBlock by value, which only Mono's interpreter runs: stubs/test runs
/// this class under MONO_ENV_OPTIONS=--interpreter.
/// </summary>
[Trait("Category", "Interpreter")]
public class BootLoaderTests : SystemMessageSource
{
    void SystemMessageSource.addSystemMessageDelegate(SystemMessageDelegate messageDelegate) { }

    [Fact]
    public void InstallsTheBundledImageThroughTheBootLoader()
    {
        string run = Environment.GetEnvironmentVariable("LOCATOR_RUN");
        File.Delete(Path.Combine(run, "bsl430.flash"));
        File.WriteAllText(Path.Combine(run, "bsl430.device"), "A762");
        Assembly program = typeof(BSL430).Assembly;
        Func<string, string> resource = name => new StreamReader(program.GetManifestResourceStream("solrilin.locators.aurora.firmware.A762." + name)).ReadToEnd();

        BSL430 bsl = BSL430.getSingleton(this);
        bsl.addHIDIdentifier(new BSL430.HIDIdentifier { VID = 0x1C40, PID = 0x05f4,
            password = new ResourceManager("solrilin.locators.LocatorProperties.Resources", program).GetString("Purposefully_Wrong_Password") });
        Assert.True(bsl.installFirmware(resource("A762rambsl.hex"), resource("A762.hex")));

        byte[] flash = File.ReadAllBytes(Path.Combine(run, "bsl430.flash"));
        int address = 0;
        foreach (string line in resource("A762.hex").Split('\n').Where(l => l.Length > 0 && l != "q"))
        {
            if (line.StartsWith("@"))
                address = Convert.ToInt32(line.Substring(1), 16);
            else foreach (string b in line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                Assert.Equal(Convert.ToByte(b, 16), flash[address++]);
        }
        Assert.False(File.Exists(Path.Combine(run, "bsl430.device")));
    }
}
