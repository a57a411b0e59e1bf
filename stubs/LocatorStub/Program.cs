/*
 * Stand-in for one locator device (A740 Rack, A750 Room, A760/A761/A762 Proximity) on its USB
 * serial port. It is not the device's firmware: it keeps the device's state (password, serial
 * number, version, settings, segment and calibration figures, application flash) and answers the
 * text protocol the utilities use on a pseudo-terminal, which socat makes at PORT. It registers itself in the (Mono) registry as an attached USB serial device
 * whose port is that pseudo-terminal, and writes its state to <port>.state after every change.
 *
 * Usage: LocatorStub.exe MODEL PORT [key=value ...]   or   LocatorStub.exe bootloader MODEL DEVICEFILE
 *   sn=  pw=  ver=  exp=e0,e1 (expected segments)  det=d0,d1 (detected, -1 is overload)  mA=a,b
 *   power=0 (no supply)  NAME=value (a setting's value at start, e.g. LOC=42)
 *   stuck=ADDR (a flash byte, in hex, that stays erased when programmed)
 *   team=slot:format:location:diag;...  (RIR)   tags=pseudo:tagid;...  (INV)   batt=current
 *   register=0  (the caller registers the device itself, see UsbRegistry)
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Microsoft.Win32;

class LocatorStub
{
    const int FlashStart = 0x1400, FlashEnd = 0x3A00;

    static string _model, _port, _sn, _pw = "", _ver;
    static Dictionary<string, string> _opt = new Dictionary<string, string>();
    static SortedDictionary<string, string> _set = new SortedDictionary<string, string>();
    static int[] _seg = new int[6];
    static bool _loggedIn, _bootMode;
    static DateTime _calStart = DateTime.MaxValue;
    static byte[] _flash = new byte[FlashEnd - FlashStart];
    static Stream _out;

    static void Main(string[] args)
    {
        if (args[0] == "bootloader")
        {
            // A Proximity Locator in its USB boot loader: libBSL430.so plays it while the file exists.
            UsbRegistry.AttachBootLoader(args[1]);
            File.WriteAllText(args[2], args[1]);
            return;
        }
        _model = args[0];
        _port = args[1];
        for (int i = 2; i < args.Length; i++)
        {
            int eq = args[i].IndexOf('=');
            _opt[args[i].Substring(0, eq)] = args[i].Substring(eq + 1);
        }
        _sn = Opt("sn", _model + "0001");
        _pw = Opt("pw", "");
        _ver = Opt("ver", IsRoom ? "1.35" : IsRack ? "1.05" : "1.10");
        for (int i = 0; i < _flash.Length; i++)
            _flash[i] = 0xFF;
        Defaults();
        foreach (KeyValuePair<string, string> kv in _opt)
            if (_set.ContainsKey(kv.Key))
                _set[kv.Key] = kv.Value;
        string[] exp = Opt("exp", "0,0").Split(',');
        _seg[0] = int.Parse(exp[0]);
        _seg[1] = int.Parse(exp[1]);
        ProcessStartInfo pty = new ProcessStartInfo("socat", "PTY,link=" + _port + ",raw,echo=0 STDIO");
        pty.UseShellExecute = false;
        pty.RedirectStandardInput = true;
        pty.RedirectStandardOutput = true;
        Process socat = Process.Start(pty);
        _out = socat.StandardInput.BaseStream;
        while (!File.Exists(_port))
            System.Threading.Thread.Sleep(50);
        bool register = Opt("register", "1") == "1";
        if (register)
            UsbRegistry.Attach(_model, _sn, _port);
        SaveState();
        Serve(socat.StandardOutput.BaseStream);
        if (register)
            UsbRegistry.Detach(_model, _sn);
    }

    static string Opt(string key, string dflt)
    {
        return _opt.ContainsKey(key) ? _opt[key] : dflt;
    }

    static bool IsRack { get { return _model == "A740"; } }
    static bool IsRoom { get { return _model == "A750"; } }

    static void Defaults()
    {
        _set.Clear();
        _set["LOC"] = "1";
        if (IsRack || IsRoom)
        {
            _set["BRT"] = "9";
            _set["IRP"] = "2";
            _set["PAT"] = IsRack ? "0003" : "01FF";
        }
        if (IsRoom)
        {
            _set["LED"] = "1";
            _set["S"] = "0";
        }
        if (!IsRack && !IsRoom)
        {
            string[] keys = { "XCAP", "MINRSSI", "GTDRSSI", "TAGSSI", "PRSSI", "CYCMIN", "CYCMAX", "TAGBEEP", "BATT" };
            string[] vals = { "12", "200", "400", "150", "100", "3", "10", "1", "20" };
            for (int i = 0; i < keys.Length; i++)
                _set[keys[i]] = vals[i];
        }
        string[] det = Opt("det", "5,5").Split(','), mA = Opt("mA", "250,250").Split(',');
        _seg = new int[] { 0, 0, int.Parse(det[0]), int.Parse(det[1]), int.Parse(mA[0]), int.Parse(mA[1]) };
    }

    static void Serve(Stream input)
    {
        StringBuilder line = new StringBuilder();
        int b;
        while ((b = input.ReadByte()) >= 0)
        {
            if (b == '\r')
            {
                foreach (string reply in Answer(line.ToString()))
                {
                    byte[] bytes = Encoding.ASCII.GetBytes(reply + "\r\n");
                    _out.Write(bytes, 0, bytes.Length);
                }
                _out.Flush();
                line.Length = 0;
            }
            else if (b != '\n')
                line.Append((char)b);
        }
    }

    static IEnumerable<string> Answer(string cmd)
    {
        List<string> r = new List<string>();
        string[] t = cmd.Split(',');
        string name = t[0];
        if (name == "LOGIN" || name == "login")
        {
            _loggedIn = t.Length > 1 && t[1] == (_pw.Length == 0 ? "SOLRILIN" : _pw);
            r.Add(_loggedIn ? "OK" : "E,06");
            return r;
        }
        if (!_loggedIn)
        {
            r.Add("E,06");
            return r;
        }
        string error = null;
        switch (name)
        {
        case "SN":
            if (t.Length > 1) _sn = t[1]; else r.Add("=SN," + _sn);
            break;
        case "VER":
            r.Add("=VER," + _model + ":" + _ver);
            break;
        case "PWD":
            _pw = t.Length > 1 ? t[1] : "";
            break;
        case "INIT":
            Defaults();
            break;
        case "SEG":
            if (t.Length > 2 && IsRack)
            {
                _seg[0] = int.Parse(t[1]);
                _seg[1] = int.Parse(t[2]);
            }
            else if (IsRack)
                r.Add("=SEG," + string.Join(",", Array.ConvertAll(_seg, v => v.ToString())));
            else
                error = "E,01";
            break;
        case "CAL":
            if (!IsRack)
                error = "E,01";
            else if (t.Length > 1)
            {
                if (Opt("power", "1") == "0")
                    error = "E,20";
                else
                    _calStart = DateTime.Now;
            }
            else if (DateTime.Now - _calStart < TimeSpan.FromSeconds(3))
                r.Add("=CAL");
            else
            {
                // Each bank's ten clock counts rise steadily when it detects the expected segments.
                StringBuilder cal = new StringBuilder("=CAL");
                for (int i = 0; i < 10; i++)
                    for (int bank = 0; bank < 2; bank++)
                        cal.Append(',').Append(_seg[2 + bank] == _seg[bank] ? 20 + 30 * i : 5);
                r.Add(cal.ToString());
            }
            break;
        case "RIR":
            if (!IsRoom)
                error = "E,01";
            else foreach (string m in Opt("team", "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                r.Add("=RIR," + m.Replace(':', ','));
            break;
        case "INV":
            if (IsRack || IsRoom)
                error = "E,01";
            else foreach (string m in Opt("tags", "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                r.Add("=INV," + m.Replace(':', ','));
            break;
        case "BATT":
            if (!_set.ContainsKey(name))
                error = "E,01";
            else if (t.Length > 1)
                _set[name] = t[1];
            else
                r.Add("=BATT," + Opt("batt", "30") + "," + _set[name]);
            break;
        case "BOOTM":
        case "bootm":
            _bootMode = true;
            break;
        case "EAPP":
            for (int i = 0; i < _flash.Length; i++)
                _flash[i] = 0xFF;
            break;
        case "PROG":
            int addr = Convert.ToInt32(t[1], 16), count = Convert.ToInt32(t[2], 16);
            if (!_bootMode || addr < FlashStart || addr + count > FlashEnd || t[3].Length != count * 2)
                error = "E,01";
            else for (int i = 0; i < count; i++)
                if (addr + i != Convert.ToInt32(Opt("stuck", "0"), 16))
                    _flash[addr - FlashStart + i] = Convert.ToByte(t[3].Substring(i * 2, 2), 16);
            break;
        case "CHKAPP":
            int sum = 0;
            foreach (byte v in _flash)
                sum += v;
            r.Add("=CHKAPP," + (sum & 0xFFFF).ToString("X4"));
            break;
        case "RUNAPP":
            _bootMode = false;
            _loggedIn = false;
            break;
        default:
            if (!_set.ContainsKey(name))
                error = "E,01";
            else if (t.Length > 1)
                _set[name] = t[1];
            else
                r.Add("=" + name + "," + _set[name]);
            break;
        }
        r.Add(error ?? "OK");
        SaveState();
        return r;
    }

    static void SaveState()
    {
        StringBuilder s = new StringBuilder();
        s.AppendFormat("SN={0}\nPWD={1}\nVER={2}\nSEG={3},{4}\n", _sn, _pw, _ver, _seg[0], _seg[1]);
        foreach (KeyValuePair<string, string> kv in _set)
            s.AppendFormat("{0}={1}\n", kv.Key, kv.Value);
        int sum = 0;
        foreach (byte v in _flash)
            sum += v;
        s.AppendFormat("FLASHSUM={0:X4}\n", sum & 0xFFFF);
        File.WriteAllText(_port + ".state.tmp", s.ToString());
        File.Copy(_port + ".state.tmp", _port + ".state", true);
    }
}
