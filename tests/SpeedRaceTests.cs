/*
 * Assembles a race on one spline track from a player racer and AI racers, each a pivot holding a
 * Body that holds a Buoy. A Global_newFly component on the main camera holds the UI objects, rider
 * models and colour lists. Scene keeps the camera and racers inactive until every reference is
 * wired, then activates them and steps once. The tests drive the race through StartTheGame,
 * trigger messages sent to the player's body and engine time, while distinct colours and a fixed
 * buoy child order show which model and palette entry ended up where.
 */
using System.Collections.Generic;
using System.Linq;
using Dreamteck.Splines;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The speed race (NewFlyBoyGirl).</summary>
public class SpeedRaceTests : EngineTest
{
    /// <summary>
    /// Four distinct colours, one per palette list, so that a renderer's colour shows which list it
    /// came from.
    /// </summary>
    static readonly Color Red = new Color(1, 0, 0), Hair = new Color(0, 0, 1), Cloth = new Color(0, 1, 0), Skin = new Color(1, 1, 0);
    /// <summary>
    /// Set by Scene and read by the tests.
    /// </summary>
    Global_newFly g;
    Text ourName, place, kills;
    GameObject player, body, buoy;
    ParticleSystem confetti;
    readonly List<GameObject> rivals = new List<GameObject>();

    /// <summary>
    /// Unity's Vector3 == compares approximately rather than exactly; the failure message shows the
    /// actual value.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(expected == actual, actual.ToString());

    /// <summary>
    /// Racer nests Body under the pivot and Buoy under Body, so this reaches the buoy.
    /// </summary>
    static Transform Seat(GameObject racer) => racer.transform.GetChild(0).GetChild(0);

    /// <summary>
    /// Checks that the buoy's third child, after Ring and Arrow, is the named rider clone, and
    /// returns the colours of its children 1 to 4; child 0 is skipped.
    /// </summary>
    Color[] Parts(string model)
    {
        Transform rider = buoy.transform.GetChild(2);
        Assert.Equal(model, rider.name);
        return Enumerable.Range(1, 4).Select(i => rider.GetChild(i).GetComponent<Renderer>().material.color).ToArray();
    }

    /// <summary>
    /// A tagged prefab with five mesh parts and a ColorChangerChar that holds one colour in each
    /// list.
    /// </summary>
    static GameObject Model(string tag)
    {
        var model = Engine.Prefab(tag);
        model.tag = tag;
        for (int i = 0; i < 5; i++) Go("Part", model).AddComponent<MeshRenderer>();
        var colours = model.AddComponent<ColorChangerChar>();
        colours.HairColor = new List<Color> { Hair }; colours.ClothesColor = new List<Color> { Cloth }; colours.BodyColor = new List<Color> { Skin };
        return model;
    }

    // Pivot / body / buoy with two parts and the rider placeholder, on the track.
    GameObject Racer(string name, float speed, SplineComputer track)
    {
        // The pivot stays inactive until Scene activates it together with the camera.
        var pivot = Go(name, active: false);
        var seat = Go("Buoy", Go("Body", pivot));
        seat.AddComponent<MeshRenderer>();
        Go("Ring", seat); Go("Arrow", seat);
        // The placeholder is the buoy's child at index 2, the same index Parts reads back.
        Go("Rider", seat).transform.localPosition = Vector3.up;
        var follower = pivot.AddComponent<SplineFollower>();
        // The follower starts disabled; StartTheGame is expected to enable it.
        follower.spline = track; follower.followSpeed = speed; follower.enabled = false;
        pivot.AddComponent<Rigidbody>().isKinematic = true;
        pivot.AddComponent<FinishPointTrigger>().confettiParticles = confetti;
        return pivot;
    }

