// The base of every test: a fresh world on an empty data folder, driven through the host's command runner.
using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    protected CommandRunner runner;

    /// <summary>Starts the game as `--data dataDir --scene scene [--gate gate] --platform platform --seed 1` would.</summary>
    protected void Start(string scene = "Logo", int gate = -1, RuntimePlatform platform = RuntimePlatform.Android)
    {
        runner = new CommandRunner(new HostOptions { DataDir = dataDir, Scene = scene, Gate = gate, Platform = platform, Seed = 1 });
    }

    /// <summary>Runs the commands; returns what they printed. A host error fails the test.</summary>
    protected string Run(params string[] lines)
    {
        string all = "";
        foreach (string line in lines)
        {
            string printed = runner.Run(line);
            Assert.DoesNotContain("error:", printed);
            Assert.False(printed.Contains("Exception:"), printed);
            all += printed;
        }
        return all;
    }

    /// <summary>Saves a PlayerPrefs value as an earlier launch would have left it; the next Start reads it.</summary>
    protected void Saved(string key, int value)
    {
        if (runner == null) Start();
        PlayerPrefs.SetInt(key, value);
    }

    /// <summary>Starts gate N in the LoveMachine scene (past gate 0 with the tutorial done, as a returning
    /// player has it) and waits until its input opens (the play stage).</summary>
    protected GateControl StartGate(int gate)
    {
        if (gate != 0) Saved(GameManager.GUIDE_FIRST, 1);
        Start("LoveMachine", gate);
        Run("wait 19");
        GateControl gateControl = GameObject.FindObjectOfType<GateControl>();
        Assert.True(gateControl.isCanClick);
        return gateControl;
    }

    /// <summary>The level cell (x, y) of the current gate's grid.</summary>
    protected static int Cell(GateControl gateControl, int x, int y)
    {
        return gateControl.gridArrray[x + 13, y + 13];
    }

    /// <summary>Row y (level y 0..17) of the board as `show` prints it.</summary>
    protected string Row(int y)
    {
        string[] lines = Run("show").Replace("\r", "").Split('\n');
        return lines[Array.FindIndex(lines, l => l.StartsWith("scene=")) + 1 + y];
    }

    protected static GameObject Active(string name)
    {
        return GameObject.Find(name);
    }

    public void Dispose()
    {
        if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
    }
}
