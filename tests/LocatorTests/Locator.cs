using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

/// <summary>
/// One locator stand-in (stubs/LocatorStub) on its own pseudo-terminal, registered as attached in
/// this process's registry view.
/// </summary>
public sealed class Locator : IDisposable
{
    static int _count;
    readonly Process _process;
    public readonly string Model, Serial, Port;

    public Locator(string model, params string[] options)
    {
        string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
        Model = model;
        // The counter is shared by all models, so serials stay unique within the run: the first
        // locator, if an A760, gets A7609001 and the next A7609002.
        Serial = model + "9" + Interlocked.Increment(ref _count).ToString("000");
        Port = Path.Combine(Environment.GetEnvironmentVariable("LOCATOR_RUN") ?? Path.GetTempPath(), "test-" + Serial);
        // A stale state file is deleted so the wait below ends only when the new process writes
        // one; after 200 waits of 50 ms it goes on regardless.
        File.Delete(Port + ".state");
        var args = new List<string> { Path.Combine(root, "stubs/bin/LocatorStub.exe"), model, Port, "sn=" + Serial, "register=0" };
        args.AddRange(options);
        _process = Process.Start(new ProcessStartInfo("mono", string.Join(" ", args)) { UseShellExecute = false });
        for (int i = 0; i < 200 && !File.Exists(Port + ".state"); i++)
            Thread.Sleep(50);
        UsbRegistry.Attach(model, Serial, Port);
    }

    /// <summary>The stand-in's state as it wrote it after its last command.</summary>
    public Dictionary<string, string> State
    {
        get
        {
            // Each line splits at its first =, so a value may itself contain =.
            return File.ReadAllLines(Port + ".state").Select(l => l.Split(new[] { '=' }, 2))
                .ToDictionary(p => p[0], p => p[1]);
        }
    }

    public void Dispose()
    {
        UsbRegistry.Detach(Model, Serial);
        if (!_process.HasExited)
            _process.Kill();
        _process.WaitForExit();
    }
}
