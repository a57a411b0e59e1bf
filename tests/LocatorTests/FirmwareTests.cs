extern alias rack;
extern alias room;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class FirmwareTests : IDisposable
{
    readonly string _settingsDir = Path.Combine(Path.GetTempPath(), "fw-" + Guid.NewGuid().ToString("N"));
    Form _form;

    Form StartRack(string answerPrompt = "No")
    {
        return Ui.Launch<Form>(() =>
        {
            rack::solrilin.locators.common.ui.Constants.SettingsDir = _settingsDir;
            return _form = new rack::solrilin.locators.lightning.ui.LightningAppForm();
        }, "Rack Locator Utility", false, answerPrompt, "Connected");
    }

    public void Dispose()
    {
        if (_form != null && !_form.IsDisposed)
            Ui.Close(_form);
    }

    /// <summary>The 16-bit sum of the application flash once the image and the reset vector C0DE are written.</summary>
    static string ImageSum(string image)
    {
        // The repository root is five folders above the test binaries.
        string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
        // Only data records, type 00 in characters 7-8, count; characters 1-2 give the byte count
        // and the data starts at character 9.
        var data = File.ReadAllLines(Path.Combine(root, image)).Where(l => l.Substring(7, 2) == "00")
            .SelectMany(l => Enumerable.Range(0, Convert.ToInt32(l.Substring(1, 2), 16)).Select(i => Convert.ToInt32(l.Substring(9 + 2 * i, 2), 16))).ToList();
        // All 0x2600 bytes not given by the image or the two vector bytes are taken as 0xFF. A
        // one-byte image of 01 gives 1 + 0xC0 + 0xDE + 9725 * 0xFF = 2480290, which masked to 16
        // bits is D8A2.
        return ((data.Sum() + 0xC0 + 0xDE + (0x2600 - data.Count - 2) * 0xFF) & 0xFFFF).ToString("X4");
    }

    /// <summary>Answers the upgrade dialog: Start, then the given button once its progress text starts with progress.</summary>
    static string _shown;

    static void Upgrade(string progress, string button)
    {
        _shown = null;
        // started makes Start be clicked at most once for each arming.
        bool started = false;
        Ui.Reset(f =>
        {
            if (f.Text != "Firmware Upgrade")
                return f.Text == "Confirm cancel" ? "Yes" : "OK";
            string text = Priv.Get<Label>(f, "_progressLabel").Text;
            if (!started && Priv.Get<Button>(f, "_startButton").Enabled)
            {
                started = true;
                if (progress != "Firmware has already been upgraded")
                    Ui.Click(f, "Start");
            }
            // Until the progress text matches, and for Done until the cancel button reads Done,
            // null is returned; after that _shown keeps the text and the start button's label,
            // such as Incorrect device checksum/Retry.
            if (!text.StartsWith(progress) || (button == "Done" && Priv.Get<Button>(f, "_cancelButton").Text != "Done"))
                return null;
            _shown = text + "/" + Priv.Get<Button>(f, "_startButton").Text;
            return button;
        });
    }

    [Fact]
    public void RackUpgradeWritesTheImageAndReconnects()
    {
        using (var locator = new Locator("A740"))
        {
            StartRack();
            Upgrade("Upgrade complete", "Done");
            Priv.Get<ToolStripMenuItem>(_form, "_upgradeDeviceFirmwareToolStripMenuItem").PerformClick();
            Assert.Equal(ImageSum("src/lightning/firmware/lightning.hex"), locator.State["FLASHSUM"]);
            Ui.Reset(f => "No");
            Ui.Until(() => Ui.Status(_form) == "Connected");
        }
    }

    [Fact]
    public void RackUpgradeRefusesTheSameVersionUnlessRepeatIsAllowed()
    {
        using (new Locator("A740", "ver=1.10"))
        {
            StartRack();
            var menu = Priv.Get<ToolStripMenuItem>(_form, "_upgradeDeviceFirmwareToolStripMenuItem");
            // With ver=1.10 only the already-upgraded text is awaited and the dialog is cancelled;
            // setting _repeatUpgrade then lets the same version be written, ending with the start
            // button back at Start.
            Upgrade("Firmware has already been upgraded", "Cancel");
            menu.PerformClick();
            Assert.Contains(Ui.Seen, s => s.StartsWith("Firmware Upgrade"));
            Priv.Set(_form, "_repeatUpgrade", true);
            Upgrade("Upgrade complete", "Done");
            menu.PerformClick();
            Assert.Equal("Upgrade complete/Start", _shown);
        }
    }

    [Fact]
    public void RackUpgradeReportsAWrongChecksum()
    {
        using (new Locator("A740", "stuck=1405"))
        {
            StartRack();
            Upgrade("Incorrect device checksum", "Cancel");
            Priv.Get<ToolStripMenuItem>(_form, "_upgradeDeviceFirmwareToolStripMenuItem").PerformClick();
            // Cancel on the checksum error brings Confirm cancel, which Upgrade answers Yes.
            Assert.Equal("Incorrect device checksum/Retry", _shown);
            Assert.Contains(Ui.Seen, s => s.StartsWith("Confirm cancel"));
        }
    }

    [Fact]
    public void OldFirmwareIsOfferedTheUpgradeAtConnect()
    {
        using (new Locator("A740", "ver=B1.00"))
        {
            Ui.Launch<Form>(() =>
            {
                rack::solrilin.locators.common.ui.Constants.SettingsDir = _settingsDir;
                _form = new rack::solrilin.locators.lightning.ui.LightningAppForm();
                // Upgrade is armed before Ui.Answer is read. The wrapper therefore answers the
                // main form's own prompt OK and passes every other dialog to the upgrade handler.
                Upgrade("To begin", "Cancel");
                var answer = Ui.Answer;
                Ui.Answer = f => f.Text == "Rack Locator Utility" ? "OK" : answer(f);
                return _form;
            }, "Rack Locator Utility", false, "OK", "Connected");
            // The rack part only needs the offer to reach its To begin text, where it is
            // cancelled.
            Ui.Until(() => _shown != null);
            Ui.Close(_form);
        }
        using (var locator = new Locator("A750", "ver=1.20"))
        {
            Ui.Launch<Form>(() =>
            {
                room::solrilin.locators.common.ui.Constants.SettingsDir = _settingsDir;
                _form = new room::solrilin.locators.neon.ui.NeonAppForm();
                Upgrade("Upgrade complete", "Done");
                var answer = Ui.Answer;
                Ui.Answer = f => f.Text == "Room Locator Utility" ? "OK" : answer(f);
                return _form;
            }, "Room Locator Utility", false, "OK", "Connected");
            // The room form runs the offered upgrade to the end; the wait for the neon image sum
            // is given a limit of 60.
            Ui.Until(() => locator.State["FLASHSUM"] == ImageSum("src/neon/firmware/neon.hex"), 60);
        }
    }
}
