/*
 * Builds the fly race by hand and checks it frame by frame. Scene wires the player's spline
 * follower, three rival followers with AIController bodies, the GameController with its clock,
 * panels and cameras, a live rank label, a place counter and a leaderboard. Race starts a game and
 * runs out the countdown, and Drag holds the mouse at a screen x. Tests then send collisions and
 * triggers with SendMessage. They read back speeds, ranks, saved prefs, panel alphas and the
 * Android call log.
 */
using System.Linq;
using Cinemachine;
using Dreamteck.Splines;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The fly race of Main_Fly and Fly3.</summary>
public class FlyRaceTests : EngineTest
{
    /// <summary>
    /// Wait is the text a leaderboard row shows before anyone reaches it. Ten holds ten characters,
    /// the most a typed name keeps.
    /// </summary>
    const string Wait = " 未 完 成 ", Ten = "一二三四五六七八九十";
    readonly Material[] mats = Enumerable.Range(0, 9).Select(_ => new Material()).ToArray();
    GameObject root, cam, player, rig;
    GameController gc;
    PlayerController pc;
    SplineFollower pf;
    AIManager ai;
    AIController[] ais;
    Leaderboard board;
    InputField input;
    lockLogo unlock;
    Text rank, place, clock, coins;

    T Add<T>(string name, GameObject parent = null) where T : Component, new() => Go(name, parent ?? root).AddComponent<T>();

    // The scene: wired inactive, then activated and run one frame.
    void Scene(string scene = "Main_Fly", float maxAngle = 100)
    {
        SceneManager.LoadScene(scene);
        Engine.Step();
        cam = MainCamera();
        var sv = cam.AddComponent<Service>();
        root = Go("Scene", null, false);
        var track = Add<SplineComputer>("Track");
        pf = Add<SplineFollower>("Centre");
        pf.spline = track;
        player = Go("Character", pf.gameObject);
        // The player starts at 12% of the track, between the rivals at 10%, 15% and 20%, which
        // sets up the rank checks below.
        pf.SetPercent(0.12);
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        pc = sv.playerController = player.AddComponent<PlayerController>();
        (pc.projector = player.AddComponent<SplineProjector>()).spline = track;
        input = Add<InputField>("InputFild");
        input.onEndEdit.AddListener(pc.GetInput);
        (pc.service, pc.name_Player, pc.Ui, pc.InputFild, pc.cube, pc.cubeMaterial) = (sv, Add<TextMesh>("Tag", player),
            Label("Hint", input.gameObject).gameObject, input.gameObject, Add<SkinnedMeshRenderer>("Cube", player).gameObject, mats);
        (pc.locked, pc.playBtn, pc.videoBtn, pc.coinBtn) = (Go("Lock", root), Go("Play", root), Go("Video", root), Go("Coin", root));
        (unlock = pc.locked.AddComponent<lockLogo>()).service = sv;
        (pc.rotationCenter, pc.maxAngle, pc.moveSpeedCoef, pc.flyingRotationCoef) = (pf.transform, maxAngle, 360, 90);
        (pc.flySpeed, pc.fallingSpeed, pc.fallingSpeedIncreaseCoef, pc.animator) = (20, 2, 0.5f, player.AddComponent<Animator>());
        (pc.bubbleParticles, pc.confettiParticles) = (player.AddComponent<ParticleSystem>(), player.AddComponent<ParticleSystem>());

        ai = Add<AIManager>("AIManager");
        (ai.initialPercent, ai.percentStep, ai.materials) = (0.1, 0.05, new[] { new Material(), new Material() });
        (ai.aiNames, ai.aiNamesColors) = (new[] { "甲", "乙" }, new[] { new Color(1, 0, 0), new Color(0, 0, 1) });
        // A knocked-out rival is copied from this prefab as Depth(Clone), wearing the rival's
        // skin.
        var depth = Engine.Prefab("Depth").AddComponent<MeshRenderer>().gameObject;
        ais = Enumerable.Range(0, 3).Select(i =>
        {
            var f = Add<SplineFollower>("AI" + i, ai.gameObject);
            var body = Go("AI_00", f.gameObject);
            body.tag = "AI";
            body.AddComponent<Rigidbody>();
            body.AddComponent<CapsuleCollider>();
            var r = body.AddComponent<AIController>();
            (f.spline, r.service, r.toast, r.Depth, r.follower, r.smooth, r.angleSmooth) = (track, sv, Go("Toast", root), depth, f, 0.05f, 2);
            (r.animator, r.nameText) = (body.AddComponent<Animator>(), Add<TextMesh>("Name", body));
            Add<SkinnedMeshRenderer>("Cube", body);
            return r;
        }).ToArray();

        gc = pc.gameController = Add<GameController>("GameController");
        gc.TimeCount = (gc.ontime = Add<OnTime>("TimeCount")).gameObject;
        gc.ontime.text_timeSpend = clock = Label("Text", gc.TimeCount);
        (gc.service, gc.v2, gc.v3, gc.didi, gc.go, gc.aiManager) = (sv, Go("v2", root), Go("v3", root), new AudioClip(), new AudioClip(), ai);
        (gc.camera_main, gc.playerController, gc.cameraBrain) = (cam.AddComponent<AudioSource>().gameObject, pc, cam.AddComponent<CinemachineBrain>());
        (gc.cameraMenuPosition, gc.cameraJumpingPosition) = (Go("MenuSpot", root).transform, Go("JumpSpot", root).transform);
        gc.cameraMenuPosition.position = new Vector3(0, 5, -10);
        gc.cameraJumpingPosition.position = new Vector3(0, 10, 110);
        gc.virtualCam = Add<CinemachineVirtualCamera>("CM vcam");
        (gc.MENU, gc.GAME, gc.LEVELCOMPLETE, gc.GAMEOVER) = (Add<CanvasGroup>("MENU"), Add<CanvasGroup>("GAME"), Add<CanvasGroup>("WIN"), Add<CanvasGroup>("LOSE"));
        (gc.timerText, gc.liveRankingText) = (Label("Timer", Go("Countdown", root)), rank = Label("Rank", root));
        gc.coinTexts = new[] { coins = Label("Coins", root) };
        gc.followers = new[] { pf }.Concat(ais.Select(r => r.follower)).ToArray();
        gc.progressionSlider = Add<Slider>("Slider");
        (place = Label("Place", root)).gameObject.AddComponent<CountName>().followers = gc.followers;
        board = Add<Leaderboard>("Leaderboard");
        board.list = Enumerable.Range(1, 6).Select(i => Label("Row" + i, root).gameObject).ToArray();
        (rig = Go("CamRig", root)).AddComponent<CameraController>().target = player.transform;
        root.SetActive(true);
        Engine.Step();
    }

