using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// A started game: player/ run as its own process with its own save folder, driven by the player's typed commands.
/// Each Play is one run of the game, from the start to the end of the script; the save stays for the next run.
/// </summary>
public sealed class Game : IDisposable
{
    /// <summary>
    /// Swaps the tests folder segment for player in the test binary's own folder, so a build under
    /// .../tests/bin/Debug/net8.0/ runs .../player/bin/Debug/net8.0/player.dll. The build layout of
    /// the two must match; Replace changes every such segment.
    /// </summary>
    private static readonly string PlayerDll = Path.Combine(AppContext.BaseDirectory.Replace(
        Path.DirectorySeparatorChar + "tests" + Path.DirectorySeparatorChar, Path.DirectorySeparatorChar + "player" + Path.DirectorySeparatorChar), "player.dll");

    /// <summary>
    /// A fresh GUID per Game (format N: 32 hex digits, no dashes), so tests running in parallel
    /// never share a save. The folder is not created here; a game that starts without one is
    /// expected to make it.
    /// </summary>
    public readonly string DataDir = Path.Combine(Path.GetTempPath(), "baijia-test-" + Guid.NewGuid().ToString("N"));

    /// <summary>Environment of the next runs (e.g. AD_NETWORK_FAIL for the ad network stand-in).</summary>
    public readonly Dictionary<string, string> Environment = new Dictionary<string, string>();

    /// <summary>What the game logged in the last run (Debug.Log goes to standard error).</summary>
    public string Log { get; private set; }

    /// <summary>Runs the game through the commands, one a line (and `sleep SECONDS`); returns what the player printed.</summary>
    public string Play(params string[] commands)
    {
        // All three streams are redirected. Output and error are read as UTF-8 because the screens
        // and logs hold Chinese text.
        var start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            StandardOutputEncoding = System.Text.Encoding.UTF8,
            StandardErrorEncoding = System.Text.Encoding.UTF8,
        };
        start.ArgumentList.Add(PlayerDll);
        start.ArgumentList.Add("--data");
        start.ArgumentList.Add(DataDir);
        // The environment is copied at each start, so a change made between two Play calls only
        // affects the later run.
        foreach (var kv in Environment) start.Environment[kv.Key] = kv.Value;
        using var process = Process.Start(start);
        // Both pipes are drained asynchronously before any command is written. If one fills while
        // commands are still being written, the game blocks and the 120 s wait below fails.
        var error = process.StandardError.ReadToEndAsync();
        var output = process.StandardOutput.ReadToEndAsync();
        // No byte order mark, or the first command would begin with one. Disposing the writer
        // closes stdin, which is how the game learns the script has ended.
        using (var input = new StreamWriter(process.StandardInput.BaseStream, new System.Text.UTF8Encoding(false)))
        {
            foreach (string c in commands)
            {
                // sleep SECONDS: real time passes while the game waits for its next command (the real clock it reads moves on)
                if (c.StartsWith("sleep ")) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(double.Parse(c.Substring(6), System.Globalization.CultureInfo.InvariantCulture)));
                else input.WriteLine(c);
                // Flushed after every line, sleeps included, so each command is already with the
                // game before real time starts passing.
                input.Flush();
            }
        }
        // 120000 ms is two minutes for the whole script.
        Assert.True(process.WaitForExit(120000), "the game did not end");
        Log = error.Result;
        // Any exception the game logged fails the run, even when the asserts on the output would
        // pass.
        Assert.DoesNotContain("[exception]", Log);
        return output.Result;
    }

    /// <summary>The text of the Text at the path in a show output.</summary>
    public static string TextOf(string screen, string path)
    {
        // Only the first matching line counts. The text ends at its first quote, so a multi-line
        // text or one holding a quote comes back cut short.
        string line = screen.Split('\n').FirstOrDefault(l => l.StartsWith(path + " text=\""));
        Assert.True(line != null, "no text at " + path + " in:\n" + screen);
        // 7 is the length of ` text="`.
        int start = line.IndexOf(" text=\"") + 7;
        return line.Substring(start, line.IndexOf('"', start) - start);
    }

    /// <summary>The saved PlayerPrefs, to read or to change between runs.</summary>
    public JsonObject Prefs
    {
        // Throws if the game has not yet written PlayerPrefs.json.
        get => JsonNode.Parse(File.ReadAllText(Path.Combine(DataDir, "PlayerPrefs.json"))).AsObject();
        // Replaces the whole file. Keys left out of the object are gone from the save.
        set => File.WriteAllText(Path.Combine(DataDir, "PlayerPrefs.json"), value.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
    }

    public void Dispose()
    {
        // Deletes the save folder with everything the runs wrote. A game that was never started
        // has no folder to delete.
        if (Directory.Exists(DataDir)) Directory.Delete(DataDir, true);
    }
}
