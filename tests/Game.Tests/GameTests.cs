/*
 * Plays the whole game the way a user would, checking each feature from start-up to quit. Tests
 * build it with GameBuilder.Build or start it with Player.Start(prefs), and drive it with Play
 * commands such as tap, send, wait, back, drag, pinch and closead. Results are read through
 * ActiveScene, Find and SpriteOf, through the drawn lines returned by Seen and through the printed
 * lines returned by Said. Tests that start again with the same prefs check what the game kept
 * between runs.
 */
using System;
using System.Buffers.Binary;
using System.Globalization;
using System.IO;
using System.Linq;
using AlmeVik;
using com.talrivan.ads;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's jobs, built by the start's own builder and played with its commands.
/// </summary>
public class GameTests : GameTest
{
    /// <summary>
    /// The six clothing slots; each has a toggle named slot plus Toggle, and item objects whose
    /// names begin with slot plus a number.
    /// </summary>
    static readonly string[] slots = { "Ao", "Quan", "Mu", "Giay", "Tui", "Mat" };

    [Fact]
    public void StartPlaysMusicSlidesTheMenuInThenTurnsTouchAndBannerOn()
    {
        GameBuilder.Build().SetActive(true);
        // At 0.3 s the music already loops but touch and the banner are still off while the menu
        // slides in; by 0.6 s both are on.
        Engine.Run(0.3f);
        Assert.Contains("audio: BackgroundSound plays Music (loop)", Said());
        Assert.False(TouchHandle.instance.isActive);
        Assert.False(TalrivanAds.instance.bannerShown);
        Engine.Run(0.3f);
        Assert.True(TouchHandle.instance.isActive);
        Assert.True(TalrivanAds.instance.bannerShown);
        Assert.Contains("PlayButton: sprite PlayButton at (0.00, -1.00, -1.00)", Seen());
    }

    [Fact]
    public void ScenesSwitchFromEachKindOfButtonAndMessage()
    {
        Player.Start(prefs);
        Play("send MainMenu NextButton");
        Assert.Equal("ChangeItem", ActiveScene());
        Play("tap HomeButton");
        Assert.Equal("MainMenu", ActiveScene());
        Play("send MainMenu SwitchToShopScene");
        Assert.Equal("ChangeItem", ActiveScene());

        // The framework's own scene button, placed on the ChangeItem scene at (0, 2), must switch
        // scenes just as the game's buttons do.
        AlmeVik.ButtonChangeScene home = Make<AlmeVik.ButtonChangeScene>("FrameworkHome", 0f, 2f, Find("ChangeItem").transform);
        home.current = ChangeItemScene.instance;
        home.next = MainMenuScene.instance;
        home.gameObject.SetActive(true);
        Play("tap FrameworkHome");
        Assert.Equal("MainMenu", ActiveScene());

        ButtonChangeSceneChangeSprite shop = Make<ButtonChangeSceneChangeSprite>("Shop", 0f, 2f, Find("MainMenu").transform);
        shop.normalSprite = Art("Shop");
        shop.holdSprite = Art("ShopPressed");
        shop.current = MainMenuScene.instance;
        shop.next = ChangeItemScene.instance;
        shop.gameObject.SetActive(true);
        // The sprite swaps on press and back on release, and the scene has changed once a second
        // of frames has run.
        Touch(0f, 2f, TouchPhase.Began);
        Assert.Equal("ShopPressed", SpriteOf("Shop"));
        Touch(0f, 2f, TouchPhase.Ended);
        Assert.Equal("Shop", SpriteOf("Shop"));
        Engine.Run(1f);
        Assert.Equal("ChangeItem", ActiveScene());

        Play("tap CameraButton");
        Assert.Equal("TakePicture", ActiveScene());
    }

