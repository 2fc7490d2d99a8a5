using System.Collections.Generic;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays commands through the example host, as a player would, and keeps what it prints.
public class Play
{
    public readonly List<string> Lines = new List<string>();
    readonly Host host;

    public Play(params string[] commands) : this(false, commands) { }

    public Play(bool contactUs, params string[] commands)
    {
        host = new Host(Lines.Add, contactUs);
        Do(commands);
    }

    public int Count(string line) { return Lines.Count(l => l == line); }

    public Play Do(params string[] commands)
    {
        foreach (string c in commands) host.Execute(c);
        return this;
    }

    // The line that a `pref` or `show` command printed last for that name.
    public string Last(string prefix) { return Lines.LastOrDefault(l => l.StartsWith(prefix)); }
    public string Pref(string key) { Do("pref " + key); return Last(key + "=").Substring(key.Length + 1); }
    public int Int(string key) { string v = Pref(key); return v == "" ? 0 : int.Parse(v); }
    public string Show(string name) { Do("show " + name); return Last(name + " "); }
    public bool Printed(string text) { return Lines.Any(l => l.Contains(text)); }
}
