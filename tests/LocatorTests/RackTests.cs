/*
 * Tests the rack locator's settings class and its main form through xUnit. Each form test opens
 * Locator objects in a using block, starts LightningAppForm through Start, edits controls or
 * clicks menu items, and then checks the form or the Locator's State dictionary. Dialogs are
 * answered by the function last given to Ui.Reset, and Ui.Seen keeps their captions and messages
 * for the assertions. Device changes are awaited with Ui.Until, as they can land after the click
 * has returned.
 */
extern alias rack;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using rack::solrilin.locators.common.ui;
using rack::solrilin.locators.lightning.hardware;
using rack::solrilin.locators.lightning.ui;

public class RackTests : FormTests
{

    /// <summary>
    /// The defaults are: not in manufacturing mode, the start-up prompt captioned "Rack Locator
    /// Utility" answered No, and a return only once the status label reads status.
    /// </summary>
    LightningAppForm Start(bool manufacturing = false, string answerPrompt = "No", string status = "Connected")
    {
        return Ui.Launch(() =>
        {
            // Set before the form is constructed, so the constructor already sees the test's
            // settings directory.
            Constants.SettingsDir = _settingsDir;
            return (LightningAppForm)(_form = new LightningAppForm());
        }, "Rack Locator Utility", manufacturing, answerPrompt, status);
    }


    [Fact]
    public void SavedConfigurationReadsBack()
    {
        string file = Path.GetTempFileName();
        var saved = new LightningDeviceSettings();
        // LOC is set as the number 123 and read back as the string "123", and SEG is changed
        // through the array that getObject returns.
        saved.setValue("LOC", 123);
        saved.setValue("BRT", 4);
        ((int[])saved.getObject("SEG"))[1] = 7;
        Assert.True(saved.SaveConfig(file));

        var read = new LightningDeviceSettings();
        Assert.True(read.ReadConfig(file));
        Assert.Equal("123", read.getString("LOC"));
        Assert.Equal(4, read.getInt("BRT"));
        // PAT is never set, so the expected 3 comes from the settings' defaults.
        Assert.Equal(3, read.getInt("PAT"));
        Assert.Equal(7, ((int[])read.getObject("SEG"))[1]);
        Assert.Equal(file, read.getFilename());

        // A file that needs version 1.10 or later is refused by 1.2.
        File.WriteAllText(file, File.ReadAllText(file).Replace("minversion=\"1.2\"", "minversion=\"1.10\""));
        // Clears Seen and answers OK, so the error box is the only entry left for the assertion.
        Ui.Reset(f => "OK");
        Assert.False(read.ReadConfig(file));
        Assert.Equal(new[] { "Configuration File Error: Incompatible file version" }, Ui.Seen);
    }

    [Fact]
    public void ConnectsAtStartAndKeepsTheAutoReadChoice()
    {
        using (var locator = new Locator("A740", "LOC=42", "ver=1.07"))
        {
            // Answering Yes to the start-up prompt makes the form read the device, whose LOC=42
            // then shows as "0042".
            Start(answerPrompt: "Yes");
            Assert.Equal("A740", Ui.Text(_form, "_modelDisplayLabel"));
            Assert.Equal("1.07", Ui.Text(_form, "_versionDisplayLabel"));
            Assert.Equal(locator.Serial, Ui.Text(_form, "_serNumDisplayLabel"));
            Ui.Until(() => Ui.Text(_form, "_locationCodeTextBox") == "0042");
            Assert.Contains(Ui.Seen, s => s.Contains("read the existing configuration"));

            // After choosing Always and restarting with No as the prompt answer, the code is read
            // with no prompt, so the choice outlives the form.
            Click("_autoReadAlwaysToolStripMenuItem");
            Ui.Close(_form);
            Start();
            Ui.Until(() => Ui.Text(_form, "_locationCodeTextBox") == "0042");
            Assert.DoesNotContain(Ui.Seen, s => s.Contains("read the existing configuration"));
            Assert.True(Item<ToolStripMenuItem>("_autoReadAlwaysToolStripMenuItem").Checked);
        }
    }

    [Fact]
    public void SelectsOneOfTwoDevices()
    {
        using (var first = new Locator("A740"))
        using (var second = new Locator("A740", "LOC=7"))
        {
            // With two devices attached, the form stays Disconnected until one of them is picked.
            Start(status: "Disconnected");
            Ui.SelectSecondDevice(_form);
            Ui.Until(() => Ui.Status(_form) == "Connected" && Ui.Text(_form, "_serNumDisplayLabel") == second.Serial);
        }
    }

