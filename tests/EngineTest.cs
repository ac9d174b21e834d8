using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: the engine is reset before each test, and each test builds the few objects
/// its job needs, as the scene would, then steps frames and delivers messages.
/// </summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        Engine.Reset();
    }

    /// <summary>A scene object, under a parent when given.</summary>
    protected static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>The "Main Camera", tagged MainCamera, with its Camera.</summary>
    protected static GameObject MainCamera()
    {
        var camera = Go("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        return camera;
    }

    protected static Text Label(string name, GameObject parent = null) => Go(name, parent).AddComponent<Text>();

    protected static string[] AndroidMethods() => AndroidJavaObject.Calls.Select(c => c.method).ToArray();

    /// <summary>A seed whose first Random.Range(min, max) draw is the wanted value.</summary>
    protected static int SeedFor(int min, int max, int wanted)
    {
        for (int seed = 0; ; seed++)
        {
            Random.InitState(seed);
            if (Random.Range(min, max) == wanted) return seed;
        }
    }
}
