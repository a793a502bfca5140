using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What every test starts from: a fresh engine with its own PlayerPrefs folder, and the shipped
/// trees read as the scenes hold them.
/// </summary>
public abstract class TestHost : IDisposable
{
    protected readonly string PrefsFolder;

    protected TestHost()
    {
        PrefsFolder = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(PrefsFolder);
        PlayerPrefs.Folder = PrefsFolder;
        Engine.Reset();
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(PrefsFolder, true);
    }

    protected static TextAsset Tree(string name)
    {
        string path = Path.Combine(AppContext.BaseDirectory, "Trees", name + ".xml");
        return new TextAsset(File.ReadAllText(path)) { name = name };
    }

    protected static TextAsset TreeXml(string name, string body)
    {
        return new TextAsset("<Node xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" " + body + "</Node>") { name = name };
    }
}