    [Fact]
    public void BackKeyOnTheMenuOpensTheExitPanelWithItsAdResumeAndExit()
    {
        Player.Start(prefs);
        // The ad button shows one of two ad sprites, and the address opened must belong to the one
        // shown.
        Play("back");
        string ad = SpriteOf("AdButton");
        Assert.Contains("AdButton: sprite " + ad + " at (0.00, 1.00, -3.00)", Seen());
        Assert.False(Find("PlayButton").GetComponent<Collider2D>().enabled);
        Play("tap AdButton");
        Assert.Contains("open url: https://example.com/" + (ad == "AdCatPuzzle" ? "cat-puzzle" : "dog-salon"), Said());
        Play("tap ResumeButton");
        Assert.False(Find("ExitPanel").activeSelf);
        Assert.True(Find("PlayButton").GetComponent<Collider2D>().enabled);
        Play("back", "tap ExitButton");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LoadingScreenFillsThenShowsAnAdAndIsSkippedAfterFourTimes()
    {
        Player.Start(prefs);
        // On each of the first four plays, Loading shows with the cat hidden and the bar at 0.1 to
        // 0.5 right after the tap, then full with a popup ad after 2 s. The fifth play goes
        // straight to ChangeItem with the cat shown.
        for (int i = 0; i < 4; i++)
        {
            Play("tap PlayButton");
            Assert.Equal(("Loading", false), (ActiveScene(), Find("Cat").activeSelf));
            Assert.InRange(Find("ProgressBar").transform.localScale.x, 0.1f, 0.5f);
            Play("wait 2");
            Assert.Equal(1f, Find("ProgressBar").transform.localScale.x);
            Assert.True(TalrivanAds.instance.popupOpen);
            Play("closead", "tap HomeButton");
        }
        Play("tap PlayButton");
        Assert.Equal(("ChangeItem", true), (ActiveScene(), Find("Cat").activeSelf));
    }

    [Fact]
    public void WardrobeKeepsOneToggleOnAndLoadsOnTheFirstPantsPick()
    {
        Player.Start(prefs);
        Play("send MainMenu SwitchToShopScene", "tap MuToggle");
        Assert.Equal("ChangeItem", ActiveScene());
        // The first pants pick goes through Loading with the LoadingItem sprite; picking pants
        // again after that stays on ChangeItem.
        Play("tap QuanToggle");
        Assert.Equal(("Loading", "LoadingItem"), (ActiveScene(), SpriteOf("LoadingImage")));
        Play("wait 2", "closead", "tap MuToggle", "tap QuanToggle");
        Assert.Equal("ChangeItem", ActiveScene());
        // The state is read after the slot name and the six letters of Toggle: "QuanToggleOn" read
        // from index 4 + 6 = 10 gives "On". Only Quan may be on.
        Assert.Equal(new[] { "Off", "On", "Off", "Off", "Off", "Off" }, slots.Select(s => SpriteOf(s + "Toggle").Substring(s.Length + 6)));
        Assert.Equal(ITEM.QUAN, ChangeItemScene.instance.currentItem);
    }

    [Fact]
    public void NextAndPreviousWrapAroundAndTheOutfitComesBackNextRun()
    {
        Player.Start(prefs);
        // Previous from the first item wraps to Ao3, and two Nexts go Ao3, Ao1, Ao2, so the top
        // slot has three items.
        Play("send MainMenu SwitchToShopScene", "tap PreviousButton");
        Assert.Contains("Ao3: sprite Ao3 at (0.00, 0.00, 0.00) scale (1.25, 1.25, 1.25)", Seen());
        Play("tap NextButton", "tap NextButton");
        Assert.Contains("Ao2: sprite Ao2 at (0.00, 0.00, 0.00) scale (1.25, 1.25, 1.25)", Seen());
        Play("tap MatToggle", "wait 2", "closead", "tap NextButton");
        Assert.Equal((7f, 0f), (Find("Mat1").transform.position.x, Find("Mat2").transform.position.x));
        Play("tap HomeButton");

        // A new start with the same prefs must show Ao2 and the Mat2 eyes again.
        Player.Start(prefs);
        string[] seen = Seen();
        Assert.Contains("Ao2: sprite Ao2 at (0.00, 0.00, 0.00) scale (1.25, 1.25, 1.25)", seen);
        Assert.Contains("Mat2Open: sprite Mat2Open at (0.00, 0.00, 0.00) scale (1.25, 1.25, 1.25)", seen);
    }

    [Fact]
    public void RandomOutfitShowsOneItemOfEachSlot()
    {
        Player.Start(prefs);
        Play("send MainMenu SwitchToShopScene");
        Said();
        Play("tap RandomButton");
        Assert.Matches("audio: SoundEffect plays Click[12]", Said());
        // Each slot's item number, whichever pose the eye shows at that moment.
        string[] Outfit()
        {
            // For each slot, takes the one line that starts with the slot and a digit and is drawn
            // at the origin at scale 1.25, then keeps the slot plus its digits, so a Mat2Open line
            // gives Mat2. Assert.Single fails when there is no such line or more than one.
            string[] seen = Seen();
            return slots.Select(slot => slot + string.Concat(Assert.Single(seen, l => l.StartsWith(slot) && char.IsDigit(l[slot.Length]) &&
                l.EndsWith("at (0.00, 0.00, 0.00) scale (1.25, 1.25, 1.25)")).Skip(slot.Length).TakeWhile(char.IsDigit))).ToArray();
        }
        string[] outfit = Outfit();
        Play("tap HomeButton");

        Player.Start(prefs);
        Assert.Equal(outfit, Outfit());
    }

    [Fact]
    public void ShutterSavesAPhotoOfTheScreenShowsItAndTakesAnother()
    {
        // The photo is looked for in this folder below, so the folder must exist first.
        Directory.CreateDirectory("/mnt/sdcard");
        Player.Start(prefs);
        Play("send MainMenu SwitchToTakePictureScene");
        Assert.Contains("CameraFeed: live camera picture at (0.00, 0.00, 1.00)", Seen());
        Play("tap ShutterButton");
        Assert.Contains("audio: SoundEffect plays Capture", Said());
        // The file name carries the saving time to the second, so names from now back to 4 seconds
        // earlier are tried and the first that exists is taken.
        string file = Enumerable.Range(0, 5).Select(s => "/mnt/sdcard//Kitty-Style-" +
            DateTime.Now.AddSeconds(-s).ToString("yyyy-MM-dd_HH-mm-ss") + ".png").First(File.Exists);
        byte[] png = File.ReadAllBytes(file);
        File.Delete(file);
        // In a PNG, width and height are big-endian 32-bit numbers at bytes 16 and 20, after the
        // 8-byte signature and the IHDR chunk's length and type; 480 by 800 matches Screen.width
        // and Screen.height.
        Assert.Equal((480, 800), (BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))));
        string[] seen = Seen();
        Assert.Contains("Photo: photo 480x800 at (0.00, 0.50, -1.50)", seen);
        Assert.DoesNotContain(seen, l => l.StartsWith("CameraFeed") || l.StartsWith("Ao"));

