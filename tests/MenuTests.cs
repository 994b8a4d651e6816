/*
 * Drives the example's scene through Program.Scene and the engine frames, then checks objects,
 * prefs and the printed log. The constructor resets all static state shared between tests: the
 * engine lists, clock and scene index, the prefs, the audio settings, the sleep timeout and the
 * console writer. Timed behaviour is checked by waiting just short of and just past a boundary,
 * mostly one second. Every Debug line goes to the console, so ads, sounds, links and exceptions
 * are asserted on the log text.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// What the menu does on the example's scene, driven by the engine stand-in's frames. Each test
/// starts on empty prefs and a new scene; one class, so they run one after another.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Collects all console output of one test, Debug lines included, because the constructor
    /// redirects Console to it.
    /// </summary>
    private readonly StringWriter log = new StringWriter();
    private Menu_Manager manager;

    public MenuTests()
    {
        // The engine's lists and clock are static, so without this a test would see objects,
        // Invokes and coroutines left by the one before.
        Engine.Reset();
        // Clears only the prefs in memory; the file is read once, when PlayerPrefs is first used.
        PlayerPrefs.DeleteAll();
        MyAudioSettings.background = 1;
        MyAudioSettings.soundEffects = 1;
        // Set away from NeverSleep so the first test's assert shows that Start sets it.
        Screen.sleepTimeout = 0;
        Console.SetOut(log);
    }

    private void Launch(params string[] args)
    {
        manager = Program.Scene(args);
        // Scene sends Awake; this first frame sends Start, so each test begins with the menu set
        // up.
        Engine.Frame();
    }

    private void Escape()
    {
        Input.Press(KeyCode.Escape);
        // One frame is needed: the press counts in GetKeyDown only during the next frame's Update.
        Engine.Frame();
    }

    private string Log()
    {
        return log.ToString();
    }

    [Fact]
    public void Start_seeds_prefs_and_follows_the_saved_audio()
    {
        // Set before Launch so Start reads it: sound effects off, music left at its default.
        PlayerPrefs.SetInt("SFX", 0);
        Launch();
        Assert.Equal("true", PlayerPrefs.GetString("AdStatus"));
        Assert.Equal(1, PlayerPrefs.GetInt("level_Unlocked"));
        Assert.True(PlayerPrefs.HasKey("level_played"));
        Assert.False(manager.levels_disable_buttons[0].activeSelf);
        // With level_Unlocked seeded to 1, only level 1's disable cover is hidden.
        Assert.True(manager.levels_disable_buttons[1].activeSelf);
        Assert.True(manager.soundOff.activeSelf);
        Assert.False(manager.soundOn.activeSelf);
        Assert.True(manager.musicOn.activeSelf);
        Assert.True(PlaySound.instance.planeSound.mute);
        Assert.True(PlaySound.instance.bgMusic.isPlaying);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.True(manager.menu.activeSelf);
    }

    [Fact]
    public void Back_from_a_level_opens_the_store_with_prices_of_planes_not_owned()
    {
        PlayerPrefs.SetInt("plane2", 1);
        Launch("isLevel_Continue");
        Assert.False(manager.menu.activeSelf);
        Assert.True(manager.store_obj.activeSelf);
        // Traced: i = 0 is always empty, "plane1" is unset so it shows 20000, and "plane2" is 1 so
        // it shows nothing.
        Assert.Equal(new[] { "", "Price : 20000", "" }, Array.ConvertAll(Store_Manager.instance.plane_price_texts, t => t.text));
        // 0.9 s (45 frames) and then 1.1 s in total bracket a step due about one second after
        // Start.
        Engine.Wait(0.9f);
        Assert.False(manager.container_Slider.activeSelf);
        Engine.Wait(0.2f);
        Assert.True(manager.container_Slider.activeSelf);
    }

    [Fact]
    public void Play_opens_the_store_and_hides_the_interstitial()
    {
        Launch();
        manager.play();
        Assert.Contains("Ads: interstitial shown", Log());
        // Timeline after play: the store at about 1 s, the slider container by 2.1 s, the
        // interstitial hidden between 2.1 and 2.95 s, temploading off by 3.1 s.
        Engine.Wait(0.9f);
        Assert.True(manager.menu.activeSelf);
        Assert.False(manager.temploading.activeSelf);
        Engine.Wait(0.2f);
        Assert.False(manager.menu.activeSelf);
        Assert.True(manager.store_obj.activeSelf);
        Assert.True(manager.temploading.activeSelf);
        Engine.Wait(1f);
        Assert.True(manager.container_Slider.activeSelf);
        Assert.DoesNotContain("interstitial hidden", Log());
        Engine.Wait(0.85f);
        Assert.Contains("Ads: interstitial hidden", Log());
        Assert.True(manager.temploading.activeSelf);
        Engine.Wait(0.15f);
        Assert.False(manager.temploading.activeSelf);
        // Checks that no delayed call named a missing method, which MonoBehaviour.Invoke would
        // log.
        Assert.DoesNotContain("couldn't be called", Log());
    }

    [Fact]
    public void Store_and_back_brings_the_selected_plane()
    {
        Launch();
        // Set after launch, since it only matters when the store closes and the selected plane is
        // shown again.
        PlayerPrefs.SetInt("selected_plane", 1);
        manager.store_View();
        Assert.True(manager.bg_Store_Sprite.activeSelf);
        Assert.False(manager.bg_Menu_Sprite.activeSelf);
        Engine.Wait(1.1f);
        Assert.True(manager.store_obj.activeSelf);
        manager.storeToMenu();
        Assert.True(manager.static_plane.activeSelf);
        Assert.True(Store_Manager.instance.planes[1].activeSelf);
        Assert.False(Store_Manager.instance.planes[0].activeSelf);
        Engine.Wait(1.1f);
        Assert.True(manager.menu.activeSelf);
        Assert.False(manager.store_obj.activeSelf);
    }

    [Fact]
    public void Level_dialog_shows_the_selected_planes_accessories_and_goes_back_to_the_store()
    {
        Launch();
        manager.select_level_dialogue();
        Assert.True(manager.levelsDialogue.activeSelf);
        Assert.False(manager.store_obj.activeSelf);
        // selected_plane is unset, so GetInt gives 0 and only the first accessory set is shown.
        Assert.True(Store_Manager.instance.plane_acessaries[0].activeSelf);
        Assert.False(Store_Manager.instance.plane_acessaries[1].activeSelf);
        manager.levelToMenu();
        Engine.Wait(0.9f);
        Assert.True(manager.levelsDialogue.activeSelf);
        Engine.Wait(0.2f);
        Assert.False(manager.levelsDialogue.activeSelf);
        Assert.True(manager.store_obj.activeSelf);
    }

    [Fact]
    public void Level_pick_shows_price_start_lock_and_types_the_objective()
    {
        // Level 3 is unlocked but not yet played, so picking it shows its price; level 5 is beyond
        // the unlocked ones.
        PlayerPrefs.SetInt("level_Unlocked", 3);
        PlayerPrefs.SetInt("level_played", 2);
        Launch();
        Assert.True(manager.locked_levels.activeSelf);
        manager.select_level_dialogue();
        manager.level3_Button();
        Assert.Equal("3", manager.level_Number_Text.text);
        Assert.Equal("Level Price : 20000", manager.missions_Text.text);
        Assert.True(manager.start.activeSelf);
        Assert.False(manager.locked_levels.activeSelf);
        // After one second the objective is still being typed: it starts with "Obj" but is not yet
        // the full text.
        Engine.Wait(1f);
        Assert.StartsWith("Obj", manager.mission[2].text);
        Assert.NotEqual(manager.all_objective_text[2], manager.mission[2].text);

        manager.level5_Button();
        Assert.Equal(string.Empty, manager.missions_Text.text);
        Assert.True(manager.start_disable.activeSelf);
        Assert.False(manager.start.activeSelf);
        // After picking level 5 the earlier mission text is cleared, and only mission[4] stays
        // enabled, holding the full objective.
        Engine.Wait(6f);
        Assert.Equal(string.Empty, manager.mission[2].text);
        Assert.Equal(manager.all_objective_text[4], manager.mission[4].text);
        Assert.Equal(new[] { false, false, false, false, true, false }, Array.ConvertAll(manager.mission, t => t.enabled));
    }

    [Fact]
    public void Level_start_loads_the_level_scene_through_sliderMgr()
    {
        PlayerPrefs.SetInt("health_Index", 10000);
        Launch();
        manager.level1_Button();
        manager.load_level();
        Assert.True(manager.loading.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("fbbannerdestroye"));
        // At 1.95 s the interstitial is hidden but no load has begun; by 2.15 s level 1 has loaded
        // build index 2.
        Engine.Wait(1.95f);
        Assert.Contains("Ads: interstitial hidden", Log());
        Assert.DoesNotContain("Loading scene", Log());
        Engine.Wait(0.2f);
        Assert.Equal(2, SceneManager.loadedSceneIndex);
        // The load adds 0.25 per frame, so after four frames progress and slider value are 1.
        Assert.Equal(1f, GameObject.Find("SliderMgr").GetComponent<sliderMgr>().slider.value);
        manager.startLevel();
        Engine.Wait(0.1f);
        // 0.1 s is five frames, enough for the four-frame load.
        Assert.Equal(1, SceneManager.loadedSceneIndex);
    }

    [Fact]
    public void Next_unplayed_level_needs_health_at_its_price_played_ones_do_not()
    {
        PlayerPrefs.SetInt("level_Unlocked", 3);
        PlayerPrefs.SetInt("level_played", 2);
        Launch();
        manager.level2_Button();
        manager.load_level();
        Engine.Wait(2.2f);
        // Level 2 was already played, so it loads with no health check; levels map to build index
        // level + 1.
        Assert.Equal(3, SceneManager.loadedSceneIndex);

        manager.level3_Button();
        // One below level 3's price of 20000, so the ad-for-life dialog opens and the loaded index
        // stays 3.
        PlayerPrefs.SetInt("health_Index", 19999);
        manager.load_level();
        Assert.True(manager.ad_life_dialogue.activeSelf);
        Engine.Wait(2.2f);
        Assert.Equal(3, SceneManager.loadedSceneIndex);

        PlayerPrefs.SetInt("health_Index", 20000);
        manager.load_level();
        Engine.Wait(2.2f);
        // Exactly 20000 is enough, and health_Index is left as it was.
        Assert.Equal(4, SceneManager.loadedSceneIndex);
        Assert.Equal(20000, PlayerPrefs.GetInt("health_Index"));
    }

    [Fact]
    public void Settings_save_audio_and_apply_it_to_the_sounds()
    {
        Launch();
        manager.setting();
        Assert.True(manager.settingDialogue.activeSelf);
        Assert.False(manager.menu.activeSelf);

        manager.MenuSound_click(false);
        manager.MenuMusic_click(false);
        Assert.Equal(0, PlayerPrefs.GetInt("SFX"));
        Assert.Equal(0, PlayerPrefs.GetInt("BackgroundSound"));
        Assert.True(manager.soundOff.activeSelf);
        Assert.True(manager.musicOff.activeSelf);
        Assert.True(PlaySound.instance.planeSound.mute);
        Assert.True(PlaySound.instance.flySound.mute);
        Assert.False(PlaySound.instance.bgMusic.isPlaying);
        // Emptied so the next assert sees only what setting() logs; with SFX 0 the click must not
        // play.
        log.GetStringBuilder().Clear();
        manager.setting();
        Assert.DoesNotContain("Sound: click plays", Log());

        manager.MenuSound_click(true);
        manager.MenuMusic_click(true);
        Assert.Equal(1, PlayerPrefs.GetInt("SFX"));
        Assert.Equal(1, PlayerPrefs.GetInt("BackgroundSound"));
        Assert.False(PlaySound.instance.flySound.mute);
        Assert.True(PlaySound.instance.bgMusic.isPlaying);

        // sound() and music() toggle, here turning both back off.
        manager.sound();
        manager.music();
        Assert.True(manager.soundOff.activeSelf);
        Assert.True(manager.musicOff.activeSelf);

        manager.backToMenu();
        Engine.Wait(0.9f);
        Assert.True(manager.settingDialogue.activeSelf);
        Engine.Wait(0.2f);
        Assert.False(manager.settingDialogue.activeSelf);
        Assert.True(manager.menu.activeSelf);
    }

    [Fact]
    public void Escape_on_the_menu_opens_the_quit_dialog_then_closes_it()
    {
        Launch();
        Escape();
        Engine.Wait(0.9f);
        Assert.False(manager.quitDialogue.activeSelf);
        Engine.Wait(0.2f);
        Assert.True(manager.quitDialogue.activeSelf);
        Assert.False(manager.menu.activeSelf);
        Assert.Contains("Ads: medium banner shown", Log());
        Assert.Contains("Ads: video ad shown", Log());

        // A second Escape while the quit dialog is up leaves it open; only the third closes it.
        Escape();
        Engine.Wait(1.1f);
        Assert.True(manager.quitDialogue.activeSelf);

        Escape();
        Engine.Wait(1.1f);
        Assert.False(manager.quitDialogue.activeSelf);
        Assert.True(manager.menu.activeSelf);
        Assert.Contains("Ads: medium banner hidden", Log());
    }

    [Fact]
    public void Escape_closes_what_is_on_top()
    {
        Launch();
        manager.setting();
        Escape();
        Engine.Wait(2f);
        Assert.False(manager.settingDialogue.activeSelf);
        Assert.True(manager.menu.activeSelf);

        manager.store_View();
        Engine.Wait(2.1f);
        Escape();
        // Back from the store takes effect at once, with no wait.
        Assert.True(manager.menu.activeSelf);
        Assert.False(manager.store_obj.activeSelf);
        Engine.Wait(2f);

        manager.play();
        Engine.Wait(3.1f);
        manager.select_level_dialogue();
        // Forced open to check that Escape closes this panel first and leaves the level dialog.
        manager.video_panel.SetActive(true);
        Escape();
        Assert.False(manager.video_panel.activeSelf);
        Assert.True(manager.levelsDialogue.activeSelf);
        Engine.Wait(2f);
        Escape();
        Engine.Wait(2f);
        Assert.False(manager.levelsDialogue.activeSelf);
        Assert.True(manager.store_obj.activeSelf);

        // Each overlay over the store is closed by one Escape, and the store stays shown.
        foreach (GameObject overlay in new[] { manager.inapp_cash_dialogue, manager.temploading, manager.ad_life_dialogue })
        {
            overlay.SetActive(true);
            Escape();
            Assert.False(overlay.activeSelf);
            Assert.True(manager.store_obj.activeSelf);
            Engine.Wait(2f);
        }
    }

    [Fact]
    public void Quit_dialog_no_brings_back_the_menu_yes_quits()
    {
        Launch();
        Escape();
        Engine.Wait(1.1f);
        manager.noButton();
        Assert.Contains("Ads: medium banner hidden", Log());
        Engine.Wait(1.1f);
        Assert.True(manager.menu.activeSelf);
        Assert.False(manager.quitDialogue.activeSelf);

        // Quitting goes through Application.Quit, which also writes the prefs file; no quitting
        // handler is attached in tests.
        manager.yesButton();
        Assert.Contains("Analytics: events flushed", Log());
        Assert.Contains("Application quit", Log());
    }

    [Fact]
    public void Links_open_the_store_pages_and_share_the_app()
    {
        Launch();
        manager.more();
        manager.RateUS();
        manager.share();
        Assert.Contains("Open URL: https://play.google.com/store/apps/developer?id=ExampleStudio", Log());
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.example.app", Log());
        // A regex, so "?" is escaped; any share title is accepted.
        Assert.Matches("Share: .+ https://play.google.com/store/apps/details\\?id=com.example.app", Log());
    }

    [Fact]
    public void Rewarded_ads_set_their_flags()
    {
        Launch();
        // The rewarded ad never completes, yet the flag is expected to be set at once.
        manager.UnlockPlane();
        Assert.Equal(1, PlayerPrefs.GetInt("unlockplane"));
        Assert.Contains("Ads: rewarded ad shown", Log());
        manager.watch_video();
        Assert.True(Menu_Manager.is_videoForlevel);
        manager.video_panel.SetActive(true);
        manager.close_videoPanel();
        Assert.False(Menu_Manager.is_videoForlevel);
        Assert.False(manager.video_panel.activeSelf);
    }

    [Fact]
    public void Inspector_switches_and_the_level_selection_pref()
    {
        Launch("unlock_All_levels");
        // unlock_All_levels is expected to unlock all six levels.
        Assert.Equal(6, PlayerPrefs.GetInt("level_Unlocked"));
        Assert.False(manager.levels_disable_buttons[5].activeSelf);
        Assert.False(manager.locked_levels.activeSelf);

        PlayerPrefs.SetInt("isLevelSelectionEnable", 1);
        // One frame is enough: the pref is expected to be acted on in Update.
        Engine.Frame();
        Assert.False(manager.menu.activeSelf);

        manager.deletePrefs = true;
        Engine.Frame();
        Assert.False(PlayerPrefs.HasKey("level_Unlocked"));
    }

    [Fact]
    public void Missing_slider_manager_or_click_sound_is_logged_and_the_rest_goes_on()
    {
        Launch();
        // Once deactivated, GameObject.Find no longer returns it, so startLevel's later step
        // throws NullReferenceException, which the engine logs; no scene loads.
        GameObject.Find("SliderMgr").SetActive(false);
        manager.startLevel();
        Engine.Wait(0.2f);
        Assert.Contains("Exception: NullReferenceException", Log());
        Assert.Equal(-1, SceneManager.loadedSceneIndex);

        log.GetStringBuilder().Clear();
        // The test expects the click's exception to be logged, not thrown, and the settings dialog
        // to open anyway.
        PlaySound.instance.buttonSound = null;
        manager.setting();
        Assert.Contains("Exception: NullReferenceException", Log());
        Assert.True(manager.settingDialogue.activeSelf);
    }
}
