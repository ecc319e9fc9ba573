using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    StringWriter output = new StringWriter();

    public GameTests()
    {
        Time.timeScale = 1;
        Engine.quit = false;
        Console.SetOut(output);
        Program.Start();
    }

    static void Run(params string[] lines)
    {
        foreach (var line in lines) Program.Run(line);
    }

    static bool Active(string name)
    {
        return GameObject.Find(name) != null;
    }

    [Fact]
    public void Splash_loads_the_main_menu_after_five_seconds()
    {
        Run("wait 4.9");
        Assert.Equal("Splash", Engine.scene);
        Run("wait 0.2");
        Assert.Equal("MainMenu", Engine.scene);
    }

    [Fact]
    public void Main_menu_buttons_open_addresses_show_the_interstitial_play_and_quit()
    {
        Console.SetIn(new StringReader("load MainMenu\nsend My_MainMenu More_Fun\nsend My_MainMenu Rate_Us\n"
            + "send My_MainMenu Play\nload MainMenu\nsend My_MainMenu Exit\nshow\n"));
        output.GetStringBuilder().Clear();
        Program.Main(new string[0]);
        Assert.Equal("Loaded Splash\nLoaded MainMenu\nOpenURL https://example.com/more-games\nOpenURL https://example.com/rate\n"
            + "AdMob interstitial\nLoaded Level_Selection\nLoaded MainMenu\n", output.ToString().Replace("\r", ""));
    }
}
