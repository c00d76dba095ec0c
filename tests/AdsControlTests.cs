/*
 * Runs the built example as its own process for each test, types commands on its input and checks
 * the lines the stubs print for pref writes, plug-in calls, draws and clicks. Each run starts with
 * empty prefs and game time at zero, so a test sets every pref it relies on in its own input. The
 * assertions match exact text, so the stubs' output formats and the click coordinates tie these
 * tests to the screen layout.
 */
using System;
using System.Diagnostics;
using Xunit;

public class AdsControlTests
{
    // gameover comes after the first frame, whose Start clears it; the click opens the offer screen.
    const string Offer = "frame\ngameover\nclick 100 600\n", Store = "open https://play.google.com/store";

    // Runs the built program as a user does: one process a run, commands typed on its input.
    static string Run(string input, string size = "")
    {
        // When size is given, it is passed as the width and height arguments; the empty default
        // leaves the program at 1024 by 768.
        using var p = Process.Start(new ProcessStartInfo("dotnet", "AdsControl.dll " + size)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = AppContext.BaseDirectory
        });
        p.StandardInput.Write(input);
        // Closing the input ends the program's read loop, and reading to the end then waits for
        // the program to finish.
        p.StandardInput.Close();
        return p.StandardOutput.ReadToEnd();
    }

    /// <summary>
    /// Split gives one more piece than there are matches: "a,b,a" split on "a" gives three pieces,
    /// so the count is 2.
    /// </summary>
    static int Count(string output, string part) => output.Split(part).Length - 1;

    [Fact]
    public void OneControllerForTheGame()
    {
        var o = Run("scene\nvideo watched\n");
        Assert.Equal(1, Count(o, "session started"));
        Assert.Equal(1, Count(o, "powerupgradedone = 3"));
    }

    [Fact]
    public void SessionStart() =>
        Assert.Contains("pref userrated = 0\nsession started YOUR_APPTRACKER_API_KEY\n", Run("frame\n"));

    [Fact]
    public void InterstitialOnRequest()
    {
        var o = Run("pref displayads 1\nframe\nframe\n");
        Assert.Contains("pref destroycontrol = 1\nbanner destroyed\ninterstitial shown\npref displayads = 0\n", o);
        Assert.Equal(1, Count(o, "interstitial"));
    }

    [Fact]
    public void RewardedVideo() =>
        Assert.Matches("(?s)clicked\nmodule loaded video\n.*pref powerupgradedone = 3", Run(Offer + "click 600 450\nvideo watched\n"));

    [Fact]
    public void OfferScreenAndCongratulationsForTwoSeconds()
    {
        var o = Run(Offer + "pref userrated 1\nclick 50 700\nwait 1\nwait 1\n");
        Assert.Matches("texture.*\nbutton backbutton.*\nbutton showvideo.*\nbutton rateus.*\nbutton shareus.*\nbutton healthstyle", o);
        Assert.Equal(2, Count(o, "label Congratulations"));
        Assert.EndsWith("Congratulations at 185.5,307.5 116.5x101.5\nbutton specilaoffer at 19,460.5 232.5x312.5\n", o);
    }

    [Fact]
    public void RateAndShare() =>
        Assert.Matches("clicked\npref userrated = 1\n" + Store + "(?s).*clicked\npref usershared = 1\n" + Store, Run(Offer + "click 850 450\nclick 350 450\n"));

    [Fact]
    public void HealthButton()
    {
        Assert.Contains("clicked\npref powerupgradedone = 1\n" + Store, Run(Offer + "click 100 450\n"));
        var o = Run(Offer + "adavailable\nclick 100 450\n");
        Assert.Contains("clicked\npref upgradepower = 1\n", o);
        Assert.DoesNotContain(Store, o);
    }

    [Fact]
    public void ScreenScaling()
    {
        Assert.Contains("button showvideo at 539,382 130x161.5", Run(Offer + "frame\n"));
        // At 2048 by 1536, every value is double the one at 1024 by 768 in the offer test: 19
        // becomes 38, 460.5 becomes 921, 232.5 becomes 465 and 312.5 becomes 625.
        Assert.Contains("button specilaoffer at 38,921 465x625", Run("frame\ngameover\nframe\n", "2048 1536"));
        Assert.DoesNotContain("button", Run("frame\nframe\n"));
    }

    /// <summary>
    /// Each row pairs an input with text that must then appear nowhere in the output.
    /// </summary>
    [Theory]
    [InlineData("pref userrated 1\nframe\n", "userrated = 0")]
    [InlineData("frame\nvideo skipped\n", "powerupgradedone")]
    [InlineData(Offer + "click 50 700\nwait 1\n", "Congratulations")]
    [InlineData("frame\ngameover\nclick 1000 10\nframe\n", "texture")]
    public void BranchesThatWriteOrDrawNothing(string input, string absent) =>
        Assert.DoesNotContain(absent, Run(input));
}
