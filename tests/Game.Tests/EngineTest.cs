// Base of every test: a fresh stand-in engine, the example's scenes registered, and a save
// folder of its own. Tests share the engine's static state, so they never run in parallel.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest : IDisposable
{
    protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "rima-tests-" + Guid.NewGuid().ToString("N"));

    protected EngineTest()
    {
        Host.Reset();
        Application.persistentDataPath = SaveFolder;
        Scenes.Register();
    }

    public void Dispose()
    {
        Host.Reset();
        if (Directory.Exists(SaveFolder)) Directory.Delete(SaveFolder, true);
    }
}
