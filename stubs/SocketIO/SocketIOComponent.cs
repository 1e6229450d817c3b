// Replaces the Unity asset library SocketIO (SocketIOComponent, SocketIOEvent), handing on to the
// SocketIOClient NuGet package. Server events are queued and handed to the handlers on the main thread,
// during Update, as the asset does; "open", "close" and "error" come the same way.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using SocketIOClient;
using SocketIOClient.Common;
using UnityEngine;

namespace SocketIO
{
    public class SocketIOEvent
    {
        public string name;
        public JSONObject data;

        public SocketIOEvent(string name, JSONObject data = null)
        {
            this.name = name;
            this.data = data;
        }

        public override string ToString() => "[SocketIOEvent: name=" + name + ", data=" + data + "]";
    }

    public class SocketIOComponent : MonoBehaviour
    {
        public string url;
        public string sid;
        /// <summary>Each event as it is emitted, for the host to watch (the tests read what the client sends).</summary>
        public Action<string, JSONObject> onEmit;

        readonly Dictionary<string, List<Action<SocketIOEvent>>> handlers = new Dictionary<string, List<Action<SocketIOEvent>>>();
        readonly ConcurrentQueue<SocketIOEvent> received = new ConcurrentQueue<SocketIOEvent>();
        SocketIOClient.SocketIO client;
        Uri server;
        SocketIOOptions options;

        // url is ws://host:port/socket.io/?EIO=4&transport=websocket
        public void SetUpWS()
        {
            var u = new Uri(url);
            server = new Uri("http://" + u.Authority);
            // Reconnection is off, so after a drop the link stays down until Connect runs again,
            // whereas the SocketIO asset's component keeps trying to reconnect by itself.
            options = new SocketIOOptions
            {
                Path = u.AbsolutePath.TrimEnd('/'),
                EIO = EngineIO.V4,
                Transport = TransportProtocol.WebSocket,
                Reconnection = false,
                ConnectionTimeout = TimeSpan.FromSeconds(5),
            };
        }

        public void On(string ev, Action<SocketIOEvent> callback)
        {
            if (!handlers.TryGetValue(ev, out var list)) handlers[ev] = list = new List<Action<SocketIOEvent>>();
            list.Add(callback);
        }

        public void Connect()
        {
            client?.Dispose();
            var current = client = new SocketIOClient.SocketIO(server, options);
            void Raise(SocketIOEvent e) { if (client == current) received.Enqueue(e); }
            current.OnConnected += (s, e) => { sid = current.Id; Raise(new SocketIOEvent("open")); };
            current.OnDisconnected += (s, reason) => Raise(new SocketIOEvent("close"));
            current.OnError += (s, error) => Raise(new SocketIOEvent("error"));
            current.OnAny((name, ctx) =>
            {
                var args = JArray.Parse(ctx.RawText);
                Raise(new SocketIOEvent(name, new JSONObject(args.Count > 1 ? args[1].ToString() : "{}")));
                return Task.CompletedTask;
            });
            current.ConnectAsync().ContinueWith(t => { if (t.IsFaulted) Raise(new SocketIOEvent("error")); });
        }

        public void Emit(string ev, JSONObject data)
        {
            onEmit?.Invoke(ev, data);
            if (client != null && client.Connected)
                client.EmitAsync(ev, new object[] { JsonDocument.Parse(data.ToString()).RootElement });
        }

        public void Close()
        {
            var old = client;
            client = null;
            if (old == null) return;
            old.DisconnectAsync().ContinueWith(t => old.Dispose());
            received.Enqueue(new SocketIOEvent("close"));
        }

        void Update()
        {
            while (received.TryDequeue(out var e))
                if (handlers.TryGetValue(e.name, out var list))
                    foreach (var handler in list.ToArray())
                        try { handler(e); }
                        catch (Exception ex) { Debug.Log(ex); }
        }

        void OnDestroy()
        {
            client?.Dispose();
            client = null;
        }
    }
}
