/*
 * Base for the scene tests. Each test gets a new instance whose constructor resets the shared
 * static state. Start then seeds coins and exp and launches the scene, and Run, Get, Active and
 * Count read back what the commands did. Parallel runs are turned off for the assembly because
 * this state is static and shared between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh scene of example/ for each test, its PlayerPrefs in a temporary folder, driven by typed commands.
/// </summary>
public abstract class SceneTest : IDisposable
{
    /// <summary>
    /// One server on the loopback address starts once per test process and is shared by every test;
    /// the constructor points RTDebug at the same address.
    /// </summary>
    static readonly GameServer server;
    static SceneTest() { server = new GameServer("127.0.0.1"); }
    protected readonly Runner game = new Runner();
    /// <summary>
    /// Receives the Runner's output.
    /// </summary>
    protected readonly StringWriter shown = new StringWriter();
    /// <summary>
    /// Every message logged during this test, in order; Count matches whole messages only.
    /// </summary>
    protected readonly List<string> logs = new List<string>();

    protected SceneTest()
    {
        RTDebug.serverAddress = "127.0.0.1";
        // A new temporary folder per test keeps saved data from earlier tests out.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        // The settings a fresh process starts with.
        Setting.isMusic = Setting.isSound = true;
        PlayerPrefs.DeleteAll();
        // By default purchases do not pay and Unity Ads has ads; tests flip these to reach the
        // other branches.
        Store.pays = false;
        Advertisement.hasAds = true;
        game.Out = shown;
        // Subscribed per instance and removed in Dispose, so messages from later tests do not land
        // in this list.
        Application.logMessageReceived += OnLog;
    }

    void OnLog(string message, string stackTrace, LogType type) { logs.Add(message); }

    public void Dispose() { Application.logMessageReceived -= OnLog; }

    // Builds the scene, and waits out the title's fade.
    protected void Start(int coins = 0, int exp = 0)
    {
        // Only coin and exp are written here, so other keys a test sets before Start stay as set,
        // and game.Start reads them all when it builds the scene.
        PlayerPrefs.SetInt("coin", coins);
        PlayerPrefs.SetInt("exp", exp);
        game.Start();
        Run("wait 1.2");
    }

    protected void Run(params string[] commands)
    {
        foreach (string c in commands) game.Execute(c);
    }

    protected GameObject Obj(string path) { return game.Find(path); }
    /// <summary>
    /// Finds the object by path, then takes its component of type T.
    /// </summary>
    protected T Get<T>(string path) { return Obj(path).GetComponent<T>(); }
    protected bool Active(string path) { return Obj(path).activeInHierarchy; }
    protected int Coins { get { return DataManager.instance.cData.coin; } }
    protected int Count(string log) { return logs.Count(l => l == log); }
}
