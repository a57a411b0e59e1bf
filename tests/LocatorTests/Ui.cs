using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Runs the forms' message loop in a test and answers their modal dialogs as a user would.
/// </summary>
static class Ui
{
    /// <summary>Given each open modal dialog on every tick until it returns the text of the button to press.</summary>
    public static Func<Form, string> Answer;
    /// <summary>"caption: message" of every modal dialog seen since the last Reset.</summary>
    public static List<string> Seen = new List<string>();
    static HashSet<Form> _handled = new HashSet<Form>();
    static Dictionary<Form, DateTime> _seen = new Dictionary<Form, DateTime>();

    [ThreadStatic] static System.Windows.Forms.Timer _timer;

    /// <summary>Sets the answers and starts answering on this thread, inside modal loops too.</summary>
    public static void Reset(Func<Form, string> answer)
    {
        Answer = answer;
        Seen.Clear();
        if (_timer == null)
        {
            _timer = new System.Windows.Forms.Timer { Interval = 100 };
            _timer.Tick += delegate { AnswerDialogs(); };
            _timer.Start();
        }
    }

    public static void Until(Func<bool> done, int seconds = 20)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!done())
        {
            if (DateTime.Now > end)
                throw new TimeoutException("dialogs seen: " + string.Join(" | ", Seen));
            Application.DoEvents();
            Thread.Sleep(20);
        }
    }

    public static void Wait(int milliseconds)
    {
        DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
        Until(() => DateTime.Now > end);
    }

    static void AnswerDialogs()
    {
        foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
        {
            if (!form.Modal || !form.Visible)
                continue;
            if (!_seen.ContainsKey(form))
            {
                _seen[form] = DateTime.Now;
                Seen.Add(form.Text + ": " + Message(form));
            }
            if (DateTime.Now - _seen[form] > TimeSpan.FromSeconds(40))
            {
                // Unanswered, or answered with a button it does not have: it would stop the whole run.
                Seen.Add(form.Text + ": closed after 40 s");
                _seen[form] = DateTime.Now;
                form.Close();
                continue;
            }
            if (_handled.Contains(form))
                continue;
            try
            {
                string button = Answer == null ? null : Answer(form);
                if (button != null)
                {
                    // Pressed from the message loop, not from inside this tick, so a dialog that the
                    // press opens is answered too (Mono does not nest a timer's ticks).
                    _handled.Add(form);
                    form.BeginInvoke((MethodInvoker)delegate { Click(form, button); });
                }
            }
            catch (Exception e)
            {
                // An exception that leaves a tick leaves Mono's timer marked busy for good: no dialog
                // would be answered again, and each modal loop would spin.
                _handled.Add(form);
                Seen.Add(form.Text + ": " + e.Message);
            }
        }
    }

    /// <summary>Creates a main form as its program does and runs it until it reads status; its read prompt gets answerPrompt.</summary>
    public static T Launch<T>(Func<T> create, string product, bool manufacturing, string answerPrompt, string status) where T : Form
    {
        Reset(f => f.Text == product ? answerPrompt : null);
        T form = create();
        Priv.Set(form, "_manufacturing", manufacturing);
        return Start(form, status);
    }

    /// <summary>Picks the second of two attached devices through Device > Select device.</summary>
    public static void SelectSecondDevice(Form form)
    {
        Reset(f =>
        {
            var list = Priv.Get<ComboBox>(f, "_deviceComboBox");
            if (list.Items.Count != 2)
                return null;
            list.SelectedIndex = 1;
            return "OK";
        });
        Priv.Get<ToolStripMenuItem>(form, "_selectDevicesToolStripMenuItem").PerformClick();
        Answer = f => "No";
    }

    /// <summary>Shows a main form and runs it until its splash has closed and its status reads status.</summary>
    public static T Start<T>(T form, string status = "Connected") where T : Form
    {
        form.Show();
        Until(() => Priv.Get<Form>(form, "_splash") == null && Status(form) == status
            && !Priv.Get<bool>(form, "_promptToReadDeviceConfiguration") && !Priv.Get<bool>(form, "_popUpShowing"));
        return form;
    }

    public static string Status(Form form)
    {
        return Priv.Get<Control>(form, "_statusDisplayLabel").Text;
    }

    public static string Text(Form form, string control)
    {
        return Priv.Get<Control>(form, control).Text;
    }

    /// <summary>Closes a main form, answering No to its save and apply prompts.</summary>
    public static void Close(Form form)
    {
        Reset(f => "No");
        form.Close();
        // The main form's own timer outlives it; in the program the process ends here.
        Priv.Get<System.Windows.Forms.Timer>(form, "_periodicTimer").Enabled = false;
        form.Dispose();
        Wait(200);
    }

    public static string Message(Form form)
    {
        var field = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        return field == null ? "" : (string)field.GetValue(form);
    }

    public static bool Click(Control parent, string text)
    {
        foreach (Control c in parent.Controls)
        {
            if (c is Button && c.Text.Replace("&", "") == text)
            {
                ((Button)c).PerformClick();
                return true;
            }
            if (c.HasChildren && Click(c, text))
                return true;
        }
        return false;
    }
}
