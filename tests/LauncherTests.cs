using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>J1–J8: the launcher scenes and the bridge to the Android side.</summary>
public class LauncherTests : EngineTest
{
    Text[] LoadingScene(int draw)
    {
        SceneManager.LoadScene("Loading");
        Engine.Step();
        MainCamera().AddComponent<Service>();
        var loading = Go("Loading", active: false);
        Text[] tips = { Label("a", loading), Label("b", loading), Label("c", loading), Label("d", loading) };
        var changer = loading.AddComponent<changeText>();
        changer.a = tips[0]; changer.b = tips[1]; changer.c = tips[2]; changer.d = tips[3];
        Random.InitState(SeedFor(0, 60, draw));
        loading.SetActive(true);
        return tips;
    }

    [Fact]
    public void J1_LoadingShowsOneTipAsksUiTypeAndLoadsMainUi()
    {
        Text[] tips = LoadingScene(7);
        Assert.Equal(new[] { "d" }, tips.Where(t => t.gameObject.activeSelf).Select(t => t.name));
        Engine.Step();
        Assert.Contains("get_UI_Type", AndroidMethods());
        Engine.Run(2.9f);
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Engine.Run(0.2f);
        Assert.Equal("MainUI", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(0, "d")]
    [InlineData(15, "c")]
    [InlineData(30, "a")]
    [InlineData(45, "b")]
    public void J1_EveryDrawShowsExactlyOneTip(int draw, string tip)
    {
        Text[] tips = LoadingScene(draw);
        Assert.Equal(new[] { tip }, tips.Where(t => t.gameObject.activeSelf).Select(t => t.name));
    }

    [Fact]
    public void J1_UiTypeTwoLoadsMainUi2()
    {
        LoadingScene(7);
        AndroidJavaObject.Answer("GetUIType", "2");
        Engine.Run(3.1f);
        Assert.Equal("MainUI2", SceneManager.GetActiveScene().name);
    }
}
