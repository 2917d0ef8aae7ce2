using System;
using System.Collections.Generic;
using AlmeVik;
using com.talrivan.ads;
using UnityEngine;
using Xunit;

/// <summary>
/// The framework's parts and the game scripts that need no scene, through the engine's frames.
/// </summary>
public class FrameworkTests : GameTest
{
    /// <summary>
    /// Adds a fresh camera and TouchHandle on every call, so each test calls it at most once.
    /// </summary>
    static TouchHandle Touchable()
    {
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
        TouchHandle touch = new GameObject("TouchHandle").AddComponent<TouchHandle>();
        touch.touchArea = 0.1f;
        touch.activeMouse(true);
        return touch;
    }

    class Probe : AbstractClickableEntity
    {
        public readonly List<string> seen = new List<string>();

        protected override void init()
        {
        }

        public override void onPress() => seen.Add("press");
        /// <summary>
        /// Rounding x to one decimal makes a finger at 0.2 give exactly "hold 0.2".
        /// </summary>
        public override void onHold(Vector3 where) => seen.Add("hold " + Math.Round(where.x, 1));
        public override void onRelease() => seen.Add("release");
        public override void onExecute() => seen.Add("execute");
    }

    [Fact]
    public void TouchReachesTheTouchedObjectAndExecutesOnlyWhenLiftedOverIt()
    {
        // Stays null until getTouchProperty is raised, so Assert.True(hit) also fails if the event
        // never fires.
        bool? hit = null;
        Touchable().getTouchProperty += (where, something) => hit = something;
        Probe probe = Make<Probe>("Probe");
        probe.gameObject.SetActive(true);

        // Press, drift 0.2, then lift back over the probe: execute must come before release.
        Touch(0f, 0f, TouchPhase.Began);
        Touch(0.2f, 0f, TouchPhase.Moved);
        Touch(0f, 0f, TouchPhase.Ended);
        Assert.Equal(new[] { "press", "hold 0.2", "execute", "release" }, probe.seen);
        Assert.True(hit);

        probe.seen.Clear();
        // This time the finger lifts at x = 2, off the probe, which gives hold and release but no
        // execute.
        Touch(0f, 0f, TouchPhase.Began);
        Touch(2f, 0f, TouchPhase.Moved);
        Touch(2f, 0f, TouchPhase.Ended);
        Assert.Equal(new[] { "press", "hold 2", "release" }, probe.seen);

        Touch(3f, 3f, TouchPhase.Began);
        Assert.False(hit);
    }

    class Shown : Scene
    {
        public bool loaded;

        public override void OnSceneLoaded() => loaded = true;
        public override void OnAnimatedInStart() { }
        public override void OnAnimatedInEnd() { }
        public override void OnAnimatedOutStart() { }
        public override void OnAnimatedOutEnd() { }
    }

    [Fact]
    public void StartSceneIsShownWhenSceneHandleStartsBeforeIt()
    {
        Touchable();
        // startscene is assigned after the SceneHandle is added, and 0.1 s of frames must still
        // load it and leave First active.
        SceneHandle handle = new GameObject("SceneHandle").AddComponent<SceneHandle>();
        GameObject first = new GameObject("First");
        first.AddComponent<Animator>();
        Shown shown = first.AddComponent<Shown>();
        handle.startscene = shown;
        Engine.Run(0.1f);
        Assert.True(shown.loaded && first.activeSelf);
    }

    static LevelHandle NewLevels()
    {
        GameObject go = new GameObject("Levels");
        // levelNumbs is set while the object is inactive, so the value is in place before the
        // LevelHandle is switched on.
        go.SetActive(false);
        LevelHandle levels = go.AddComponent<LevelHandle>();
        levels.levelNumbs = 3;
        go.SetActive(true);
        return levels;
    }