    [Fact]
    public void EditsAndAppliesSettings()
    {
        using (var locator = new Locator("A740"))
        {
            Start();
            var code = Item<TextBox>("_locationCodeTextBox");
            // Starting from 0123, the '+' press and an Up then a Down leave the code one higher,
            // at 0124.
            code.Text = "0123";
            Priv.Call(_form, "_locationCodeTextBox_KeyPress", code, new KeyPressEventArgs('+'));
            Priv.Call(_form, "_locationCodeTextBox_KeyDown", code, new KeyEventArgs(Keys.Up));
            Priv.Call(_form, "_locationCodeTextBox_KeyDown", code, new KeyEventArgs(Keys.Down));
            Assert.Equal("0124", code.Text);
            Item<TrackBar>("_irIntensityTrackBar").Value = 4;
            Assert.Equal("50%", Ui.Text(_form, "_irIntensityDisplayLabel"));
            // With bank 1 off, the device receives PAT=0001.
            Item<CheckBox>("_bank1CheckBox").Checked = false;

            Click("_applySettingsToolStripMenuItem");
            // The PAT change marks the apply as done, and LOC arrives without its leading zero.
            Ui.Until(() => locator.State["PAT"] == "0001");
            Assert.Equal("124", locator.State["LOC"]);
            Assert.Equal("4", locator.State["BRT"]);

            Click("_autoReadNeverToolStripMenuItem");
            // With auto-read set to Never, the current code is sent and then the box rises to
            // 0125, so the device keeps 124.
            Click("_applySettingsAndIncrementToolStripMenuItem");
            Ui.Until(() => code.Text == "0125");
            Assert.Equal("124", locator.State["LOC"]);

            // Turning both banks off is refused with an "At least one bank" box, and PAT stays
            // 0001.
            Item<CheckBox>("_bank0CheckBox").Checked = false;
            Ui.Reset(f => "OK");
            Click("_applySettingsToolStripMenuItem");
            Ui.Until(() => Ui.Seen.Any(s => s.Contains("At least one bank")));
            Assert.Equal("0001", locator.State["PAT"]);

            // With tag type 0 the code is shown without padding.
            Item<ComboBox>("_tagTypeComboBox").SelectedIndex = 0;
            Assert.Equal("125", code.Text);
        }
    }

    [Fact]
    public void AsksForThePasswordTheDeviceWants()
    {
        using (var locator = new Locator("A740", "pw=secret"))
        {
            // The form is built here rather than through Start, because Ui.Launch would replace
            // this password answer with its own.
            Ui.Reset(f => EnterPassword(f, "secret"));
            Constants.SettingsDir = _settingsDir;
            _form = new LightningAppForm();
            _form.Show();
            Ui.Until(() => Ui.Status(_form) == "Connected");
            Assert.Contains(Ui.Seen, s => s.StartsWith("Login"));
            Assert.Equal(locator.Serial, Ui.Text(_form, "_serNumDisplayLabel"));
        }
    }

    [Fact]
    public void SetsTheSerialNumberAndResetsToDefaults()
    {
        using (var locator = new Locator("A740", "LOC=42"))
        {
            Start(manufacturing: true);
            SetSerialNumberAndReset(locator, "RACK77");
        }
    }

    /// <summary>
    /// Returns the calibration dialog's status once it starts with status, followed by " PASS" or "
    /// FAIL" when that label is visible; other dialogs get OK. On the first tick it fills both bank
    /// boxes with counts and presses Calibrate. It then returns null, so the dialog stays open and
    /// is offered again on later ticks.
    /// </summary>
    string Calibrate(string status, string counts = "5")
    {
        string result = null;
        Ui.Reset(f =>
        {
            if (!(f is CalibrateSegmentsDialog))
                return "OK";
            var state = Priv.Get<TextBox>(f, "_statusLabel");
            if (result == null)
            {
                result = "";
                Priv.Get<TextBox>(f, "_b0SegTextBox").Text = counts;
                Priv.Get<TextBox>(f, "_b1SegTextBox").Text = counts;
                Ui.Click(f, "Calibrate");
            }
            else if (state.Text.StartsWith(status))
            {
                var passFail = Priv.Get<Label>(f, "_passFailLabel");
                // For example "Error: Power supply not connected", or in manufacturing mode a
                // status starting "=CAL," followed by " PASS".
                result = state.Text + (passFail.Visible ? " " + passFail.Text : "");
                return "Close";
            }
            return null;
        });
        // The dialog runs modally inside this click, so result is set by the time the click
        // returns.
        Click("_calibrateSegCountsToolStripMenuItem");
        return result;
    }

