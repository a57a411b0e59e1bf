using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// What the tests of the three main forms share: the form under test, its own settings folder, and
/// the job steps that run the same way through each form.
/// </summary>
public abstract class FormTests : IDisposable
{
    protected readonly string _settingsDir = Path.Combine(Path.GetTempPath(), "locators-" + Guid.NewGuid().ToString("N"));
    protected Form _form;

    protected T Item<T>(string name) { return Priv.Get<T>(_form, name); }
    protected void Click(string menuItem) { Item<ToolStripMenuItem>(menuItem).PerformClick(); }

    public virtual void Dispose()
    {
        if (_form != null && !_form.IsDisposed)
            Ui.Close(_form);
    }

    /// <summary>Answers the password prompt with password, and No to any other dialog.</summary>
    protected static string EnterPassword(Form dialog, string password)
    {
        if (dialog.Name != "EnterPasswordDialog")
            return "No";
        Priv.Get<TextBox>(dialog, "_passwordTextBox").Text = password;
        return "OK";
    }

    /// <summary>Device > Set serial number, then Reset to default settings; the device reconnects after each.</summary>
    protected void SetSerialNumberAndReset(Locator locator, string serial)
    {
        Ui.Reset(f =>
        {
            f.GetType().GetProperty("SerialNum").SetValue(f, serial);
            return "OK";
        });
        Click("_setSerialnumberToolStripMenuItem");
        Ui.Answer = f => "No";
        Ui.Until(() => Ui.Status(_form) == "Connected" && Ui.Text(_form, "_serNumDisplayLabel") == serial);
        Click("_resetToDefaultSettingsToolStripMenuItem");
        Ui.Until(() => locator.State["LOC"] == "1");
        Ui.Until(() => Ui.Status(_form) == "Connected");
    }

    /// <summary>The /discon button: Disconnect, then Auto Connect.</summary>
    protected void DisconnectAndConnectAgain()
    {
        var disconnect = Item<Button>("_disconnectButton");
        disconnect.Visible = true;
        disconnect.PerformClick();
        Ui.Until(() => Ui.Status(_form) == "Disconnected");
        Assert.Equal("Auto Connect", disconnect.Text);
        disconnect.PerformClick();
        Ui.Until(() => Ui.Status(_form) == "Connected");
    }
}
