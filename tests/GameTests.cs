/*
 * xUnit tests that drive the game through Program.Run's text commands, over the stub engine, and
 * check scene names, which objects are active, component fields and console output. Engine state,
 * PlayerPrefs, GameManager and script statics all outlive a single test. For that reason each test
 * starts by reloading Splash, and tests set the prefs and statics they depend on themselves.
 * Level(n) reaches a level by the real path: unlock it, load the selection scene and select its
 * button.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    StringWriter output = new StringWriter();

    /// <summary>
    /// A level leaves Time.timeScale at 0 and Exit sets Engine.quit, so both are reset here for the
    /// next test. Program.Start loads Splash, which writes "Loaded Splash" into output.
    /// </summary>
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

    /// <summary>
    /// GameObject.Find sees only objects that are active in the hierarchy. This gives false for
    /// hidden, inactive-parented or destroyed objects.
    /// </summary>
    static bool Active(string name)
    {
        return GameObject.Find(name) != null;
    }

    /// <summary>
    /// Searches inactive objects too, taking the first by creation order. It throws if no object
    /// has the name and returns null if the object lacks the component.
    /// </summary>
    static T Get<T>(string name)
    {
        return Engine.objects.First(o => o.name == name).GetComponent<T>();
    }

    /// <summary>
    /// Storing false under "level"+n is what unlocks the button, as the level selection test shows.
    /// "wait 0.1" is 3 frames, enough for the selection script to start; "wait 1" is 32 frames,
    /// covering the loading delay.
    /// </summary>
    static void Level(int number)
    {
        PlayerPrefsX.SetBool("level" + number, false);
        Run("load Level_Selection", "wait 0.1", "send Level_Selection Select_Level Btn_Level" + number, "wait 1");
    }

    [Fact]
    public void Splash_loads_the_main_menu_after_five_seconds()
    {
        // 4.9 s is 157 frames (4.90625 s), and the further 0.2 s is 6 frames, reaching 5.09375 s.
        // So the switch must fall between those two times.
        Run("wait 4.9");
        Assert.Equal("Splash", Engine.scene);
        Run("wait 0.2");
        Assert.Equal("MainMenu", Engine.scene);
    }

    [Fact]
    public void Main_menu_buttons_open_addresses_show_the_interstitial_play_and_quit()
    {
        // After "Exit" sets Engine.quit, Main stops reading, so "show" never runs and the expected
        // output has no object list.
        Console.SetIn(new StringReader("load MainMenu\nsend My_MainMenu More_Fun\nsend My_MainMenu Rate_Us\n"
            + "send My_MainMenu Play\nload MainMenu\nsend My_MainMenu Exit\nshow\n"));
        output.GetStringBuilder().Clear();
        Program.Main(new string[0]);
        Assert.Equal("Loaded Splash\nLoaded MainMenu\nOpenURL https://example.com/more-games\nOpenURL https://example.com/rate\n"
            + "AdMob interstitial\nLoaded Level_Selection\nLoaded MainMenu\n", output.ToString());
    }

    static void ShowsOnlyCar(int car, float maskHeight)
    {
        for (int i = 0; i < 3; i++) Assert.Equal(i == car, Active("Car" + i));
        Assert.Equal(maskHeight, Get<Transform>("Mask").position.y);
    }

    [Fact]
    public void Car_selection_shows_the_chosen_car_and_moves_the_mask()
    {
        Car_Selection.Car_Number = 1;
        Run("load Car_Selection", "wait 0.1");
        // The mask heights used by these tests are -3.4, -3.2 and -3 for cars 0, 1 and 2.
        ShowsOnlyCar(1, -3.2f);
    }

    [Fact]
    public void Next_and_back_wrap_around_and_reload_with_the_new_car()
    {
        Car_Selection.Car_Number = 2;
        // No wait is needed between "load" and "send", because "load" already runs one frame in
        // which the scripts start.
        Run("load Car_Selection", "send Car_Selection Btn_Next_Click", "wait 0.1");
        ShowsOnlyCar(0, -3.4f);
        Run("send Car_Selection Btn_Back_Click", "wait 0.1");
        ShowsOnlyCar(2, -3f);
    }

    [Fact]
    public void Car_selection_buttons_open_settings_levels_and_menu()
    {
        Run("load Car_Selection", "send Car_Selection Setting");
        Assert.True(Active("Control_Selection"));
        Run("send Car_Selection Select_Car Btn_Car");
        Assert.Equal("Level_Selection", Engine.scene);
        Run("load Car_Selection", "send Car_Selection Goto_MainMenu");
        Assert.Equal("MainMenu", Engine.scene);
    }

    [Fact]
    public void Level_selection_unlocks_only_the_levels_saved_as_won()
    {
        PlayerPrefsX.SetBool("level3", false);
        Run("load Level_Selection", "wait 0.1");
        Assert.False(Active("Lock3"));
        // Btn_Level3's collider is enabled, so selecting it would reach the script. Btn_Level10's
        // collider is disabled, so Program.Send drops the message and the scene stays put.
        Assert.True(Get<BoxCollider>("Btn_Level3").enabled);
        Assert.True(Active("Lock10"));
        Assert.False(Get<BoxCollider>("Btn_Level10").enabled);
        Run("send Level_Selection Select_Level Btn_Level10", "wait 1");
        Assert.Equal("Level_Selection", Engine.scene);
    }

    [Fact]
    public void Selecting_a_level_shows_loading_then_loads_it()
    {
        PlayerPrefsX.SetBool("level3", false);
        Run("load Level_Selection", "wait 0.1", "send Level_Selection Select_Level Btn_Level3");
        Assert.True(Get<SpriteRenderer>("Loading").enabled);
        // 0.8 s is 26 frames and 0.1 s is 3 more, which places the load inside that last tenth of
        // a second.
        Run("wait 0.8");
        Assert.Equal("Level_Selection", Engine.scene);
        Run("wait 0.1");
        Assert.Equal(3, GameManager.Instance.selected_Level);
        Assert.Equal("Level3", Engine.scene);
    }

    [Fact]
    public void Level_selection_back_to_the_menu_shows_a_unity_ad()
    {
        Run("load Level_Selection", "send Level_Selection Goto_MainMenu");
        // The ad prints during the send's frame, and the requested main menu loads at the end of
        // that same frame.
        Assert.Contains("Unity ad\nLoaded MainMenu", output.ToString());
    }

    [Fact]
    public void Level_selection_runs_at_normal_time()
    {
        Time.timeScale = 0;
        Run("load Level_Selection");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void A_level_starts_frozen_with_its_controls_hidden_until_the_objective_closes()
    {
        Level(4);
        foreach (var button in FlightButtons.Concat(new[] { "Btn_Zoom", "Btn_Fire", "Btn_Slider" }))
        {
            Assert.False(Active(button));
        }
        Assert.Equal("0 / 5", Get<Text>("Enemy_Bar").text);
        Run("wait 2");
        // With time scale 0, deltaTime is 0, so the clock and any timers stand still through 64
        // frames.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("60", Get<Text>("Txt_Time").text);
        Run("send GamePlay Btn_Ok_Click");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("Panel_Obj"));
    }

    [Fact]
    public void The_clock_counts_down_in_play_and_fails_the_level_past_zero()
    {
        Level(4);
        // 0.9 s is 29 frames and still shows "60"; 6 more frames (1.09375 s) show "59". The
        // following 1914 frames and 6 frames land at 60.90625 s and 61.09375 s, which bracket the
        // moment the countdown passes zero.
        Run("send GamePlay Objective", "wait 0.9");
        Assert.Equal("60", Get<Text>("Txt_Time").text);
        Run("wait 0.2");
        Assert.Equal("59", Get<Text>("Txt_Time").text);
        Run("wait 59.8");
        Assert.False(Active("Level_Faild"));
        Run("wait 0.2");
        Assert.True(Active("Level_Faild"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Destroying_every_enemy_completes_the_level_and_unlocks_the_next()
    {
        Level(4);
        PlayerPrefsX.SetBool("level5", true);
        // The "set" command's own frame runs Update, which already shows the new count on the bar.
        Run("send GamePlay Objective", "set GamePlay killed_Enemy 2", "set Player_M24_Gun Zooming true");
        Assert.Equal("2 / 5", Get<Text>("Enemy_Bar").text);
        Run("destroy Enemy1", "destroy Enemy2", "destroy Enemy3", "destroy Enemy4");
        Assert.False(Active("Level_Complection"));
        Run("destroy Enemy5", "wait 0.1");
        Assert.True(Active("Level_Complection"));
        // Completing level 4 stores false under level5, which is the unlocked value.
        Assert.False(PlayerPrefsX.GetBool("level5", true));
        Assert.False(Get<Gun>("Player_M24_Gun").Zooming);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Pause_freezes_the_level_and_resume_gives_the_player_back()
    {
        Level(4);
        // "set Player enabled false" lands on the CharacterController, because the Player's
        // Transform has no such member.
        Run("send GamePlay Objective", "set Player enabled false", "set Player_M24_Gun Zooming true", "send GamePlay Show_Pause_panal");
        Assert.True(Active("Pause_panal"));
        Assert.False(Get<Gun>("Player_M24_Gun").Zooming);
        Assert.Equal(0, Time.timeScale);
        Run("send GamePlay ReSume");
        Assert.False(Active("Pause_panal"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Get<CharacterController>("Player").enabled);
    }

    [Fact]
    public void Restart_and_exit_take_turns_between_the_ad_networks()
    {
        // Counter is static, so it is reset to make the alternation between ad networks start from
        // a known point.
        GamePlay.Counter = 0;
        Level(4);
        Run("send GamePlay ReStart");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Level_Selection", Engine.scene);
        Level(4);
        Run("send GamePlay Exit");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("MainMenu", Engine.scene);
        Assert.Contains("Unity ad\n", output.ToString());
        Assert.Contains("AdMob interstitial\nExit\n", output.ToString());
    }

    [Fact]
    public void Each_level_sets_up_its_player_and_controls()
    {
        Level(2);
        Assert.Equal(20, Get<Transform>("Player").position.z);
        // Player_Point is built at z = 20, and this is the position level 2 moves the player to.
        Assert.Equal("Car_Use", Get<Transform>("Player").parent.gameObject.name);
        Level(1);
        Assert.False(Active("Player"));
        Assert.False(Active("Change_Control"));
        Level(3);
        Assert.False(Active("Player"));
        Assert.True(Active("Change_Control"));
    }

    static readonly string[] FlightButtons = { "Btn_Up", "Btn_Down", "Btn_a", "Btn_s", "Btn_w", "Btn_d" };

    [Fact]
    public void The_human_meeting_the_helicopter_hands_over_the_flight_controls_once()
    {
        Level(4);
        Run("send Human OnTriggerEnter Tree");
        Assert.False(Active("Btn_w"));
        Run("send Human OnTriggerEnter Helicopter");
        Assert.All(FlightButtons, button => Assert.True(Active(button)));
        Assert.True(Get<FollowTargetCamera>("FolowCamera").enabled);
        // Checks Engine.objects rather than Find, because Find would also miss the Human if it
        // were merely inactive.
        Assert.False(Engine.objects.Exists(o => o.name == "Human"));
    }

    [Fact]
    public void Landing_on_the_parking_point_hands_over_to_the_sniper()
    {
        Level(4);
        Run("send Human OnTriggerEnter Helicopter", "send Helicopter OnTriggerEnter Tree");
        Assert.True(Active("Btn_w"));
        Run("send Helicopter OnTriggerEnter Parking_Point");
        foreach (var name in FlightButtons.Concat(new[] { "Helicopter", "HelicopterSound", "FolowCamera", "Parking_Point" }))
        {
            Assert.False(Active(name));
        }
        foreach (var name in new[] { "Player", "Btn_Zoom", "Btn_Fire", "Btn_Slider", "Enemy1" })
        {
            Assert.True(Active(name));
        }
        // The minimap must hold the very Transform of FPSmain, not an equal copy.
        Assert.Same(Get<Transform>("FPSmain"), Get<MapCanvasController>("MiniMap").playerTransform);
    }

    [Fact]
    public void The_helicopter_crashes_into_anything_but_the_parking_point()
    {
        Level(4);
        // A collision with the parking point does not count as a crash, so no particles appear.
        Run("send GamePlay Objective", "send Heli_Body OnTriggerEnter Parking_Point");
        Assert.False(Active("Particals"));
        Run("send Heli_Body OnTriggerEnter Tree");
        Assert.True(Active("Particals"));
        Assert.True(Get<AudioSource>("Heli_Body").isPlaying);
        Assert.True(Get<Rigidbody>("Helicopter").isKinematic);
        // 2.8 s is 90 frames and 0.2 s is 6 more, so the failure panel appears about three seconds
        // after the crash.
        Run("wait 2.8");
        Assert.False(Active("Level_Faild"));
        Run("wait 0.2");
        Assert.True(Active("Level_Faild"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void A_pressed_button_ramps_its_input_up_and_back_down_once_released()
    {
        Level(4);
        // "wait 0.0625" is exactly two frames, after which the input reads 0.46875, or 15/32.
        // Another 0.5 s brings it to 1, and 0.5 s after release it is back at 0.
        Run("send GamePlay Objective", "send Human OnTriggerEnter Helicopter", "send Btn_w OnPointerDown", "wait 0.0625");
        Assert.Equal(0.46875f, Get<Click_Sensitivity>("Btn_w").input);
        Run("wait 0.5");
        Assert.Equal(1, Get<Click_Sensitivity>("Btn_w").input);
        Run("send Btn_w OnPointerUp", "wait 0.5");
        Assert.Equal(0, Get<Click_Sensitivity>("Btn_w").input);
    }

    [Fact]
    public void The_zoom_slider_sets_the_whole_zoom_index()
    {
        Level(4);
        // Landing on the parking point hands over to the sniper, so the slider exists. The slider
        // value 2.9 must give zoom index 2, its whole part.
        Run("send Helicopter OnTriggerEnter Parking_Point", "set Btn_Slider value 2.9");
        Assert.Equal(2, Get<Gun>("Player_M24_Gun").IndexZoom);
    }
}
