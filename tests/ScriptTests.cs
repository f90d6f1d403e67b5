using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using Xunit;

// One class, so that no two tests change the current directory, where script.cs writes its files
// and finds the speed test tool, at the same time.
public class ScriptTests
{
    static void EnterNewFolder(bool withTool)
    {
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        if (withTool)
        {
            // Does for the tests what the build's copy does for the player.
            File.CreateSymbolicLink("C:\\OBSCommand\\speedtest.exe", Path.Combine(AppContext.BaseDirectory, "speedtest"));
        }
    }

    [Fact]
    public void StartWithoutTheToolLeavesZeros()
    {
        EnterNewFolder(false);
        Assert.Throws<Win32Exception>(Player.Main);
        Assert.Equal("0", File.ReadAllText("c:\\OBSCommand\\download.txt"));
        Assert.Equal("0", File.ReadAllText("c:\\OBSCommand\\upload.txt"));
    }

    [Fact]
    public void StartWritesTheMeasuredSpeeds()
    {
        EnterNewFolder(true);
        Player.Main();
        Assert.True(double.Parse(File.ReadAllText("c:\\OBSCommand\\download.txt")) > 0);
        Assert.True(double.Parse(File.ReadAllText("c:\\OBSCommand\\upload.txt")) > 0);
    }

    [Fact]
    public void GetInternetSpeedInfoGivesTheSixFields()
    {
        EnterNewFolder(true);
        var speed = new script().GetInternetSpeedInfo();
        Assert.Equal(Dns.GetHostName() + " (loopback)", speed["server"]);
        Assert.Equal("loopback", speed["ISP"]);
        Assert.EndsWith(" ms", speed["Latency"]);
        Assert.EndsWith(" Mbps", speed["Download"]);
        Assert.EndsWith(" Mbps", speed["Upload"]);
        Assert.Equal("Not available.", speed["PacketLoss"]);
    }
}
