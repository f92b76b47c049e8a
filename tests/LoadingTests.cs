using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoadingTests : HostTest
{
    [Fact]
    public void Bar_climbs_then_main_loads_with_is_start_set()
    {
        Game.Boot();
        var bar = Get<Slider>("Progress");
        float first = bar.value;
        Do("wait 0.04");
        Assert.True(bar.value > first);
        Do("wait 1");
        Assert.Null(Find("Loading"));
        Assert.Equal(1, PlayerPrefs.GetInt("is_start"));
    }
}
