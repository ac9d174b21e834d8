/*
 * Exercises a water runner level with stub scripts wired by reflection. Level sets the level
 * number and preset video answer, then builds the camera service and a LevelManager with fifteen
 * level objects and skyboxes. Player builds a tagged player whose barrier and heart scripts share
 * three heart objects. Wire fills every null public GameObject, Text and AudioSource field with a
 * new hidden object. Touch fakes pickups and hits by sending OnTriggerEnter with a new tagged
 * collider each time. Tests check PlayerPrefs counters, shown objects, time scale and volume, and
 * recorded Android calls, answering callbacks through AndroidJavaObject.Answer.
 */
using System.Linq;
using FluffyUnderware.Curvy.SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// A level of the water runner ("dummy").
public class WaterLevelTests : EngineTest
{
    /// <summary>
    /// Makes n objects named item0, item1 and so on, hidden unless shown is true.
    /// </summary>
    static GameObject[] Set(int n, bool shown = false) =>
        Enumerable.Range(0, n).Select(i => Go("item" + i, null, shown)).ToArray();

    /// <summary>
    /// Returns the indices of active objects, e.g. three shown hearts give {0, 1, 2}.
    /// </summary>
    static int[] Shown(GameObject[] set) => Enumerable.Range(0, set.Length).Where(i => set[i].activeSelf).ToArray();

    // Wires each unwired object, text and sound of a script to a new hidden object.
    static T Wire<T>(T script) where T : Component
    {
        // Only instance fields still null are filled, so fields set before Wire are kept. A field
        // of any other type gets null again, though an object named after it is still created.
        foreach (var f in script.GetType().GetFields().Where(f => !f.IsStatic && f.GetValue(script) == null))
        {
            var go = Go(f.Name, null, false);
            var t = f.FieldType;
            f.SetValue(script, t == typeof(Text) ? go.AddComponent<Text>()
                : t == typeof(AudioSource) ? go.AddComponent<AudioSource>() : t == typeof(GameObject) ? go : (object)null);
        }
        return script;
    }

    /// <summary>
    /// The object's name and tag are both the tag, and its BoxCollider is what Touch passes to the
    /// player.
    /// </summary>
    static GameObject Item(string tag, float x = 0)
    {
        var item = Go(tag);
        item.tag = tag;
        item.transform.position = new Vector3(x, 0, 0);
        item.AddComponent<BoxCollider>();
        return item;
    }

    static void Touch(GameObject player, string tag, int times = 1)
    {
        // Each repeat makes a new item, so every call is a distinct collider.
        for (int i = 0; i < times; i++) player.SendMessage("OnTriggerEnter", Item(tag).GetComponent<Collider>());
    }

    static int Saved(string key) => PlayerPrefs.GetInt(key);

    /// <summary>
    /// True only when both time scale and volume equal the value, 0 for paused or failed and 1 for
    /// running.
    /// </summary>
    static bool TimeAndSound(float value) => Time.timeScale == value && AudioListener.volume == value;

    static bool Asked(string method, object arg) => AndroidJavaObject.Calls.Any(c => c.method == method && c.args[0].Equals(arg));

    // The Main Camera (Service_water) and the LevelManager.
    static LevelManager Level(int level = 1, int videos = 0)
    {
        // Set before the LevelManager is added. Level(3) later shows Levels[2] and skyboxes[2], so
        // the number is one-based.
        mainmenumanager.levelnum = level;
        MainCamera().AddComponent<Service_water>();
        // The preset answer decides which save option appears: 0 shows KeySave and 1 shows
        // VideoSave.
        AndroidJavaObject.Answer("GetValueOfVideoCallback", videos.ToString());
        var lm = Wire(Go("LevelManager").AddComponent<LevelManager>());
        lm.Levels = Set(15);
        lm.skyboxes = Enumerable.Range(0, 15).Select(i => new Material()).ToArray();
        lm.Coins.text = "0";
        return lm;
    }

