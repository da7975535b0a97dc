using UnityEngine;
using Xunit;

namespace Game.Tests;

[Collection("server")]
public class StartTests(ServerFixture server)
{
    // Boot: GameBase/NetInit -> splash -> resource check and download -> login screen.
    [Fact]
    public void BootsThroughSplashAndVersionCheckToTheLoginScreen()
    {
        // The 6 s cover the splash and the resource check. 电信 is a server line entry on the login
        // screen.
        string shown = server.Play("wait 1; show JZ; wait 6; show LogIn");
        Assert.Contains("JZ [UISprite", shown);
        Assert.Contains("InputAcc [UIInput", shown);
        Assert.Contains("LoginButton [BaseButtonMessager, UILabel \"登录\"]", shown);
        Assert.Contains("Name [UILabel \"电信\"]", shown);
    }

    // A resource whose download fails is not counted done: it is downloaded again until it comes.
    [Fact]
    public void AFailedResourceDownloadIsTriedAgainNotCountedDone()
    {
        Engine.Reset();
        new GameObject(HK_U3D_DownLoadMannger.U3D_OBJECT_ROOT_Name);
        string file = Path.Combine(Path.GetTempPath(), "res-" + Guid.NewGuid()), name = "test_" + Guid.NewGuid();
        DwonLoadGameRes.AddDownLoadUrl(new[] { name + ",1,file://" + file });
        var res = DwonLoadGameRes.Instance();
        // Polls DownLoadPress every 10 ms until it is true or ms run out.
        Func<int, bool> press = ms => SpinWait.SpinUntil(() => { Thread.Sleep(10); return res.DownLoadPress(); }, ms);
        Assert.True(res.ChickNeedUpdate());
        Assert.False(press(2000));      // the file is not there: the download fails
        File.WriteAllText(file, "res");
        Assert.True(press(5000));
        Assert.Equal("1", PlayerPrefs.GetString("ResVer_" + name));
        Assert.True(HK_U3D_DownLoadMannger.UrlHaveLocalData("file://" + file));
        // Removed so a later run does not find the resource already marked as downloaded.
        PlayerPrefs.DeleteKey("ResVer_" + name);
        File.Delete(file);
    }
}
