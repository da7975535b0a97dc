using Xunit;

namespace Game.Tests;

[Collection("server")]
public class StartTests(ServerFixture server)
{
    // Boot: GameBase/NetInit -> splash -> resource check and download -> login screen.
    [Fact]
    public void BootsThroughSplashAndVersionCheckToTheLoginScreen()
    {
        string shown = server.Play("wait 1; show JZ; wait 6; show LogIn");
        Assert.Contains("JZ [UISprite", shown);
        Assert.Contains("InputAcc [UIInput", shown);
        Assert.Contains("LoginButton [BaseButtonMessager, UILabel \"登录\"]", shown);
        Assert.Contains("Name [UILabel \"电信\"]", shown);
    }
}