    /// <summary>
    /// Builds the race with the player at playerSpeed and one AI for each rival speed.
    /// </summary>
    void Scene(float playerSpeed, params float[] rivalSpeeds)
    {
        var track = Go("Track").AddComponent<SplineComputer>();
        confetti = Go("Confetti").AddComponent<ParticleSystem>();
        confetti.Play();
        var cam = MainCamera();
        // The camera is deactivated before Service and Global_newFly are added, so their startup
        // waits until the fields below are set.
        cam.SetActive(false);
        cam.AddComponent<Service>();
        g = cam.AddComponent<Global_newFly>();
        foreach (float speed in rivalSpeeds)
        {
            var ai = Racer("Ai", speed, track);
            ai.tag = "Ai";
            ai.AddComponent<BoxCollider>();
            var behaviour = ai.AddComponent<AiBehaviour>();
            behaviour.Man = Model("Man"); behaviour.Women = Model("Women");
            rivals.Add(ai);
        }
        player = g.SplineFollowerObject = Racer("Player", playerSpeed, track);
        player.AddComponent<PlayerController_newFly>();
        player.GetComponent<FinishPointTrigger>().pivotPoint = player;
        body = player.transform.GetChild(0).gameObject;
        body.AddComponent<Rigidbody>();
        body.AddComponent<KillOtherPlayer>();
        body.AddComponent<CharacterBehaviour>().PivotPoint = player;
        buoy = Seat(player).gameObject;
        kills = Label("Count", g.KillText = Go("KillText", active: false));
        g.mam = Go("mam", active: false);
        g.FinishedPos = Go("FinishedPos", active: false);
        place = g.FinishedPos.AddComponent<Text>(); g.FinishedPos.AddComponent<YouAre>();
        g.OurPlayerName = (ourName = Label("OurName")).gameObject;
        g.Name = Label("Name");
        g.Btn1 = Go("Video1"); g.Btn2 = Go("Video2");
        g.UiObject = Go("StartUI");
        (g.newCamPos = Go("RaceSpot")).transform.localPosition = new Vector3(0, 4, -7);
        g.Man = Model("Man"); g.Women = Model("Women");
        g.BuoyColor = new List<Color> { Red };
        // Rivals, player and camera are activated together and one step is taken, so every
        // component starts with its references in place.
        rivals.Append(player).Append(cam).ToList().ForEach(o => o.SetActive(true));
        Engine.Step();
    }

    Text Named(string name) => Label(name).gameObject.AddComponent<GetNameOnCreated>().GetComponent<Text>();

    [Fact]
    public void NamesAreSavedAndShown()
    {
        // The typed name is expected, after editing ends, under NameNewFly in prefs, in our name
        // label, in a SetNameAsText label and in a GetNameOnCreated label.
        Scene(0);
        var field = Go("NameField").AddComponent<InputField>();
        field.onEndEdit.AddListener(g.GetInput);
        field.Append("小明");
        field.EndEdit();
        Text label = Label("Label"), mine = Named("Me");
        label.gameObject.AddComponent<SetNameAsText>();
        // Two hundred AI labels are drawn so that their distinct names are expected to cover every
        // line of OurListOfNames.txt and nothing else.
        Text[] rivalNames = Enumerable.Range(0, 200).Select(i => Named("PlayerAi")).ToArray();
        Engine.Step();
        Assert.Equal(Enumerable.Repeat("小明", 4), new[] { PlayerPrefs.GetString("NameNewFly"), ourName.text, label.text, mine.text });
        string[] lines = System.IO.File.ReadAllLines(System.AppContext.BaseDirectory + "Resources/OurListOfNames.txt");
        Assert.Equal(lines.OrderBy(n => n), rivalNames.Select(n => n.text).Distinct().OrderBy(n => n));
        // A drawn name is saved and shown in both name labels.
        g.GetInputName();
        string drawn = PlayerPrefs.GetString("NameNewFly");
        Assert.Equal(new[] { drawn, drawn }, new[] { g.Name.text, ourName.text });
        // Empty or single-space input falls back to one fixed default name, which is both stored
        // and shown.
        foreach (string blank in new[] { "", " " })
        {
            g.GetInput(blank);
            Assert.Equal(Enumerable.Repeat("叫我第一名", 2), new[] { PlayerPrefs.GetString("NameNewFly"), ourName.text });
        }
    }

