/*
 * Checks that Logo's Finish makes Main the active scene at once and removes the UP and DOWN
 * children, and that the Animator reaches FadeOut only after 13 more ticks.
 */
using UnityEngine;
using Xunit;

public class LogoTests : GameTest
{
    [Fact]
    public void FinishLoadsMainThenTheLogoFadesOut()
    {
        Run("scene Logo", "tick", "send Logo Finish");
        Assert.Equal("Main", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Null(Find("Logo").transform.Find("UP"));
        Assert.Null(Find("Logo").transform.Find("DOWN"));
        Assert.Null(Get<Animator>("Logo").state);
        Run("tick 13");
        Assert.Equal("FadeOut", Get<Animator>("Logo").state);
    }
}
