/*
 * Checks the news client against a server on the local address: the console connect-and-reply run,
 * the registration form and its field checks, the extra news line and the what's-new request. Sent
 * messages are confirmed by capturing console output and waiting for the server's "Received:"
 * line. Server's private static exchange field, read by reflection, is taken as a lock around
 * groups of calls, such as two sends in a row, so they run while the test holds it.
 */
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class NewsTests
{
    /// <summary>Sends, then waits for the news server to print the message it received.</summary>
    private static bool ServerReceives(string message, System.Action send)
    {
        // Console output is sent to a synchronized writer so writes from several threads cannot
        // corrupt it; the old writer is restored in finally.
        var old = System.Console.Out;
        var log = new StringWriter();
        System.Console.SetOut(TextWriter.Synchronized(log));
        try
        {
            send();
            // Waits for the server to echo the message followed by the <EOF> terminator after
            // "Received: ".
            return Scene.Until(() => log.ToString().Contains("Received: " + message + "<EOF>"));
        }
        finally { System.Console.SetOut(old); }
    }

    /// <summary>
    /// GetValue is given null because the field is static.
    /// </summary>
    private static object Exchange { get { return typeof(Server).GetField("exchange", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); } }

    [Fact]
    public void MainConnectsSendsTheConnectMessageAndPrintsTheReply()
    {
        var log = Scene.Capture(() => Assert.Equal(0, Server.Main(new string[0])));
        Assert.Contains("Socket connected to 127.0.0.1:11000", log);
        Assert.Contains("Response received :", log);
        // Pointing at another local address must print Cant connect, and Main must return within
        // 5000 ms instead of hanging.
        Server.Address = "127.0.0.2";
        try { Assert.Contains("Cant connect", Scene.Capture(() => Assert.True(Task.Run(() => Server.Main(new string[0])).Wait(5000)))); }
        finally { Server.Address = "127.0.0.1"; }
    }

    [Fact]
    public void RegistrationSendsTheFormWithTheMailConsent()
    {
        Scene.Menu();
        Scene.Find<UILabel>("Name").text = "artyom";
        Scene.Find<UILabel>("Password").text = "secret";
        Scene.Find<UILabel>("Email").text = "artyom@example.org";
        var registration = Scene.Named("Registration");
        Host.Send(registration, "Checker");
        Assert.True(Scene.Named("CheckerCanUseMail").activeSelf);
        // The form travels as fields joined by $, ending with yes for mail consent, which Checker
        // just turned on, and the <Registration> tag.
        Assert.True(ServerReceives("artyom$secret$" + GoogleAnalytics.id + "$UnityEditor$TestVersion$artyom@example.org$yes$<Registration>",
            () => Host.Send(registration, "RegisterCall")));
        // A second Checker turns the consent off again.
        Host.Send(registration, "Checker");
        Assert.False(Scene.Named("CheckerCanUseMail").activeSelf);
        Host.Send(registration, "ConfirmOrErrorSumbit");
        Assert.False(Scene.Named("RegistrationPanel").activeSelf);
    }

    [Theory]
    [InlineData("Name", "artyom", "PLEASE,ENTER VALID NAME")]
    [InlineData("Email", "artyom@example", "PLEASE,ENTER VALID EMAIL!!FUUUU")]
    [InlineData("Password", "se$cret", "PLEASE,ENTER VALID PASSWORD")]
    public void RegistrationRefusesUnchangedOrMalformedFields(string field, string value, string error)
    {
        Scene.Menu();
        Scene.Find<UILabel>("Name").text = "artyom";
        Scene.Find<UILabel>("Password").text = "secret";
        Scene.Find<UILabel>("Email").text = "artyom@example.org";
        // Name keeps its placeholder text "Name"; the other fields get malformed values, such as a
        // password containing $, which is the form's field separator.
        Scene.Find<UILabel>(field).text = field == "Name" ? "Name" : value;
        var registration = Scene.Named("Registration");
        Host.Send(registration, "RegisterCall");
        Assert.True(Scene.Named("ConfirmAndErrorDialog").activeSelf);
        Assert.Equal(error, Scene.Find<UILabel>("ConfirmAndErrorLabel").text);
        Host.Send(registration, "ConfirmOrErrorSumbit");
        Assert.False(Scene.Named("ConfirmAndErrorDialog").activeSelf);
        Assert.True(Scene.Named("RegistrationPanel").activeSelf);
        Host.Send(registration, "Cancel");
        Assert.False(Scene.Named("RegistrationPanel").activeSelf);
    }

    [Fact]
    public void NewsLineShowsThePreviousPollsAnswerWithTheAnimationForItsLength()
    {
        lock (Exchange)
        {
            // The flag is cleared before the menu starts, so the wait below sees the reply to this
            // menu's request.
            Server.recieveExtraLine = false;
            Scene.Menu();
        }
        Assert.True(Scene.Until(() => Server.recieveExtraLine));
        Assert.Equal("Line of the day", Server.ExtraLineString);
        // Ten seconds lets the label show the received line.
        Host.Run(10);
        Assert.Equal("Line of the day", Scene.Find<UILabel>("ExtraLine").text);
        var animator = Scene.Find<Animator>("ExtraLine");
        Assert.Equal("FastExtraLineAnim", animator.playing);
        // A 101-character line switches the animator from FastExtraLineAnim to ExtraLineAnim.
        Scene.Find<ExtraLine>("ExtraLine").SetExtraLine(new string('x', 101));
        Assert.Equal("ExtraLineAnim", animator.playing);
    }

    [Fact]
    public void WhatsNewAsksWithTheBuildsTagAndKeepsTheAnswer()
    {
        Server.WhatsNewString = string.Empty;
        // The what's-new request is the id followed by a build tag and the <WaitForWhatsNew>
        // command.
        Assert.True(ServerReceives(GoogleAnalytics.id + "<RUFTP><WaitForWhatsNew>", WhatsNewServer.WhatsNewCall));
        Assert.True(Scene.Until(() => Server.WhatsNewString == "New in this version"));
        // Both sends happen while the lock is held, and the server must receive the first one.
        Assert.True(ServerReceives("first", () => { lock (Exchange) { Server.SendMsgToServer("first"); Server.SendMsgToServer("second"); } }));
        // With the polish flag set before an Android menu builds, the info request carries the
        // <POL> tag.
        try { Assert.True(ServerReceives(GoogleAnalytics.id + "<POL><WaitForInfo>", () => Scene.Menu(RuntimePlatform.Android, () => Constants.IsPolishVersion = true))); }
        finally { Constants.IsPolishVersion = false; }
    }
}
