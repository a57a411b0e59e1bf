/*
 * Tests the room locator's main form, NeonAppForm, in the same way. Each test opens Locator
 * objects of model A750, starts the form through Start, works its controls, menus and dialogs, and
 * then checks the form, its _devSettings or the Locator's State dictionary. Dialog answers come
 * from Ui.Reset, and device changes are awaited with Ui.Until.
 */
extern alias room;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using room::solrilin.locators.common.ui;
using room::solrilin.locators.neon.ui;

public class RoomTests : FormTests
{

    /// <summary>
    /// The defaults are: not in manufacturing mode, the start-up prompt captioned "Room Locator
    /// Utility" answered No, and a return once the status reads status.
    /// </summary>
    NeonAppForm Start(bool manufacturing = false, string answerPrompt = "No", string status = "Connected")
    {
        return Ui.Launch(() =>
        {
            Constants.SettingsDir = _settingsDir;
            return (NeonAppForm)(_form = new NeonAppForm());
        }, "Room Locator Utility", manufacturing, answerPrompt, status);
    }

    /// <summary>
    /// Fetched from the form each time it is used.
    /// </summary>
    room::solrilin.locators.common.hardware.DeviceSettings Settings { get { return Item<room::solrilin.locators.common.hardware.DeviceSettings>("_devSettings"); } }

    [Fact]
    public void ConnectsAndReadsSettingsIncludingLedAndRole()
    {
        using (var locator = new Locator("A750", "LOC=42", "LED=0", "S=3"))
        {
            // No ver= is given, so 1.35 is the Locator's default. S=3 shows as team mode with role
            // index 2, and LED=0 shows as a menu item offering to turn the LED on.
            Start(answerPrompt: "Yes");
            Assert.Equal("A750", Ui.Text(_form, "_modelDisplayLabel"));
            Assert.Equal("1.35", Ui.Text(_form, "_versionDisplayLabel"));
            Assert.Equal(locator.Serial, Ui.Text(_form, "_serNumDisplayLabel"));
            Ui.Until(() => Ui.Text(_form, "_locationCodeTextBox") == "0042");
            Assert.True(Item<RadioButton>("_teamModeRadioButton").Checked);
            Assert.Equal(2, Item<ComboBox>("_roleComboBox").SelectedIndex);
            Assert.Equal("&Turn on power LED", Item<ToolStripMenuItem>("_turnOnOffPowerLEDToolStripMenuItem").Text);
        }
    }

    [Fact]
    public void SelectsOneOfTwoDevices()
    {
        using (new Locator("A750"))
        using (var second = new Locator("A750"))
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
        using (var locator = new Locator("A750"))
        {
            Start();
            var panel = Item<Panel>("_regionDisplayPanel");
            // A centre click gives PAT 0xFF and a second one gives 0x1FF; a click near the top
            // edge then clears bit 0, giving 0x1FE.
            Priv.Call(_form, "_regionDisplayPanel_MouseDown", panel, new MouseEventArgs(MouseButtons.Left, 1, panel.Width / 2, panel.Height / 2, 0));
            Assert.Equal(0xFF, Settings.getInt("PAT"));
            Priv.Call(_form, "_regionDisplayPanel_MouseDown", panel, new MouseEventArgs(MouseButtons.Left, 1, panel.Width / 2, panel.Height / 2, 0));
            Assert.Equal(0x1FF, Settings.getInt("PAT"));
            Priv.Call(_form, "_regionDisplayPanel_MouseDown", panel, new MouseEventArgs(MouseButtons.Left, 1, panel.Width / 2, 5, 0));
            Assert.Equal(0x1FE, Settings.getInt("PAT"));

            Item<ComboBox>("_tagTypeComboBox").SelectedIndex = 0;
            Item<TextBox>("_locationCodeTextBox").Text = "123";
            Item<TrackBar>("_irIntensityTrackBar").Value = 2;
            Item<RadioButton>("_teamModeRadioButton").Checked = true;
            // Role index 4 in team mode reaches the device as S=5, and that change is awaited as
            // the sign that the apply is done.
            Item<ComboBox>("_roleComboBox").SelectedIndex = 4;

            Click("_applySettingsToolStripMenuItem");
            Ui.Until(() => locator.State["S"] == "5");
            // PAT is sent as four hex digits, and tag type 0 arrives as IRP=1.
            Assert.Equal("01FE", locator.State["PAT"]);
            Assert.Equal("123", locator.State["LOC"]);
            Assert.Equal("1", locator.State["IRP"]);
            Assert.Equal("2", locator.State["BRT"]);

            // Standalone mode reaches the device as S=0, and with auto-read set to Never the code
            // box then rises from 123 to 124.
            Item<RadioButton>("_standaloneRadioButton").Checked = true;
            Click("_autoReadNeverToolStripMenuItem");
            Click("_applySettingsAndIncrementToolStripMenuItem");
            Ui.Until(() => Ui.Text(_form, "_locationCodeTextBox") == "124");
            Assert.Equal("0", locator.State["S"]);
        }
    }

