/*
 * Boots the game and checks that the loading scene's Progress slider rises within two 0.02 s
 * frames, then that after a further second main has replaced Loading and the music object exists.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoadingTests : HostTest
{
    [Fact]
    public void Bar_climbs_then_main_loads_and_starts_the_music()
    {
        Game.Boot();
        var bar = Get<Slider>("Progress");
        float first = bar.value;
        Do("wait 0.04");
        Assert.True(bar.value > first);
        Do("wait 1");
        Assert.Null(Find("Loading"));
        Assert.NotNull(Find("audio(Clone)"));
    }
}
