// Each test is a fresh run of the game: the statics of the game and of the stand-ins are set back as
// a new process has them, and the run is driven through the example's commands and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    static readonly StringBuilder server = new StringBuilder();
    /// <summary>Every static of the game and the stand-ins as a new process has it; collections start empty.</summary>
    static readonly List<(FieldInfo, object)> initial;
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    /// <summary>The promo server stand-in, on a free loopback port, reached as the game's HTTP proxy.</summary>
    static GameTest()
    {
        initial = new[] { typeof(GameManagerScript), typeof(UnityEngine.Object), typeof(Commands) }
            .SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.Name.StartsWith("<") && !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToList();
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var promo = Process.Start(new ProcessStartInfo("dotnet", $"\"{typeof(PromoServer).Assembly.Location}\" {port}") { RedirectStandardOutput = true });
        promo.OutputDataReceived += (_, e) => { lock (server) server.AppendLine(e.Data); };
        promo.BeginOutputReadLine();
        AppDomain.CurrentDomain.ProcessExit += (_, _) => promo.Kill();
        Environment.SetEnvironmentVariable("http_proxy", $"http://127.0.0.1:{port}");
        ServerSaid("listening");
    }

    protected GameTest()
    {
        foreach (var (field, value) in initial)
            field.SetValue(null, value is IEnumerable && !(value is string) ? Activator.CreateInstance(value.GetType()) : value);
        Console.SetOut(output);
    }

    public void Dispose() => Console.SetOut(console);

    protected static bool ServerSaid(string text)
    {
        for (int i = 0; i < 40; i++, Thread.Sleep(50))
            lock (server) if (server.ToString().Contains(text)) return true;
        return false;
    }

    protected static void Launch() => Commands.Start();

    /// <summary>From the menu: choose the car, then the level, with the levels up to it open.</summary>
    protected static void Play(int level, int car = 1)
    {
        if (level > 1) PlayerPrefs.SetInt("UnlockLevels", level);
        Launch();
        Do($"tap Menu OnCarSelect {car}", $"tap Menu OnLevelSelect {level}");
    }

    protected static void Do(params string[] lines)
    {
        foreach (var line in lines) Commands.Run(line);
    }

    protected static GameObject Obj(string name) => Commands.Find(name);
    protected static bool Shown(string name) => Obj(name).activeInHierarchy;
    protected static float Fill(string name) => Obj(name).GetComponent<Image>().fillAmount;
    protected static string Clip(string name) => Obj(name).GetComponent<Animation>().playing;
    protected static bool Kinematic(string name) => Obj(name).GetComponent<Rigidbody>().isKinematic;
    protected static T Script<T>(string name) => Obj(name).GetComponent<T>();
}