    [Fact]
    public void LevelStarsFollowTheScoreAndProgressAndBestScoreLastToTheNextRun()
    {
        LevelHandle levels = NewLevels();
        Assert.Equal(0, levels.getLevelCompletion(0));
        Assert.Equal(-1, levels.getLevelCompletion(1));
        // Saving 2 and then 1 must still read back as 2 after the reload below, so a lower
        // completion does not replace a higher one.
        levels.saveLevelCompeletion(1, 2);
        levels.saveLevelCompeletion(1, 1);
        // A score of 99 gives 0 stars, 149 gives 1, 150 gives 2 and 200 gives 3, so two stars
        // start exactly at 150.
        Assert.Equal(0, levels.setLevelScore(0, 99));
        Assert.Equal(1, levels.setLevelScore(0, 149));
        Assert.Equal(2, levels.setLevelScore(0, 150));
        Assert.Equal(3, levels.setLevelScore(0, 200));
        Assert.Equal(3, levels.setLevelScore(2, 0));

        // A second LevelHandle built after Engine.Clear(prefs) must read back completion 2 and the
        // score 200, which is both the last and the highest score set.
        Engine.Clear(prefs);
        levels = NewLevels();
        Assert.Equal(2, levels.getLevelCompletion(1));
        Assert.Equal(200, levels.levels[0].userScore);
    }

    [Fact]
    public void ButtonKindsChangeTheirLookAndActAtTheirMoment()
    {
        Touchable();
        // The touches below at x −2, 0 and 2 aim at the scale, toggle and exit buttons in turn.
        ButtonActionOnly scale = Make<ButtonActionOnly>("Scale", -2f);
        scale.OnNormal = Art("normal");
        scale.OnHold = Art("hold");
        scale.changedScale = new Vector3(0.8f, 0.8f, 1f);
        ButtonToggleChangeItem toggle = Make<ButtonToggleChangeItem>("Toggle");
        toggle.SpriteOn = Art("on");
        toggle.SpriteOff = Art("off");
        ButtonExit exit = Make<ButtonExit>("Exit", 2f);
        foreach (Component button in new Component[] { scale, toggle, exit })
            button.gameObject.SetActive(true);

        Touch(-2f, 0f, TouchPhase.Began);
        Assert.Equal((0.8f, "hold"), (scale.transform.localScale.x, SpriteOf("Scale")));
        Touch(-2f, 0f, TouchPhase.Ended);
        Assert.Equal((1f, "normal"), (scale.transform.localScale.x, SpriteOf("Scale")));

        // The toggle flips on the press itself: the first press shows on and the next press shows
        // off.
        Touch(0f, 0f, TouchPhase.Began);
        Assert.Equal("on", SpriteOf("Toggle"));
        Touch(0f, 0f, TouchPhase.Ended);
        Touch(0f, 0f, TouchPhase.Began);
        Assert.Equal("off", SpriteOf("Toggle"));

        // Exit acts on the press alone, since no Ended touch is sent before Engine.quit is
        // checked.
        Touch(2f, 0f, TouchPhase.Began);
        Assert.True(Engine.quit);
    }

    class Counted : ButtonAnimated
    {
        public int runs;

        public override void prepare()
        {
        }

        public override void run() => runs++;
    }

    [Fact]
    public void AnimatedButtonRunsOnceAfterItsWaitAndKeepsItsSize()
    {
        Touchable();
        Counted button = Make<Counted>("Animated");
        button.OnNormal = Art("normal");
        button.OnHold = Art("hold");
        button.animTime = 0.5f;
        button.gameObject.SetActive(true);

        Touch(0f, 0f, TouchPhase.Began);
        Assert.Equal((1.4f, "hold"), (button.transform.localScale.x, SpriteOf("Animated")));
        Touch(0f, 0f, TouchPhase.Ended);
        Assert.Equal(1f, button.transform.localScale.x);
        // A second tap inside the 0.5 s wait adds nothing. After a second of frames, run has
        // happened exactly once and the button is back at size 1 with its normal sprite.
        Touch(0f, 0f, TouchPhase.Began);
        Touch(0f, 0f, TouchPhase.Ended);
        Assert.Equal(0, button.runs);
        Engine.Run(1f);
        Assert.Equal((1, 1f, "normal"), (button.runs, button.transform.localScale.x, SpriteOf("Animated")));
    }

    class Dragged : DraggableItem
    {
        public bool home;

        public override void prepare()
        {
        }

        public override void startdrag()
        {
        }

        public override void onDragging()
        {
        }

        public override void finishdrag() => home = true;
    }

