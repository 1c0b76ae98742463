/*
 * Runs one timed dungeon run: Start fills the HUD and effect pools from the children of the form
 * transforms, sets up the pet buttons and pets by level, then tweens the player in and calls
 * enemy_meet to begin fighting a single enemy object that is reset and reused after every kill.
 * Taps on a collider tagged "Touch" call the player's attack, and the public enemy_attack and
 * enemy_attack_end apply damage and either chain the next attack or start enemy_die. FixedUpdate
 * runs the 30-second per-enemy timer, pet cooldowns, pet buffs and ad buffs, and calls over when
 * the timer runs out. over reports the kill count, saves through CsManager and reloads the "Main"
 * scene. The flags playing and meeting, together with playing_enemy, gate input, timers and damage
 * throughout.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CsDungeonManager : MonoBehaviour
{
    public GameObject player_object;
    public CsPlayer player;

    /// <summary>
    /// playing_enemy is the current target and is null from the start of enemy_die until the next
    /// enemy_meet, which stops taps and enemy-bound pet hits; die_enemy is the same object kept
    /// across the reset, and enemy_meet copies it back, so die_enemy must be assigned before the
    /// first enemy_meet.
    /// </summary>
    public CsEnemy playing_enemy;
    public CsEnemy die_enemy;

    /// <summary>
    /// Index i means the same pet in pat, user.pat_list, pat_button, pat_text_object,
    /// pat_buttonobject and pat_button_fiiled; patBuff[0] shows the pet crit buff and patBuff[1]
    /// the pet damage buff.
    /// </summary>
    public CsPat[] pat;
    public GameObject[] patBuff;

    public Slider enemy_slider;
    public Text enemy_text;

    public Slider time_slider;
    public Text time_text;

    /// <summary>
    /// True only while a live enemy is engaged; it gates tap input, the timer countdown and the
    /// chaining of player attacks in enemy_attack_end.
    /// </summary>
    public bool meeting;

    public Text gold_text;
    public Text gem_text;
    public Text return_text;

    /// <summary>
    /// Each HUD coroutine takes element 0, removes it and adds it back at the end after its
    /// animation, so a list must hold at least as many entries as are shown at once or indexing [0]
    /// throws; Start fills four of these lists.
    /// </summary>
    public List<Text> hud_pool = new List<Text>();
    public List<Text> pat1_hud_pool = new List<Text>();
    public List<Text> pat2_hud_pool = new List<Text>();
    public List<Text> gold_hud_pool = new List<Text>();
    public List<GameObject> Effect_pool = new List<GameObject>();
    public List<Text> return_hud_pool = new List<Text>();
    /// <summary>
    /// Holds the return-point texts currently animating; only return_hud_start adds and removes
    /// entries.
    /// </summary>
    public List<Text> return_hud_play = new List<Text>();

    public Image[] Buff_Image;
    public Text[] Buff_Text;

    /// <summary>
    /// Seconds left to beat the current enemy; it counts down only while meeting and is reset to 30
    /// on each kill.
    /// </summary>
    public float playTime = 30f;

    public GameObject[] pat_button;
    public GameObject[] pat_text_object;

    public Button[] pat_buttonobject;
    public Image[] pat_button_fiiled;

    public Transform hud_form;
    public Transform gold_hud_form;
    public Transform Effect_form;
    public Transform return_hud_form;

    public Image Touch_image;
    public Sprite[] weapon_image;

    /// <summary>
    /// Coins earned in this run, shown in now_thread; each kill also increments user.avatar_coin,
    /// so the two grow together.
    /// </summary>
    public ulong avatar_coin;

    public GameObject notice;
    public GameObject exit_notice;
    public Text notice_text;

    public GameObject loading;

    public Text enemy_count;
    public Text Total_count;
    public Text now_thread;

    /// <summary>
    /// Cleared by over; while false, enemy_meet does nothing and FixedUpdate stops the timer,
    /// cooldowns and ad-buff countdowns.
    /// </summary>
    public bool playing;

    /// <summary>
    /// Pet buff flags and their seconds left, started by Pat_attack cases 4 and 5 and counted down
    /// in cool_Pat.
    /// </summary>
    bool _pet_damage = false;
    bool _pet_crit = false;

    float _pet_damage_time = 10f;
    float _pet_crit_time = 10f;

    /// <summary>
    /// Kills in this run, reported to CsManager.dungeon_count after each kill and again in over.
    /// </summary>
    int count_enemy;

    /// <summary>
    /// Pools are filled before anything can start a HUD coroutine, and playing is set before
    /// player_start so that enemy_meet's guard passes when the walk-in ends.
    /// </summary>
    void Start ()
    {
        // The effect pool keeps GameObjects, while the other three pools keep the Text component
        // of each child.
        foreach (Transform item in Effect_form)
        {
            Effect_pool.Add(item.gameObject);
        }
        foreach (Transform item in hud_form)
        {
            hud_pool.Add(item.gameObject.GetComponent<Text>());
        }
        foreach (Transform item in gold_hud_form)
        {
            gold_hud_pool.Add(item.gameObject.GetComponent<Text>());
        }
        foreach (Transform item in return_hud_form)
        {
            return_hud_pool.Add(item.gameObject.GetComponent<Text>());
        }

        pat_button_setting();

        StartSetting();
        touchChange();
        playing = true;
        StartCoroutine("player_start");
    }

    void touchChange()
    {
        // weapon_img is indexed by the current weapon level, so that level must be a valid index;
        // the image is sized to 2.3 times the sprite rect, e.g. a 100x40 sprite gives 230x92.
        int weapon_level = CsManager.GetInstance().user.now_weapon_level;
        Touch_image.sprite = CsManager.GetInstance().weapon_img[weapon_level];
        Touch_image.rectTransform.sizeDelta = new Vector2(CsManager.GetInstance().weapon_img[weapon_level].rect.width * 2.3f, CsManager.GetInstance().weapon_img[weapon_level].rect.height * 2.3f);
    }

    void StartSetting() 
    {
        // Only unlocked pets (Level not 0) are activated, and others are left as they are in the
        // scene; user.pat_list needs at least pat.Length entries.
        for (int i = 0; i < pat.Length; i++)
        {
            if (CsManager.GetInstance().user.pat_list[i].Level != 0)
            {
                pat[i].gameObject.SetActive(true);
            }
        }
    }

    void pat_button_setting()
    {
        // A locked pet gets a disabled button, the "Lock" child shown, the "Image" child hidden,
        // its text object shown and its cooldown fill hidden; an unlocked pet gets the reverse,
        // and the children are found by those exact names.
        for (int i = 0; i < pat.Length; i++)
        {
            if (CsManager.GetInstance().user.pat_list[i].Level == 0)
            {
                Button b = pat_button[i].GetComponent<Button>();
                b.enabled = false;

                pat_button[i].transform.FindChild("Lock").gameObject.SetActive(true);
                pat_button[i].transform.FindChild("Image").gameObject.SetActive(false);

                pat_text_object[i].SetActive(true);

                pat_button_fiiled[i].gameObject.SetActive(false);
            }
            else
            {
                Button b = pat_button[i].GetComponent<Button>();
                b.enabled = true;

                pat_button[i].transform.FindChild("Lock").gameObject.SetActive(false);
                pat_button[i].transform.FindChild("Image").gameObject.SetActive(true);

                pat_text_object[i].SetActive(false);

                pat_button_fiiled[i].gameObject.SetActive(true);
            }
        }
    }

    void Update()
    {
        // Currency labels are refreshed every frame from the user data, so gains from pets appear
        // without extra calls.
        gold_text.text = unit_change(CsManager.GetInstance().user.gold);
        gem_text.text = CsManager.GetInstance().user.gem.ToString("#,##0");
        return_text.text = unit_change(CsManager.GetInstance().user.return_Point);

        if (playing_enemy != null)
        {
            // A tap counts only when an enemy is assigned and engaged and a 3D physics ray from
            // the main camera hits a collider tagged "Touch".
            if (meeting && Input.GetMouseButtonDown(0))
            {
                RaycastHit hit = new RaycastHit();
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray.origin, ray.direction, out hit) == true)
                {
                    if (hit.collider.tag == "Touch")
                    {
                        clicker_attack();
                    }
                }
            }
        }
    }

    void FixedUpdate()
    {
        // The kill-count labels and coin text are refreshed on every fixed step, whether or not
        // the run is still playing.
        enemy_count.text = "현재 몬스터 처치 수 : " + count_enemy.ToString("#,##0");
        Total_count.text = "최고 몬스터 처치 수 : " + CsManager.GetInstance().user.dungeon_monster.ToString("#,##0");
        now_thread.text = avatar_coin.ToString("#,##0");

        if (playing == true)
        {
            if (meeting)
            {
                // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the timer runs
                // in seconds; it pauses during the walk-in and death fades because meeting is
                // false then.
                playTime -= Time.deltaTime;
                time_slider.value = playTime;
                int playTime_int = (int)playTime;
                time_text.text = playTime_int.ToString();
            }
            // The check runs even when not meeting; after over clears playing this block no longer
            // runs, so over is called only once from here, and exit_yes calls it directly.
            if (playTime < 0)
            {
                over();
            }

            cool_Pat();

            // Ad buff timers live on the user object and lose a fixed 0.02 per step, which matches
            // seconds only at a 0.02 s fixed timestep; they count down only while a run is
            // playing. Active icons are drawn opaque with a minutes label, and inactive icons are
            // half transparent with the label hidden.
            if (CsManager.GetInstance().user.ads_damage_time > 0)
            {
                CsManager.GetInstance().user.ads_damage_time -= 0.02f;
                buff_text_setting(0, Mathf.FloorToInt(CsManager.GetInstance().user.ads_damage_time));
                Buff_Image[0].color = new Color(255, 255, 255, 255);
            }
            else
            {
                Buff_Image[0].color = new Color(255, 255, 255, 128 / 255f);
                Buff_Text[0].gameObject.SetActive(false);
            }
            if (CsManager.GetInstance().user.ads_speed_time > 0)
            {
                CsManager.GetInstance().user.ads_speed_time -= 0.02f;
                buff_text_setting(1, Mathf.FloorToInt(CsManager.GetInstance().user.ads_speed_time));
                Buff_Image[1].color = new Color(255, 255, 255, 255);
            }
            else
            {
                Buff_Image[1].color = new Color(255, 255, 255, 128 / 255f);
                Buff_Text[1].gameObject.SetActive(false);
            }
            if (CsManager.GetInstance().user.ads_gold_time > 0)
            {
                CsManager.GetInstance().user.ads_gold_time -= 0.02f;
                buff_text_setting(2, Mathf.FloorToInt(CsManager.GetInstance().user.ads_gold_time));
                Buff_Image[2].color = new Color(255, 255, 255, 255);
            }
            else
            {
                Buff_Image[2].color = new Color(255, 255, 255, 128 / 255f);
                Buff_Text[2].gameObject.SetActive(false);
            }
            if (CsManager.GetInstance().user.ads_pat_time > 0)
            {
                CsManager.GetInstance().user.ads_pat_time -= 0.02f;
                buff_text_setting(3, Mathf.FloorToInt(CsManager.GetInstance().user.ads_pat_time));
                Buff_Image[3].color = new Color(255, 255, 255, 255);
                // While the pet ad buff lasts, auto_Pat fires every unlocked pet whose cooldown is
                // over on each fixed step.
                auto_Pat();
            }
            else
            {
                Buff_Image[3].color = new Color(255, 255, 255, 128 / 255f);
                Buff_Text[3].gameObject.SetActive(false);
            }
        }

        // The pet buff indicators follow the flags on every step, including after the run ends.
        if (_pet_crit == true)
        {
            patBuff[0].SetActive(true);
        }
        else
        {
            patBuff[0].SetActive(false);
        }

        if (_pet_damage == true)
        {
            patBuff[1].SetActive(true);
        }
        else
        {
            patBuff[1].SetActive(false);
        }
    }

    /// <summary>
    /// Converts the seconds left into whole minutes with two digits and a suffix, e.g. 754 s gives
    /// 12 and "12분"; only exactly 359 minutes (21540–21599 s) shows "MAX".
    /// </summary>
    void buff_text_setting(int i,int total)
    {
        Buff_Text[i].gameObject.SetActive(true);
        int sec = total;
        int min = sec / 60;
        string sec_min = string.Format("{0:D2}분", min);

        if (min == 359)
        {
            Buff_Text[i].text = "MAX";
        }
        else
        {
            Buff_Text[i].text = sec_min;
        }
    }

    public void Exit_notice()
    {
        exit_notice.SetActive(true);
    }

    public void exit_yes()
    {
        // playTime is set below zero before over so that the run counts as ended by time as well.
        playTime = -1f;
        exit_no();
        over();
    }

    public void exit_no()
    {
        exit_notice.SetActive(false);
    }

    void over()
    {
        // The steps run in order: stop the run and input, idle the player, show the notice, report
        // the kills, save, then start the scene reload.
        playing = false;
        meeting = false;
        player.play_Idle();

        notice.SetActive(true);
        CsManager.GetInstance().dungeon_count(count_enemy);

        save();
        button_renewal();
    }

    void clicker_attack()
    {
        player.clicker_attack();
    }

    IEnumerator player_start()
    {
        // Moves the player linearly to x = 0 over 2 seconds and meets the enemy only when the
        // tween has completed.
        DG.Tweening.Tween myTween = player_object.transform.DOMoveX(0, 2).SetEase(Ease.Linear);
        yield return myTween.WaitForCompletion();
        enemy_meet();
    }

    public void enemy_meet()
    {
        // Does nothing after over, so a death fade that finishes after the run has ended does not
        // restart the fight.
        if (playing == true)
        {
            playing_enemy = die_enemy;
            player.Play_Attack();

            enemy_hp();

            meeting = true;
            enemy_slider.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Combines the user's stats into a hit. Example: damage 1000, sub_option[1] 50, avatar_option
    /// 10, sub_option[2] 100 and sub_option[3] 20 give character_damage 1000*(0.5+0.1)=600 and
    /// Critical_damage (1000+600)*1.0=1600, so a normal hit does 1600 and a critical hit does 3200,
    /// or 8000 and 16000 under the ad damage buff.
    /// </summary>
    public void enemy_attack()
    {
        if (playing_enemy != null)
        {
            long damage = CsManager.GetInstance().user.damage;
            float crit_damage =CsManager.GetInstance().user.sub_option[1];
            float crit_chance = CsManager.GetInstance().user.sub_option[2];
            float crit_per = CsManager.GetInstance().user.sub_option[3];
            float character = CsManager.GetInstance().avatar_option;
            float BuffDamage = CsManager.GetInstance().user.pat_list[5].Ability;
            float CritChance = CsManager.GetInstance().user.pat_list[4].Ability;
            float CritAbility2 = CsManager.GetInstance().pat_list.pat[CsManager.GetInstance().user.pat_list[4].Level].Pat5_Ability2;

            int Critical_Per;
            double character_damage = damage * (crit_damage * 0.01 + character * 0.01);
            double Critical_damage = 0;
            double buff_damage = damage * (BuffDamage * 0.01);

            // The pet damage bonus is a percent of base damage and is added before Critical_damage
            // is computed, so it feeds the critical part too, but character_damage was already
            // taken from the base value.
            if (_pet_damage == true)
            {
                damage = damage + (long)buff_damage;
            }

            if (_pet_crit == false)
            {
                Critical_damage = ((damage + character_damage) * (crit_chance * 0.01));
                Critical_Per = (int)crit_per;
            }
            else
            {
                Critical_damage = ((damage + character_damage) * (crit_chance * 0.01 + CritChance * 0.01));
                Critical_Per = (int)crit_per + (int)CritAbility2;
            }

            // chance is 1 to 100 inclusive, and a hit is critical when chance is at most
            // Critical_Per, so a Critical_Per of 20 gives a 20% rate and 100 or more always crits.
            int chance = UnityEngine.Random.Range(1, 101); 
            int damageType = 0;           

            if (Critical_Per < chance)
            {
                if (CsManager.GetInstance().user.ads_damage_time > 0)
                {
                    damage = (damage + (long)character_damage) * 5;
                }
                else
                {
                    damage =  damage + (long)character_damage;
                }
                damageType = 0;
            }
            else
            {
                if (CsManager.GetInstance().user.ads_damage_time > 0)
                {
                    damage = (damage + (long)character_damage + (long)Critical_damage) * 5;
                }
                else
                {
                    damage = damage + (long)character_damage + (long)Critical_damage;
                }
                damageType = 1;
            }
            playing_enemy.hp -= damage;
            playing_enemy.Enemy_damage();

            StartCoroutine("effect_start");
            StartCoroutine(damage_hud_start(damageType, damage));
            
            // hp may go below zero and is clamped to 0; clearing meeting stops taps and the timer
            // until enemy_attack_end starts enemy_die.
            if (playing_enemy.hp <= 0)
            {
                meeting = false;
                playing_enemy.hp = 0;
            }
            enemy_hp();
        }
    }

    public void enemy_attack_end()
    {
        // Within this class only this method starts enemy_die, so an enemy killed by a pet stays
        // at 0 hp until the next enemy_attack_end call.
        if (playing_enemy != null)
        {
            if (playing_enemy.hp <= 0)
            {
                StartCoroutine("enemy_die");
            }
            else if (meeting)
            {
                player.Play_Attack();
            }
        }
    }

    public IEnumerator enemy_die()
    {
        // playing_enemy is cleared first so that taps and enemy-bound pet hits stop during the
        // fade; the timer goes back to 30 for the next enemy.
        die_enemy = playing_enemy;
        playing_enemy = null;
        meeting = false;
        playTime = 30f;
        // Each kill makes the next enemy 4% tougher, truncated by the long cast, e.g. 1001 gives
        // 1041.04 and then 1041.
        die_enemy.hpmax = (long)(die_enemy.hpmax * 1.04f);
        enemy_slider.gameObject.SetActive(false);

        count_enemy++;
        avatar_coin++;
        CsManager.GetInstance().user.avatar_coin++;
        CsManager.GetInstance().dungeon_count(count_enemy);
        // The kill is saved before the fade, so the progress is kept even if the scene changes
        // during the animation.
        save();
        DG.Tweening.Tween tween = die_enemy.spr.DOFade(0f, 0.25f);
        yield return tween.WaitForCompletion();

        // The same object is reset and faded back in over 0.25 s, and enemy_meet then makes it the
        // target again.
        die_enemy.Enemy_reset();

        tween = die_enemy.spr.DOFade(1f, 0.25f);
        yield return tween.WaitForCompletion();
        enemy_meet();
    }

    void enemy_hp()
    {
        // The slider gets hp/hpmax as a 0–1 fraction, e.g. 250 of 1000 gives 0.25.
        float hp = (float)playing_enemy.hp / (float)playing_enemy.hpmax;
        enemy_slider.value = hp;

        enemy_text.text = monster_unit_change(playing_enemy.hp);
    }

    /// <summary>
    /// c 0 is a normal hit shown in white at size 42, and any other value is a critical hit shown
    /// in red at size 52; the text rises to local Y 120 over one second and is then hidden, moved
    /// back to (120, 80) and returned to the end of the pool.
    /// </summary>
    IEnumerator damage_hud_start(int c,long hud_damage)
    {
        Text txt = hud_pool[0];
        txt.gameObject.SetActive(true);
        hud_pool.Remove(txt);
        txt.text = monster_unit_change(hud_damage);
        if (c == 0)
        {
            txt.fontSize = 42;
            txt.color = new Color(1f, 1f, 1f);
        }
        else
        {
            txt.fontSize = 52;
            txt.color = new Color(1f, 0f, 0f);
        }
        DG.Tweening.Tween textTween = txt.transform.DOLocalMoveY(120f, 1f);
        yield return textTween.WaitForCompletion();
        txt.gameObject.SetActive(false);
        txt.transform.localPosition = new Vector3(120f, 80f, 0f);
        hud_pool.Add(txt);
    }

    /// <summary>
    /// Pattern used by all the pet, gold and return HUD coroutines: take entry 0, show it, tween it
    /// up for one second, hide it, reset its position and put it back.
    /// </summary>
    IEnumerator pat1_hud_start(long hud_damage)
    {
        Text txt = pat1_hud_pool[0];
        txt.gameObject.SetActive(true);
        pat1_hud_pool.Remove(txt);
        txt.text = monster_unit_change(hud_damage);
        DG.Tweening.Tween textTween = txt.transform.DOLocalMoveY(40f, 1f);
        yield return textTween.WaitForCompletion();
        txt.gameObject.SetActive(false);
        txt.transform.localPosition = new Vector3(0f, 0f, 0f);
        pat1_hud_pool.Add(txt);
    }

    IEnumerator pat2_hud_start(long hud_damage)
    {
        Text txt = pat2_hud_pool[0];
        txt.gameObject.SetActive(true);
        pat2_hud_pool.Remove(txt);
        txt.text = monster_unit_change(hud_damage);
        DG.Tweening.Tween textTween = txt.transform.DOLocalMoveY(40f, 1f);
        yield return textTween.WaitForCompletion();
        txt.gameObject.SetActive(false);
        txt.transform.localPosition = new Vector3(0f, 0f, 0f);
        pat2_hud_pool.Add(txt);
    }

    IEnumerator gold2_hud_start(ulong gold)
    {
        Text txt = gold_hud_pool[0];
        txt.gameObject.SetActive(true);
        gold_hud_pool.Remove(txt);
        txt.text = "+ " + unit_change(gold);
        DG.Tweening.Tween textTween = txt.transform.DOLocalMoveY(30f, 1f);
        yield return textTween.WaitForCompletion();
        txt.gameObject.SetActive(false);
        // Gold texts return to x = -255 rather than the origin used by the pet and return-point
        // texts.
        txt.gameObject.transform.localPosition = new Vector3(-255f, 0f, 0f);
        gold_hud_pool.Add(txt);
    }

    /// <summary>
    /// Each effect object stays active for exactly one second before it goes back to the pool.
    /// </summary>
    IEnumerator effect_start()
    {
        GameObject txt = Effect_pool[0];
        txt.gameObject.SetActive(true);
        Effect_pool.Remove(txt);
        yield return new WaitForSeconds(1f);
        txt.gameObject.SetActive(false);
        Effect_pool.Add(txt);
    }

    IEnumerator return_hud_start(ulong point)
    {
        Text txt = return_hud_pool[0];
        // The text is listed as playing for the length of its animation and removed once it is
        // back in the pool.
        return_hud_play.Add(txt);
        txt.gameObject.SetActive(true);
        return_hud_pool.Remove(txt);
        txt.text = "+ " + unit_change(point);
        DG.Tweening.Tween textTween = txt.transform.DOLocalMoveY(30f, 1f);
        yield return textTween.WaitForCompletion();
        txt.gameObject.SetActive(false);
        txt.transform.localPosition = new Vector3(0f, 0f, 0f);
        return_hud_pool.Add(txt);
        return_hud_play.Remove(txt);
    }

    /// <summary>
    /// Applies pet p's effect: 0 and 1 damage the current enemy, 2 and 3 add gold and return points
    /// even between enemies, and 4 and 5 start or restart 10-second buffs.
    /// </summary>
    public void Pat_attack(int p)
    {
        switch (p)
        {
            case 0:
                if(playing_enemy != null)
                {
                    // Pet 0 hits for a percent of the tap damage plus its sub_option[1] bonus,
                    // e.g. damage 1000, sub_option[1] 50 and Ability 200 give 1500*2.0 = 3000,
                    // five times that under the ad damage buff.
                    double damage1 = CsManager.GetInstance().user.pat_list[0].Ability * 0.01;
                    long damage = CsManager.GetInstance().user.damage;
                    float crit_damage = CsManager.GetInstance().user.sub_option[1];
                    double Critical_damage = damage * (crit_damage * 0.01);

                    if (CsManager.GetInstance().user.ads_damage_time > 0)
                    {
                        damage = (damage + (long)Critical_damage) * 5;
                    }
                    else
                    {
                        damage = damage + (long)Critical_damage;
                    }

                    damage = (long)(damage * damage1);
                    playing_enemy.hp -= damage;
                    if (playing_enemy.hp <= 0)
                    {
                        meeting = false;
                        playing_enemy.hp = 0;
                    }
                    enemy_hp();
                    // Started by name, so the long is passed as the coroutine's single argument.
                    StartCoroutine("pat1_hud_start",damage);
                }               
                break;
            case 1:
                if(playing_enemy != null)
                {
                    // Pet 1 removes a percent of the current hp, e.g. 10000 hp at Ability 5 loses
                    // 500, so each hit is smaller than the last; this case has no zero-hp check.
                    double damage2 = CsManager.GetInstance().user.pat_list[1].Ability * 0.01;
                    double damage1 = playing_enemy.hp * damage2;
                    long a = ((long)damage1);
                    playing_enemy.hp -= a;
                    enemy_hp();
                    StartCoroutine("pat2_hud_start", a);
                }
                break;
            case 2:
                // Ability is cast to ulong and added directly to the user's gold.
                ulong gold2 = (ulong)CsManager.GetInstance().user.pat_list[2].Ability;
                StartCoroutine("gold2_hud_start", gold2);
                CsManager.GetInstance().user.gold += gold2;
                break;
            case 3:
                ulong point = (ulong)CsManager.GetInstance().user.pat_list[3].Ability;
                CsManager.GetInstance().user.return_Point += point;
                StartCoroutine("return_hud_start", point);
                break;
            case 4:
                _pet_crit = true;
                // A repeat trigger resets the timer to 10 seconds rather than adding to it.
                _pet_crit_time = 10;
                break;
            case 5:
                _pet_damage = true;
                _pet_damage_time = 10;
                break;
        }
    }

    public void Pat_button(int index)
    {
        // Button entry point for pet index 0–5; other values do nothing.
        switch (index)
        {
            case 0:
                _Pat1();
                break;
            case 1:
                _Pat2();
                break;
            case 2:
                _Pat3();
                break;
            case 3:
                _Pat4();
                break;
            case 4:
                _Pat5();
                break;
            case 5:
                _Pat6();
                break;
        }
    }

    /// <summary>
    /// The button sound plays even while the pet is cooling down; otherwise the pet attacks and its
    /// cooldown restarts from CoolTime_max, and _Pat2 to _Pat6 do the same for indices 1 to 5.
    /// </summary>
    void _Pat1()
    {
        CsManager.GetInstance().sf_btn();
        if (CsManager.GetInstance().user.pat_list[0].CoolTime > 0)
        {
            return;
        }
        pat[0].Attack();
        CsManager.GetInstance().user.pat_list[0].CoolTime = CsManager.GetInstance().user.pat_list[0].CoolTime_max;
    }

    void _Pat2()
    {
        CsManager.GetInstance().sf_btn();
        if (CsManager.GetInstance().user.pat_list[1].CoolTime > 0)
        {
            return;
        }
        pat[1].Attack();
        CsManager.GetInstance().user.pat_list[1].CoolTime = CsManager.GetInstance().user.pat_list[1].CoolTime_max;
    }
    void _Pat3()
    {
        CsManager.GetInstance().sf_btn();
        if (CsManager.GetInstance().user.pat_list[2].CoolTime > 0)
        {
            return;
        }
        pat[2].Attack();
        CsManager.GetInstance().user.pat_list[2].CoolTime = CsManager.GetInstance().user.pat_list[2].CoolTime_max;
    }

    void _Pat4()
    {
        CsManager.GetInstance().sf_btn();
        if (CsManager.GetInstance().user.pat_list[3].CoolTime > 0)
        {
            return;
        }
        pat[3].Attack();
        CsManager.GetInstance().user.pat_list[3].CoolTime = CsManager.GetInstance().user.pat_list[3].CoolTime_max;
    }

    void _Pat5()
    {
        CsManager.GetInstance().sf_btn();
        if (CsManager.GetInstance().user.pat_list[4].CoolTime > 0)
        {
            return;
        }
        pat[4].Attack();
        CsManager.GetInstance().user.pat_list[4].CoolTime = CsManager.GetInstance().user.pat_list[4].CoolTime_max;
    }

    void _Pat6()
    {
        CsManager.GetInstance().sf_btn();
        if (CsManager.GetInstance().user.pat_list[5].CoolTime > 0)
        {
            return;
        }
        pat[5].Attack();
        CsManager.GetInstance().user.pat_list[5].CoolTime = CsManager.GetInstance().user.pat_list[5].CoolTime_max;
    }

    /// <summary>
    /// Counts down each unlocked pet's cooldown by 0.02 per fixed step, keeping its button disabled
    /// and showing the remaining fraction as fill, e.g. 2.5 of 10 gives 0.25; once it is at or
    /// below zero the button is enabled again and the fill cleared. Locked pets keep the setup from
    /// pat_button_setting.
    /// </summary>
    void cool_Pat()
    {
        if(CsManager.GetInstance().user.pat_list[0].Level != 0)
        {
            if (CsManager.GetInstance().user.pat_list[0].CoolTime > 0)
            {
                CsManager.GetInstance().user.pat_list[0].CoolTime -= 0.02f;
                pat_buttonobject[0].enabled = false;
                pat_button_fiiled[0].fillAmount = CsManager.GetInstance().user.pat_list[0].CoolTime / CsManager.GetInstance().user.pat_list[0].CoolTime_max;
            }
            else
            {
                pat_buttonobject[0].enabled = true;
                pat_button_fiiled[0].fillAmount = 0;
            }
        }

        if (CsManager.GetInstance().user.pat_list[1].Level != 0)
        {
            if (CsManager.GetInstance().user.pat_list[1].CoolTime > 0)
            {
                CsManager.GetInstance().user.pat_list[1].CoolTime -= 0.02f;
                pat_button_fiiled[1].fillAmount = CsManager.GetInstance().user.pat_list[1].CoolTime / CsManager.GetInstance().user.pat_list[1].CoolTime_max;
                pat_buttonobject[1].enabled = false;
            }
            else
            {
                pat_buttonobject[1].enabled = true;
                pat_button_fiiled[1].fillAmount = 0;
            }
        }

        if (CsManager.GetInstance().user.pat_list[2].Level != 0)
        {
            if (CsManager.GetInstance().user.pat_list[2].CoolTime > 0)
            {
                CsManager.GetInstance().user.pat_list[2].CoolTime -= 0.02f;
                pat_button_fiiled[2].fillAmount = CsManager.GetInstance().user.pat_list[2].CoolTime / CsManager.GetInstance().user.pat_list[2].CoolTime_max;
                pat_buttonobject[2].enabled = false;
            }
            else
            {
                pat_buttonobject[2].enabled = true;
                pat_button_fiiled[2].fillAmount = 0;
            }
        }

        if (CsManager.GetInstance().user.pat_list[3].Level != 0)
        {
            if (CsManager.GetInstance().user.pat_list[3].CoolTime > 0)
            {
                CsManager.GetInstance().user.pat_list[3].CoolTime -= 0.02f;
                pat_button_fiiled[3].fillAmount = CsManager.GetInstance().user.pat_list[3].CoolTime / CsManager.GetInstance().user.pat_list[3].CoolTime_max;
                pat_buttonobject[3].enabled = false;
            }
            else
            {
                pat_buttonobject[3].enabled = true;
                pat_button_fiiled[3].fillAmount = 0;
            }
        }

        if (CsManager.GetInstance().user.pat_list[4].Level != 0)
        {
            if (CsManager.GetInstance().user.pat_list[4].CoolTime > 0)
            {
                CsManager.GetInstance().user.pat_list[4].CoolTime -= 0.02f;
                pat_button_fiiled[4].fillAmount = CsManager.GetInstance().user.pat_list[4].CoolTime / CsManager.GetInstance().user.pat_list[4].CoolTime_max;
                pat_buttonobject[4].enabled = false;
            }
            else
            {
                pat_buttonobject[4].enabled = true;
                pat_button_fiiled[4].fillAmount = 0;
            }
        }

        if (CsManager.GetInstance().user.pat_list[5].Level != 0)
        {
            if (CsManager.GetInstance().user.pat_list[5].CoolTime > 0)
            {
                CsManager.GetInstance().user.pat_list[5].CoolTime -= 0.02f;
                pat_button_fiiled[5].fillAmount = CsManager.GetInstance().user.pat_list[5].CoolTime / CsManager.GetInstance().user.pat_list[5].CoolTime_max;
                pat_buttonobject[5].enabled = false;
            }
            else
            {
                pat_buttonobject[5].enabled = true;
                pat_button_fiiled[5].fillAmount = 0;
            }
        }

        // Pet buffs last 10 seconds, i.e. 500 steps of 0.02, and are cleared on the step after the
        // timer reaches zero or below.
        if (_pet_damage == true)
        {
            if (_pet_damage_time > 0)
            {
                _pet_damage_time -= 0.02f;
            }
            else
            {
                _pet_damage = false;
            }
        }
        if (_pet_crit == true)
        {
            if (_pet_crit_time > 0)
            {
                _pet_crit_time -= 0.02f;
            }
            else
            {
                _pet_crit = false;
            }
        }
    }

    /// <summary>
    /// Fires, without the button sound, each unlocked pet whose cooldown has ended, then restarts
    /// that cooldown; pets 0 and 1 wait for an enemy, while pets 2 to 5 fire even between enemies.
    /// </summary>
    void auto_Pat()
    {
        if (CsManager.GetInstance().user.pat_list[0].Level != 0)
        {
            if (CsManager.GetInstance().user.pat_list[0].CoolTime > 0)
            {
                //패스
            }
            else
            {
                if (playing_enemy != null) { 
                    pat[0].Attack();
                    CsManager.GetInstance().user.pat_list[0].CoolTime = CsManager.GetInstance().user.pat_list[0].CoolTime_max;
                }
            }
        }
        if (CsManager.GetInstance().user.pat_list[1].Level != 0)
        {
            if (CsManager.GetInstance().user.pat_list[1].CoolTime > 0)
            {
                //패스
            }
            else
            {
                if (playing_enemy != null)
                {
                    pat[1].Attack();
                    CsManager.GetInstance().user.pat_list[1].CoolTime = CsManager.GetInstance().user.pat_list[1].CoolTime_max;
                }
            }
        }
        if (CsManager.GetInstance().user.pat_list[2].Level != 0)
        {
            if (CsManager.GetInstance().user.pat_list[2].CoolTime > 0)
            {
                //패스
            }
            else
            {
                pat[2].Attack();
                CsManager.GetInstance().user.pat_list[2].CoolTime = CsManager.GetInstance().user.pat_list[2].CoolTime_max;
            }
        }
        if (CsManager.GetInstance().user.pat_list[3].Level != 0)
        {
            if (CsManager.GetInstance().user.pat_list[3].CoolTime > 0)
            {
                //패스
            }
            else
            {
                pat[3].Attack();
                CsManager.GetInstance().user.pat_list[3].CoolTime = CsManager.GetInstance().user.pat_list[3].CoolTime_max;
            }
        }
        if (CsManager.GetInstance().user.pat_list[4].Level != 0)
        {
            if (CsManager.GetInstance().user.pat_list[4].CoolTime > 0)
            {
                //패스
            }
            else
            {
                pat[4].Attack();
                CsManager.GetInstance().user.pat_list[4].CoolTime = CsManager.GetInstance().user.pat_list[4].CoolTime_max;
            }
        }
        if (CsManager.GetInstance().user.pat_list[5].Level != 0)
        {
            if (CsManager.GetInstance().user.pat_list[5].CoolTime > 0)
            {
                //패스
            }
            else
            {
                pat[5].Attack();
                CsManager.GetInstance().user.pat_list[5].CoolTime = CsManager.GetInstance().user.pat_list[5].CoolTime_max;
            }
        }
    }

    /// <summary>
    /// Shows the loading screen and, three seconds later, loads the "Main" scene asynchronously.
    /// </summary>
    public void button_renewal()
    {
        loading.SetActive(true);
        StartCoroutine("renewal_start");
    }

    IEnumerator renewal_start()
    {
        yield return new WaitForSeconds(3f);
        AsyncOperation async = SceneManager.LoadSceneAsync("Main");
        yield return async;
    }

    /// <summary>
    /// Shortens a value with letter suffixes per thousand step, A for 10^3 up to E for 10^15, with
    /// one optional decimal, e.g. 1500 gives "1.5A", 2000000 gives "2B" and 999 gives "999";
    /// negative values fall through to plain ToString, and the float division rounds large values.
    /// </summary>
    public string monster_unit_change(long unit)
    {
        if (unit >= 1000000000000000)
        {
            return string.Format("{0:#.#}E", (unit / 1000000000000000f));
        }
        else if (unit >= 1000000000000)
        {
            return string.Format("{0:#.#}D", (unit / 1000000000000f));
        }
        else if (unit >= 1000000000)
        {
            return string.Format("{0:#.#}C", (unit / 1000000000f));

        }
        else if (unit >= 1000000)
        {
            return string.Format("{0:#.#}B", (unit / 1000000f));

        }
        else if (unit >= 1000)
        {
            return string.Format("{0:#.#}A", (unit / 1000f));
        }
        return unit.ToString();
    }

    /// <summary>
    /// Same formatting for unsigned currency values such as gold and return points.
    /// </summary>
    public string unit_change(ulong unit)
    {
        if (unit >= 1000000000000000)
        {
            return string.Format("{0:#.#}E", (unit / 1000000000000000f));
        }
        else if (unit >= 1000000000000)
        {
            return string.Format("{0:#.#}D", (unit / 1000000000000f));
        }
        else if (unit >= 1000000000)
        {
            return string.Format("{0:#.#}C", (unit / 1000000000f));

        }
        else if (unit >= 1000000)
        {
            return string.Format("{0:#.#}B", (unit / 1000000f));

        }
        else if (unit >= 1000)
        {
            return string.Format("{0:#.#}A", (unit / 1000f));
        }
        return unit.ToString();
    }

    /// <summary>
    /// Persisting is delegated to CsManager; it is called on each kill and when the run ends.
    /// </summary>
    void save()
    {
        CsManager.GetInstance().userInfo_save();
    }
}