    /// <summary>
    /// Shared by Player and the assertions, so tests read the hearts the scripts hide and show.
    /// </summary>
    GameObject[] hearts;

    GameObject Player()
    {
        var player = Item("Player");
        hearts = Set(3, true);
        // Barrier and heart get the same array, so hits and heart pickups act on the same three
        // objects.
        player.AddComponent<Barrier>().hearts = hearts;
        Wire(player.AddComponent<heart>()).hearts = hearts;
        Wire(player.AddComponent<key>());
        Engine.Step();
        return player;
    }

    static T Drawn<T>(int draw) where T : MonoBehaviour, new()
    {
        // Random is seeded after wiring but before the step, so draws made on that step use the
        // test's seed.
        T script = Wire(Go(typeof(T).Name).AddComponent<T>());
        Random.InitState(SeedFor(0, 5, draw));
        Engine.Step();
        return script;
    }

    /// <summary>
    /// Checks one object from each of four random scripts, so the count is 4 when all show and 0
    /// when none do.
    /// </summary>
    static int[] RandomItemsShown(int draw) => Shown(new[]
        { Drawn<keyrandom>(draw).Key, Drawn<keyrandom1>(draw).Key, Drawn<keyrandom2>(draw).heart, Drawn<heartrandom>(draw).Key });

    [Fact]
    public void LevelShowsLevelRiderAndWaitsForTouchControls()
    {
        (mainmenumanager.charachternum, mainmenumanager.cabnum, mainmenumanager.gogglenum) = (1, 2, 1);
        // Both current counters are set to prove the level resets them; the sum below is 0.
        PlayerPrefs.SetInt("currentcoin", 7);
        PlayerPrefs.SetInt("currentbottle", 3);
        var lm = Level(3, 1);
        var player = Go("Player");
        GameObject[] riders = Set(3), cabs = Set(3), goggles = Set(2);
        player.AddComponent<CharachterSelection>().Players = riders;
        player.AddComponent<cabmanager>().Cabs = cabs;
        player.AddComponent<GoggleManager>().Gogglles = goggles;
        var park = Wire(Go("Park").AddComponent<ActivePark>());
        var control = Go("Controls").AddComponent<choosecontrol>();
        control.choosecontrolpannal = Go("ChooseControl");
        // Left is wired and turned on so the test can see that setup hides it until a control is
        // chosen.
        Wire(control).left.SetActive(true);
        Engine.Step();

        Assert.Equal(new[] { 2 }, Shown(lm.Levels));
        Assert.Same(lm.skyboxes[2], RenderSettings.skybox);
        Assert.Equal("第 3 关", lm.LevelCountText.text);
        Assert.Equal(0, Saved("currentcoin") + Saved("currentbottle"));
        Assert.True(!lm.KeySave.activeSelf && lm.VideoSave.activeSelf && lm.VideoThree.activeSelf);
        // The static choices 1, 2 and 1 show riders[1], cabs[2] and goggles[1], so they are
        // zero-based indices.
        Assert.Equal(new[] { 1, 2, 1 }, new[] { riders, cabs, goggles }.Select(s => Shown(s).Single()));
        Assert.True(park.Park.activeSelf && park.L1.activeSelf && !control.left.activeSelf);
        // The level runs at a time scale of 0.001 until Touch picks a control, which restores 1.
        Assert.Equal(0.001f, Time.timeScale);

        control.Touch();
        Assert.True(choosecontrol.touch && !choosecontrol.tilt && control.left.activeSelf && control.right.activeSelf);
        Assert.True(!control.choosecontrolpannal.activeSelf && Time.timeScale == 1);
    }

