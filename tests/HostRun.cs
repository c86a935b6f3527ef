// Runs the start (host/) as a player would: a fresh process with its own save folder, fed lines on standard input.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

static class HostRun
{
    public sealed class Result
    {
        public string Log;
        public string DataPath;
        public bool Has(string text) => Log.Contains(text);
        public int Count(string text) => Log.Split('\n').Count(l => l.Contains(text));
        public SaveGameData Save() => (SaveGameData)Weldenex.SaveGameHelper.LoadGame(Path.Combine(DataPath, "SaveGameData"));
    }

    public static string NewDataPath() => Directory.CreateTempSubdirectory("bugs-test-").FullName;

    // A save written by an earlier run of the game, put in the data dir before the host starts.
    public static string WithSave(Action<SaveGameData> set, string dir = null)
    {
        dir ??= NewDataPath();
        var data = new SaveGameData();
        set(data);
        Weldenex.SaveGameHelper.SaveGame(data, Path.Combine(dir, "SaveGameData"));
        return dir;
    }

    // Remote config published to the run (FIREBASE_REMOTE_CONFIG): a JSON file of key to value, kept in the data dir.
    public static (string, string) RemoteConfig(string dir, string json)
    {
        var file = Path.Combine(dir, "remote.json");
        File.WriteAllText(file, json);
        return ("FIREBASE_REMOTE_CONFIG", file);
    }

    public static Result Run(string input, string dataPath = null, params (string, string)[] env) => Run(input, dataPath, null, env);

    // As Run, the host starting in the scene named (the first of the build where null).
    public static Result Run(string input, string dataPath, string scene, params (string, string)[] env)
    {
        dataPath ??= NewDataPath();
        var host = Path.Combine(AppContext.BaseDirectory, "Host.dll");
        var psi = new ProcessStartInfo("dotnet", "\"" + host + "\"" + (scene == null ? "" : " " + scene))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
            WorkingDirectory = dataPath
        };
        psi.Environment["UNITY_PERSISTENT_DATA_PATH"] = dataPath;
        psi.Environment["FIREBASE_STORAGE_DIR"] = Path.Combine(dataPath, "storage");
        foreach (var (k, v) in env) psi.Environment[k] = v;
        using var p = Process.Start(psi);
        var err = p.StandardError.ReadToEndAsync();
        p.StandardInput.Write(input);
        p.StandardInput.Close();
        var log = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return new Result { Log = log + err.Result, DataPath = dataPath };
    }
}
