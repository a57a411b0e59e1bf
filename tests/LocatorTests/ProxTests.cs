extern alias prox;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using prox::solrilin.locators.aurora.ui;
using prox::solrilin.locators.common.ui;

public class ProxTests : FormTests
{

    /// <summary>
    /// SettingsDir is set before the form is constructed so it uses this test's folder;
    /// manufacturing, answerPrompt and status are handed on to Ui.Launch.
    /// </summary>
    AuroraAppForm Start(bool manufacturing = false, string answerPrompt = "No", string status = "Connected")
    {
        return Ui.Launch(() =>
        {
            Constants.SettingsDir = _settingsDir;
            return (AuroraAppForm)(_form = new AuroraAppForm());
        }, "Proximity Locator Utility", manufacturing, answerPrompt, status);
    }

    prox::solrilin.locators.common.hardware.DeviceSettings Settings { get { return Item<prox::solrilin.locators.common.hardware.DeviceSettings>("_devSettings"); } }

    public override void Dispose()
    {
        if (_form != null && !_form.IsDisposed)
            Close();
    }

    /// <summary>The boot loader outlives the form in this process; in the program the process ends with it.</summary>
    void Close()
    {
        // The form's status delegate is taken off the boot loader singleton before the form
        // closes, so the singleton no longer holds it.
        prox::solrilin.locators.common.hardware.BSL430.getSingleton(null).removeBSLDeviceStatusDelegate(((AuroraAppForm)_form).bslDeviceStatusChanged);
        Ui.Close(_form);
    }

    [Fact]
    public void ConnectsAndShowsBatteryStatus()
    {
        // Each case gives the model, the battery option and the expected battery label; the A761
        // case expects N/A.
        foreach (var c in new[] { new[] { "A760", "batt=30", "OK" }, new[] { "A760", "batt=10", "Low" },
                                  new[] { "A760", "batt=0", "Not Detected" }, new[] { "A761", "batt=30", "N/A" } })
        {
            using (var locator = new Locator(c[0], c[1], "BATT=20"))
            {
                Start(answerPrompt: "Yes");
                Assert.Equal(c[0], Ui.Text(_form, "_modelDisplayLabel"));
                Assert.Equal(locator.Serial, Ui.Text(_form, "_serNumDisplayLabel"));
                Ui.Until(() => Ui.Text(_form, "_batteryStatusLabel") == c[2]);
                Close();
            }
        }
    }

    [Fact]
    public void SelectsOneOfTwoDevices()
    {
        using (new Locator("A760"))
        using (var second = new Locator("A760"))
        {
            // With two devices attached the form starts Disconnected until one is picked; the
            // serial shows the second was connected.
            Start(status: "Disconnected");
            Ui.SelectSecondDevice(_form);
            Ui.Until(() => Ui.Status(_form) == "Connected" && Ui.Text(_form, "_serNumDisplayLabel") == second.Serial);
        }
    }

    [Fact]
    public void EditsNumericFieldsAndUnlocksFactorySettings()
    {
        using (new Locator("A760", "LOC=42", "CYCMAX=9"))
        {
            Start(answerPrompt: "Yes");
            var code = Item<NumericUpDown>("_locationCodeTextBox");
            Ui.Until(() => Settings.getInt("LOC") == 42);
            // Up, + and Down together leave the code one above 42, shown padded to four digits.
            Priv.Call(code, "OnKeyDown", new KeyEventArgs(Keys.Up));
            Priv.Call(code, "OnKeyPress", new KeyPressEventArgs('+'));
            Priv.Call(code, "OnKeyDown", new KeyEventArgs(Keys.Down));
            Assert.Equal(43, Settings.getInt("LOC"));
            Assert.Equal("0043", code.Text);
            Item<NumericUpDown>("_tagCycleMaxTextBox").Text = "999";
            Assert.Equal(255, Settings.getInt("CYCMAX"));

            // Each override button asks before enabling its field; Yes is given both times, so the
            // question is counted twice.
            Ui.Reset(f => "Yes");
            Item<Button>("_overrideCCThreshButton").PerformClick();
            Item<Button>("_overrideMinToCompeteThresholdButton").PerformClick();
            Assert.True(Item<NumericUpDown>("_clearChannelThresholdTextBox").Enabled);
            Assert.True(Item<NumericUpDown>("_tagNotificationThresholdTextBox").Enabled);
            Assert.Equal(2, Ui.Seen.Count(s => s.StartsWith("Override Factory Setting?")));

            Item<CheckBox>("_tagConfirmationBeepCheckBox").Checked = false;
            Assert.Equal(0, Settings.getInt("TAGBEEP"));
        }
    }