        Play("tap AnotherButton");
        seen = Seen();
        Assert.Contains("CameraFeed: live camera picture at (0.00, 0.00, 1.00)", seen);
        Assert.DoesNotContain(seen, l => l.StartsWith("Photo"));

        // A folder holds the photo's name, so it can't be written; taps still work.
        string[] taken = Enumerable.Range(0, 5).Select(s => "/mnt/sdcard//Kitty-Style-" +
            DateTime.Now.AddSeconds(s).ToString("yyyy-MM-dd_HH-mm-ss") + ".png").ToArray();
        foreach (string name in taken)
            Directory.CreateDirectory(name);
        Play("tap ShutterButton", "tap AnotherButton");
        foreach (string name in taken)
            Directory.Delete(name);
        Assert.Contains("CameraFeed: live camera picture at (0.00, 0.00, 1.00)", Seen());
    }

    [Fact]
    public void CatIsDraggedAndPinchZoomedInCameraMode()
    {
        Player.Start(prefs);
        Play("send MainMenu SwitchToTakePictureScene", "drag Cat 1 2");
        Assert.Contains("Ao1: sprite Ao1 at (1.00, 2.00, 0.00) scale (1.25, 1.25, 1.25)", Seen());
        Play("pinch 100");
        string zoomed = Assert.Single(Seen(), l => l.StartsWith("Ao1: sprite Ao1 at (1.00, 2.00, 0.00) scale ("));
        // The four characters after the last "(" are the first scale figure, such as "2.10"; pinch
        // 100 must take 1.25 to between 2 and 2.2.
        Assert.InRange(float.Parse(zoomed.Substring(zoomed.LastIndexOf('(') + 1, 4), CultureInfo.InvariantCulture), 2f, 2.2f);
        // Pinch −100 undoes that zoom exactly, back to 1.25, and pinch 300 then stops at 3.00.
        Play("pinch -100");
        Assert.Contains("Ao1: sprite Ao1 at (1.00, 2.00, 0.00) scale (1.25, 1.25, 1.25)", Seen());
        Play("pinch 300");
        Assert.Contains("Ao1: sprite Ao1 at (1.00, 2.00, 0.00) scale (3.00, 3.00, 3.00)", Seen());
        // Two large inward pinches only check that the cat stays at (1, 2); the scale they end at
        // is not pinned.
        Play("pinch -200", "pinch -200");
        Assert.Contains("Ao1: sprite Ao1 at (1.00, 2.00, 0.00)", Seen());
    }

    [Fact]
    public void SettingsPanelOpensClosesAndSlides()
    {
        Player.Start(prefs);
        // With settings open, a tap on PlayButton must leave the menu scene in place.
        Play("tap SettingsButton", "tap PlayButton");
        Assert.Contains("MusicButton: sprite MusicOn at (-1.00, 0.00, -3.00)", Seen());
        Assert.Equal("MainMenu", ActiveScene());

        // CallSettingPanel with false puts the panel at x = −10 at once; with true it slides to 0
        // over frames, and touch stays off until it arrives.
        Play("send MainMenu CallSettingPanel false");
        Assert.Equal(-10f, Find("Settings").transform.position.x);
        Find("MainMenu").SendMessage("CallSettingPanel", true);
        Engine.Run(0.1f);
        Assert.InRange(Find("Settings").transform.position.x, -9.9f, -0.1f);
        Assert.False(TouchHandle.instance.isActive);
        Engine.Run(1f);
        Assert.Equal((0f, true), (Find("Settings").transform.position.x, TouchHandle.instance.isActive));

        Play("tap CloseSettingsButton");
        Assert.DoesNotContain(Seen(), l => l.StartsWith("MusicButton"));
        Assert.True(Find("PlayButton").GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void MusicAndSoundButtonsMuteAndUnmute()
    {
        Player.Start(prefs);
        // Said is called once to drop earlier lines, so the next check sees only the click.
        Said();
        Play("tap SettingsButton");
        Assert.Matches("audio: SoundEffect plays Click[12]", Said());
        Play("tap MusicButton");
        Assert.Equal(("audio: BackgroundSound muted\n", "MusicOff"), (Said(), SpriteOf("MusicButton")));
        Play("tap SoundButton", "tap SoundButton");
        Assert.Equal(("audio: SoundEffect muted\naudio: SoundEffect unmuted\n", "SoundOn"), (Said(), SpriteOf("SoundButton")));
    }

    [Fact]
    public void ExitPopupKeepsTheGameUntilTheAdIsClosedThenFinishes()
    {
        Player.Start(prefs);
        Play("send AdController showExitPopup", "wait 2");
        Assert.False(Engine.quit);
        // After the popup and 2 s the camera is gone but the game has not quit; only closing the
        // ad finishes it.
        Assert.Null(Camera.main);
        Play("closead");
        Assert.True(Engine.quit);
        Assert.Contains("ads: finish", Said());
    }

    [Fact]
    public void AdsBannerFollowsShowAndHideAndEachCallReachesThePlugin()
    {
        Player.Start(prefs);
        Assert.True(TalrivanAds.instance.bannerShown);
        Play("send AdController hideBanner");
        Assert.False(TalrivanAds.instance.bannerShown);
        Said();
        Play("send AdController showBanner", "send AdController share", "send AdController like", "send AdController reloadBanner");
        Assert.True(TalrivanAds.instance.bannerShown);
        Assert.Equal("ads: banner shown\nads: share\nads: like\nads: banner reloaded\n", Said());
        // The second AdController's object must be gone at once, leaving only the first.
        new GameObject("SecondAds").AddComponent<AdController>();
        Assert.Null(Engine.Find("SecondAds"));
    }

    [Fact]
    public void MoreGamesAndRateOpenTheirPages()
    {
        Player.Start(prefs);
        // More games goes through the ad plugin's navigate, while rating goes through
        // Application.OpenURL.
        Play("tap MoreGamesButton", "tap RateButton");
        string said = Said();
        Assert.Contains("ads: navigate https://example.com/more-games", said);
        Assert.Contains("open url: https://play.google.com/store/apps/details?id=com.example.kittystyle", said);
    }

    [Fact]
    public void EyesBlinkForAMomentEveryFewSeconds()
    {
        Player.Start(prefs);
        GameObject open = Find("Mat1Open"), blink = Find("Mat1Blink");
        int blinking = 0;
        // Over 420 frames, counts the frames where only the blinking eye shows. The total must be
        // 17 to 40, and at the end one of the two eyes must be showing.
        for (int i = 0; i < 7 * 60; i++)
        {
            Engine.Frame();
            blinking += blink.activeSelf && !open.activeSelf ? 1 : 0;
        }
        Assert.InRange(blinking, 17, 40);
        Assert.True(open.activeSelf || blink.activeSelf);
    }
}
