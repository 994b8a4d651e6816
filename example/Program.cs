/*
 * Runs the menu scene from the console: Scene builds every object and wakes it, one frame sends
 * Start, and Show prints the screen. After that each typed line is handled in one of three ways.
 * Escape presses the key for one frame, "wait N" lets N seconds of frames pass, and a public
 * method declared on Menu_Manager with zero or one argument is called and followed by one frame.
 * The loop ends at the end of input or when Application.quitting fires.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part, as the Unity scene and player would do it: builds the menu scene, runs the
/// engine's frames and takes typed lines (a Menu_Manager button handler, Escape, wait seconds).
/// </summary>
public static class Program
{
    /// <summary>
    /// Lengths of Menu_Manager's array fields by field name; an array field not listed here gets
    /// length 0 from TryGetValue, so its array is empty.
    /// </summary>
    static readonly Dictionary<string, int> array_lengths = new Dictionary<string, int>
    {
        { "levels_buttons", 6 }, { "levels_disable_buttons", 6 }, { "plane_images", 3 }, { "mission", 6 },
    };
    /// <summary>
    /// The one clip each Animation field gets, keyed by field name; an Animation field not listed
    /// makes clips[field.Name] throw KeyNotFoundException in Scene.
    /// </summary>
    static readonly Dictionary<string, string> clips = new Dictionary<string, string>
    {
        { "menu_ani", "menu_anim" }, { "store_ani", "store_anim" }, { "quit_ani", "quit_anim" },
        { "level_ani", "levels_anim" }, { "setting_ani", "setting_anim 1" },
    };
    /// <summary>
    /// Matched against object names, so it also hides objects built under these names by Objects
    /// and the slider, e.g. "plane 2", "plane 3" and all three "plane_acessaries n"; only "plane 1"
    /// stays visible.
    /// </summary>
    static readonly string[] start_hidden =
    {
        "quitDialogue", "levelsDialogue", "settingDialogue", "health_dialogue", "inapp_cash_dialogue",
        "ad_life_dialogue", "loading", "temploading", "video_panel", "store_obj", "bg_Store_Sprite",
        "container_Slider", "start_disable", "loading_slider", "plane 2", "plane 3",
        "plane_acessaries 1", "plane_acessaries 2", "plane_acessaries 3",
    };

    public static void Main(string[] args)
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Menu_Manager menu = Scene(args);
        // The first frame sends Start to every behaviour, so the first Show already reflects what
        // Start set up.
        Engine.Frame();
        Show();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            // A blank line gives words[0] == "", which matches no method and is reported as
            // unknown.
            string[] words = line.Trim().Split(' ');
            // DeclaredOnly limits lines to Menu_Manager's own public methods, so inherited members
            // such as MonoBehaviour.Invoke cannot be typed.
            MethodInfo handler = typeof(Menu_Manager).GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (words[0] == "Escape")
            {
                // Press only queues the key; the following Frame moves it into GetKeyDown for that
                // frame's Update.
                Input.Press(KeyCode.Escape);
                Engine.Frame();
            }
            else if (words[0] == "wait" && words.Length == 2)
            {
                // Rounds to whole frames: "wait 1" gives 1 / 0.02 = 50 frames.
                Engine.Wait(float.Parse(words[1]));
            }
            else if (handler != null && handler.GetParameters().Length == words.Length - 1)
            {
                // A one-argument handler gets its word parsed as bool, e.g. "MenuSound_click
                // false"; a zero-argument one such as "play" gets null.
                handler.Invoke(menu, words.Length == 2 ? new object[] { bool.Parse(words[1]) } : null);
                Engine.Frame();
            }
            else
            {
                Console.WriteLine("unknown line: " + line);
                // Skips Show, so an unknown line prints only this message.
                continue;
            }
            if (!quit) Show();
        }
    }

    /// <summary>
    /// Builds the menu scene with its fields set, as the Inspector and a level would leave them,
    /// then wakes it. Arguments: unlock_All_levels, deletePrefs, isLevel_Continue.
    /// </summary>
    public static Menu_Manager Scene(params string[] args)
    {
        Application.identifier = "com.example.app";
        // The flags are found anywhere in args by exact match, in any order.
        Game_Manager.isLevel_Continue = Array.IndexOf(args, "isLevel_Continue") >= 0;
        // Behaviours get Awake and Start in the order they are added here, so MyAudioSettings is
        // handled before Menu_Manager.
        new GameObject("MyAudioSettings").AddComponent<MyAudioSettings>();

        Menu_Manager menu = new GameObject("Menu_Manager").AddComponent<Menu_Manager>();
        menu.unlock_All_levels = Array.IndexOf(args, "unlock_All_levels") >= 0;
        menu.deletePrefs = Array.IndexOf(args, "deletePrefs") >= 0;
        // Six texts, one for each of the six "mission" Text objects.
        menu.all_objective_text = new string[6];
        for (int i = 0; i < 6; i++) menu.all_objective_text[i] = "Objective of level " + (i + 1) + ".";
        // Fills each public field declared on Menu_Manager by type. A GameObject field gets an
        // object of the field's name, and a Text field gets one carrying a Text. An array gets
        // array_lengths objects named "name 1".."name n", e.g. levels_buttons → "levels_buttons
        // 1".."levels_buttons 6". An Animation gets one clip of length 1. Fields of other types
        // keep the values set above.
        foreach (FieldInfo field in typeof(Menu_Manager).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            int length;
            array_lengths.TryGetValue(field.Name, out length);
            if (field.FieldType == typeof(GameObject)) field.SetValue(menu, new GameObject(field.Name));
            else if (field.FieldType == typeof(Text)) field.SetValue(menu, new GameObject(field.Name).AddComponent<Text>());
            else if (field.FieldType == typeof(GameObject[])) field.SetValue(menu, Objects(field.Name, length));
            else if (field.FieldType == typeof(Text[])) field.SetValue(menu, Array.ConvertAll(Objects(field.Name, length), o => o.AddComponent<Text>()));
            else if (field.FieldType == typeof(Animation))
            {
                Animation animation = new GameObject(field.Name).AddComponent<Animation>();
                animation.AddClip(clips[field.Name], 1f);
                field.SetValue(menu, animation);
            }
        }

        sliderMgr slider_mgr = new GameObject("SliderMgr").AddComponent<sliderMgr>();
        // The slider object is named "loading_slider", which is in start_hidden, so it starts
        // inactive.
        slider_mgr.slider = new GameObject("loading_slider").AddComponent<Slider>();

        PlaySound sound = new GameObject("PlaySound").AddComponent<PlaySound>();
        sound.buttonSound = new GameObject("click").AddComponent<AudioSource>();
        sound.planeSound = new GameObject("plane sound").AddComponent<AudioSource>();
        sound.flySound = new GameObject("fly sound").AddComponent<AudioSource>();
        sound.bgMusic = new GameObject("background music").AddComponent<AudioSource>();

        Store_Manager store = new GameObject("Store_Manager").AddComponent<Store_Manager>();
        store.planes = Objects("plane", 3);
        store.plane_acessaries = Objects("plane_acessaries", 3);
        store.plane_price_texts = Array.ConvertAll(Objects("plane_price", 3), o => o.AddComponent<Text>());
        // Price per plane index; index 0 is never shown because Store_Manager treats plane 0 as
        // owned.
        store.plane_prices = new int[] { 0, 20000, 40000 };

        foreach (GameObject scene_object in Engine.objects.ToArray())
        {
            // Runs before Engine.Awake, so Awake and the first Start already see these objects
            // inactive.
            if (Array.IndexOf(start_hidden, scene_object.name) >= 0) scene_object.SetActive(false);
        }
        // Only Awake is sent here; Start waits for the caller's first Engine.Frame.
        Engine.Awake();
        return menu;
    }

    static GameObject[] Objects(string name, int length)
    {
        GameObject[] objects = new GameObject[length];
        // Names are 1-based: Objects("plane", 3) gives "plane 1", "plane 2", "plane 3".
        for (int i = 0; i < length; i++) objects[i] = new GameObject(name + " " + (i + 1));
        return objects;
    }

    /// <summary>
    /// Prints what the screen shows: the active objects by name and the non-empty texts.
    /// </summary>
    static void Show()
    {
        List<string> shown = new List<string>();
        List<string> texts = new List<string>();
        foreach (GameObject scene_object in Engine.objects)
        {
            if (!scene_object.activeInHierarchy) continue;
            shown.Add(scene_object.name);
            Text text = scene_object.GetComponent<Text>();
            // A Text that is disabled or empty is left out of texts, but its object is still
            // listed under shown.
            if (text != null && text.enabled && text.text != "") texts.Add(scene_object.name + ": \"" + text.text + "\"");
        }
        Console.WriteLine("shown: " + string.Join(", ", shown));
        Console.WriteLine("texts: " + string.Join(", ", texts));
    }
}
