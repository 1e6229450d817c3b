using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Player;
using SocketIO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Casino.Tests
{
    /// <summary>
    /// The program as the player starts it (scene 0 from the player's builders, the stand-in engine's loop),
    /// driven by the test: the clock runs at once, and server messages are handed in where SocketHandler
    /// receives them. Nothing listens at the default address, so what the client sends is only recorded.
    /// </summary>
    public sealed class Client
    {
        public const string Nowhere = "ws://127.0.0.1:9/socket.io/?EIO=4&transport=websocket";
        public readonly List<JSONObject> Sent = new List<JSONObject>();

        public Client(string url = Nowhere)
        {
            // Host and the scene singletons are static, hence the Reset here and no parallel tests
            // in this assembly.
            Host.Reset();
            FunGameScene.ServerUrl = url;
            Scenes.Register();
            Host.Load(0);
            Host.Run(0.1f);
            // Set after the first 0.1 s, so emits during scene 0's start are not recorded; only
            // "req" events go into Sent.
            SocketHandler.Inst.socket.onEmit = (ev, data) => { if (ev == "req") Sent.Add(data); };
        }

        /// <summary>A server message, as SocketHandler receives it on "res".</summary>
        public void Receive(string json)
        {
            SocketHandler.Inst.TestResponse(new SocketIOEvent("res", new JSONObject(json)));
            Host.Run(0.05f);
        }

        /// <summary>
        /// extra is spliced raw ahead of data, so it must start with a comma.
        /// </summary>
        public void Receive(string en, string data, string extra = "") => Receive("{\"en\":\"" + en + "\",\"err\":false,\"msg\":\"\"" + extra + ",\"data\":" + data + "}");

        public void Run(float seconds) => Host.Run(seconds);

        /// <summary>Runs frames in real time, for a real server's answers, until the condition holds.</summary>
        public bool WaitFor(Func<bool> condition, float seconds = 10)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed.TotalSeconds > seconds) return false;
                Thread.Sleep(10);
                // One 0.01 s frame per 10 ms sleep keeps game time near the real clock.
                Host.Frame(0.01f);
            }
            return true;
        }

        public void Do(string command)
        {
            // Even a zero wait runs at least 0.02 s, so the command's frame takes effect.
            foreach (var wait in Program.Run(command)) Host.Run(Math.Max(wait, 0.02f));
        }

        /// <summary>
        /// Takes the first "name: value" line of Show(); null when the name isn't shown.
        /// </summary>
        public string Text(string name) => Program.Show().Split(Environment.NewLine).Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2)).FirstOrDefault();

        /// <summary>The data of the last request sent with that event name, or null.</summary>
        public JSONObject Request(string en) => Sent.LastOrDefault(s => s.GetField("en").ToString() == "\"" + en + "\"")?.GetField("data");

        public void Login(string name = "Asha", double chips = 10000)
        {
            Receive("AppLunchDetails", "{\"_id\":\"U1\",\"user_name\":\"" + name + "\",\"chips\":" + chips + ",\"game_winning\":0,\"table_id\":\"\",\"rejoin\":false}");
        }
    }

    /// <summary>The server stand-in (node stubs/server/server.js) on a port of its own, for as long as the test runs.</summary>
    public sealed class Server : IDisposable
    {
        public const int Port = 3199;
        public const string Url = "ws://127.0.0.1:3199/socket.io/?EIO=4&transport=websocket";
        readonly Process node;

        public Server()
        {
            var root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Casino.sln"))) root = Path.GetDirectoryName(root);
            var start = new ProcessStartInfo("node", "server.js") { WorkingDirectory = Path.Combine(root, "stubs", "server"), RedirectStandardOutput = true };
            start.Environment["PORT"] = Port.ToString();
            node = Process.Start(start);
            // Blocks until the server prints its first line, which is taken to mean it accepts
            // connections.
            node.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            // Waits for the exit so the port is free for the next Server.
            node.Kill();
            node.WaitForExit();
        }
    }
}
