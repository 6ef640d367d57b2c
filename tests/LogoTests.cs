/*
 * Checks that the logo screen, run frame by frame, asks for the title scene only after its fade
 * and leaves SoundBase as the only root object.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LogoTests : EngineTest
{
    [Fact]
    public void LogoFadesThenAsksForTheTitleAndKeepsOnlySoundBase()
    {
        string asked = null;
        Host.SceneBuilder = name => asked = name;
        new GameObject("Logo").AddComponent<PartLogo>();
        new GameObject("COMN_FadeBg_1");

        // Thirty-nine frames are too few for the scene request; two more are enough.
        Host.Frames(39);
        Assert.Null(asked);
        Host.Frames(2);

        Assert.Equal("002_Title", asked);
        Assert.Equal(new[] { "SoundBase" }, Host.Objects.Where(g => g.transform.parent == null).Select(g => g.name));
    }
}
