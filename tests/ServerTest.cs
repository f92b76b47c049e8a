/*
 * Gives server-backed tests a fresh Python stub server for each test, plus helpers that talk to it
 * directly. The constructor finds the solution root, picks a free loopback port, starts the stub
 * on it and points UNITY_PROXY there, and Dispose kills the stub. NewPlayer, StorePlayer, Upload,
 * Mark and Listed all go through Post, while SentLine swaps the proxy for a silent listener to
 * capture what is sent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>Starts stubs/server on a free loopback port for each test and points UNITY_PROXY at it.</summary>
public abstract class ServerTest : HostTest, IDisposable
{
    readonly Process server;

    protected ServerTest()
    {
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "QQZC.slnx"))) root = Path.GetDirectoryName(root);
        // Binding to port 0 lets the OS choose a free port. The listener is then stopped so the
        // stub can bind that same port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
        listener.Stop();
        var start = new ProcessStartInfo("python3") { RedirectStandardOutput = true };
        foreach (var arg in new[] { Path.Combine(root, "stubs/server/server.py"), "--port", port, "--notice", "欢迎" }) start.ArgumentList.Add(arg);
        server = Process.Start(start);
        // Blocks until the stub writes its first line of output, so no request goes out before it
        // has printed that line.
        server.StandardOutput.ReadLine();
        Environment.SetEnvironmentVariable("UNITY_PROXY", "http://127.0.0.1:" + port);
    }

    public void Dispose()
    {
        server.Kill();
        server.WaitForExit();
    }

    /// <summary>Posts a form straight to the server, as another player's game would.</summary>
    protected static JsonElement Post(string path, params (string, string)[] fields)
    {
        var form = new Dictionary<string, string>();
        foreach (var (key, value) in fields) form[key] = value;
        var request = UnityWebRequest.Post("http://203.0.113.10" + path, form);
        request.Send();
        return JsonDocument.Parse(request.downloadHandler.text).RootElement;
    }

    protected static (string name, string id, string jym) NewPlayer(string name)
    {
        var data = Post("/QQZC/new_user.php", ("name", name)).GetProperty("data");
        // id is read with ToString, so either a JSON number or a string works. jym must be a JSON
        // string, or GetString throws.
        return (name, data.GetProperty("id").ToString(), data.GetProperty("jym").GetString());
    }

    /// <summary>Stores a registered player in PlayerPrefs, as a login leaves it.</summary>
    protected static (string name, string id, string jym) StorePlayer(string name)
    {
        var player = NewPlayer(name);
        PlayerPrefs.SetString("user_name", player.name);
        PlayerPrefs.SetString("user_id", player.id);
        PlayerPrefs.SetString("user_jym", player.jym);
        return player;
    }

    protected static void Upload((string name, string id, string jym) player, string level, string title = "")
    {
        var data = RunTests.LevelJson;
        // The checksum is the uppercase hex MD5 of the UTF-8 level JSON, sent as mm beside the
        // data.
        var md5 = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(data)));
        Post("/QQZC/upload_map.php", ("una", player.name), ("jym", player.jym), ("mname", level), ("title", title), ("data", data), ("mm", md5));
    }

    protected static void Mark((string name, string id, string jym) player, string level, string time) =>
        Post("/game/upload_mark.php", ("mn", level), ("un", player.name), ("uj", player.jym), ("ti", time));

    /// <summary>Runs the commands with UNITY_PROXY pointed at a listener that takes one request and
    /// answers nothing, as on a network where others can read what is sent; returns its request line.</summary>
    protected static string SentLine(params string[] commands)
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // This replaces the stub's address for the rest of the test, so later requests made
        // through UNITY_PROXY reach this listener instead.
        Environment.SetEnvironmentVariable("UNITY_PROXY", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        // Only the first line of one connection is read and nothing is written back. If nothing
        // connected, stopping the listener makes the pending accept throw, and Result rethrows
        // that.
        var line = Task.Run(() => { using var client = listener.AcceptTcpClient(); return new StreamReader(client.GetStream()).ReadLine(); });
        Do(commands);
        listener.Stop();
        return line.Result;
    }

    protected static JsonElement Listed(int sort = 0) => Post("/QQZC/query_list.php", ("fs", sort.ToString()), ("ym", "0")).GetProperty("data");
}