    [Fact]
    public void OldFirmwareRefusesSeriesTwoAndRoles()
    {
        using (var locator = new Locator("A750", "ver=1.05"))
        {
            Start(answerPrompt: "Cancel");
            Ui.Reset(f => "OK");
            // On firmware 1.05, the apply with the starting tag type fails with "Unable to apply";
            // after switching to tag type 0, the same apply reaches the device.
            Click("_applySettingsToolStripMenuItem");
            Ui.Until(() => Ui.Seen.Any(s => s.Contains("Unable to apply")));
            Item<ComboBox>("_tagTypeComboBox").SelectedIndex = 0;
            Click("_applySettingsToolStripMenuItem");
            Ui.Until(() => locator.State["IRP"] == "1");
        }
    }

    [Fact]
    public void PicksTheRegionColourAndTurnsThePowerLedOff()
    {
        using (var locator = new Locator("A750"))
        {
            Start();
            var panel = Item<Panel>("_regionDisplayPanel");
            // The middle-button press at the panel's corner comes before the colour pick, and the
            // cancelled picker is then the only dialog seen.
            Priv.Call(_form, "_regionDisplayPanel_MouseDown", panel, new MouseEventArgs(MouseButtons.Middle, 1, 0, 0, 0));
            Ui.Reset(f => "Cancel");
            Item<Button>("_colorPickButton").PerformClick();
            Assert.Single(Ui.Seen);

            Click("_turnOnOffPowerLEDToolStripMenuItem");
            // Waits for the device first, then for the menu text, which follows it.
            Ui.Until(() => locator.State["LED"] == "0");
            Ui.Until(() => Item<ToolStripMenuItem>("_turnOnOffPowerLEDToolStripMenuItem").Text == "&Turn on power LED");
        }
    }

    /// <summary>
    /// Opens the IR data dialog and, once anything shows, returns either its "no Room Locators"
    /// status or each filled row as first column:second column. Until then the function returns
    /// null, so it keeps being called on later ticks. For team=3:2:456:1 the result is "3:0456".
    /// </summary>
    string ReadIrData()
    {
        string rows = null;
        Ui.Reset(f =>
        {
            string status = Priv.Get<Label>(f, "_statusLabel").Text;
            var list = Priv.Get<ListView>(f, "_irDetailsListView");
            var seen = list.Items.Cast<ListViewItem>().Where(i => i.SubItems.Count > 1 && i.SubItems[1].Text != "")
                .Select(i => i.SubItems[0].Text + ":" + i.SubItems[1].Text);
            // seen is a deferred query, so it is evaluated afresh here and again below.
            if (status.Contains("no Room Locators") || seen.Any())
            {
                rows = status.Contains("no Room Locators") ? status : string.Join(" ", seen);
                return "Done";
            }
            return null;
        });
        Click("_readIRDataToolStripMenuItem");
        return rows;
    }