    [Fact]
    public void RideSteerFollowAndRealTimeParticles()
    {
        choosecontrol.touch = true;
        var player = Go("Player");
        player.AddComponent<SplineWalker>();
        player.AddComponent<speedup>();
        var mover = player.AddComponent<MovePlayer1>();
        Transform camera = Go("Camera").transform;
        camera.gameObject.AddComponent<SmoothFollow>().target = player.transform;
        var particles = Go("Splash").AddComponent<ParticleSystem>();
        particles.gameObject.AddComponent<IgnoreTimeScale>();
        // A single touch at x 100 steers left: after two seconds Steer is negative and x is below
        // -5.
        Input.touches = new[] { new Touch { position = new Vector2(100, 900) } };

        Engine.Run(2);
        // The rider covers 8 units of z in 2 s. The camera trails at z -2, 10 units behind, and
        // sits between 4.5 and 5 high.
        Assert.Equal(8f, player.transform.position.z, 3);
        Assert.True(mover.Steer < 0 && player.transform.rotation.z > 0);
        float x = player.transform.position.x;
        Assert.True(x < -5 && player.transform.position.y == 0);
        Assert.Equal(-2f, camera.position.z, 3);
        Assert.InRange(camera.position.y, 4.5f, 5f);

        Touch(player, "speedup");
        (choosecontrol.touch, choosecontrol.tilt) = (false, true);
        Input.acceleration = new Vector3(0.5f, 0, 0);
        Engine.Run(1);
        // After the speedup, one second adds 6 units of z (8 to 14) against 4 per second before.
        // Tilt with acceleration x 0.5 steers right.
        Assert.Equal(14f, player.transform.position.z, 3);
        Assert.True(mover.Steer > 0 && player.transform.rotation.z < 0);
        Assert.True(player.transform.position.x > x + 2 && player.transform.position.y == 0);

        // At time scale 0 the rider stays at z 14, but the particles gain a full second through
        // IgnoreTimeScale.
        Time.timeScale = 0;
        float time = particles.time;
        Engine.Run(1);
        Assert.Equal(14f, player.transform.position.z, 3);
        Assert.Equal(time + 1, particles.time, 3);
    }

    [Fact]
    public void PickupsCountShowAndWearOff()
    {
        var player = Player();
        var handMesh = Item("hand").AddComponent<MeshRenderer>();
        var coins = Wire(player.AddComponent<PlayerTrigger>());
        var bottles = Wire(player.AddComponent<bottletrigger>());
        var magnet = Wire(player.AddComponent<Magnet>());
        var board = player.AddComponent<skateboard>();
        board.CabPlayer = Go("Cab");
        Wire(board);
        // The near coin at x 0.6 is pulled onto the player within a second of the magnet; the far
        // one at x 3 is left alone.
        GameObject near = Item("coins", 0.6f), far = Item("coins", 3);
        Engine.Step();

        Touch(player, "coins");
        Assert.True(Saved("coins") == 1 && coins.Coin.text == "1" && coins.coinaudio.isPlaying);
        Touch(player, "bottle");
        Assert.True(bottles.bottlemagic.activeSelf && bottles.bottles.text == "1" && Saved("bottle") == 1);
        Touch(player, "key");
        Touch(player, "Barrier");
        Touch(player, "heart");
        // One hit hides a heart and the heart pickup restores it, so all three show. Within a
        // second the bottle effect is gone and the key label reads 1.
        Engine.Run(1);
        Assert.True(!bottles.bottlemagic.activeSelf && player.GetComponent<key>().keys.text == "1");
        Assert.Equal(new[] { 0, 1, 2 }, Shown(hearts));

        Touch(player, "Magnet");
        Engine.Run(1);
        Assert.True(handMesh.enabled && magnet.magnetimage.activeSelf && Saved("Magnet") == 1);
        Assert.InRange(near.transform.position.x, -0.1f, 0.1f);
        Assert.Equal(3f, far.transform.position.x);
        // The magnet's effects are off by 10.1 s after it was picked up.
        Engine.Run(9.1f);
        Assert.False(handMesh.enabled || magnet.magneteffect.activeSelf);

        Touch(player, "SkateBoard");
        Assert.True(!board.CabPlayer.activeSelf && board.magic.activeSelf && Saved("SkateBoard") == 1);
        // The board effect runs 0.8 s before the skateboard rider appears. By 11.5 s the cab rider
        // is back.
        Engine.Run(0.8f);
        Assert.True(board.SkateBoardPlayer.activeSelf && !board.magic.activeSelf);
        Engine.Run(10.7f);
        Assert.True(!board.SkateBoardPlayer.activeSelf && board.CabPlayer.activeSelf && !board.magic.activeSelf);

        PlayerPrefs.SetInt("daily1", 1);
        var row = Wire(Go("Row").AddComponent<activenextarray>());
        var swap = Wire(row.gameObject.AddComponent<activenextchar>());
        // The swap's i reappears as charunlock1 (4) once the row is entered, while charunlock
        // stays 0.
        swap.i = 4;
        swap.thisChar.SetActive(true);
        row.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.True(row.NextCoinarray.activeSelf && swap.NextChar.activeSelf && !swap.thisChar.activeSelf);
        Assert.Equal((0, 4), (Saved("charunlock"), Saved("charunlock1")));
    }

