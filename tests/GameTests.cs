using Xunit;

public class SplashTests
{
    [Fact]
    public void New_player_reaches_Main_and_fights()
    {
        var play = new Play().InMain();
        play.Do("wait 10");
        Assert.True(Play.User.gold > 0);
        Assert.Equal("1층", Play.Cgm.stage_text.text);
    }
}
