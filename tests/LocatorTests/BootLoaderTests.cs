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
    /// <summary>
    /// Messages are dropped; the test checks only the install result and the files.
    /// </summary>
    void SystemMessageSource.addSystemMessageDelegate(SystemMessageDelegate messageDelegate) { }

    [Fact]
    public void InstallsTheBundledImageThroughTheBootLoader()
    {
        string run = Environment.GetEnvironmentVariable("LOCATOR_RUN");
        // The flash file is removed first so the comparison below reads only what this install
        // writes, and the device file names the model the attached boot loader reports.
        File.Delete(Path.Combine(run, "bsl430.flash"));
        File.WriteAllText(Path.Combine(run, "bsl430.device"), "A762");
        Assembly program = typeof(BSL430).Assembly;
        Func<string, string> resource = name => new StreamReader(program.GetManifestResourceStream("solrilin.locators.aurora.firmware.A762." + name)).ReadToEnd();

        BSL430 bsl = BSL430.getSingleton(this);
        // The identifier uses the vendor and product IDs under which UsbRegistry enters a boot
        // loader.
        bsl.addHIDIdentifier(new BSL430.HIDIdentifier { VID = 0x1C40, PID = 0x05f4,
            password = new ResourceManager("solrilin.locators.LocatorProperties.Resources", program).GetString("Purposefully_Wrong_Password") });
        Assert.True(bsl.installFirmware(resource("A762rambsl.hex"), resource("A762.hex")));

        byte[] flash = File.ReadAllBytes(Path.Combine(run, "bsl430.flash"));
        int address = 0;
        // An @ line sets the hex address and every other line lists hex bytes for consecutive
        // addresses, with the closing q skipped: @5C00 then 3B 3E means 0x3B at 0x5C00 and 0x3E at
        // 0x5C01.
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

/// <summary>The image that BSL430.installFirmware sends is read and patched through BSL430Firmware.</summary>
public class BootLoaderImageTests
{
    static object Image(string text)
    {
        Type type = typeof(BSL430).Assembly.GetType("solrilin.locators.common.hardware.BSL430Firmware");
        // BSL430Firmware is not public, so its constructor taking the image text is found with
        // non-public binding flags.
        return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { text }, null);
    }

    [Fact]
    public void ReadsAndPatchesImagesWithoutTrailingSpaces()
    {
        // Segments that touch: a write crossing from one into the next continues with its own bytes.
        object image = Image("@FFFC\n01 02\n@FFFE\n00 5C\nq");
        // 0xFFFD is the second byte of the first segment, so AA lands there and BB CC fill 0xFFFE
        // and 0xFFFF in the next one; the text comes back with lowercase addresses, CRLF lines and
        // a space after each byte.
        Priv.Call(image, "writeMemorySegment", 0xFFFDu, new byte[] { 0xAA, 0xBB, 0xCC });
        Assert.Equal("@fffc\r\n01 AA \r\n@fffe\r\nBB CC \r\nq", image.ToString());
        // The reset vector returns to the 00 5C it held when the image was read.
        Priv.Call(image, "revertResetVector");
        Assert.Equal("@fffe\r\n00 5C \r\nq", Priv.Call(image, "getResetVectorSegmentHex"));

        // A read or write that runs into a gap between segments is refused.
        image = Image("@5C00\n3B 3E\n@FFFE\n00 5C\nq");
        // The first segment covers only 0x5C00 and 0x5C01, so both calls reach 0x5C02 in the gap;
        // Priv.Call invokes by reflection, which wraps the IndexOutOfRangeException.
        var e = Assert.Throws<TargetInvocationException>(() => Priv.Call(image, "readMemorySegment", 0x5C01u, 2u));
        Assert.IsType<IndexOutOfRangeException>(e.InnerException);
        e = Assert.Throws<TargetInvocationException>(() => Priv.Call(image, "writeMemorySegment", 0x5C02u, new byte[] { 1 }));
        Assert.IsType<IndexOutOfRangeException>(e.InnerException);
    }
}