    [Theory]
    [InlineData(2, 4)]
    [InlineData(4, 0)]
    public void RandomItemsShowOnTheirDrawOnly(int draw, int shown)
    {
        // Draw 2 shows all four random items and draw 4 none.
        Assert.Equal(shown, RandomItemsShown(draw).Length);
    }

    [Fact]
    public void ThirdHitFailsAndAKeyRevives()
    {
        var lm = Level();
        // Two saved keys make KeySave the offered option instead of VideoSave.
        PlayerPrefs.SetInt("keys", 2);
        var player = Player();
        Assert.True(lm.KeySave.activeSelf && !lm.VideoSave.activeSelf);
        Touch(player, "key");
        // Hits hide hearts from index 0 up: after two, only heart 2 is left and the fail panel is
        // still hidden. The third hides it and stops time and sound.
        Touch(player, "Barrier", 2);
        Assert.Equal(new[] { 2 }, Shown(hearts));
        Assert.False(lm.FailPanal.activeSelf);
        Touch(player, "Barrier");
        Assert.Empty(Shown(hearts));
        Assert.True(lm.FailPanal.activeSelf && TimeAndSound(0));

        // SaveMe revives with time and sound back at 1; afterwards keys reads 2 and currentkeys 0.
        lm.SaveMe();
        Assert.True(!lm.FailPanal.activeSelf && TimeAndSound(1));
        Assert.Equal((2, 0), (Saved("keys"), Saved("currentkeys")));
    }

    [Fact]
    public void WithoutKeysSaveMeShowsNotEnoughKeys()
    {
        var lm = Level();
        Touch(Player(), "Barrier", 3);
        lm.SaveMe();
        // With no keys, SaveMe keeps the fail panel and pause, shows NotEnoughKeys and requests a
        // toast with that text.
        Assert.True(lm.NotEnoughKeys.activeSelf && lm.FailPanal.activeSelf && TimeAndSound(0) && Asked("showToast", "钥匙不足"));
        lm.BackFromNotEnoughCoins();
        Assert.False(lm.NotEnoughKeys.activeSelf);
    }

    [Fact]
    public void WithVideosTheWatchedVideoRevives()
    {
        var lm = Level(1, 1);
        Touch(Player(), "Barrier", 3);
        lm.SaveMe();
        // With a video available, SaveMe requests video 13. A "false" answer leaves the player
        // failed; "true" revives without spending keys.
        Assert.True(Asked("show_Inter_Video_Ad", 13));
        AndroidJavaObject.Answer("GetVideoCallback", "false");
        Assert.True(lm.FailPanal.activeSelf);
        AndroidJavaObject.Answer("GetVideoCallback", "true");
        Assert.True(!lm.FailPanal.activeSelf && TimeAndSound(1) && Saved("keys") == 0);
    }