    [Fact]
    public void SwitchSeatsAColouredRiderAndAsksVideo10()
    {
        Scene(0);
        AndroidJavaObject.Answer("GetValueOfVideoCallback", "1");
        Engine.Step();
        Assert.True(g.Btn1.activeSelf && g.Btn2.activeSelf);
        // Switching to the women model paints the buoy with the only BuoyColor entry, requests
        // video ad 10, and colours the Women clone's parts clothes, hair, skin, clothes.
        g.SwitchToWomen();
        Engine.Step();
        Assert.Equal(Red, buoy.GetComponent<Renderer>().material.color);
        Assert.Equal(new object[] { 10 }, AndroidJavaObject.Calls.Single(c => c.method == "show_Inter_Video_Ad").args);
        Assert.Equal(new[] { Cloth, Hair, Skin, Cloth }, Parts("Women(Clone)"));
        // With the flag at 0 the buttons hide, the switch to the man model makes no second video
        // request, and the Man clone's fourth part stays white.
        AndroidJavaObject.Answer("GetValueOfVideoCallback", "0");
        g.SwitchToMan();
        Engine.Step();
        Assert.False(g.Btn1.activeSelf || g.Btn2.activeSelf);
        Assert.Single(AndroidMethods(), "show_Inter_Video_Ad");
        Assert.Equal(new[] { Skin, Cloth, Hair, Color.white }, Parts("Man(Clone)"));
    }

    [Fact]
    public void SoapChangesColourEvery1_5s()
    {
        var soap = Go("Soap").AddComponent<ParticleSystem>();
        var rider = Go("Rider", active: false);
        var skin = rider.AddComponent<SkinnedMeshRenderer>();
        var changer = rider.AddComponent<ChangeColor>();
        changer.Soap = soap.gameObject;
        changer.cubeMaterial = Enumerable.Range(0, 9).Select(i => new Material { color = new Color(i / 9f, 0, 0) }).ToArray();
        var marker = new Material();
        rider.SetActive(true);
        // On each cycle the skin must use one of the nine materials, with the soap's start colour
        // equal to it. The marker material must survive 1.4 s and be replaced by 1.5 s.
        for (int i = 0; i < 3; i++)
        {
            Assert.Contains(skin.material, changer.cubeMaterial);
            Assert.Equal(skin.material.color, soap.startColor);
            skin.material = marker;
            Engine.Run(1.4f);
            Assert.Same(marker, skin.material);
            Engine.Run(0.1f);
        }
    }

    [Fact]
    public void StartSendsEveryoneOffAndMovesTheCamera()
    {
        Scene(5, 5, 5, 5, 5);
        var follow = Go("CameraRig").AddComponent<CameraFollow_newFly>();
        follow.FollowedObject = player.transform;
        follow.Xoffset = 2; follow.Yoffset = 4; follow.Zoffset = -6; follow.Smoothness = 0.5f;
        // The expected (1, 2, -3) is half of the offset (2, 4, -6), which matches a smoothness of
        // 0.5 after one step.
        Engine.Step();
        Near(new Vector3(1, 2, -3), follow.transform.position);
        g.StartTheGame();
        Assert.True(g.KillText.activeSelf && !g.UiObject.activeSelf);
        Assert.True(rivals.Append(player).All(r => r.GetComponent<SplineFollower>().enabled));
        // The four rivals must show both Man and Women clones between them.
        Assert.Equal(new[] { "Man(Clone)", "Women(Clone)" }, rivals.Select(r => Seat(r).GetChild(2).name).Distinct().OrderBy(n => n));
        Engine.Run(1);
        Near(g.newCamPos.transform.localPosition, Camera.main.transform.localPosition);
        // By 7.8 s, each AI's follow speed has moved away from 5 to its CurrentFollowSpeed.
        Engine.Run(6.8f);
        foreach (GameObject r in rivals)
        {
            float target = r.GetComponent<AiBehaviour>().CurrentFollowSpeed;
            Assert.NotEqual(5, target);
            Assert.Equal(target, r.GetComponent<SplineFollower>().followSpeed, 0.001);
        }
    }

