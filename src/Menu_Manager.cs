/*
 * Runs the main menu, store, settings, quit and level selection panels of a Unity scene by
 * switching GameObjects on and off. Most panel changes play a legacy Animation backwards. A method
 * run by Invoke then swaps the active panels after a fixed delay and sets the clip speed back to
 * forward. Progress and prices come from PlayerPrefs: Awake seeds the keys, the level buttons set
 * level_number, and load_level checks the stored balance before passing the chosen level to the
 * slider manager. Ads, sounds and the store are reached through the AdsManager, PlaySound and
 * Store_Manager singletons, and the Escape key steps back out of whichever panel is open.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class Menu_Manager : MonoBehaviour {

    /// <summary>
    /// Assigned in Start rather than Awake, so it is null for any script that reads it before this
    /// component's Start has run.
    /// </summary>
    public static Menu_Manager instance;
    /// <summary>
    /// True after an Escape press that opens the quit dialogue. Branches that handle a different
    /// panel flip it straight back, so the next Escape press follows the same path again.
    /// </summary>
    private bool isEscape;
       
    public GameObject store_manager_, player, static_plane;
    public GameObject menu, quitDialogue, levelsDialogue;
    /// <summary>
    /// Entry i of levels_disable_buttons is hidden when i is below the stored unlocked count, so
    /// the array must hold at least that many entries.
    /// </summary>
    public GameObject[] levels_buttons, levels_disable_buttons;

    public Text missions_Text;
    public GameObject[] plane_images;
    
    public GameObject settingDialogue;
    public GameObject soundOn, soundOff, musicOn, musicOff;
    public GameObject store_obj;
    public GameObject bg_Menu_Sprite;
    public GameObject bg_Store_Sprite;
    
    private bool isSound = true;
    private bool isMusic = true;
    
    /// <summary>
    /// Debug switches. deletePrefs clears all PlayerPrefs on every frame while it is set.
    /// unlock_All_levels stores 6 unlocked levels during Awake.
    /// </summary>
    public bool deletePrefs, unlock_All_levels;
    
    private int level_number = 1;
	private int levelUnlocked = 1;
	/// <summary>
	/// Copy of the level_Unlocked preference. level_unlocked_refresh reads it, and the level
	/// buttons compare against it to choose which start button to show.
	/// </summary>
	private int level_unlocked = 1;    
    
    
    /// <summary>
    /// True while the store or a level flow is open, whether entered through play, store_View or a
    /// continued level. The back methods clear it.
    /// </summary>
    public static bool isPlay;    
    
    public GameObject start, start_disable, locked_levels;
    
    public GameObject loading, temploading;    
    
    public Text level_Number_Text;
    
    public Animation menu_ani, store_ani, quit_ani, level_ani, setting_ani;
    
    /// <summary>
    /// Gate for the Escape key. Each handled press clears it and anim_played_set sets it again two
    /// seconds later, so presses during a panel animation are ignored.
    /// </summary>
    private bool anim_played = true;
    
    public GameObject container_Slider, health_dialogue, inapp_cash_dialogue, ad_life_dialogue;
    
    /// <summary>
    /// Seconds waited after each typed letter in print_text, on top of one frame.
    /// </summary>
    public float letterPause = 0.2f;    
    // Mission text
    public string[] all_objective_text;
    /// <summary>
    /// Objectives typed into the mission texts. Index level_number - 1 is used, so it needs an
    /// entry for each of the six levels.
    /// </summary>
    private string[] obj_text;
    private string[] empty_array;
    public Text[] mission;
    
    // level played
    private int level_played = 0;
    


    /// <summary>
    /// Seeds PlayerPrefs defaults before anything reads them: the ad flag, one unlocked level and a
    /// played count of zero. Keys that already exist keep their values, except that
    /// unlock_All_levels overwrites the unlocked count with 6 on every load.
    /// </summary>
    void Awake()
    {
        obj_text = all_objective_text;

        if(PlayerPrefs.HasKey("AdStatus"))
        {

        }
        else
        {
            PlayerPrefs.SetString ("AdStatus", "true");
        }


        if(PlayerPrefs.HasKey("level_Unlocked"))
            {

            }
        else
            {
                PlayerPrefs.SetInt("level_Unlocked",1);
            }

        if (unlock_All_levels)
        {
            PlayerPrefs.SetInt("level_Unlocked",6);
        }
        if (PlayerPrefs.HasKey("level_played"))
        { }
        else
        {
            PlayerPrefs.SetInt("level_played", level_played);
        }
        level_played = PlayerPrefs.GetInt("level_played");

        level_unlocked_refresh();

    }

    /// <summary>
    /// Hides the disabled overlay of each unlocked level. With a stored value of 3, indices 0, 1
    /// and 2 are hidden. A stored value above the array length throws IndexOutOfRangeException. The
    /// level text is reset to 1, and the locked-levels object is hidden only once more than three
    /// levels are unlocked.
    /// </summary>
    public void level_unlocked_refresh()
    {
		if (PlayerPrefs.HasKey ("level_Unlocked")) {
			level_unlocked = PlayerPrefs.GetInt ("level_Unlocked");
			for (int i = 0; i < level_unlocked; i++) {
				levels_disable_buttons [i].SetActive (false);
			}
			level_Number_Text.text = "1";

            if (level_unlocked > 3)
            {
                locked_levels.SetActive(false);
            }

		}
    }    

	// Use this for initialization
    void Start()
    {
        // Statics keep their values when the scene is loaded again, so the shared flags and the
        // time scale are reset here.
        instance = this;
        Time.timeScale = 1;
        level_number = 1;
        isEscape = false;
        isPlay = false;
        is_videoForlevel = false;
        anim_played = true;


        // MyAudioSettings holds 1 for on and 0 for off. Any other value leaves both icons as the
        // scene set them.
        if (MyAudioSettings.background == 1)
        {
            musicOff.SetActive(false);
            musicOn.SetActive(true);
        }
        else if (MyAudioSettings.background == 0)
        {
            musicOff.SetActive(true);
            musicOn.SetActive(false);
        }

        if (MyAudioSettings.soundEffects == 1)
        {
            soundOff.SetActive(false);
            soundOn.SetActive(true);
        }
        else if (MyAudioSettings.soundEffects == 0)
        {
            soundOff.SetActive(true);
            soundOn.SetActive(false);
        }



        // When Game_Manager reports a continued level, the menu is skipped and the store opens
        // directly, with the slider shown just after one second. Otherwise the price line for
        // level 1 is prepared.
        if (Game_Manager.isLevel_Continue)
        {
            menu.SetActive(false);
            store_obj.SetActive(true);
            isPlay = true;
            static_plane.SetActive(false);
            Store_Manager.instance.plane_price_refresh();
            Invoke("activate_container_Slider", 1.01f);
        }

        else
        {
            level_selection_pannel();
        }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

    }


    // Update is called once per frame
    void Update()
    {
        
		// While the isLevelSelectionEnable preference is 1, the menu is forced off every frame, so
		// anything that turns it back on is undone on the next frame.
		if (PlayerPrefs.GetInt ("isLevelSelectionEnable") == 1)
        {
            menu.SetActive(false);
        }

        if (deletePrefs)
        {
            PlayerPrefs.DeleteAll();
        }
		

		// Example: with the menu open, the first press sets isEscape, plays the menu clip
		// backwards and shows the quit dialogue one second later. The next press finds isEscape
		// false and closes the quit dialogue through play_quit. Either way the key stays locked
		// for two seconds.
		if (Input.GetKeyDown (KeyCode.Escape) && anim_played)
        {
            isEscape = !isEscape;
            anim_played = false;
            if (isEscape == true)
            {
                // The purchase, ad-life and loading overlays are checked first, so an open overlay
                // is closed rather than the panel beneath it being changed.
                if (menu.activeInHierarchy && !inapp_cash_dialogue.activeSelf && !ad_life_dialogue.activeSelf && !temploading.activeSelf)
                {
                    ad_life_dialogue.SetActive(false);
                    inapp_cash_dialogue.SetActive(false);
                    // A speed of -1 with time set to the clip's end plays the clip backwards.
                    // play_click_anim_active sets the speed back to 1 afterwards so the next
                    // forward playback works.
                    menu_ani["menu_anim"].speed = -1;
                    menu_ani["menu_anim"].time = menu_ani["menu_anim"].length;
                    menu_ani.Play("menu_anim");
                    Invoke("play_click_anim_active", 1f);
                }

                else if (levelsDialogue.activeInHierarchy && !inapp_cash_dialogue.activeSelf && !ad_life_dialogue.activeSelf && !temploading.activeSelf)
                {
                    
                    // Flipped back because this branch only steps from the levels panel to the
                    // store, or closes the video panel; it does not enter the quit flow.
                    isEscape = !isEscape;
                    if (video_panel.activeSelf)
                    {
                        close_videoPanel();
                    }
                    else
                    {
                        level_2_menu();
                        ad_life_dialogue.SetActive(false);
                        inapp_cash_dialogue.SetActive(false);
                    }
                }

                else if (store_obj.activeInHierarchy && !inapp_cash_dialogue.activeSelf && !ad_life_dialogue.activeSelf && !temploading.activeSelf)
                {
                    isEscape = !isEscape;
                    storeToMenu_anim_play();
                    inapp_cash_dialogue.SetActive(false);
                    ad_life_dialogue.SetActive(false);
                    menu.SetActive(true);
                    store_obj.SetActive(false);
                }

                else if (settingDialogue.activeInHierarchy)
                {
                    isEscape = !isEscape;
                    back_2_menu();

                }
                else if (inapp_cash_dialogue.activeSelf)
                {
                    isEscape = !isEscape;
                    inapp_cash_dialogue.SetActive(false);
                }
                else if (temploading.activeSelf)
                {
                    isEscape = !isEscape;
                    temploading.SetActive(false);
                }

                // This check is separate from the else-if chain above, so it also runs after the
                // settings, cash or loading branch. It clears isEscape rather than flipping it again.
                if (ad_life_dialogue.activeSelf)
                {
                    isEscape = false;
                    ad_life_dialogue.SetActive(false);
                }
            }

            else
            {
                play_quit();
            }

            Invoke("anim_played_set", 2f);
        }
    }
    /// <summary>
    /// Runs one second after the reversed menu clip starts. It shows the quit dialogue, restores
    /// forward playback and shows ads if they are allowed.
    /// </summary>
    void play_click_anim_active()
    {
        quitDialogue.SetActive(true);
        menu.SetActive(false);
        menu_ani["menu_anim"].speed = 1;
        show_UnityVid();
    }
    void show_UnityVid()
    {
        // Ads are shown only while the stored AdStatus string is exactly "true", which Awake
        // writes on first run.
        if (PlayerPrefs.GetString("AdStatus") == "true")
        {
            AdsManager.Instance.showBanner_Medium();
            AdsManager.Instance.ShowAdmobandUnity();
        }
    }
    void anim_played_set()
    {
        anim_played = true;
    }

    /// <summary>
    /// Closes the quit dialogue by playing its clip backwards. quit_reverse_anim restores the menu
    /// and hides the medium banner one second later.
    /// </summary>
    void play_quit()
    {
        quit_ani["quit_anim"].speed = -1;
        quit_ani["quit_anim"].time =quit_ani["quit_anim"].length;
        quit_ani.Play("quit_anim");
        Invoke("quit_reverse_anim",1f);

    }

    void quit_reverse_anim()
    {
        quitDialogue.SetActive(false);
        menu.SetActive(true);
        quit_ani["quit_anim"].speed = 1;
        AdsManager.Instance.hideBanner_Medium();
    }

    /// <summary>
    /// Timeline from the press: at 0 s the interstitial is requested and the menu clip reversed; at
    /// 1 s the menu is swapped for the store and the loading overlay shown; at 2 s Escape is
    /// unlocked; at 2.01 s the slider appears; at 2.9 s the interstitial is hidden; at 3 s the
    /// overlay is removed. An Escape press between 2 s and 3 s can hide the overlay early.
    /// </summary>
    public void play()
    {
        click_sound();
        isPlay = true;
        anim_played = false;
        Invoke("anim_played_set", 2f);
        static_plane.SetActive(false);
        Store_Manager.instance.plane_price_refresh();
        play_click_anim();
        Invoke("activate_container_Slider", 2.01f);
        Invoke("activate_temploading", 1f);
		Invoke ("HideAdmobIntertial", 2.9f);
        Invoke("deactivate_temploading", 3f);

        AdsManager.Instance.ShowInterstitial();

    }

    void HideAdmobIntertial()
    {
        AdsManager.Instance.HideInterstitial();
    }

    void activate_container_Slider()
    {
        container_Slider.SetActive(true);
    }

    /// <summary>
    /// The one-second timer starts before the clip plays backwards. delay_play then swaps the menu
    /// for the store and restores forward speed.
    /// </summary>
    void play_click_anim()
    {
        Invoke("delay_play", 1f);
        menu_ani["menu_anim"].speed = -1;
        menu_ani["menu_anim"].time = menu_ani["menu_anim"].length;
        menu_ani.Play("menu_anim");
    }
    void delay_play()
    {
        menu.SetActive(false);
        store_obj.SetActive(true);
        menu_ani["menu_anim"].speed = 1;
    }

    /// <summary>
    /// The accessory setup is wrapped so that an exception from Store_Manager is logged and the
    /// levels panel still opens.
    /// </summary>
    public void select_level_dialogue()
    {
        click_sound();
        store_obj.SetActive(false);
        levelsDialogue.SetActive(true);
        try
        {
            Store_Manager.instance.active_plane_acessaries();
        }
        catch (Exception e)
        {
            Debug.LogException(e, this);
        }
    }
    /// <summary>
    /// Opens the developer's store page. Like the other link buttons, it logs any exception instead
    /// of letting it escape the click handler.
    /// </summary>
    public void more ()
    {
        click_sound();

        try
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");

        }
        catch (Exception e)
        {
            Debug.LogException(e, this);
        }

    }
    public void RateUS()
    {
        click_sound();
        try
        {
            // The link is built from Application.identifier, so it follows the running build's
            // package name.
            Application.OpenURL ("https://play.google.com/store/apps/details?id=" + Application.identifier);

        }
        catch (Exception e)
        {
            Debug.LogException(e, this);
        }
    }

    public void share()
    {
        click_sound();
        try
        {
            SocialNetworks.ShareURL ("Airplane Pilot Flight Simulator", "https://play.google.com/store/apps/details?id=com.example.app");

        }
        catch (Exception e)
        {
            Debug.LogException(e, this);
        }
    }


    //<---------------------------------------------------  Setting -------------------------------------------------------->
	public void setting()
	{
		click_sound ();
        menu.SetActive(false);
        settingDialogue.SetActive(true);
	}

    //<---------------------------------------------------  Store -------------------------------------------------------->
    public void store_View()
    {
        click_sound();
        isPlay = true;
        anim_played = false;
        Invoke("anim_played_set", 2f);
        play_click_anim();
        bg_Store_Sprite.SetActive(true);
        bg_Menu_Sprite.SetActive(false);
        Store_Manager.instance.plane_price_refresh();
        Invoke("activate_container_Slider", 2.01f);
    }
    //<---------------------------------------------------  MenuBack -------------------------------------------------------->
    public void backToMenu()
    {
        click_sound();
        // Cleared so the next Escape press starts again from the menu state.
        isEscape = false;
        back_2_menu();
        static_plane.SetActive(true);
        isPlay = false;
    }
    /// <summary>
    /// Reverses the settings clip. One second later, back_2_menu_anim shows the menu and hides both
    /// the levels and settings panels.
    /// </summary>
    void back_2_menu()
    {
        setting_ani["setting_anim 1"].speed = -1;
        setting_ani["setting_anim 1"].time = setting_ani["setting_anim 1"].length;
        setting_ani.Play("setting_anim 1");
        Invoke("back_2_menu_anim", 1f);
    }

    void back_2_menu_anim()
    {
        menu.SetActive(true);
        levelsDialogue.SetActive(false);
        settingDialogue.SetActive(false);
        setting_ani["setting_anim 1"].speed = 1;
    }
    //<---------------------------------------------------  Level -------------------------------------------------------->
    public void levelToMenu()
    {
        click_sound();
        isEscape = false;
        level_2_menu();
        static_plane.SetActive(true);
        isPlay = false;
    }

    void level_2_menu()
    {
        level_ani["levels_anim"].speed = -1;
        level_ani["levels_anim"].time = level_ani["levels_anim"].length;
        level_ani.Play("levels_anim");
        Invoke("level_2_menu_activation", 1f);
    }

    void level_2_menu_activation()
    {
        levelsDialogue.SetActive(false);
        store_obj.SetActive(true);
        level_ani["levels_anim"].speed = 1;
    }

    //<---------------------------------------------------  Store -------------------------------------------------------->
    public void storeToMenu()
    {
        click_sound();
        storeToMenu_anim_play();
        bg_Store_Sprite.SetActive(false);
        bg_Menu_Sprite.SetActive(true);
        static_plane.SetActive(true);
        Store_Manager.instance.enable_plane_OnBack();
        isPlay = false;
    }

    /// <summary>
    /// The timer starts before the clip plays. store_2_menu then hides the store and shows the menu
    /// one second later.
    /// </summary>
    void storeToMenu_anim_play()
    {
        Invoke("store_2_menu",1f);
        store_ani["store_anim"].speed = -1;
        store_ani["store_anim"].time = store_ani["store_anim"].length;
        store_ani.Play("store_anim");

    }

    void store_2_menu()
    {
        store_obj.SetActive(false);
        menu.SetActive(true);
        store_ani["store_anim"].speed = 1;
    }

    // <---------------------------------------------------  Quit --------------------------------------------------------->
    public void noButton()
    {
        click_sound();
        isEscape = false;
        play_quit();
        AdsManager.Instance.hideBanner_Medium();


    }

    public void yesButton()
    {
        try
        {
            click_sound();
            // Pending analytics events are flushed before the application quits.
            Analytics.FlushEvents();
            Application.Quit();
        }
        catch (Exception e)
        {
            Debug.LogException(e, this);
        }
    }
    //<---------------------------------------------------  Level Selection-------------------------------------------------------->
    public void startLevel()
    {
        try
        {
            GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(1);
            
        }
        catch (Exception e)
        {
            Debug.LogException(e, this);
        }
    }

    public void UnlockPlane()
    {
        // The flag is written before the rewarded ad is requested.
        PlayerPrefs.SetInt("unlockplane",1);
        AdsManager.Instance.ShowUnityAd_Rewarded();
    }
    //<---------------------------------------------------  Setting -------------------------------------------------------->
    public void sound()
    {
        isSound = !isSound;
        if (isSound == true)
        {
            soundOff.SetActive(false);
            soundOn.SetActive(true);
        }
        else
        {
            soundOff.SetActive(true);
            soundOn.SetActive(false);
        }
    }

    public void music()
    {
        isMusic = !isMusic;
        if (isMusic == true)
        {
            musicOff.SetActive(false);
            musicOn.SetActive(true);
        }
        else
        {
            musicOff.SetActive(true);
            musicOn.SetActive(false);
        }
    }

	/// <summary>
	/// status is the wanted state. The static is first set to the opposite value, so the toggle,
	/// which stores 1 minus the current value, writes the wanted one. For example, status true sets
	/// 0, and the toggle then saves and returns 1. PlaySound then re-checks the plane and flight
	/// sounds.
	/// </summary>
	public void MenuSound_click( bool status )
	{
		soundOff.SetActive (!status);
		soundOn.SetActive (status);

		if (status) {
			MyAudioSettings.soundEffects = 0;
            MyAudioSettings.soundEffects = MyAudioSettings.ToggleSaveSoundEffectsSettings();
		} else {
			MyAudioSettings.soundEffects = 1;
            MyAudioSettings.soundEffects = MyAudioSettings.ToggleSaveSoundEffectsSettings();
		}

        PlaySound.instance.PlaneSoundCheck ();
        PlaySound.instance.flySoundCheck();
	}

    /// <summary>
    /// Uses the same opposite-then-toggle step as MenuSound_click, for the background music
    /// preference, then has PlaySound re-check the music.
    /// </summary>
    public void MenuMusic_click(bool status)
    {
        musicOff.SetActive(!status);
        musicOn.SetActive(status);

        if (status)
        {
            MyAudioSettings.background = 0;
            MyAudioSettings.background = MyAudioSettings.ToggleSaveBackgroundSoundSettings();
        }
        else
        {
            MyAudioSettings.background = 1;
            MyAudioSettings.background = MyAudioSettings.ToggleSaveBackgroundSoundSettings();
        }
        PlaySound.instance.BgMusicCheck();
    }


    // level selection pannel
    public void level1_Button()
    {
        level_number = 1;
        level_Number_Text.text = level_number + "";       
        level_selection_pannel();
        obj_text = empty_array;
        obj_text = all_objective_text;
        StopCoroutine("print_text");
        StartCoroutine("print_text");
        if (level_unlocked >= 1)
        {
            start.SetActive(true);
            start_disable.SetActive(false);
        }

        click_sound();
        AdsManager.Instance.hideBanner();


    }
    public void level2_Button ()
	{
        level_number = 2;
        level_Number_Text.text = level_number + "";

        level_selection_pannel();
        obj_text = empty_array;
        obj_text = all_objective_text;
        StopCoroutine("print_text");
        StartCoroutine("print_text");
        if (level_unlocked >= 2)
        {
            start.SetActive(true);
            start_disable.SetActive(false);
        }
        else
        {
            start.SetActive(false);
            start_disable.SetActive(true);
        }

        click_sound();
        AdsManager.Instance.hideBanner();

    }
    public void level3_Button ()
	{
        level_number = 3;
		level_Number_Text.text = level_number + "";		    
        level_selection_pannel();
        obj_text = empty_array;
        obj_text = all_objective_text;
        StopCoroutine("print_text");
        StartCoroutine("print_text");

        // Reaching level 3 also hides the locked-levels overlay.
        if (level_unlocked >= 3)
        {
            start.SetActive(true);
            start_disable.SetActive(false);
            locked_levels.SetActive(false);
        }
        else
        {
            start.SetActive(false);
            start_disable.SetActive(true);
        }


        click_sound();
        AdsManager.Instance.hideBanner();

    }
    public void level4_Button()
	{
        level_number = 4;
        level_Number_Text.text = level_number + "";
        level_selection_pannel();
        obj_text = empty_array;
        obj_text = all_objective_text;
        StopCoroutine("print_text");
        StartCoroutine("print_text");

        if (level_unlocked >= 4)
        {
            start.SetActive(true);
            start_disable.SetActive(false);
        }
        else
        {
            start.SetActive(false);
            start_disable.SetActive(true);
        }

        click_sound();
        AdsManager.Instance.hideBanner();

    }
    public void level5_Button()
	{
        level_number = 5;
        level_Number_Text.text = level_number + "";		    
        level_selection_pannel();
        obj_text = empty_array;
        obj_text = all_objective_text;
        StopCoroutine("print_text");
        StartCoroutine("print_text");
        if (level_unlocked >= 5)
        {
            start.SetActive(true);
            start_disable.SetActive(false);
        }
        else
        {
            start.SetActive(false);
            start_disable.SetActive(true);
        }


        click_sound();
        AdsManager.Instance.hideBanner();

    }
    public void level6_Button ()
	{
        level_number = 6;
        level_Number_Text.text = level_number + "";
        level_selection_pannel();
        obj_text = empty_array;
        obj_text = all_objective_text;
        StopCoroutine("print_text");
        StartCoroutine("print_text");

        if (level_unlocked >= 6)
        {
            start.SetActive(true);
            start_disable.SetActive(false);
        }
        else
        {
            start.SetActive(false);
            start_disable.SetActive(true);
        }


        click_sound();
        AdsManager.Instance.hideBanner();

    }

    void OnDisable()
    {
    }

    /// <summary>
    /// Clears every mission text, shows the one for the selected level and disables the others,
    /// then types that level's objective one letter at a time.
    /// </summary>
    IEnumerator print_text() {

        foreach (Text every_text in mission)
        {
            every_text.text = string.Empty;
        }
        switch (level_number)
        {
            case 1:

                mission[0].gameObject.SetActive(true);
                mission[0].enabled = true;
                disable_text();

                // Each letter waits one frame plus letterPause, so a 10-letter objective at 0.2 s
                // takes a little over 2 s. Letters that come due while the levels panel is hidden
                // are dropped rather than delayed.
                foreach (char letter in obj_text[level_number - 1].ToCharArray())
                {
                    if (levelsDialogue.activeInHierarchy == true)
                    {
                        mission[0].text += letter;
                    }
                    yield return 0;
                    yield return new WaitForSeconds(letterPause);
                }
                break;

            case 2:

                mission[1].gameObject.SetActive(true);
                mission[1].enabled = true;
                disable_text();

                foreach (char letter in obj_text[level_number - 1].ToCharArray())
                {
                    if (levelsDialogue.activeInHierarchy == true)
                    {
                        mission[1].text += letter;
                    }
                    yield return 0;
                    yield return new WaitForSeconds(letterPause);
                }
                break;

            case 3:

                mission[2].gameObject.SetActive(true);
                mission[2].enabled = true;
                disable_text();

                foreach (char letter in obj_text[level_number - 1].ToCharArray())
                {
                    if (levelsDialogue.activeInHierarchy == true)
                    {
                        mission[2].text += letter;
                    }
                    yield return 0;
                    yield return new WaitForSeconds(letterPause);
                }
                break;

            case 4:

                mission[3].gameObject.SetActive(true);
                mission[3].enabled = true;
                disable_text();

                foreach (char letter in obj_text[level_number - 1].ToCharArray())
                {
                    if (levelsDialogue.activeInHierarchy == true)
                    {
                        mission[3].text += letter;
                    }
                    yield return 0;
                    yield return new WaitForSeconds(letterPause);
                }
                break;

            case 5:

                mission[4].gameObject.SetActive(true);
                mission[4].enabled = true;
                disable_text();

                foreach (char letter in obj_text[level_number - 1].ToCharArray())
                {
                    if (levelsDialogue.activeInHierarchy == true)
                    {
                        mission[4].text += letter;
                    }
                    yield return 0;
                    yield return new WaitForSeconds(letterPause);
                }
                break;

            case 6:

                mission[5].gameObject.SetActive(true);
                mission[5].enabled = true;
                disable_text();

                foreach (char letter in obj_text[level_number - 1].ToCharArray())
                {
                    if (levelsDialogue.activeInHierarchy == true)
                    {
                        mission[5].text += letter;
                    }
                    yield return 0;
                    yield return new WaitForSeconds(letterPause);
                }
                break;


        }

    }

    /// <summary>
    /// Compares each Text by reference against the selected level's Text. It disables only the Text
    /// component and leaves those GameObjects active.
    /// </summary>
    void disable_text()
    {
        foreach (Text every_text in mission)
        {
            if (every_text != mission[level_number - 1])
            {
                every_text.enabled = false;
            }
        }
    }

    /// <summary>
    /// Shows a price line only for the next level to be played, where level_played equals
    /// level_number - 1. Example: with level_played 2, level 3 shows "Level Price : 20000" while
    /// every other level shows an empty line. Only level 1 changes the plane images, showing the
    /// first of three.
    /// </summary>
    void level_selection_pannel()
    {

        switch (level_number)
        {

            case 1:
                plane_images[0].SetActive (true);
				plane_images [1].SetActive (false);
				plane_images [2].SetActive (false);

                if (level_played == 0)
                {
                    missions_Text.text = "Level Price : 10000";
                }
                else
                {
                    missions_Text.text = string.Empty;
                }
                break;


			case 2:

                if (level_played == 1)
                {
                    missions_Text.text = "Level Price : 10000";
                }
                else
                {
                    missions_Text.text = string.Empty;
                }

                break;


			case 3:

                if (level_played == 2)
                {
                    missions_Text.text = "Level Price : 20000";
                }
                else
                {
                    missions_Text.text = string.Empty;
                }

			break;


			case 4:
                if (level_played == 3)
                {
                    missions_Text.text = "Level Price : 30000";
                }
                else
                {
                    missions_Text.text = string.Empty;
                }
                break;
				
			case 5:
                if (level_played == 4)
                {
                    missions_Text.text = "Level Price : 40000";
                }
                else
                {
                    missions_Text.text = string.Empty;
                }
				
			break;
			case 6:
                if (level_played == 5)
                {
                    missions_Text.text = "Level Price : 50000";
                }
                else
                {
                    missions_Text.text = string.Empty;
                }
				break;
		
		
        }

    }
    /// <summary>
    /// Uses the same next-level rule as level_selection_pannel. That level loads only if the stored
    /// health_Index is at least its price (10000 for levels 1 and 2, then 20000 to 50000).
    /// Otherwise the ad-life dialogue opens and nothing loads. Any other level loads at once: the
    /// overlay shows, the interstitial is hidden at 1.9 s and the matching level method runs at 2
    /// s.
    /// </summary>
    public void load_level()
    {
        switch (level_number)
        {

            case 1:
                if (level_played == 0)
                {
                    if (PlayerPrefs.GetInt("health_Index") >= 10000)
                    {
                        activate_loading();
                        Invoke ("HideAdmobIntertial", 1.9f);
                        Invoke("level1", 2f);

                    }
                    else
                    {
                        ad_life_dialogue.SetActive(true);
                    }
                }
                else
                {
                    activate_loading();
                    Invoke ("HideAdmobIntertial", 1.9f);
                    Invoke("level1", 2f);
                    
                }
                break;


            case 2:
                if (level_played == 1)
                {
                    if (PlayerPrefs.GetInt("health_Index") >= 10000)
                    {
                        activate_loading();
                        Invoke("HideAdmobIntertial", 1.9f);
                        Invoke("level2", 2f);

                    }
                    else
                    {
                        ad_life_dialogue.SetActive(true);
                    }
                }
                else
                {
                    activate_loading();
                    Invoke("HideAdmobIntertial", 1.9f);
                    Invoke("level2", 2f);

                }
                break;


            case 3:
                if (level_played == 2)
                {
                    if (PlayerPrefs.GetInt("health_Index") >= 20000)
                    {
                        activate_loading();
                        Invoke("HideAdmobIntertial", 1.9f);
                        Invoke("level3", 2f);

                    }
                    else
                    {
                        ad_life_dialogue.SetActive(true);
                    }
                }
                else
                {
                    activate_loading();
                    Invoke("HideAdmobIntertial", 1.9f);
                    Invoke("level3", 2f);

                }
                break;


            case 4:
                if (level_played == 3)
                {
                    if (PlayerPrefs.GetInt("health_Index") >= 30000)
                    {
                        activate_loading();
                        Invoke("HideAdmobIntertial", 1.9f);
                        Invoke("level4", 2f);

                    }
                    else
                    {
                        ad_life_dialogue.SetActive(true);
                    }
                }
                else
                {
                    activate_loading();
                    Invoke("HideAdmobIntertial", 1.9f);
                    Invoke("level4", 2f);

                }
                break;

            case 5:
                if (level_played == 4)
                {
                    if (PlayerPrefs.GetInt("health_Index") >= 40000)
                    {
                        activate_loading();
                        Invoke("HideAdmobIntertial", 1.9f);
                        Invoke("level5", 2f);

                    }
                    else
                    {
                        ad_life_dialogue.SetActive(true);
                    }
                }
                else
                {
                    activate_loading();
                    Invoke("HideAdmobIntertial", 1.9f);
                    Invoke("level5", 2f);

                }
                break;


            case 6:
                if (level_played == 5)
                {
                    if (PlayerPrefs.GetInt("health_Index") >= 50000)
                    {
                        activate_loading();
                        Invoke("HideAdmobIntertial", 1.9f);
                        Invoke("level6", 2f);

                    }
                    else
                    {
                        ad_life_dialogue.SetActive(true);
                    }
                }
                else
                {
                    activate_loading();
                    Invoke("HideAdmobIntertial", 1.9f);
                    Invoke("level6", 2f);

                }
                break;


        }
        // Written and saved on every call, including when the level did not load.
        PlayerPrefs.SetInt("fbbannerdestroye", 1);

        PlayerPrefs.Save();

        click_sound();
    }

    void activate_loading()
    {
        loading.SetActive(true);
    }

    void activate_temploading()
    {
        temploading.SetActive(true);
    }

    void deactivate_temploading()
    {
        temploading.SetActive(false);
    }



    /// <summary>
    /// The slider index is the level number plus one, because startLevel uses index 1. For example,
    /// level 6 enables index 7.
    /// </summary>
    public void level1()
    {
        try
        {
            GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(2);
        }
        catch (Exception e)
        {
            Debug.LogException(e, this);
        }
    }

    public void level2()
    {
        try
        {
            GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(3);
        }
        catch (Exception e)
        {
            Debug.LogException(e, this);
        }
    }
    public void level3()
    {
        try
        {
            GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(4);
        }
        catch (Exception e)
        {
            Debug.LogException(e, this);
        }
    }
    public void level4()
    {
        try
        {
            GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(5);
        }
        catch (Exception e)
        {
            Debug.LogException(e, this);
        }
    }

    public void level5()
    {
        try
        {
            GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(6);
        }
        catch (Exception e)
        {
            Debug.LogException(e, this);
        }
    }

    public void level6()
    {
        try
        {
            GameObject.Find("SliderMgr").GetComponent<sliderMgr>().enableSlider(7);
        }
        catch (Exception e)
        {
            Debug.LogException(e, this);
        }
    }
	public static bool show_Admob_Once = true;
	public GameObject video_panel;
    /// <summary>
    /// Set by watch_video before the rewarded ad is requested, and cleared by close_videoPanel and
    /// by Start.
    /// </summary>
    public static bool is_videoForlevel = false;
    public static int LevelSelectionAdCounter = 0;

	public void watch_video () 
	{

		is_videoForlevel = true;

        try
        {
            AdsManager.Instance.ShowUnityAd_Rewarded();
        }
        catch (Exception e)
        {
            Debug.LogException(e, this);
        }
	}

	public void close_videoPanel()
	{
		is_videoForlevel = false;
		video_panel.SetActive (false);
	}

    /// <summary>
    /// Wraps the button sound so that a null PlaySound.instance is logged rather than stopping the
    /// rest of the button's steps.
    /// </summary>
    void click_sound()
    {
        try
        {
            PlaySound.instance.PlayButtonSound();
        }
        catch (Exception e)
        {
            Debug.LogException(e, this);
        }
    }
}