    [Fact]
    public void CalibratesSegmentCounts()
    {
        using (new Locator("A740", "power=0"))
        {
            Start();
            // With power=0, calibration ends with a power supply error.
            Assert.Equal("Error: Power supply not connected", Calibrate("Error"));
            Ui.Close(_form);
        }
        using (var locator = new Locator("A740"))
        {
            Start();
            Assert.Equal("Calibration complete", Calibrate("Calibration complete"));
            Assert.Equal("5,5", locator.State["SEG"]);
        }
    }

    [Fact]
    public void GradesCalibrationInManufacturing()
    {
        using (new Locator("A740"))
        {
            Start(manufacturing: true);
            // The same device is graded PASS with 5 segments per bank and FAIL with 3.
            Assert.EndsWith(" PASS", Calibrate("=CAL,"));
            Assert.EndsWith(" FAIL", Calibrate("=CAL,", "3"));
        }
    }

    [Fact]
    public void ShowsLiveSegmentStatus()
    {
        using (new Locator("A740", "exp=5,5", "det=4,-1", "mA=150,250"))
        {
            Start(manufacturing: true, answerPrompt: "Yes");
            // At 240, bank 1's 250 mA reads HIGH, bank 0's 150 mA reads LOW, and a detected -1
            // shows as OL.
            Priv.Set(_form, "_highThresh", 240);
            Ui.Until(() => Ui.Text(_form, "_bank0SegDetTextBox") == "4" && Ui.Text(_form, "_bank1mAlabel") == "HIGH 250mA");
            Assert.Equal("OL", Ui.Text(_form, "_bank1SegDetTextBox"));
            // Bank 0 detects 4 where 5 are expected, and its box turns red.
            Assert.Equal(Color.Red, Item<TextBox>("_bank0SegDetTextBox").ForeColor);
            Assert.Equal("LOW 150mA", Ui.Text(_form, "_bank0mAlabel"));
        }
    }

    [Fact]
    public void DisconnectsAndConnectsAgain()
    {
        using (new Locator("A740"))
        {
            Start();
            DisconnectAndConnectAgain();
        }
    }

    [Fact]
    public void KeepsChangesWhoseSaveAsIsCancelled()
    {
        using (new Locator("A740"))
        {
            Start();
            var disconnect = Item<Button>("_disconnectButton");
            // PerformClick raises Click only on a button that can be selected, which requires it
            // to be visible.
            disconnect.Visible = true;
            disconnect.PerformClick();
            Ui.Until(() => Ui.Status(_form) == "Disconnected");
            Item<TextBox>("_locationCodeTextBox").Text = "0077";
            // Yes to the save prompt opens Save As, which Cancel dismisses; New then keeps the
            // edited settings, so LOC stays 77.
            Ui.Reset(f => f.Text == "Configuration modified" ? "Yes" : "Cancel");
            Click("_newToolStripMenuItem");
            Assert.Contains(Ui.Seen, s => s.StartsWith("Save Device Configuration File"));
            Assert.Equal(77, Item<rack::solrilin.locators.common.hardware.DeviceSettings>("_devSettings").getInt("LOC"));
        }
    }

    [Fact]
    public void AsksBeforeClosingWithUnsavedOrUnappliedSettings()
    {
        using (new Locator("A740"))
        {
            Start();
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".rlc");
            // Saving gives the form a file name, which the close prompt then shows.
            Item<rack::solrilin.locators.common.hardware.DeviceSettings>("_devSettings").SaveConfig(file);
            Item<TextBox>("_locationCodeTextBox").Text = "0077";

            Ui.Reset(f => "Cancel");
            // Cancel stops the close, so the form is not disposed.
            _form.Close();
            Assert.False(_form.IsDisposed);
            Assert.Contains(Ui.Seen, s => s == "Configuration modified: Do you want to save changes to " + Path.GetFileName(file) + "?");

            // No answers both the save prompt and the apply prompt.
            Ui.Reset(f => "No");
            _form.Close();
            Assert.Contains(Ui.Seen, s => s.StartsWith("Configuration modified"));
            Assert.Contains(Ui.Seen, s => s.StartsWith("Settings not applied to device"));
        }
    }
}