    [Fact]
    public void BodyKnocksRivalsOffAndCountsThem()
    {
        // Killed starts at 3, yet the first knock shows 1, so the count restarts with the scene.
        Global_newFly.Killed = 3;
        Scene(0, 5, 5);
        g.StartTheGame();
        GameObject rival = rivals[0];
        Rigidbody rb = rival.GetComponent<Rigidbody>();
        body.SendMessage("OnTriggerEnter", rival.GetComponent<BoxCollider>());
        Assert.Equal("击败 : 1", kills.text);
        // The hit rival loses its collider and its kinematic flag and takes a force of (500, 200,
        // 0). Its follower is gone by 3.9 s and the object itself by 4 s.
        Assert.False(rival.GetComponent<BoxCollider>().enabled || rb.isKinematic);
        Near(new Vector3(500, 200, 0), rb.addedForce);
        Engine.Run(3.9f);
        Assert.Null(rival.GetComponent<SplineFollower>());
        Assert.True(rival);
        Engine.Run(0.1f);
        Assert.False(rival);
        body.SendMessage("OnTriggerEnter", rivals[1].GetComponent<BoxCollider>());
        Assert.Equal("击败 : 2", kills.text);
    }

    [Fact]
    public void ThirdAfterTwoRivalsReadsThirdPlace()
    {
        // At speeds 100 and 50, two rivals finish by 2.2 s, ahead of the player at 40. The player
        // finishes by 2.6 s in third place, with the buoy's Arrow (child 1) hidden.
        Global_newFly.PlayerFinished = 5;
        Scene(40, 100, 50, 20);
        g.StartTheGame();
        Engine.Run(2.2f);
        Assert.False(g.FinishedPos.activeSelf || Global_newFly.PlayerFinished != 2);
        Engine.Run(0.4f);
        Assert.Equal("获得第3名", place.text);
        Assert.True(g.FinishedPos.activeSelf && g.mam.activeSelf && !buoy.transform.GetChild(1).gameObject.activeSelf);
        // After finishing, the body moves at (0, 0, 10); a touch with a horizontal drag of 900
        // turns this into (10, 0, 0) after two steps.
        Near(new Vector3(0, 0, 10), body.GetComponent<Rigidbody>().velocity);
        Input.touches = new[] { new Touch { deltaPosition = new Vector2(900, 0) } };
        Engine.Step();
        Engine.Step();
        Near(new Vector3(10, 0, 0), body.GetComponent<Rigidbody>().velocity);
        // The rival at speed 20 finishes within the next 4 s, bringing the count to 4 without
        // changing the player's place.
        Engine.Run(4);
        Assert.True(Global_newFly.PlayerFinished == 4 && place.text == "获得第3名");
        g.mm();
        Engine.Step();
        Assert.False(confetti.isPlaying);
        Assert.Equal("NewFlyBoyGirl", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BucketTouchShowsDropsFor2s()
    {
        Scene(0);
        var drops = Go("Drops", active: false);
        body.AddComponent<Bucket>().waterdroplets = drops;
        GameObject rock = Go("Rock"), bucket = Go("Bucket");
        bucket.tag = "Bucket";
        // An untagged collider is ignored. The Bucket-tagged one is hidden and the drops are
        // shown, staying visible at 1.9 s and gone by 2 s.
        body.SendMessage("OnTriggerEnter", rock.AddComponent<BoxCollider>());
        Assert.True(rock.activeSelf && !drops.activeSelf);
        body.SendMessage("OnTriggerEnter", bucket.AddComponent<BoxCollider>());
        Assert.True(!bucket.activeSelf && drops.activeSelf);
        Engine.Run(1.9f);
        Assert.True(drops.activeSelf);
        Engine.Run(0.1f);
        Assert.False(drops.activeSelf);
    }
}