    void Race()
    {
        // SetGame starts the three-second countdown. 3.25 s gets past the go signal and the short
        // wait after it, so the racers are moving.
        gc.SetGame();
        Engine.Run(3.25f);
    }

    static void Drag(float x, float seconds)
    {
        // The button stays held across calls, so only the first Drag of a test reads as a fresh
        // press. x 540 is mid-screen on the 1080-wide default screen, and y 960 is half its 1920
        // height.
        Input.SetMouseButton(0, true);
        Input.mousePosition = new Vector3(x, 960, 0);
        Engine.Run(seconds);
    }

    static Collider Tagged(string tag) => new GameObject(tag) { tag = tag }.AddComponent<BoxCollider>();

    static Material Skin(Component c) => c.transform.Find("Cube").GetComponent<SkinnedMeshRenderer>().material;

    static bool Asked(string method, object arg) => AndroidJavaObject.Calls.Any(c => c.method == method && c.args[0].Equals(arg));

    [Fact]
    public void TypedNameIsSavedAndCapped()
    {
        Scene();
        // The eleventh character is refused, so the field keeps the ten in Ten. Ending the edit
        // saves the name, sets the tag above the player and clears the hint.
        input.Append(Ten + "百");
        Assert.Equal(Ten, input.text);
        input.EndEdit();
        Engine.Step();
        Assert.Equal(Ten, PlayerPrefs.GetString("Name"));
        Assert.Equal("", pc.Ui.GetComponent<Text>().text);
        Assert.Equal(Ten, pc.name_Player.text);
    }

    [Theory]
    [InlineData(true, "春田花花")]
    [InlineData(false, "叫我第一名")]
    public void EmptyInputKeepsRandomOrDefaultName(bool random, string kept)
    {
        Scene();
        // The seed makes the first Random.Range(0, 187) draw 1, so GetInputName always picks the
        // same name. Without that call, the empty field keeps the default name.
        Random.InitState(SeedFor(0, 187, 1));
        if (random) pc.GetInputName();
        input.EndEdit();
        Engine.Step();
        Assert.Equal(kept, PlayerPrefs.GetString("Name"));
        Assert.Equal(kept, pc.name_Player.text);
    }

