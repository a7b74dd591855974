// Stand-in for the game's PHP high-score server: serves http://127.0.0.1:PORT/ until stopped, in memory.
//   addscore.php?name=N&score=S&hash=H   keeps S as N's score (N may be empty; a post without it is refused)
//   display.php                          the ten best as "name\tscore\n" lines, best first
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

public static class ScoreServer
{
    public static void Main(string[] args)
    {
        var listener = Listen(int.Parse(args[0]));
        Console.WriteLine("score server on " + listener.Prefixes.First());
        Serve(listener);
    }

    public static HttpListener Listen(int port)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        return listener;
    }

    public static void Serve(HttpListener listener)
    {
        var scores = new Dictionary<string, int>();
        while (true)
        {
            var context = listener.GetContext();
            var query = context.Request.QueryString;
            string page = context.Request.Url.AbsolutePath.TrimStart('/'), answer = "";
            Console.WriteLine(page + " " + context.Request.Url.Query);
            if (page == "addscore.php" && query["name"] != null && int.TryParse(query["score"], out int score))
                scores[query["name"]] = score;
            else if (page == "display.php")
                answer = string.Concat(scores.OrderByDescending(s => s.Value).Take(10).Select(s => s.Key + "\t" + s.Value + "\n"));
            else
                context.Response.StatusCode = page == "addscore.php" ? 400 : 404;
            var body = Encoding.UTF8.GetBytes(answer);
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
