/*
 * Checks the start screen end to end: each test builds a fresh game through Play, advances time
 * with wait commands, then inspects the active scene, shown objects and saved record.
 */
using UnityEngine;
using Xunit;

public class SplashTests
{
    [Fact]
    public void New_player_is_saved_gets_the_notice_image_and_opens_Main()
    {
        var play = new Play();
        play.Do("wait 2");
        Assert.True(Play.Shown("Splash[1]"));
        // Saved reads the record back from disk, so this checks what was written, not only the
        // in-memory user.
        Assert.Equal(1, play.Saved().stage);
        Assert.Equal(10, play.Saved().opion_price.Length);
        Assert.Equal(320, CsManager.GetInstance().notice_img.rect.width);
        play.Do("click SplashManager GameStart", "wait 0.1");
        Assert.Equal("Main", Play.Scene);
        Assert.True(Play.Shown("open_notice"));
        Assert.Same(CsManager.GetInstance().notice_img, Play.Cgm.notice_img.sprite);
    }

    [Fact]
    public void Refused_sign_in_or_no_server_shows_the_notice_and_GameQuit_ends()
    {
        new Play(player: "none").Do("wait 2");
        Assert.True(Play.Shown("notice"));
        // Port 9 on the local host stands in for an unreachable server.
        var play = new Play(server: "http://127.0.0.1:9/");
        play.Do("wait 2");
        Assert.True(Play.Shown("notice"));
        Assert.False(Play.Shown("Splash[1]"));
        play.Do("click SplashManager GameQuit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void Start_subscribes_to_the_push_topic()
    {
        // Topics is static, so it is cleared first to see only this start's subscription.
        Firebase.Messaging.FirebaseMessaging.Topics.Clear();
        new Play().Do("wait 0.1");
        Assert.Contains("notice", Firebase.Messaging.FirebaseMessaging.Topics);
    }
}