    [Fact]
    public void ColourStepsWrapAndCoinsUnlock()
    {
        PlayerPrefs.SetInt("COINS", 200);
        Scene();
        Assert.Same(mats[0], Skin(pc));
        // Left from skin 0 wraps to skin 8, and two steps right then go 8, 0, 1. Skin 1 is locked,
        // so the lock shows instead of Play, and unlocking it costs all 200 coins.
        pc.ChangeColor_left();
        Assert.Same(mats[8], Skin(pc));
        pc.ChangeColor();
        pc.ChangeColor();
        Assert.Same(mats[1], Skin(pc));
        Assert.Equal(1, PlayerPrefs.GetInt("ColorIndex"));
        Assert.True(pc.locked.activeSelf && !pc.playBtn.activeSelf);
        unlock.UnLockByTwo();
        Assert.Equal(0, PlayerPrefs.GetInt("COINS"));
        Assert.True(!pc.locked.activeSelf && pc.playBtn.activeSelf);
    }

    [Theory]
    [InlineData(150, 1, true)]
    [InlineData(250, 0, false)]
    public void CoinUnlockNeedsCoinsAndSkipsUnlocked(int have, int colour, bool toast)
    {
        PlayerPrefs.SetInt("COINS", have);
        Scene();
        // 150 coins are too few for skin 1, so a toast is asked for and the lock stays. Skin 0 is
        // already open, so with 250 coins nothing is spent and no toast is asked for.
        if (colour > 0) pc.ChangeColor();
        pc.UnLockByCoin();
        Assert.Equal(have, PlayerPrefs.GetInt("COINS"));
        Assert.Equal(toast, Asked("showToast", "金币不足"));
        Assert.Equal(toast, pc.locked.activeSelf);
    }

    [Fact]
    public void VideoUnlockAsksVideoThree()
    {
        PlayerPrefs.SetInt("COINS", 250);
        GlobalValue.VideoAppear = 1;
        Scene();
        pc.ChangeColor();
        // With the video flag on, the unlock asks for video ad 3 instead of spending coins. A true
        // answer on GetVideoCallback opens the skin.
        unlock.UnLockByTwo();
        Assert.True(Asked("show_Inter_Video_Ad", 3));
        AndroidJavaObject.Answer("GetVideoCallback", "true");
        Assert.Equal(250, PlayerPrefs.GetInt("COINS"));
        Assert.True(pc.playBtn.activeSelf);
    }

    [Fact]
    public void CountdownReleasesRacersAndClockRuns()
    {
        Scene();
        gc.SetGame();
        Assert.All(board.list, r => Assert.Equal(Wait, r.GetComponent<Text>().text));
        Assert.Equal(1, gc.GAME.alpha);
        // The count reads 3, 2, 1 a second apart, then the go text, with three beeps and the go
        // sound. Speeds are set 0.22 s later: 7 for the player and 13 for each rival.
        Assert.Equal("3", gc.timerText.text);
        Engine.Run(1);
        Assert.Equal("2", gc.timerText.text);
        Engine.Run(1);
        Assert.Equal("1", gc.timerText.text);
        Engine.Run(1);
        Assert.Equal("出发 !", gc.timerText.text);
        Assert.Equal(0, pf.followSpeed);
        Engine.Run(0.22f);
        Assert.Equal(7, pf.followSpeed);
        Assert.All(ais, r => Assert.Equal(13, r.follower.followSpeed));
        Assert.Equal(new[] { gc.didi, gc.didi, gc.didi, gc.go }, cam.GetComponent<AudioSource>().oneShots);
        gc.ontime.timeSpend = 75.48f;
        Engine.Step(Engine.FixedStep);
        Assert.Equal("01:15:50", clock.text);
    }

    [Fact]
    public void LiveRankAndSliderFollowThePlayer()
    {
        Scene();
        gc.SetGame();
        Engine.Step();
        // Two rivals, at 15% and 20%, are ahead of the player at 12%, so the player is third.
        // After 4.2 s the faster rivals have passed and the player is fourth, while the slider
        // tracks the player's percent.
        Assert.Equal("第 3 名", rank.text);
        Assert.Equal(0.12f, gc.progressionSlider.value);
        Engine.Run(4.2f);
        Assert.Equal("第 4 名", rank.text);
        Assert.Equal(place.text, rank.text);
        Assert.Equal((float)pf.result.percent, gc.progressionSlider.value);
    }

