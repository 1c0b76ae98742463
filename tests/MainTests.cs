/*
 * Plays the Main scene through Play's text commands (wait, tap, click, type, key, drag, scene) and
 * checks user fields, labels, saved data and printed lines. Expected values come mostly from the
 * manager's tables. Most tests start with Play.InMain, usually with a lambda that sets fields of
 * the user data first. State is read back through Play.User, Play.Cgm and the manager. A new Play
 * over the same data folder acts as a restart, which shows what survives in saved data and in the
 * server's state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using Object = UnityEngine.Object;

public class MainTests
{
    /// <summary>
    /// The shared manager supplies the tables the expected values come from (stage_list,
    /// damage_list, weapon_list) and flags such as Google_login.
    /// </summary>
    static CsManager Manager { get { return CsManager.GetInstance(); } }

    [Fact]
    public void Auto_battle_clears_floor_1_and_a_restart_resumes_the_floor()
    {
        // After 60 s of automatic battle, the stage label must read 2층, with one gem, a best floor
        // of 2 and one point earned. Gold must reach at least 145 (19 * 5 + 50).
        var play = Play.InMain();
        play.Do("wait 60");
        Assert.Equal("2층", Play.Cgm.stage_text.text);
        Assert.Equal(1ul, Play.User.gem);
        Assert.Equal(2, Play.User.high_level);
        Assert.Equal(1ul, Play.User.cur_point);
        Assert.True(Play.User.gold >= 19 * 5 + 50);
        int killed = Play.User.mon_count;
        Assert.True(killed > 0);
        // The counter shows the monsters left out of 20, so 3 kills would read 17/20.
        Assert.Equal((20 - killed) + "/20", Play.Cgm.monster_text.text);

        // A new Play over the same data folder restarts the game; 2 s later the stage and the
        // counter are back as they were.
        new Play(data: play.data).Do("wait 2");
        Assert.Equal("Main", Play.Scene);
        Assert.Equal(2, Play.User.stage);
        Assert.Equal((20 - killed) + "/20", Play.Cgm.monster_text.text);
    }

    [Fact]
    public void Boss_of_floor_100_pays_boss_gold_and_gives_the_first_free_pet_and_floor_1300_goes_on()
    {
        // Starts at stage 100 with 19 kills and damage 1000000. After 6 s the floor is 101, and
        // gold equals the boss gold of row 99, because the stage rows count from 0.
        var play = Play.InMain(u => { u.stage = 100; u.mon_count = 19; u.damage = 1000000; });
        play.Do("wait 6");
        Assert.Equal(101, Play.User.stage);
        Assert.Equal(Manager.stage_list.stage[99].Boss_Gold, Play.User.gold);
        // Pet 0 must reach level 1, and its object pat[0] must be shown.
        Assert.Equal(1, Play.User.pat_list[0].Level);
        Assert.True(Play.Shown("pat[0]"));

        // Floor 1300 works the same way with row 1299. Its return percent is 13, the same cap the
        // return test reaches at floor 5000.
        Play.InMain(u => { u.stage = 1300; u.mon_count = 19; u.damage = 1000000000000000; }).Do("wait 6");
        Assert.Equal("1301층", Play.Cgm.stage_text.text);
        Assert.Equal(Manager.stage_list.stage[1299].Boss_Gold, Play.User.gold);
        Assert.Equal(13, Play.Cgm.return_percent());
    }

    [Fact]
    public void Tapping_attacks_faster()
    {
        // With damage 1, a 2.5 s wait and 40 taps 0.08 s apart (3.2 s), the test expects exactly
        // one monster killed in that time.
        var play = Play.InMain(u => u.damage = 1);
        play.Do("wait 2.5");
        for (int i = 0; i < 40; i++) play.Do("tap", "wait 0.08");
        play.Do("wait 0.2");
        Assert.Equal(1, Play.User.total_monster);
    }

    [Fact]
    public void Enchant_spends_gold_raises_damage_and_switches_to_the_unlocked_weapon()
    {
        // From level 50, one enchant costs the Gold of damage row 50 and sets damage to 10 plus
        // that row's Damage. Row 51 then prices level 52, so row n is the step from level n to n +
        // 1.
        var play = Play.InMain(u => { u.gold = 100000; u.level = 50; });
        var table = Manager.damage_list.damage;
        play.Do("click CsGameManager Player_enchant");
        Assert.Equal(51, Play.User.level);
        Assert.Equal(100000 - table[50].Gold, Play.User.gold);
        Assert.Equal(10 + table[50].Damage, Play.User.damage);
        Assert.Contains("weapon sword 1", Play.Hero.look);
        Assert.Equal("52레벨 강화비용 : " + Play.Cgm.unit_change(table[51].Gold), Play.Cgm.enchant_text.text);
        // The button stays enabled while gold is enough. After gold drops to 0, a 0.02 s wait must
        // be enough to disable it.
        Assert.True(Play.Cgm.enchant_button.enabled);
        Play.User.gold = 0;
        play.Do("wait 0.02");
        Assert.False(Play.Cgm.enchant_button.enabled);

        // At level 310 with weapon_level 6, one enchant puts axe 0 in the hero's hand.
        Play.InMain(u => { u.gold = 100000000; u.level = 310; u.weapon_level = 6; }).Do("click CsGameManager Player_enchant");
        Assert.Contains("weapon axe 0", Play.Hero.look);
    }

    [Fact]
    public void Enchant_stops_at_MAX_LEVEL()
    {
        // Starts at level 1049 with half the largest gold. One enchant reaches 1050 and the label
        // turns to MAX LEVEL; a second click leaves both level and gold unchanged.
        var play = Play.InMain(u => { u.gold = ulong.MaxValue / 2; u.level = 1049; });
        play.Do("click CsGameManager Player_enchant");
        Assert.Equal("MAX LEVEL", Play.Cgm.enchant_text.text);
        ulong gold = Play.User.gold;
        play.Do("click CsGameManager Player_enchant");
        Assert.Equal(1050, Play.User.level);
        Assert.Equal(gold, Play.User.gold);
    }

    [Fact]
    public void Weapon_list_locks_later_weapons_scrolls_and_dresses_the_hero_with_an_unlocked_one()
    {
        // With level 100 and weapon_level 2, cell 2 shows its weapon sprite, while cell 3 shows
        // the lock sprite and its Change button is disabled. Cell 2 then dresses the hero with
        // sword 2 and sets the touch image to weapon_img[2].
        var play = Play.InMain(u => { u.level = 100; u.weapon_level = 2; });
        var cells = Object.FindObjectsOfType<CsView_Weapon>();
        Assert.Equal("weapon_image[2]", cells.Single(c => c.index == 2).weapon_image.sprite.name);
        var locked = cells.Single(c => c.index == 3);
        Assert.Equal("lock_img", locked.weapon_image.sprite.name);
        Assert.Contains("the button is disabled", play.Do("click ScrollRect_weapon/contentRect/item_3 Change"));
        play.Do("click ScrollRect_weapon/contentRect/item_2 Change");
        Assert.Contains("weapon sword 2", Play.Hero.look);
        Assert.Same(Manager.weapon_img[2], Play.Cgm.Touch_image.sprite);
        // Raising weapon_level to 21 before the drag of -1500 in x and a 0.5 s wait lets cell 17's
        // Change give bow 3.
        Play.User.weapon_level = 21;
        play.Do("drag ScrollRect_weapon -1500 0", "wait 0.5", "click ScrollRect_weapon/contentRect/item_17 Change");
        Assert.Contains("weapon bow 3", Play.Hero.look);
    }

    [Fact]
    public void Armour_spends_return_points_until_its_cap()
    {
        // Starts with 100 return points and armour 3 at level 30. Buying armour 1 costs 10 points
        // (100 to 90) and gives 5% attack at Lv.1. Armour 3 shows MAX and its button is disabled.
        var play = Play.InMain(u => { u.return_Point = 100; u.armor_list[3].Armor_level = 30; });
        play.Do("click CsGameManager Touch_open 2", "click CsGameManager armor 1");
        Assert.Equal(90ul, Play.User.return_Point);
        Assert.Equal(5f, Play.User.sub_option[1]);
        Assert.Equal("공격력 5% 증가", Play.Cgm.armor_Text[1].text);
        Assert.Equal("Lv.1", Play.Cgm.armor_Lv_Text[1].text);
        Assert.Equal("MAX", Play.Cgm.armor_point_Text[3].text);
        Assert.False(Play.Cgm.armor_button[3].enabled);
        // 5 points are too few for armour 0, which stays at level 0.
        Play.User.return_Point = 5;
        play.Do("click CsGameManager armor 0");
        Assert.Equal(0, Play.User.armor_list[0].Armor_level);
    }

    [Fact]
    public void Clicks_on_a_disabled_or_hidden_button_change_nothing()
    {
        // Starts with armour 0 at 30, 1000 points, 5000 gems and pet 0 at level 30. Four of the
        // six clicks must be refused, in the order disabled, disabled, hidden, hidden. None of
        // them throws, and points, gems and the pet level stay as they were.
        var play = Play.InMain(u => { u.return_Point = 1000; u.armor_list[0].Armor_level = 30; u.gem = 5000; u.pat_list[0].Level = 30; });
        string printed = play.Do("click CsGameManager Touch_open 2", "click CsGameManager armor 0", "click CsGameManager Touch_open 3",
            "click CsGameManager itme_buy 5", "click CsGameManager buy_itme", "click CsGameManager armor 1");
        // Each refusal prints a line such as "the button is disabled", and word 3 of that line is
        // the reason.
        Assert.Equal(new[] { "disabled", "disabled", "hidden", "hidden" }, printed.Split('\n').Where(l => l.StartsWith("the button is")).Select(l => l.Split(' ')[3].Trim()));
        Assert.DoesNotContain("Exception", printed);
        Assert.Equal(1000ul, Play.User.return_Point);
        Assert.Equal(5000ul, Play.User.gem);
        Assert.Equal(30, Play.User.pat_list[0].Level);

        // With the Play("none") start, GameStart is hidden after 3 s, so the click is refused and
        // the scene stays Splash.
        Assert.Contains("the button is hidden", new Play("none").Do("wait 3", "click SplashManager GameStart", "wait 0.1"));
        Assert.Equal("Splash", Play.Scene);
    }

    [Fact]
    public void Gem_shop_sells_buffs_pets_and_accessories_and_no_item_cancels()
    {
        // Items 1 to 4 are the four buffs, which together cost 25 of the 1000 gems. Each buff
        // timer must sit between 1790 and 1800 s.
        var play = Play.InMain(u => u.gem = 1000);
        for (int item = 1; item <= 4; item++) play.Do("click CsGameManager itme_buy " + item, "click CsGameManager buy_itme");
        Assert.Equal(975ul, Play.User.gem);
        foreach (float time in new[] { Play.User.ads_damage_time, Play.User.ads_speed_time, Play.User.ads_gold_time, Play.User.ads_pat_time })
            Assert.InRange(time, 1790f, 1800f);
        // Item 14 in panel 3 costs 300 gems (975 to 675) and gives pet 4 at level 1.
        play.Do("click CsGameManager Touch_open 3", "click CsGameManager itme_buy 14", "click CsGameManager buy_itme");
        Assert.Equal(675ul, Play.User.gem);
        Assert.Equal(1, Play.User.pat_list[4].Level);
        Assert.True(Play.Shown("pat[4]"));
        // Item 10 in panel 5 costs 10 gems and lifts accessory 1 to Lv 1. Afterwards pet 0's
        // CoolTime_max must be 2.9, compared to 3 decimals.
        play.Do("click CsGameManager Touch_open 5", "click CsGameManager itme_buy 10", "click CsGameManager buy_itme");
        Assert.Equal(665ul, Play.User.gem);
        Assert.Equal("Lv 1", Play.Cgm.accessory_lv[1].text);
        Assert.Equal(2.9f, Play.User.pat_list[0].CoolTime_max, 3);
        // Picking item 2 and then no_item spends nothing and leaves item_notice closed.
        play.Do("click CsGameManager itme_buy 2", "click CsGameManager no_item");
        Assert.Equal(665ul, Play.User.gem);
        Assert.False(Play.Shown("item_notice"));
    }

    [Fact]
    public void Gem_shop_with_too_few_gems_opens_gem_notice_and_an_accessory_stops_at_20()
    {
        // With 9 gems, buying item 2 opens gem_notice, and the speed buff stays at 0. Setting
        // opion_price[1] to 20 makes accessory 1 show MAX and disables its button.
        var play = Play.InMain(u => { u.gem = 9; u.opion_price = new ulong[10]; u.opion_price[1] = 20; });
        play.Do("click CsGameManager itme_buy 2", "click CsGameManager buy_itme");
        Assert.True(Play.Shown("gem_notice"));
        Assert.Equal(9ul, Play.User.gem);
        Assert.Equal(0f, Play.User.ads_speed_time);
        Assert.Equal("MAX", Play.Cgm.accessory_gem[1].text);
        Assert.False(Play.Cgm.accessory_button[1].enabled);
    }

    [Fact]
    public void Pet_skill_waits_for_its_cooldown_and_the_pet_buff_makes_pets_act()
    {
        // Pet 2 at level 1 pays 100 gold on its first use. A second click during the cooldown adds
        // nothing, and after 5 s the next click pays another 100.
        var play = Play.InMain(u => u.pat_list[2].Level = 1);
        play.Do("click CsGameManager Pat_button 2");
        Assert.Equal(100ul, Play.User.gold);
        play.Do("click CsGameManager Pat_button 2");
        Assert.Equal(100ul, Play.User.gold);
        play.Do("wait 5");
        ulong gold = Play.User.gold;
        play.Do("click CsGameManager Pat_button 2");
        Assert.Equal(gold + 100, Play.User.gold);

        // With ads_pat_time at 60, the pet pays 100 gold within 0.1 s without any click.
        Play.InMain(u => { u.pat_list[2].Level = 1; u.ads_pat_time = 60; }).Do("wait 0.1");
        Assert.Equal(100ul, Play.User.gold);

        // Pet 0's skill finishes an enemy whose hp was set to 1, and the enemy label then reads 0.
        var cat = Play.InMain(u => { u.pat_list[0].Level = 1; u.damage = 4; });
        cat.Do("wait 3");
        Play.Cgm.playing_enemy.hp = 1;
        cat.Do("click CsGameManager Pat_button 0");
        Assert.Equal("0", Play.Cgm.enemy_text.text);
    }

    [Fact]
    public void Return_from_floor_101_grants_its_points_and_keeps_what_the_rules_keep()
    {
        // Starts at floor 101 with 100 current points, so the return notice offers 200 points
        // ([200]포인트 획득). After _evolution the saved data has stage 1, no gold, level 0, damage 10
        // and the first weapon. Gems, pets and avatar coins are kept.
        var play = Play.InMain(u =>
        {
            u.stage = 101; u.cur_point = 100; u.gold = 5000; u.level = 60; u.damage = 900;
            u.gem = 7; u.pat_list[0].Level = 1; u.avatar_coin = 3;
        });
        play.Do("click CsGameManager return_open");
        Assert.Equal("[200]포인트 획득", Play.Cgm.return_notice_text.text);
        play.Do("click CsGameManager _evolution", "wait 0.1");
        var saved = play.Saved();
        Assert.Equal(200ul, saved.return_Point);
        Assert.Equal(1, saved.stage);
        Assert.Equal(0ul, saved.gold);
        Assert.Equal(0, saved.level);
        Assert.Equal(10, saved.damage);
        Assert.Equal(Manager.weapon_list.weapon[0].Weapon_index, saved.weapon_index);
        Assert.Equal(7ul, saved.gem);
        Assert.Equal(1, saved.pat_list[0].Level);
        Assert.Equal(3, saved.avatar_coin);
        Assert.Equal("1층", Play.Cgm.stage_text.text);
    }

    [Fact]
    public void Return_below_floor_101_is_refused_and_its_percent_steps_by_100_floors()
    {
        // At floor 100 the return is refused: its button is disabled and the stage stays. The
        // percent is the floor divided by 100, rounded down and capped at 13, so 199 gives 1, 200
        // gives 2, 1299 gives 12 and 5000 gives 13.
        var play = Play.InMain(u => { u.stage = 100; u.cur_point = 100; });
        play.Do("click CsGameManager return_open", "click CsGameManager _evolution");
        Assert.False(Play.Cgm.return_notcie_button.enabled);
        Assert.Equal(100, Play.User.stage);
        foreach (var (stage, percent) in new[] { (99, 0), (199, 1), (200, 2), (1299, 12), (5000, 13) })
        {
            Play.User.stage = stage;
            Assert.Equal(percent, Play.Cgm.return_percent());
        }
    }

    [Fact]
    public void Avatar_is_bought_with_coins_and_worn()
    {
        // Starts with 15 coins, and the view is sized 600 by 1000 before panel 4 opens. The list
        // must then hold one CsView_Avatar for each avatar_image entry.
        var play = Play.InMain(u => u.avatar_coin = 15);
        ((RectTransform)Play.Cgm.avatar_view.transform).sizeDelta = new Vector2(600, 1000);
        play.Do("click CsGameManager Touch_open 4");
        Assert.Equal(Play.Cgm.avatar_image.Length, Object.FindObjectsOfType<CsView_Avatar>().Length);
        play.Do("click ScrollRect_avatar/contentRect/item_1 button");
        Assert.True(Play.Shown("avatar_notice"));
        // Avatar 1 costs 10 coins (15 to 5), is saved as avatar_level 1 and sets avatar_option to
        // 10. Clicking its cell again dresses the hero, and the cell reads 착용 중 (worn).
        play.Do("click CsGameManager avatar_buy_ok");
        Assert.Equal(1, play.Saved().avatar_level);
        Assert.Equal(5, Play.User.avatar_coin);
        Assert.Equal(10f, Manager.avatar_option);
        play.Do("click ScrollRect_avatar/contentRect/item_1 button");
        Assert.StartsWith("unit avatar 0", Play.Hero.look);
        Assert.Equal("착용 중", Object.FindObjectsOfType<CsView_Avatar>().Single(c => c.index == 1).text.text);
    }

    [Fact]
    public void Avatar_with_too_few_coins_opens_thread_notice()
    {
        // 9 coins are one short of avatar 1's price, so the buy opens thread_notice and changes
        // nothing.
        var play = Play.InMain(u => u.avatar_coin = 9);
        play.Do("click CsGameManager avatar_buy_pop 1", "click CsGameManager avatar_buy_ok");
        Assert.True(Play.Shown("thread_notice"));
        Assert.Equal(0, Play.User.avatar_level);
        Assert.Equal(9, Play.User.avatar_coin);
    }

    [Fact]
    public void Panels_switch_and_panel_1_shows_the_stats()
    {
        // Panel 1 replaces panel 0. It shows gold with thousands separators (1234 as 1,234 골드) and
        // a total damage of 10.
        var play = Play.InMain(u => u.gold = 1234);
        play.Do("click CsGameManager Touch_open 1");
        Assert.True(Play.Shown("panel[1]"));
        Assert.False(Play.Shown("panel[0]"));
        Assert.Equal("1,234 골드", Play.Cgm.Info_text[0].text);
        Assert.Equal("총 데미지 10", Play.Cgm.Info_text[3].text);
    }

    [Fact]
    public void Finished_ad_gives_gems_and_the_move_buff()
    {
        // A finished ad pays between 5 and 50 gems, sets the move buff above 1790 s and leaves
        // timeScale at 1.
        var play = Play.InMain();
        play.Do("click CsGameManager OnBtnUnityAds");
        Assert.InRange(Play.User.gem, 5ul, 50ul);
        Assert.True(Play.User.ads_move_time > 1790);
        Assert.True(Play.Shown("get_Ads_notice"));
        Assert.Equal(1f, Time.timeScale);
        Play.User.gem = 0;
        // These process-wide settings stay set after this test. Under them, after a trip to the
        // Dungeon and back, the ad text must name the gems now held.
        System.Environment.SetEnvironmentVariable("GAME_UNITY_ADS", "none");
        System.Environment.SetEnvironmentVariable("GAME_VUNGLE", "available");
        play.Do("click CsGameManager dungeon_chack", "click CsGameManager dungeon_admission", "wait 2");
        play.Do("click CsDungeonManager Exit_notice", "click CsDungeonManager exit_yes", "wait 3", "click CsGameManager OnBtnUnityAds");
        Assert.StartsWith("보석 " + Play.User.gem + "개", Play.Cgm.get_Ads_Text.text);
    }

    [Fact]
    public void Skipped_ad_or_no_ad_anywhere_opens_its_notice()
    {
        // A skipped ad opens ads_fail_notice and pays nothing. With ads "none", ads_end_notice
        // opens and timeScale is 1.
        Play.InMain(ads: "Skipped").Do("click CsGameManager OnBtnUnityAds");
        Assert.True(Play.Shown("ads_fail_notice"));
        Assert.Equal(0ul, Play.User.gem);
        Play.InMain(ads: "none").Do("click CsGameManager OnBtnUnityAds");
        Assert.True(Play.Shown("ads_end_notice"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void In_app_purchase_ends_unpaid_with_the_loading_closed()
    {
        // The gem pack and avatar 5 both end with the loading screen closed and nothing granted.
        var play = Play.InMain();
        play.Do("click CsGameManager inapp_gem100");
        Assert.False(Play.Shown("loading"));
        Assert.Equal(0ul, Play.User.gem);
        play.Do("click CsGameManager Touch_open 4", "click ScrollRect_avatar/contentRect/item_5 button");
        Assert.False(Play.Shown("loading"));
        Assert.Equal(0, Play.User.avatar_level);
    }

    [Fact]
    public void Paid_purchase_grants_the_gems_or_avatar_5()
    {
        // ProcessPurchase is called directly. gem_1000 ends with 2000 gems, and avatar_5 sets
        // avatar_level to 5 with avatar_option 100, ten times the 10 of level 1.
        Play.InMain();
        Play.Cgm.puh.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("gem_1000", ProductType.Consumable))));
        Assert.Equal(2000ul, Play.User.gem);
        Play.Cgm.puh.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("avatar_5", ProductType.Consumable))));
        Assert.Equal(5, Play.User.avatar_level);
        Assert.Equal(100f, Manager.avatar_option);
    }

    [Fact]
    public void Leaderboards_show_damage_best_floor_and_kills()
    {
        // After 60 s of play, the boards show damage 10, best floor 2 and the total kill count.
        // The best floor still reads 2 after a restart over the same data.
        var play = Play.InMain();
        string shown = Printed.By(play, "wait 60", "click CsGameManager showLeaderboardUI");
        Assert.Contains("LEADERBOARD_1_ID: 10", shown);
        Assert.Contains("LEADERBOARD_2_ID: 2", shown);
        Assert.Contains("LEADERBOARD_3_ID: " + Play.User.total_monster, shown);
        var again = new Play(data: play.data);
        Assert.Contains("LEADERBOARD_2_ID: 2", Printed.By(again, "wait 2", "click CsGameManager showLeaderboardUI"));
    }

    [Fact]
    public void Cloud_load_brings_back_what_was_saved_after_a_restart()
    {
        // Saves to the cloud, then enchants once with 1000 gold to reach level 1. Loading brings
        // level 0 back once the game is again in Main 2 s later.
        var play = Play.InMain();
        play.Do("click CsGameManager save_open", "click CsGameManager save_yes");
        Assert.Equal("데이터를 저장되었습니다.", Play.Cgm.saveload_text.text);
        Play.User.gold = 1000;
        play.Do("click CsGameManager saveload_yes", "click CsGameManager Player_enchant");
        Assert.Equal(1, Play.User.level);
        play.Do("click CsGameManager load_open", "click CsGameManager load_yes");
        Assert.Equal("데이터를 불러왔습니다.", Play.Cgm.saveload_text.text);
        play.Do("click CsGameManager saveload_yes", "wait 2");
        Assert.Equal("Main", Play.Scene);
        Assert.Equal(0, Play.User.level);
    }

    [Fact]
    public void Cloud_load_with_nothing_saved_or_no_sign_in_shows_the_error()
    {
        // With nothing saved, loading shows the text asking to check the Google login or the
        // internet connection. With Google_login off, saving opens saveload_alarm and writes no
        // userInfo file under SavedGames/tester.
        var play = Play.InMain();
        play.Do("click CsGameManager load_open", "click CsGameManager load_yes");
        Assert.Equal("구글로그인 혹은 인터넷연결을 확인해주세요.", Play.Cgm.saveload_text.text);
        play.Do("click CsGameManager saveload_yes");
        Assert.Equal("Main", Play.Scene);
        Manager.Google_login = false;
        play.Do("click CsGameManager save_open", "click CsGameManager save_yes");
        Assert.True(Play.Shown("saveload_alarm"));
        Assert.False(System.IO.File.Exists(System.IO.Path.Combine(play.data, "SavedGames", "tester", "userInfo")));
    }

    [Fact]
    public void Coupon_grants_once_then_answers_used_and_unknown_codes()
    {
        // WELCOME pays 5000 gold and 100 gems only once. Using it again answers that the coupon
        // was used, and an unknown code answers that the coupon doesn't exist. The used mark still
        // holds after a restart over the same data folder.
        var play = Play.InMain();
        play.Do("click CsGameManager coupon_open", "type cp_input WELCOME", "click CsGameManager coupon_use");
        Assert.Equal(5000ul, Play.User.gold);
        Assert.Equal(100ul, Play.User.gem);
        Assert.Equal("5,000 골드\n100 보석\n을(를) 획득했습니다.", Play.Cgm.coupon_text_alarm.text);
        play.Do("click CsGameManager coupon_open", "type cp_input WELCOME", "click CsGameManager coupon_use");
        Assert.Equal("사용하신 쿠폰입니다.", Play.Cgm.coupon_text_alarm.text);
        Assert.Equal(5000ul, Play.User.gold);
        play.Do("click CsGameManager coupon_open", "type cp_input NOPE", "click CsGameManager coupon_use");
        Assert.Equal("없는 쿠폰입니다.", Play.Cgm.coupon_text_alarm.text);
        play.Do("wait 5");
        play = new Play(data: play.data);
        play.Do("wait 2", "click CsGameManager coupon_open", "type cp_input WELCOME", "click CsGameManager coupon_use");
        Assert.Equal("사용하신 쿠폰입니다.", Play.Cgm.coupon_text_alarm.text);
        Assert.Equal(100ul, Play.User.gem);
        // With Google_login off, GEM300 shows the login text and gems stay at 100.
        Manager.Google_login = false;
        play.Do("click CsGameManager coupon_open", "type cp_input GEM300", "click CsGameManager coupon_use");
        Assert.Equal("구글로그인 혹은 인터넷연결을 확인해주세요.", Play.Cgm.saveload_text.text);
        Assert.Equal(100ul, Play.User.gem);
    }

    [Fact]
    public void Dungeon_entry_opens_the_Dungeon_until_no_entries_are_left()
    {
        // The check shows 3 entries and dungeon_po, and admission opens Dungeon.
        var play = Play.InMain();
        play.Do("click CsGameManager dungeon_chack");
        Assert.Contains("[입장횟수 : 3]", Play.Cgm.dungeon_text.text);
        Assert.True(Play.Shown("dungeon_po"));
        play.Do("click CsGameManager dungeon_admission", "wait 0.1");
        Assert.Equal("Dungeon", Play.Scene);
        // These two uses are sent straight to the server; the WWW stub replaces the scheme and
        // host with GAME_SERVER when it is set. Together with the admission's use they bring the 3
        // entries to 0. The count stays 0 after a restart, where dungeon_im is shown and admission
        // leaves the game in Main.
        for (int i = 0; i < 2; i++)
            new WWW("http://server/game_w/game_w_bp.php", Form("basement_prison_use")).Dispose();
        play.Do("scene Main", "click CsGameManager dungeon_chack");
        Assert.Contains("[입장횟수 : 0]", Play.Cgm.dungeon_text.text);
        play = new Play(data: play.data);
        play.Do("wait 2", "click CsGameManager dungeon_chack");
        Assert.Contains("[입장횟수 : 0]", Play.Cgm.dungeon_text.text);
        Assert.True(Play.Shown("dungeon_im"));
        play.Do("click CsGameManager dungeon_admission", "wait 0.1");
        Assert.Equal("Main", Play.Scene);
    }

    /// <summary>
    /// Builds the form fields the server reads: select names the request, and id names the player,
    /// here tester.
    /// </summary>
    static WWWForm Form(string select)
    {
        var form = new WWWForm();
        form.AddField("select", select);
        form.AddField("id", "tester");
        return form;
    }

    [Fact]
    public void Settings_popups_and_the_Escape_key()
    {
        // Turning audio off saves audio_setting 1, stops the music source and mutes the effects
        // source. The Menu then shows the signed-in id.
        var play = Play.InMain();
        play.Do("click CsGameManager audion_on_off");
        Assert.Equal(1, play.Saved().audio_setting);
        Assert.False(Manager.bg_source.isPlaying);
        Assert.True(Manager.sf_source.mute);
        play.Do("click CsGameManager Menu_open");
        Assert.Equal("ID : tester", Play.Cgm.googld_text.text);
        // Each Escape acts once: the first closes Menu, the second closes open_notice and the
        // third opens exit_notice.
        play.Do("key escape");
        Assert.False(Play.Shown("Menu"));
        play.Do("key escape");
        Assert.False(Play.Shown("open_notice"));
        play.Do("key escape");
        Assert.True(Play.Shown("exit_notice"));
        // The community link is only printed, and quitting sets quitRequested.
        Assert.Contains("OpenURL: http://cafe.example/community", Printed.By(play, "click CsGameManager naver"));
        play.Do("click CsGameManager ApplicationQuit_exit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void Damage_adds_armour_and_avatar_bonuses_criticals_and_the_damage_buff()
    {
        // Damage 100 with avatar level 1; after 2.1 s an enemy is in play. The expected hits are
        // 160 with sub_option[1] at 50 and [2] at 100, then 320 on each of 500 hits once [3] is
        // 100. Adding the damage buff gives 1600, and the buff with [3] back at 0 gives 800.
        var play = Play.InMain(u => { u.damage = 100; u.avatar_level = 1; });
        play.Do("wait 2.1");
        Play.User.sub_option[1] = 50;
        Play.User.sub_option[2] = 100;
        Assert.Equal(160, Hit());
        Play.User.sub_option[3] = 100;
        Assert.All(Enumerable.Range(0, 500), i => Assert.Equal(320, Hit()));
        Play.User.ads_damage_time = 60;
        Assert.Equal(1600, Hit());
        Play.User.sub_option[3] = 0;
        Assert.Equal(800, Hit());
    }

    /// <summary>
    /// Sets the enemy's hp to half of long.MaxValue so that one attack leaves it alive. It then
    /// attacks once and returns the hp lost.
    /// </summary>
    static long Hit()
    {
        CsEnemy enemy = Play.Cgm.playing_enemy;
        enemy.hp = long.MaxValue / 2;
        Play.Cgm.enemy_attack();
        return long.MaxValue / 2 - enemy.hp;
    }

    [Fact]
    public void Large_counts_are_shortened_with_letters()
    {
        // Each letter is one more factor of 1000, starting at A: 1500 is 1.5A, 2000000 is 2B and 5
        // * 10^15 is 5E. 999 stays plain.
        Play.InMain();
        var cgm = Play.Cgm;
        Assert.Equal("999", cgm.unit_change(999));
        Assert.Equal("1.5A", cgm.unit_change(1500));
        Assert.Equal("2B", cgm.unit_change(2000000));
        Assert.Equal("3C", cgm.unit_change(3000000000));
        Assert.Equal("4D", cgm.unit_change(4000000000000));
        Assert.Equal("5E", cgm.unit_change(5000000000000000));
    }
}
