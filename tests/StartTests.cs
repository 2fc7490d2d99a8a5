/*
 * Checks the splash scene switches to the main menu between 0.9 and 1.1 seconds.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void SplashLoadsTheMainMenuAfterOneSecond()
    {
        Play p = new Play("wait 0.9");
        Assert.Equal("scene: Splash", p.Lines[0]);
        Assert.DoesNotContain("scene: MainMenu", p.Lines);
        // Brings the total wait to 1.1 seconds.
        p.Do("wait 0.2");
        Assert.Contains("scene: MainMenu", p.Lines);
    }
}
