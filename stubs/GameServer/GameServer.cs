// Stand-in for the game's server, on this machine only: answers MyHttp's calls (cs, mails,
// notice, ad, cdk) from a JSON file; a redeem code is granted once per player, across restarts
// (the used pairs are kept in a file).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using LitJson;

public class GameServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly JsonData data;
    readonly HashSet<string> used = new HashSet<string>();
    readonly string usedFile;

    /// <summary>Serves the file's data at the address (e.g. http://127.0.0.1:18086/); the
    /// player-and-code pairs already granted are read from and added to usedFile.</summary>
    public GameServer(string address, string dataFile, string usedFile)
    {
        data = JsonMapper.ToObject(File.ReadAllText(dataFile));
        this.usedFile = usedFile;
        if (File.Exists(usedFile)) used.UnionWith(File.ReadAllLines(usedFile));
        listener.Prefixes.Add(address);
        listener.Start();
        Task.Run(Serve);
    }

    public static string DefaultData => Path.Combine(AppContext.BaseDirectory, "GameServer.json");

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            string body;
            lock (used) body = Answer(ctx.Request.Url.AbsolutePath.Trim('/'), ctx.Request.QueryString["uid"] ?? "", ctx.Request.QueryString["code"] ?? "");
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = body == null ? 404 : 200;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            await ctx.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }

    string Answer(string path, string uid, string code)
    {
        switch (path)
        {
            case "cs":
                var cs = data["cs"];
                cs["severTime"] = DateTime.Now.ToString("MM/dd/yyyy");
                return cs.ToJson();
            case "mails": return data["mails"].ToJson();
            case "notice": return data["notice"].ToJson();
            case "ad": return data["ad"].ToJson();
            case "cdk":
                var codes = data["cdk"];
                if (!codes.ContainsKey(code)) return "{\"ok\":false,\"msg\":\"兑换码无效\"}";
                string pair = uid + "\t" + code;
                if (!used.Add(pair)) return "{\"ok\":false,\"msg\":\"兑换码已使用\"}";
                File.AppendAllLines(usedFile, new[] { pair });
                var r = codes[code];
                return "{\"ok\":true,\"type\":" + r["type"].ToJson() + ",\"num\":" + r["num"].ToJson() + "}";
        }
        return "{}";
    }

    public void Dispose()
    {
        if (listener.IsListening) listener.Stop();
        listener.Close();
    }
}