    [Fact]
    public void ReadsTeamIrData()
    {
        using (new Locator("A750", "team=3:2:456:1"))
        {
            Start();
            Assert.Equal("3:0456", ReadIrData());
            Ui.Close(_form);
        }
        using (new Locator("A750"))
        {
            Start();
            Assert.Equal("Scanning...(no Room Locators seen)", ReadIrData());
        }
    }

    [Fact]
    public void ChangesThePasswordAndLogsInWithIt()
    {
        using (var locator = new Locator("A750"))
        {
            Start();
            Ui.Reset(f =>
            {
                Priv.Get<TextBox>(f, "_passwordTextBox").Text = "newpw1";
                Priv.Get<TextBox>(f, "_confirmTextBox").Text = "newpw1";
                return "OK";
            });
            Click("_changePasswordToolStripMenuItem");
            Ui.Until(() => locator.State["PWD"] == "newpw1");

            // After the change, reconnecting brings up a Login dialog that is answered with the
            // new password.
            Ui.Reset(f => EnterPassword(f, "newpw1"));
            DisconnectAndConnectAgain();
            Assert.Contains(Ui.Seen, s => s.StartsWith("Login"));
        }
    }

    [Fact]
    public void SetsTheSerialNumberAndResetsToDefaults()
    {
        using (var locator = new Locator("A750", "LOC=42"))
        {
            Start(manufacturing: true);
            SetSerialNumberAndReset(locator, "ROOM77");
        }
    }

    /// <summary>
    /// Types file into the editable combo box among the dialog's direct controls and returns the
    /// button to press.
    /// </summary>
    static string FileDialog(Form dialog, string file, string button)
    {
        var name = dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
        name.Text = file;
        return button;
    }

    [Fact]
    public void SavesOpensAndStartsConfigurationFiles()
    {
        using (new Locator("A750"))
        {
            Start();
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".nlc");
            Item<TextBox>("_locationCodeTextBox").Text = "0321";
            // Save As writes the file and shows its name in the form's title.
            Ui.Reset(f => FileDialog(f, file, "Save"));
            Click("_saveAsToolStripMenuItem");
            Assert.True(File.Exists(file));
            Ui.Until(() => _form.Text.EndsWith(Path.GetFileName(file)));

            Ui.Reset(f => "No");
            // New resets the code to 0001 after asking about the unapplied settings.
            Click("_newToolStripMenuItem");
            Assert.Equal("0001", Ui.Text(_form, "_locationCodeTextBox"));
            Assert.Contains(Ui.Seen, s => s.StartsWith("Settings not applied"));

            Ui.Reset(f => FileDialog(f, file, "Open"));
            // Open restores 0321 from the saved file.
            Click("_openToolStripMenuItem");
            Assert.Equal("0321", Ui.Text(_form, "_locationCodeTextBox"));

            Item<TextBox>("_locationCodeTextBox").Text = "0322";
            // Yes saves the edits into the file opened above, and every other dialog gets No.
            Ui.Reset(f => f.Text == "Configuration modified" ? "Yes" : "No");
            Click("_newToolStripMenuItem");
            Assert.Contains("<LOC>322</LOC>", File.ReadAllText(file));
        }
    }

    [Fact]
    public void ShowsAboutAndAsksBeforeExit()
    {
        using (new Locator("A750"))
        {
            Start();
            Ui.Reset(f => "OK");
            Click("_aboutAppToolStripMenuItem");
            Assert.Equal(new[] { "About: " }, Ui.Seen);

            Item<TextBox>("_locationCodeTextBox").Text = "0077";
            Ui.Reset(f => "Cancel");
            // Cancel on the apply prompt stops the close.
            _form.Close();
            Assert.False(_form.IsDisposed);
            Assert.Contains(Ui.Seen, s => s.StartsWith("Settings not applied"));
        }
    }
}
