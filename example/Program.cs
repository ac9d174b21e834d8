// The host's part of starting the game. Unity starts at the "Loading" scene and builds each scene
// from its file; here sceneLoaded builds the launcher's two scenes as they are wired. The example
// then presses the game button named on the command line (game_6 when none) and Start.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

string pressed = args.Length > 0 ? args[0] : "game_6";
Text[] tips = null;
MainUIManager menu = null;

Engine.Reset();
// Runs at the end of the frame that follows a LoadScene call, after the previous scene's root
// objects are gone.
SceneManager.sceneLoaded += (scene, mode) =>
{
    Console.WriteLine("Scene loaded: " + scene.name);
    if (scene.name == "Loading")
    {
        MainCamera();
        var loading = new GameObject("Loading");
        // Kept inactive while its fields are wired, so that changeText's Awake and OnEnable, which
        // Unity runs on activation, find a to d already set.
        loading.SetActive(false);
        tips = new[] { "a", "b", "c", "d" }.Select(n => Child("tip " + n, loading).AddComponent<Text>()).ToArray();
        var changer = loading.AddComponent<changeText>();
        changer.a = tips[0]; changer.b = tips[1]; changer.c = tips[2]; changer.d = tips[3];
        loading.SetActive(true);
    }
    else if (scene.name == "MainUI")
    {
        // The Loading scene's camera was a root object and was dropped with that scene, so each
        // scene builds its own Service camera.
        Service service = MainCamera();
        var canvas = new GameObject("Canvas");
        menu = canvas.AddComponent<MainUIManager>();
        menu.service = service;
        menu.flyBoy = Child("flyBoy", canvas);
        menu.newBoy = Child("newBoy", canvas);
        menu.SkyMan = Child("SkyMan", canvas);
        menu.JYman = Child("JYman", canvas);
        menu.StickMan = Child("StickMan", canvas);
        menu.game5 = Child("game5", canvas);
        menu.Game3Lock = Child("Game3Lock", canvas);
        menu.title = Child("title", canvas).AddComponent<Text>();
        menu.CoinText = Child("CoinText", canvas).AddComponent<Text>();
        menu.startBtn = Child("Start", canvas).AddComponent<Button>();
        menu.startBtn.onClick.AddListener(menu.GameBtn_Start);
        for (int i = 1; i <= 6; i++) Child("game_" + i, canvas).AddComponent<Button>();
    }
};

SceneManager.LoadScene("Loading");
// Loading must switch to MainUI by itself; the 600-frame cap ends the wait if it never does.
for (int frame = 0; frame < 600 && SceneManager.GetActiveScene().name != "MainUI"; frame++) Engine.Step();
Console.WriteLine("Tip shown: " + string.Join(", ", tips.Where(t => t.gameObject.activeSelf).Select(t => t.name)));
// One more frame, so the MainUI objects have started before a button is pressed.
Engine.Step();

// A name with no object gives null from Find, and the call on it then throws.
GameObject.Find(pressed).GetComponent<Button>().onClick.Invoke();
Console.WriteLine("Title: " + menu.title.text);
menu.startBtn.onClick.Invoke();
// The scene that Start asks for becomes active only at the end of this frame.
Engine.Step();
Console.WriteLine("Start loads: " + SceneManager.GetActiveScene().name);

static Service MainCamera()
{
    var camera = new GameObject("Main Camera") { tag = "MainCamera" };
    camera.AddComponent<Camera>();
    return camera.AddComponent<Service>();
}

// A parented child is not a root object, so a scene change drops it only together with its parent.
static GameObject Child(string name, GameObject parent)
{
    var child = new GameObject(name);
    child.transform.SetParent(parent.transform);
    return child;
}
