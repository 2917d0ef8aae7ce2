/*
 * Builds the whole game as an object tree in code and returns its root, still inactive. Build
 * first creates the camera, sound, ads, touch and cat objects, then the four scenes from
 * MakeScene. It fills each scene with buttons from Button and Scale and links the scenes to one
 * another through the buttons' current, next and previous fields. Make always parents first and
 * then sets the world position, so every coordinate passed in is a world point, not an offset from
 * the parent. Sprites and clips come from Art and Clip and carry only a name; Player.Start
 * activates the returned root.
 */
using System;
using System.Linq;
using AlmeVik;
using UnityEngine;

/// <summary>
/// Builds in code what the game's Unity scene holds: its objects, components and fields, under one
/// inactive root. Art and sound are named placeholders.
/// </summary>
public static class GameBuilder
{
    /// <summary>
    /// Slot names in the order of the ITEM values: the wardrobe casts each index to ITEM, so Ao is
    /// item 0 and Mat item 5, and the same index also places each toggle.
    /// </summary>
    static readonly string[] slots = { "Ao", "Quan", "Mu", "Giay", "Tui", "Mat" };

    public static GameObject Build()
    {
        GameObject root = new GameObject("Game");
        // Everything made under an inactive root is inactive in the hierarchy, so no component
        // wakes before all the links below are set.
        root.SetActive(false);
        Transform r = root.transform;

        // The camera sits at z -10 and everything else lies between z 1 and -3, so a lower z is
        // nearer the camera. Panels at -2 and their buttons at -3 are therefore in front of the
        // scenes at 0 and of the buttons at -1.
        Make("Main Camera", r, 0f, 0f, -10f).AddComponent<Camera>();

        SoundController sound = Make("SoundController", r).AddComponent<SoundController>();
        sound.sfxButtonClick = new[] { Clip("Click1"), Clip("Click2") };
        sound.BGMusic = Clip("Music");
        sound.sfxCaptureImageSound = Clip("Capture");
        GameObject music = Make("BackgroundSound", r);
        music.AddComponent<AudioSource>();
        music.AddComponent<BackgroundSoundHandle>();
        GameObject effects = Make("SoundEffect", r);
        effects.AddComponent<AudioSource>();
        effects.AddComponent<SoundEffectHandle>();

        AdController ads = Make("AdController", r).AddComponent<AdController>();
        ads.bannerID = "banner-main";
        ads.iadID = "popup-main";
        ads.urlnavigate = "https://example.com/more-games";

        Make("TouchHandle", r).AddComponent<TouchHandle>().touchArea = 0.1f;

        GameObject cat = Make("Cat", r);
        cat.AddComponent<BoxCollider2D>().size = new Vector2(2f, 3f);
        MeoController meo = cat.AddComponent<MeoController>();
        meo.changeSpeed = 14f;
        meo.zoomSpeed = 0.5f;
        meo.minZoomFactor = 1f;
        meo.maxZoomFactor = 3f;
        // Each slot field gets the three item transforms that Items makes as children of the cat,
        // named after the slot plus 1 to 3, such as Ao1, Ao2 and Ao3.
        meo.Ao = Items("Ao", cat.transform);
        meo.Quan = Items("Quan", cat.transform);
        meo.Mu = Items("Mu", cat.transform);
        meo.Giay = Items("Giay", cat.transform);
        meo.Tui = Items("Tui", cat.transform);
        meo.Mat = Items("Mat", cat.transform);

        // All four scenes are children of the root at the origin, each with its own background
        // sprite and the same In and Out clips.
        MainMenuScene menu = MakeScene<MainMenuScene>("MainMenu", r);
        ChangeItemScene change = MakeScene<ChangeItemScene>("ChangeItem", r);
        TakePictureScene photo = MakeScene<TakePictureScene>("TakePicture", r);
        LoadingScene loading = MakeScene<LoadingScene>("Loading", r);

        Transform m = menu.transform;
        // PlayButton leads from the menu to the wardrobe scene; menu.next below names the same
        // target.
        ButtonGoTo play = Scale<ButtonGoTo>("PlayButton", m, 0f, -1f);
        play.current = menu;
        play.next = change;
        // Where the settings panel and its buttons at z -3 overlap the menu buttons at -1, a touch
        // meets the panel's buttons first.
        GameObject settings = Make("Settings", m, 0f, 0f, -2f);
        settings.AddComponent<SpriteRenderer>().sprite = Art("SettingsPanel");
        settings.AddComponent<ButtonSettingPanel>();
        ButtonToggleMusic musicButton = Button<ButtonToggleMusic>("MusicButton", settings.transform, -1f, 0f, -3f);
        // A chained assignment: SpriteOn and the renderer's starting sprite are one sprite, so the
        // music button first shows its on look.
        musicButton.SpriteOn = musicButton.GetComponent<SpriteRenderer>().sprite = Art("MusicOn");
        musicButton.SpriteOff = Art("MusicOff");
        ButtonToggleAudio soundButton = Button<ButtonToggleAudio>("SoundButton", settings.transform, 1f, 0f, -3f);
        soundButton.SpriteOn = soundButton.GetComponent<SpriteRenderer>().sprite = Art("SoundOn");
        soundButton.SpriteOff = Art("SoundOff");
        Scale<ButtonCloseSetting>("CloseSettingsButton", settings.transform, 2f, 2f, -3f);
        // Hidden only after its buttons are made; the menu receives it both as an object and as a
        // transform.
        settings.SetActive(false);
        menu.setting = settings;
        menu.SettingPanel = settings.transform;
        menu.shopScene = change;
        menu.takePictureScene = photo;
        menu.next = change;
        // Colliders of the menu's four main buttons, in this order: play, settings, more games,
        // rate. Rate is made with Button rather than Scale, so no normal or pressed sprites are
        // set on it.
        menu.cols = new Collider2D[]
        {
            play.GetComponent<Collider2D>(),
            Scale<ButtonSettings>("SettingsButton", m, -2f, -4f).GetComponent<Collider2D>(),
            Scale<ButtonMoreGame>("MoreGamesButton", m, 0f, -4f).GetComponent<Collider2D>(),
            Button<ButtonRateGame>("RateButton", m, 2f, -4f).GetComponent<Collider2D>()
        };

        // Like settings, the exit panel sits at z -2 over the menu and is hidden once it is built;
        // its resume button is given both the menu and the panel.
        GameObject exitObject = Make("ExitPanel", m, 0f, 0f, -2f);
        exitObject.AddComponent<SpriteRenderer>().sprite = Art("ExitPanel");
        ExitPanel exit = exitObject.AddComponent<ExitPanel>();
        exit.adButton = Button<AdButton>("AdButton", exit.transform, 0f, 1f, -3f);
        exit.exitads = new[]
        {
            new ExitAds { link = "https://example.com/cat-puzzle", image = Art("AdCatPuzzle") },
            new ExitAds { link = "https://example.com/dog-salon", image = Art("AdDogSalon") }
        };
        ButtonResume resume = Button<ButtonResume>("ResumeButton", exit.transform, -1.5f, -2f, -3f);
        resume.scene = menu;
        resume.panel = exit;
        Button<ButtonExit>("ExitButton", exit.transform, 1.5f, -2f, -3f);
        exitObject.SetActive(false);
        menu.exitPanel = exit;

        Transform c = change.transform;
        WardRobeController wardrobe = Make("Wardrobe", c).AddComponent<WardRobeController>();
        wardrobe.current = change;
        // One toggle per slot in a row at y 4: x is i - 2.5, so Ao sits at -2.5 and Mat at 2.5,
        // one unit apart. The cast makes the array's element type ButtonToggle.
        wardrobe.buttonList = slots.Select((slot, i) =>
        {
            ButtonToggleChangeItem toggle = Button<ButtonToggleChangeItem>(slot + "Toggle", wardrobe.transform, i - 2.5f, 4f);
            toggle.commandItem = (ITEM)i;
            toggle.SpriteOn = Art(slot + "ToggleOn");
            // Chained as for the music button, but here the starting sprite is the off look.
            toggle.SpriteOff = toggle.GetComponent<SpriteRenderer>().sprite = Art(slot + "ToggleOff");
            return (ButtonToggle)toggle;
        }).ToArray();
        change.wardRobe = wardrobe;
        change.previous = menu;
        change.next = photo;
        // Next and previous sit on either side of the cat, at x 2.5 and -2.5.
        Scale<ButtonNextItem>("NextButton", c, 2.5f, 0f);
        Scale<ButtonPreviousItem>("PreviousButton", c, -2.5f, 0f);
        Scale<ButtonRandom>("RandomButton", c, -2f, -4f);
        // Built by hand because it needs an Animator as well as the sprite and collider that
        // Button would give.
        GameObject cameraButton = Make("CameraButton", c, 0f, -4f, -1f);
        cameraButton.AddComponent<SpriteRenderer>().sprite = Art("CameraButton");
        cameraButton.AddComponent<BoxCollider2D>();
        // The clip named Animation sends AnimDone to this object 0.3 seconds after it is played;
        // animTime below is a separate value on the button.
        cameraButton.AddComponent<Animator>().AddClip("Animation", (0.3f, "AnimDone"));
        ButtonAnimatedChangeScene toCamera = cameraButton.AddComponent<ButtonAnimatedChangeScene>();
        toCamera.OnNormal = Art("CameraButton");
        toCamera.OnHold = Art("CameraButtonPressed");
        toCamera.animTime = 1f;
        toCamera.current = change;
        toCamera.next = photo;
        // HomeButton goes back to the menu, the reverse of PlayButton.
        ButtonChangeScene home = Scale<ButtonChangeScene>("HomeButton", c, 2f, -4f);
        home.current = change;
        home.next = menu;

        Transform p = photo.transform;
        // The live feed lies behind the scene at z 1 and the photo in front at -1.5. Both are
        // plain renderers whose picture is their material's texture, not a sprite.
        Renderer feed = Make("CameraFeed", p, 0f, 0f, 1f).AddComponent<Renderer>();
        Renderer picture = Make("Photo", p, 0f, 0.5f, -1.5f).AddComponent<Renderer>();
        ButtonTakingPicture shutter = Scale<ButtonTakingPicture>("ShutterButton", p, 0f, -4f);
        // The panel holds the buttons shown after a shot and starts hidden; the shutter gets it as
        // picturePanel.
        GameObject panel = Make("PhotoPanel", p, 0f, 0f, -2f);
        shutter.background = feed;
        shutter.picture = picture;
        shutter.picturePanel = panel;
        photo.button = shutter;
        photo.previous = change;
        // AnotherButton is linked to the same shutter object rather than to a scene.
        Scale<ButtonTakingAnotherPicture>("AnotherButton", panel.transform, -1.5f, -4f, -3f).buttonTakingPicture = shutter;
        ButtonChangeScene back = Scale<ButtonChangeScene>("BackButton", panel.transform, 1.5f, -4f, -3f);
        back.current = photo;
        back.next = change;
        panel.SetActive(false);

        GameObject bar = Make("ProgressBar", loading.transform, 0f, -3f, -1f);
        bar.AddComponent<SpriteRenderer>().sprite = Art("ProgressBar");
        // An x scale of 0 gives the bar zero width at first.
        bar.transform.localScale = new Vector3(0f, 1f, 1f);
        loading.progressBar = bar.transform;
        loading.sr = Make("LoadingImage", loading.transform, 0f, 1f, -1f).AddComponent<SpriteRenderer>();
        loading.Level = Art("LoadingLevel");
        loading.Item = Art("LoadingItem");

        // Made last, once every scene exists, with the menu as the scene to start from.
        SceneHandle handle = Make("SceneHandle", r).AddComponent<SceneHandle>();
        handle.startscene = menu;
        handle.screenMode = ScreenMode.VERTICAL_800_480;
        return root;
    }