    [Fact]
    public void ValidatesAndAppliesSettings()
    {
        using (var locator = new Locator("A760", "LOC=7167"))
        {
            Start(answerPrompt: "Yes");
            Ui.Until(() => Settings.getInt("LOC") == 7167);
            // The three Apply clicks together must raise these three messages in order;
            // Split('"')[1] takes the text between the first pair of double quotes.
            Ui.Reset(f => "OK");
            Click("_applySettingsToolStripMenuItem");
            Settings.setValue("TAGSSI", 100);
            Settings.setValue("GTDRSSI", 150);
            Click("_applySettingsToolStripMenuItem");
            Settings.setValue("GTDRSSI", 400);
            Settings.setValue("CYCMIN", 12);
            Click("_applySettingsToolStripMenuItem");
            Assert.Equal(new[] { "Minimum at Tag to Compete", "Combined Minimum for Immediate Success", "Maximum Successful Cycles" },
                Ui.Seen.Select(s => s.Split('"')[1]));

            Settings.setValue("CYCMIN", 3);
            Click("_autoReadNeverToolStripMenuItem");
            Click("_applySettingsAndIncrementToolStripMenuItem");
            Ui.Until(() => Item<NumericUpDown>("_locationCodeTextBox").Value == 1);
            Assert.Equal("100", locator.State["TAGSSI"]);
            Assert.Equal("7167", locator.State["LOC"]);
        }
    }

    string Diagnostics()
    {
        string rows = null;
        // The handler returns null while the dialog still reads tags; after that it records the
        // status and each row's first two columns and closes the dialog.
        Ui.Reset(f =>
        {
            string status = Priv.Get<Label>(f, "_statusLabel").Text;
            if (status == "Reading tags...")
                return null;
            rows = status + ": " + string.Join(" ", Priv.Get<ListView>(f, "_tagListView").Items.Cast<ListViewItem>()
                .Select(i => i.SubItems[0].Text + "/" + i.SubItems[1].Text));
            return "Close";
        });
        Click("_diagnosticsToolStripMenuItem");
        return rows;
    }

    [Fact]
    public void ListsTheTagsTheLocatorSees()
    {
        using (new Locator("A760", "tags=17:00A1B2;18:00C3D4"))
        {
            Start();
            Assert.Equal("2 tag(s) seen: 17/00A1B2 18/00C3D4", Diagnostics());
            Close();
        }
        using (new Locator("A760"))
        {
            Start();
            // With no tags the joined row list is empty, leaving only the space after the colon.
            Assert.Equal("No tags seen: ", Diagnostics());
        }
    }

    [Fact]
    public void LogsInWithTheDevicePassword()
    {
        using (new Locator("A760", "pw=prox1"))
        {
            // The form is built and shown directly, not through Ui.Launch, so the password prompt
            // is answered by EnterPassword with prox1.
            Ui.Reset(f => EnterPassword(f, "prox1"));
            Constants.SettingsDir = _settingsDir;
            _form = new AuroraAppForm();
            _form.Show();
            Ui.Until(() => Ui.Status(_form) == "Connected");
            Assert.Contains(Ui.Seen, s => s.StartsWith("Login"));
        }
    }

    [Fact]
    public void SetsTheSerialNumberAndResetsToDefaults()
    {
        using (var locator = new Locator("A760", "LOC=42"))
        {
            // The form is launched in manufacturing mode before the shared serial number and reset
            // steps.
            Start(manufacturing: true);
            SetSerialNumberAndReset(locator, "PROX77");
        }
    }

