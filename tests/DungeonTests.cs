/*
 * Drives the Dungeon scene and the avatar_test preview through Play's text commands, then checks
 * kills, the end of a run, saved data and the hero's look and animation.
 */
using Xunit;

public class DungeonTests
{
    [Fact]
    public void Dungeon_run_earns_avatar_coins_saves_the_best_count_and_returns_to_Main()
    {
        var play = Play.InMain();
        // In a 15 s run, the avatar coins gained equal the kill count that the label shows.
        // Leaving saves that count as dungeon_monster, reports it to board 4 and returns to Main.
        play.Do("click CsGameManager dungeon_chack", "click CsGameManager dungeon_admission", "wait 15");
        Assert.Equal("Dungeon", Play.Scene);
        int kills = Play.User.avatar_coin;
        Assert.True(kills > 0);
        Assert.True(Play.Cdm.die_enemy.hpmax > 100);
        Assert.Equal("현재 몬스터 처치 수 : " + kills, Play.Cdm.enemy_count.text);
        play.Do("click CsDungeonManager Exit_notice", "click CsDungeonManager exit_yes");
        Assert.True(Play.Shown("notice"));
        Assert.Equal(kills, play.Saved().dungeon_monster);
        Assert.Contains("LEADERBOARD_4_ID: " + kills, Printed.By(play, "wait 3.1", "click CsGameManager showLeaderboardUI"));
        Assert.Equal("Main", Play.Scene);
        Assert.Equal(kills.ToString(), Play.Cgm.thread_text.text);
    }

    [Fact]
    public void Dungeon_run_ends_when_an_enemy_outlasts_30_seconds()
    {
        var play = Play.InMain(u => u.pat_list[0].Level = 1);
        play.Do("click CsGameManager dungeon_chack", "click CsGameManager dungeon_admission", "wait 0.1");
        // The dying enemy gets 1000000 hp, and a pet kill of the playing enemy sets its label to
        // 0. The notice must appear between 29 and 33 s after that kill, and Main must follow 3 s
        // later.
        Play.Cdm.die_enemy.hpmax = Play.Cdm.die_enemy.hp = 1000000;
        play.Do("wait 3");
        Play.Cdm.playing_enemy.hp = 1;
        play.Do("click CsDungeonManager Pat_button 0");
        Assert.Equal("0", Play.Cdm.enemy_text.text);
        play.Do("wait 29");
        Assert.False(Play.Shown("notice"));
        play.Do("wait 4");
        Assert.True(Play.Shown("notice"));
        play.Do("wait 3");
        Assert.Equal("Main", Play.Scene);
    }

    [Fact]
    public void Avatar_preview_dresses_the_hero_walks_to_the_next_avatar_and_idles()
    {
        var play = new Play();
        // The preview starts as human-male in mithril armour. Walk switches the look to avatar 1,
        // and idle plays anim_melee_idle.
        play.Do("scene avatar_test");
        Assert.StartsWith("unit human-male 0, armor mithril-a 1", Play.Hero.look);
        play.Do("click avatar_test walk");
        Assert.StartsWith("unit avatar 1", Play.Hero.look);
        play.Do("click avatar_test idle");
        Assert.Equal("anim_melee_idle", Play.Hero.animation);
    }
}