    /// <summary>
    /// A rival at exactly the player's 10% counts as ahead, giving fourth; at 30% no rival is
    /// ahead.
    /// </summary>
    [Theory]
    [InlineData(0.3, "第 1 名")]
    [InlineData(0.1, "第 4 名")]
    public void RankCountsRivalsAtOrAhead(double percent, string expected)
    {
        Scene();
        gc.SetGame();
        pf.SetPercent(percent);
        Engine.Step();
        Assert.Equal(expected, rank.text);
        Assert.Equal(expected, place.text);
    }

    [Fact]
    public void SwipeTakesOffFliesAndLandsOnRoad()
    {
        Scene();
        Race();
        // Dragging from mid-screen to the right edge lifts the player off its follower, upright,
        // with its yaw turning positive. Each frame adds 0.5 to the falling speed, which becomes
        // the downward velocity.
        Drag(540, 0.02f);
        Drag(1080, 0.1f);
        Assert.Null(player.transform.parent);
        Assert.True(player.transform.rotation * Vector3.up == Vector3.up);
        float falling = pc.fallingSpeed;
        Engine.Step();
        Assert.Equal(falling + 0.5f, pc.fallingSpeed);
        Assert.Equal(-pc.fallingSpeed, player.GetComponent<Rigidbody>().velocity.y);
        Assert.True(player.transform.eulerAngles.y > 0);
        // Over a Road collider half a unit below, the player is still flying after 1.8 s. 0.2 s
        // later it is back on the follower near half the track, and with the drag held it lifts
        // off again 0.85 s to 1.15 s after that.
        player.transform.position = new Vector3(0, 1, 50);
        Tagged("Road").transform.position = new Vector3(0, 0.5f, 50);
        Drag(1080, 1.8f);
        Assert.Null(player.transform.parent);
        Drag(1080, 0.2f);
        Assert.Same(pf.transform, player.transform.parent);
        Assert.InRange(pf.result.percent, 0.5, 0.51);
        Drag(1080, 0.85f);
        Assert.NotNull(player.transform.parent);
        Drag(1080, 0.3f);
        Assert.Null(player.transform.parent);
    }

    [Fact]
    public void RollWaitsForGoAndIsClamped()
    {
        // maxAngle 60 caps the roll, and until the countdown ends the roll offset stays 0 despite
        // the drag.
        Scene(maxAngle: 60);
        gc.SetGame();
        Drag(540, 0.02f);
        Drag(1080, 0.5f);
        Assert.Equal(0, pf.motion.rotationOffset.z);
        Engine.Run(3);
        Assert.Equal(60, pf.motion.rotationOffset.z);
    }

    [Fact]
    public void RivalsSpacedTiltJumpAndKnockOut()
    {
        Scene();
        for (int i = 0; i < 3; i++)
        {
            // Rivals start 5% apart from 10%, each with one of the manager's materials and names.
            Assert.Equal(0.1 + i * 0.05, ais[i].follower.result.percent, 9);
            Assert.Contains(Skin(ais[i]), ai.materials);
            Assert.Contains(ais[i].nameText.text, ai.aiNames);
        }
        Race();
        Engine.Run(6);
        Assert.All(ais, r => Assert.InRange(Mathf.Abs(r.follower.motion.rotationOffset.z), 0.001f, 80));
        ais[1].gameObject.SendMessage("OnTriggerEnter", Tagged("Finish"));
        Assert.Equal(10.5f, ais[1].GetComponent<Rigidbody>().velocity.y, 3);
        var hit = ais[2];
        // Only the second collision, with the player ahead at 100%, is checked. It knocks the
        // rival out: a toast, 15 coins, the body hidden and a Depth copy in its skin that is gone
        // after 3.1 s.
        pf.SetPercent(0);
        hit.gameObject.SendMessage("OnCollisionEnter", new Collision(player));
        Engine.Step();
        pf.SetPercent(1);
        hit.gameObject.SendMessage("OnCollisionEnter", new Collision(player));
        Assert.True(hit.toast.activeSelf);
        Assert.Equal(15, PlayerPrefs.GetInt("COINS"));
        Assert.False(hit.gameObject.activeSelf);
        var copy = GameObject.Find("Depth(Clone)");
        Assert.Same(Skin(hit), copy.GetComponent<Renderer>().material);
        Engine.Run(3.1f);
        Assert.False(copy);
        // SetMenu brings the rival back at its start, 0.1 + 2 × 0.05 = 0.2, with a solid collider.
        // The next race restores its cruising speed and tilt.
        gc.SetMenu();
        Assert.True(hit.gameObject.activeSelf);
        Assert.Equal(0.2, hit.follower.result.percent, 9);
        Assert.False(hit.GetComponent<CapsuleCollider>().isTrigger);
        Race();
        Assert.Equal(13, hit.follower.followSpeed);
        float tilt = hit.follower.motion.rotationOffset.z;
        Engine.Run(6);
        Assert.NotEqual(tilt, hit.follower.motion.rotationOffset.z);
        hit.SetPercent(0.95);
        hit.gameObject.SendMessage("OnCollisionEnter", new Collision(player));
        Engine.Step();
        Assert.InRange(hit.follower.followSpeed, 25, 27);
    }

