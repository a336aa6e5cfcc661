using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashLoadsTheMainMenuWithItsSliderFollowingTheLoad()
    {
        Program.Load("Splash");
        Program.Wait(0.04f);
        Assert.Equal(0.3f, Get<Slider>("LoadingBar").value, 3);
        Program.Wait(0.1f);
        Assert.Null(Find("Splash"));
        Assert.NotNull(Find("MainMenu"));
    }
}