    /// <summary>
    /// Each call makes a new Sprite, so two calls with the same name give two distinct objects, as
    /// with CameraButton above.
    /// </summary>
    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>
    /// Parent is set before position, so x, y and z are world coordinates: a button made at z -3
    /// under a panel at z -2 ends at world z -3.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Three items of a slot; an eye item blinks between its two pose children.
    /// </summary>
    static Transform[] Items(string slot, Transform cat)
    {
        // Numbers run from 1 to 3. A Mat item gets no sprite of its own, only the two pose
        // children, and MatController is added after them.
        return Enumerable.Range(1, 3).Select(i =>
        {
            GameObject item = Make(slot + i, cat);
            if (slot != "Mat")
                item.AddComponent<SpriteRenderer>().sprite = Art(slot + i);
            else
            {
                foreach (string pose in new[] { "Open", "Blink" })
                    Make(slot + i + pose, item.transform).AddComponent<SpriteRenderer>().sprite = Art(slot + i + pose);
                item.AddComponent<MatController>();
            }
            return item.transform;
        }).ToArray();
    }

    /// <summary>
    /// A scene whose In and Out clips last half a second and fire the Scene's events.
    /// </summary>
    static T MakeScene<T>(string name, Transform root) where T : Scene, new()
    {
        GameObject go = Make(name, root);
        go.AddComponent<SpriteRenderer>().sprite = Art(name + "Background");
        Animator animator = go.AddComponent<Animator>();
        // Each clip sends its start event at once and its end event after 0.5 seconds. The scene
        // finds the clips only by the names set below, which must match these.
        animator.AddClip("In", (0f, "AnimatedInStart"), (0.5f, "AnimatedInEnd"));
        animator.AddClip("Out", (0f, "AnimatedOutStart"), (0.5f, "AnimatedOutEnd"));
        T scene = go.AddComponent<T>();
        scene.animatedInName = "In";
        scene.animatedOutName = "Out";
        return scene;
    }

    /// <summary>
    /// A button in front of the cat: its sprite and a collider.
    /// </summary>
    static T Button<T>(string name, Transform parent, float x, float y, float z = -1f) where T : Component, new()
    {
        // The default z of -1 puts buttons in front of the scene backgrounds at 0; the sprite
        // carries the button's own name.
        GameObject go = Make(name, parent, x, y, z);
        go.AddComponent<SpriteRenderer>().sprite = Art(name);
        go.AddComponent<BoxCollider2D>();
        return go.AddComponent<T>();
    }

    static T Scale<T>(string name, Transform parent, float x, float y, float z = -1f) where T : ButtonAnimateScale, new()
    {
        T button = Button<T>(name, parent, x, y, z);
        // OnNormal is a second sprite named like the one Button put on the renderer; the pressed
        // look adds Pressed, as in PlayButtonPressed.
        button.OnNormal = Art(name);
        button.OnHold = Art(name + "Pressed");
        button.changedScale = new Vector3(0.9f, 0.9f, 1f);
        return button;
    }
}