    [Fact]
    public void HitAfterAHeartAtFullHealthKeepsEveryHeart()
    {
        var player = Player();
        // A heart taken at full health absorbs the next hit, so all three hearts stay shown.
        Touch(player, "heart");
        Touch(player, "Barrier");
        Assert.Equal(new[] { 0, 1, 2 }, Shown(hearts));
    }

    [Fact]
    public void PauseResumeAndHome()
    {
        var lm = Level();
        lm.Pause();
        Assert.True(lm.pausepannal.activeSelf && TimeAndSound(0));
        lm.Resume();
        Assert.True(!lm.pausepannal.activeSelf && TimeAndSound(1));
        lm.Pause();
        lm.Home();
        Engine.Step();
        // Home loads MainScene and restores time and sound even though the level was paused.
        Assert.True(SceneManager.GetActiveScene().name == "MainScene" && TimeAndSound(1));
    }

    [Theory]
    [InlineData("Restart", 5, "dummy", 5)]
    [InlineData("Next", 5, "dummy", 6)]
    [InlineData("Next", 15, "MainScene", 15)]
    public void RestartAndNextLoadTheirScene(string button, int level, string scene, int next)
    {
        // Six empty names put "dummy" at build index 6. Restart keeps level 5, and Next from 5
        // moves to 6. Next from 15, the last of the fifteen levels, returns to MainScene and
        // leaves levelnum at 15.
        SceneManager.buildScenes.AddRange(new[] { "", "", "", "", "", "", "dummy" });
        var lm = Level(level);
        lm.gameObject.SendMessage(button);
        Assert.True(lm.loadingpanal.activeSelf);
        Engine.Step();
        Assert.Equal((scene, next), (SceneManager.GetActiveScene().name, mainmenumanager.levelnum));
    }

    [Fact]
    public void EndDropCompletesAndThreeCoinsTriples()
    {
        var lm = Level(2);
        PlayerPrefs.SetInt("coins", 10);
        var player = Go("Player");
        var anim = player.AddComponent<Animator>();
        player.AddComponent<MovePlayer1>();
        player.AddComponent<SplineWalker>();
        var end = player.AddComponent<LevelComplete>();
        end.player = player;
        end.Endcube = Item("EndCube");
        end.Endcube.transform.position = new Vector3(0, 0, 6.6f);
        Wire(end);
        (choosecontrol.touch, choosecontrol.tilt) = (false, false);
        Engine.Step();
        // Set after the start step as the level's collected coins; ThreeCoins triples this label.
        lm.Coins.text = "4";
        choosecontrol.touch = true;

        Touch(player, "End");
        // Reaching the end turns touch control off, saves unlockstatus 2 for level 2 and starts
        // the fall animation.
        Assert.True(!choosecontrol.touch && Saved("unlockstatus") == 2 && anim.GetBool("fall"));
        // The drop is timed: z 4.65 at 3.1 s, splash and rain by 3.25 s, rain image by 4.45 s, and
        // the complete panel by 5.05 s, with the player then on the end cube.
        Engine.Run(3.1f);
        Assert.Equal(4.65f, player.transform.position.z, 2);
        Assert.False(end.rain.activeSelf);
        Engine.Run(0.15f);
        Assert.True(end.watersplash.isPlaying && end.rain.activeSelf && !end.rainimage.activeSelf);
        Engine.Run(1.2f);
        Assert.True(end.rainimage.activeSelf && !end.LevelCompletePannal.activeSelf);
        Engine.Run(0.6f);
        Assert.True(end.LevelCompletePannal.activeSelf && end.CompleteCoin == 4 && AndroidMethods().Contains("show_Inter_Ad"));
        Assert.Equal(0f, Vector3.Distance(player.transform.position, end.Endcube.transform.position), 3);

        lm.ThreeCoins();
        Assert.True(Asked("show_Inter_Video_Ad", 15));
        AndroidJavaObject.Answer("GetVideoCallback", "true");
        // Video 15 pays triple: the label goes from 4 to 12, and saved coins from 10 to 22.
        Assert.Equal(("12", 22), (lm.Coins.text, Saved("coins")));
    }
}