    [Fact]
    public void DraggedItemFollowsTheFingerAndGlidesBack()
    {
        Touchable();
        // The item is placed at (1, 1). The circle collider is added here so the test can see the
        // swap from box to circle while dragging.
        Dragged item = Make<Dragged>("Item", 1f, 1f);
        CircleCollider2D circle = item.gameObject.AddComponent<CircleCollider2D>();
        BoxCollider2D box = item.GetComponent<BoxCollider2D>();
        item.gameObject.SetActive(true);

        Touch(1f, 1f, TouchPhase.Began);
        Touch(-1f, -2f, TouchPhase.Moved);
        Assert.Equal((-1f, -2f), ((float)Math.Round(item.transform.position.x, 3), (float)Math.Round(item.transform.position.y, 3)));
        Assert.Equal((false, true), (box.enabled, circle.enabled));
        Touch(-1f, -2f, TouchPhase.Ended);
        // One frame after release, x lies between −0.99 and 0.5: the glide from −1 toward 1 has
        // begun but not finished.
        Engine.Frame();
        Assert.InRange(item.transform.position.x, -0.99f, 0.5f);
        Assert.False(item.home);
        // After two more seconds the item rests at (1, 1, −1), finishdrag has run and the box
        // collider is back on.
        Engine.Run(2f);
        Assert.Equal((1f, 1f, -1f), (item.transform.position.x, item.transform.position.y, item.transform.position.z));
        Assert.Equal((true, true, false), (item.home, box.enabled, circle.enabled));
    }

    [Fact]
    public void SoundHandlesPlayLoopMuteAndSwitchOff()
    {
        AudioSource music = new GameObject("Music").AddComponent<AudioSource>();
        music.gameObject.AddComponent<BackgroundSoundHandle>();
        AudioSource effects = new GameObject("Effects").AddComponent<AudioSource>();
        effects.gameObject.AddComponent<SoundEffectHandle>();
        AudioClip song = new AudioClip { name = "Song" }, beep = new AudioClip { name = "Beep" };

        BackgroundSoundHandle.instance.Play(song, true);
        SoundEffectHandle.instance.PlayOneShot(beep);
        Assert.Equal("audio: Music plays Song (loop)\naudio: Effects plays Beep\n", Said());
        // Play with true loops the music, PlayOneShot leaves the effect source unlooped and
        // PlayRepeat turns looping on.
        Assert.Equal((true, false), (music.loop, effects.loop));
        SoundEffectHandle.instance.PlayRepeat(beep);
        Assert.True(effects.loop);

        BackgroundSoundHandle.instance.setMute(true);
        SoundEffectHandle.instance.setMute(true);
        // Muting leaves the music playing; only setEnable(false) stops both sources.
        Assert.Equal((true, true, true), (music.mute, effects.mute, music.isPlaying));
        BackgroundSoundHandle.instance.setEnable(false);
        SoundEffectHandle.instance.setEnable(false);
        Assert.Equal((false, false), (music.isPlaying, effects.isPlaying));
    }

    [Fact]
    public void WebcamScriptShowsTheLiveCameraOnTheFace()
    {
        GameObject face = new GameObject("Face");
        face.AddComponent<Renderer>();
        // One frame is enough for the Test script to put a playing WebCamTexture on the face.
        new GameObject("Webcam").AddComponent<Test>().myFace = face;
        Engine.Frame();
        Assert.True(Assert.IsType<WebCamTexture>(face.renderer.material.mainTexture).isPlaying);
    }

    [Fact]
    public void QuitDialogButtonsResumeOrQuitFromAClick()
    {
        // Only a camera is built here, not the TouchHandle that the other tap tests add.
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
        new GameObject("AdController").AddComponent<AdController>();
        DialogQuit dialog = new GameObject("Dialog").AddComponent<DialogQuit>();
        dialog.ShowBanner = true;
        dialog.load = new GameObject("Load");
        dialog.load.SetActive(false);
        foreach ((string message, float x) in new[] { ("ContinueGame", -1f), ("QuitGame", 1f) })
        {
            PressButtonInDialogQuit button = Make<PressButtonInDialogQuit>(message, x);
            button.mess = message;
            button.OJReceive = dialog.gameObject;
            button.gameObject.SetActive(true);
        }
        // ContinueGame must undo this pause of time and audio, hide the dialog and, because
        // ShowBanner is set, show the banner.
        Time.timeScale = 0f;
        AudioListener.pause = true;

        Touch(-1f, 0f, TouchPhase.Began);
        Assert.Equal((1f, false, false), (Time.timeScale, AudioListener.pause, dialog.gameObject.activeSelf));
        Assert.True(TalrivanAds.instance.bannerShown);
        Touch(1f, 0f, TouchPhase.Began);
        Assert.True(Engine.quit);
    }
}