    [Theory]
    [InlineData("Main_Fly", 13, 27)]
    [InlineData("Fly3", 35, 60)]
    public void RivalAheadOfPlayerIsBoosted(string scene, float cruise, float boost)
    {
        // Rival 2 starts at 20%, ahead of the player at 12%, so a collision lifts it near the
        // scene's top speed for under three seconds: 13 to 27 in Main_Fly, 35 to 60 in Fly3.
        Scene(scene);
        Race();
        var f = ais[2].follower;
        Assert.Equal(cruise, f.followSpeed);
        ais[2].gameObject.SendMessage("OnCollisionEnter", new Collision(player));
        Engine.Step();
        Assert.InRange(f.followSpeed, boost - 2, boost);
        Engine.Run(3);
        Assert.Equal(cruise, f.followSpeed);
    }

    [Fact]
    public void FinishJumpWinBoardAndBackToMenu()
    {
        Scene();
        Race();
        Assert.True(rig.transform.position == player.transform.position + new Vector3(0, 0, -12));
        board.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Engine.Step();
        board.gameObject.SendMessage("OnTriggerEnter", ais[1].GetComponent<Collider>());
        Engine.Step();
        // Rows fill in finishing order with rank and name, the player's default name first, and
        // the third row still waits.
        Assert.Equal(new[] { " 第1：叫我第一名", " 第2：" + ais[1].nameText.text, Wait },
            board.list.Take(3).Select(r => r.GetComponent<Text>().text));
        player.SendMessage("OnTriggerEnter", Tagged("Finish"));
        // Finish halves the time scale and moves the camera to the jump spot. Water then completes
        // the level with 100 coins, a 75 vibration and an interstitial ad.
        Assert.Equal(0.5f, Time.timeScale);
        Engine.Step();
        Assert.True(cam.transform.position == gc.cameraJumpingPosition.position);
        player.SendMessage("OnTriggerEnter", Tagged("Water"));
        Assert.Equal(1, gc.LEVELCOMPLETE.alpha);
        Assert.Equal(100, PlayerPrefs.GetInt("COINS"));
        Assert.True(Asked("show_Phone_Vibrator", 75));
        Assert.Contains("show_Inter_Ad", AndroidMethods());
        // SetMenu puts the player back on its follower at 12%, the camera at the menu spot and the
        // clock at zero. 4 s into the next race the lens is near 40 degrees.
        gc.SetMenu();
        Engine.Step();
        Assert.Same(pf.transform, player.transform.parent);
        Assert.Equal(0.12, pf.result.percent);
        Assert.True(cam.transform.position == gc.cameraMenuPosition.position);
        Assert.Equal("00:00:00", clock.text);
        gc.SetGame();
        Engine.Run(4);
        Assert.InRange(gc.virtualCam.m_Lens.FieldOfView, 39.9f, 40.1f);
    }

    [Fact]
    public void GameoverEndsTheRaceOnce()
    {
        Scene();
        Race();
        var wall = new Collision(Tagged("Gameover").gameObject);
        // Two Gameover hits in a row still show one game-over panel and one ad, and they stop the
        // player.
        player.SendMessage("OnCollisionEnter", wall);
        player.SendMessage("OnCollisionEnter", wall);
        Assert.Equal(1, gc.GAMEOVER.alpha);
        Assert.Equal(1, AndroidMethods().Count(m => m == "show_Inter_Ad"));
        Assert.Equal(Vector3.zero, player.GetComponent<Rigidbody>().velocity);
    }
}