    [Fact]
    public void SavesConfigurationFilesAndAsksBeforeExit()
    {
        using (new Locator("A760"))
        {
            Start();
            Item<NumericUpDown>("_locationCodeTextBox").Text = "77";
            // Cancel on the unapplied-settings question keeps the form open.
            Ui.Reset(f => "Cancel");
            _form.Close();
            Assert.False(_form.IsDisposed);
            Assert.Contains(Ui.Seen, s => s.StartsWith("Settings not applied"));

            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".plc");
            Item<NumericUpDown>("_locationCodeTextBox").Text = "321";
            // In the save dialog the editable combo box takes the file name; Save then writes the
            // settings, including the location code 321.
            Ui.Reset(f =>
            {
                f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                return "Save";
            });
            Click("_saveAsToolStripMenuItem");
            Assert.Contains("<LOC>321</LOC>", File.ReadAllText(file));

            // New, answered No to the same question, resets the location code to 1.
            Ui.Reset(f => "No");
            Click("_newToolStripMenuItem");
            Assert.Equal(1, Settings.getInt("LOC"));
            Assert.Contains(Ui.Seen, s => s.StartsWith("Settings not applied"));

            Ui.Reset(f => "OK");
            Click("_aboutAppToolStripMenuItem");
            Assert.Equal(new[] { "About: " }, Ui.Seen);

            DisconnectAndConnectAgain();
        }
    }

    /// <summary>
    /// Runs body with a boot loader attached (its device file is the argument), then unplugs it. Windows would have the
    /// boot loader rescan then (WM_DEVICECHANGE), which Mono never sends; without the rescan here the next form would
    /// be offered the upgrade again.
    /// </summary>
    static void WithBootLoader(Action<string> body)
    {
        string device = Path.Combine(Environment.GetEnvironmentVariable("LOCATOR_RUN"), "bsl430.device");
        // The device file, naming model A760, marks an attached boot loader; the finally block
        // removes it and rescans even when body fails, so later forms find no boot loader.
        File.WriteAllText(device, "A760");
        try
        {
            body(device);
        }
        finally
        {
            File.Delete(device);
            prox::solrilin.locators.common.hardware.BSL430.getSingleton(null).checkDeviceReadyState();
        }
    }

    /// <summary>The boot loader reports ready again, and the form offers the upgrade.</summary>
    static void AssertOffersTheUpgradeAgain()
    {
        Ui.Reset(f => "No");
        prox::solrilin.locators.common.hardware.BSL430.getSingleton(null).checkDeviceReadyState();
        // Exactly one dialog must have been seen, titled Firmware Upgrade Required before its
        // colon.
        Assert.Equal(new[] { "Firmware Upgrade Required" }, Ui.Seen.Select(s => s.Split(':')[0]));
    }

    /// <summary>Without WM_DEVICECHANGE (Mono never sends it) the wait for the boot loader fails after 30 s.</summary>
    [Fact]
    public void ReconnectsAndOffersTheUpgradeAgainAfterTheWaitFails()
    {
        using (new Locator("A760"))
        {
            Start();
            // _repeatUpgrade lets the upgrade start on the current version. The handler presses
            // Start, answers the read prompt No and gives OK to anything else, including the error
            // once the wait fails.
            Priv.Set(_form, "_repeatUpgrade", true);
            Ui.Reset(f => f.Text == "Firmware Upgrade" ? "Start" : f.Text == "Proximity Locator Utility" ? "No" : "OK");
            Click("_upgradeDeviceFirmwareToolStripMenuItem");
            Assert.Contains(Ui.Seen, s => s.StartsWith("Firmware upgrade error"));
            // Reconnected: the read prompt comes again.
            Ui.Until(() => Ui.Seen.Any(s => s.StartsWith("Proximity Locator Utility")));

            // A boot loader attached afterwards must still bring the upgrade offer.
            WithBootLoader(device => AssertOffersTheUpgradeAgain());
        }
    }

    /// <summary>No boot loader is registered under HidUsb in this process, so its model reads as unknown.</summary>
    [Fact]
    public void OffersTheUpgradeAgainAfterAnUnknownModelIsRefused()
    {
        WithBootLoader(device =>
        {
            // Yes accepts the required upgrade; the wait covers both the refusal message and the
            // closing of the upgrade dialog before the rescan.
            Ui.Reset(f => f.Text == "Firmware Upgrade Required" ? "Yes" : "OK");
            Constants.SettingsDir = _settingsDir;
            _form = new AuroraAppForm();
            _form.Show();
            Ui.Until(() => Ui.Seen.Any(s => s.StartsWith("Installation difficulty: Unknown or unsupported model"))
                && !Application.OpenForms.Cast<Form>().Any(f => f.Text == "Firmware Upgrade"));

            AssertOffersTheUpgradeAgain();
        });
    }

    [Fact]
    public void LeavesABootLoaderDeviceAloneWhenTheUpgradeIsDeclined()
    {
        WithBootLoader(device =>
        {
            // The first dialog expected is the upgrade offer, answered No, and the form stays
            // Disconnected; the device file must still exist afterwards.
            Ui.Launch(() =>
            {
                Constants.SettingsDir = _settingsDir;
                return (AuroraAppForm)(_form = new AuroraAppForm());
            }, "Firmware Upgrade Required", false, "No", "Disconnected");
            Assert.Contains(Ui.Seen, s => s.StartsWith("Firmware Upgrade Required"));
            Assert.True(File.Exists(device));
        });
    }
}
