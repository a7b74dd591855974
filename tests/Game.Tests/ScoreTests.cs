/*
 * Runs ScoreServer on a loopback port, posts scores to it over HTTP through WWW, and checks both
 * the list it returns and how the scores panel shows that list; with no server, the panel shows an
 * error text instead.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class ScoreTests : GameTest
{
    // The score server stand-in on a free loopback port.
    static string Serve()
    {
        // Port 0 lets the system pick a free port; the listener is stopped at once so
        // ScoreServer.Listen can bind that port.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        var listener = ScoreServer.Listen(port);
        // A background thread does not keep the test process alive once the tests finish.
        new Thread(() => ScoreServer.Serve(listener)) { IsBackground = true }.Start();
        return "http://127.0.0.1:" + port + "/";
    }

    [Fact]
    public void FinishedLevelsPostTheStarsAndTheScoresPanelListsThemBestFirst()
    {
        var url = Serve();
        // Three scores are posted before the game, one of them with an empty name.
        new WWW(url + "addscore.php?name=bob&score=2&hash=x");
        new WWW(url + "addscore.php?name=cy&score=9&hash=x");
        new WWW(url + "addscore.php?name=&score=1&hash=x");
        Scenes.ScoresUrl = url;
        PlayerPrefs.SetString("PlayerName", "ann");
        Load(2);
        SolveLevel2();
        // One name and score per line, tab-separated, highest first; ann's 3 comes from solving
        // level 2 under the saved name.
        Assert.Equal("cy\t9\nann\t3\nbob\t2\n\t1\n", new WWW(url + "display.php?").text);
        Load(5);
        Run("press Menu", "press Scores", "wait 1");
        // With only four entries, the fifth row shows N/A and 0.
        Assert.Equal(new[] { "cy", "9", "ann", "3", "bob", "2", "", "1", "N/A", "0" },
            new[] { Label("Name0"), Label("Number0"), Label("Name1"), Label("Number1"), Label("Name2"), Label("Number2"), Label("Name3"), Label("Number3"), Label("Name4"), Label("Number4") });
        // ann ranks 2., behind cy.
        Assert.Equal(new[] { "2.", "ann", "3" }, new[] { Label("RankEntryYou"), Label("NameEntryYou"), Label("NumberEntryYou") });
    }

    [Fact]
    public void TheScoresPanelSaysSoWhenTheServerCannotBeReached()
    {
        // No ScoresUrl is set here, and the panel fills its name labels, checked at Name0 and
        // Name9, with the error text.
        Program.Start();
        Run("press Menu", "press Scores", "wait 1");
        Assert.Equal("Can't Load Scores", Label("Name0"));
        Assert.Equal("Can't Load Scores", Label("Name9"));
    }
}
