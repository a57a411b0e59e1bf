/*
 * Checks that the + and - keys on the location code box of the rack and room forms step past codes
 * containing 8 or 9: 077 goes up to 100 and back to 077, and 677 goes up to 700.
 */
extern alias rack;
extern alias room;
using System.Windows.Forms;
using Xunit;

public class OctalStepTests
{
    static string[] Steps(Form form, string start)
    {
        // IRP is set to 1 in the form's settings before the keys are sent through the private key
        // handler.
        Priv.Get<object>(form, "_devSettings").GetType().GetMethod("setValue", new[] { typeof(string), typeof(int) })
            .Invoke(Priv.Get<object>(form, "_devSettings"), new object[] { "IRP", 1 });
        TextBox box = Priv.Get<TextBox>(form, "_locationCodeTextBox");
        box.Text = start;
        Priv.Call(form, "_locationCodeTextBox_KeyPress", box, new KeyPressEventArgs('+'));
        string up = box.Text;
        Priv.Call(form, "_locationCodeTextBox_KeyPress", box, new KeyPressEventArgs('-'));
        return new[] { up, box.Text };
    }

    [Fact]
    public void RackStepSkipsCodesWithEightOrNine()
    {
        using (var form = new rack::solrilin.locators.lightning.ui.LightningAppForm())
        {
            Assert.Equal(new[] { "100", "077" }, Steps(form, "077"));
            Assert.Equal(new[] { "700", "677" }, Steps(form, "677"));
        }
    }

    [Fact]
    public void RoomStepSkipsCodesWithEightOrNine()
    {
        using (var form = new room::solrilin.locators.neon.ui.NeonAppForm())
        {
            Assert.Equal(new[] { "100", "077" }, Steps(form, "077"));
        }
    }
}
