/*
 * Runs the main idle-battle screen: it walks the player through a stage of enemies, resolves each
 * hit, pays gold, moves between stages, and drives every shop, upgrade, ad, cloud-save, dungeon
 * and coupon dialog on that screen. All lasting numbers live on the CsManager singleton's user
 * record and its lookup tables; this component reads and changes them, and calls save() after most
 * changes. Combat runs enemy_meet, then enemy_attack and enemy_attack_end, then enemy_die, then
 * _Walk or stage_end and stage_restart, and back to enemy_meet. Coroutines wait on DOTween tweens
 * to put each movement in order. Floating texts and effects are reused between paired pool and
 * play lists, and FixedUpdate counts down timed buffs and pet cooldowns.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using DG.Tweening;
using System;

/// <summary>
/// Start registers this instance on CsManager as cgm, and from then on it reads and writes the
/// shared user record held there.
/// </summary>
public class CsGameManager : MonoBehaviour {

    //몬스터 플레이어
    public GameObject player_object;
    public CsPlayer player;
    /// <summary>
    /// The enemy being fought right now; it is null between fights, and every attack and pet damage
    /// path checks it before changing HP.
    /// </summary>
    public CsEnemy playing_enemy;
    /// <summary>
    /// Holds the enemy that was just killed, so enemy_die can pool it after playing_enemy has
    /// already been cleared.
    /// </summary>
    public CsEnemy die_enemy;
    /// <summary>
    /// Enemies still to fight this stage, in order: index 0 is met next, and the last entry gets
    /// boss stats.
    /// </summary>
    public List<CsEnemy> enemy_play = new List<CsEnemy>();
    /// <summary>
    /// Enemies already beaten this stage, parked off-screen at local y = 100 until stage_restart
    /// moves them back into enemy_play.
    /// </summary>
    public List<CsEnemy> enemy_pool = new List<CsEnemy>();
    /// <summary>
    /// Time for each step between enemies; FixedUpdate sets it to 0.5 while the move buff lasts and
    /// to 1.0 otherwise.
    /// </summary>
    public float moveTime = 1.0f;
    /// <summary>
    /// Time for the player's walk into and out of a stage; FixedUpdate sets 1.0 during the move
    /// buff and 2.0 otherwise.
    /// </summary>
    public float StartMoveTime = 2.0f;
    /// <summary>
    /// One CsPat per pet, indexed the same way as user.pat_list (0 to 5).
    /// </summary>
    public CsPat[] pat;
    /// <summary>
    /// Indicators shown while a pet buff is active: element 0 for the crit buff from pet 4, element
    /// 1 for the damage buff from pet 5.
    /// </summary>
    public GameObject[] patBuff;

    //폼
    public Transform enemy_form;
    /// <summary>
    /// Start turns the children of this and each form below into the matching pool, so the number
    /// of child objects in the scene sets the pool size.
    /// </summary>
    public Transform hud_form;
    public Transform gold_hud_form;
    public Transform gem_hud_form;
    public Transform return_hud_form;
    public Transform Effect_form;

    //HUD
    public List<Text> hud_pool = new List<Text>();
    public List<Text> hud_play = new List<Text>();
    public List<Text> pat1_hud_pool = new List<Text>();
    public List<Text> pat1_hud_play = new List<Text>();
    public List<Text> pat2_hud_pool = new List<Text>();
    public List<Text> pat2_hud_play = new List<Text>();
    public List<Text> gold_hud_pool = new List<Text>();
    public List<Text> gold_hud_play = new List<Text>();
    public List<Text> gem_hud_pool = new List<Text>();
    public List<Text> gem_hud_play = new List<Text>();
    public List<Text> return_hud_pool = new List<Text>();
    public List<Text> return_hud_play = new List<Text>();
    public List<GameObject> Effect_pool = new List<GameObject>();
    public List<GameObject> Effect_play = new List<GameObject>();
    /// <summary>
    /// True while a live enemy can be hit. It is cleared as soon as HP reaches zero, so taps stop
    /// counting before the death is handled.
    /// </summary>
    private Boolean meeting;

    //스테이지
    public int[] stage_num;
    public long[] stage_hp;
    /// <summary>
    /// Full-screen image that fades in and out around stage changes and prestige resets.
    /// </summary>
    public Image _fade;

    //배경
    public GameObject road;
    public GameObject background;

    //체력바
    public Slider enemy_slider;
    public Text enemy_text;

    //텍스트
    public Text stage_text;
    public Text monster_text;
    public Text gold_text;
    public Text gem_text;
    public Text return_text;
    public RectTransform thread_icon;
    public Text thread_text;

    //몬스터
    private long Monster_HP;
    private ulong Monster_Gold;
    private long Boss_HP;
    private ulong Boss_Gold;

    //펫 버프
    private Boolean _pet_damage;
    private Boolean _pet_crit;
    private float _pet_damage_time = 10;
    private float _pet_crit_time = 10;

    //알림창
    public GameObject open_notice;
    /// <summary>
    /// Index of the visible bottom panel, set by Touch_open; while it is 1, Update rebuilds the
    /// info texts every frame.
    /// </summary>
    public int panel_index;
    public GameObject[] panel;
    public GameObject notice_touch;
    public Text item_name_text;
    public GameObject item_notice;
    public GameObject gem_notice;
    public GameObject return_notice;
    public GameObject exit_notice;
    public GameObject pat1_notice;
    public GameObject pat2_notice;
    public GameObject pat3_notice;
    public GameObject pat4_notice;
    public GameObject pat5_notice;
    public GameObject pat6_notice;
    public GameObject save_notice;
    public GameObject load_notice;
    public GameObject saveload_alarm;
    public GameObject ads_end_notice;
    public GameObject ads_fail_notice;
    public GameObject dungeon_notice;
    public GameObject notice;
    public Text saveload_text;


    //장사치 관련
    public Text[]   Pat_Level_Text;
    public Text[]   Pat_skill_Text;
    public Text[]   Pat_price_Text;
    public Text[]   Pat_advice_Text;
    public Button[] Pat_panel_btn;
    public GameObject[] pat_button;
    public Button[] pat_buttonobject;
    public Image[] pat_button_fiiled;
    public Image[] pat_buttonimage;
    public Button[] pat_enchant_button;
    public GameObject[] pat_text_object;
    public Image[] Buff_Image;
    public Text[] Buff_Text;
    /// <summary>
    /// Shared Unity Ads options; Start attaches the result callback once.
    /// </summary>
    private ShowOptions _ShowOpt = new ShowOptions();

    //무기관련
    public Image         enchant_image;
    public Button        enchant_button;
    public Text          enchant_text;
    public Text[]        armor_Text;
    public Text[]        armor_Lv_Text;
    public Text[]        armor_point_Text;
    public Button[]      armor_button;
    public Image[]       armor_img;
    public Text[]        Info_text;
    public Image         Touch_image;
    public Sprite[]      weapon_image;
    public Sprite[]      avatar_image;

    //악세사리 관련
    public Text[]        accessory_lv;
    public Text[]        accessory_content;
    public Text[]        accessory_gem;
    public Button[]      accessory_button;

    //구글플레이
    public GameObject Menu;
    public Text       googld_text;

    //회군상점
    public Text return_notice_text;
    public Button return_notcie_button;

    //인터넷연결체크
    public GameObject four;

    //로딩
    public GameObject loading;

    //배경음
    public Image audio_img;

    //notice
    public Image notice_img;

    //경고창
    public GameObject alarm;

    //아바타
    public GameObject avatar_notice;
    public Text avatar_title;
    /// <summary>
    /// Product identifiers that the purchase buttons pass to the Purchaser.
    /// </summary>
    private string gem100 = "gem_100";
    private string gem300 = "gem_300";
    private string gem1000 = "gem_1000";
    private string gem2000 = "gem_2000";
    private string gem3000 = "gem_3000";
    private string gem7500 = "gem_7500";
    private string gem15000 = "gem_15000";
    private string avatar_5 = "avatar_5";
    public GameObject thread_notice;

    public VerticalScrollView avatar_view;
    public RectTransform gem_rect;
    public RectTransform pat_rect;

    //지하 감옥
    public Text dungeon_text;
    public GameObject dungeon_po;
    public GameObject dungeon_im;

    /// <summary>
    /// Which item itme_buy opened the confirmation for; buy_itme acts on it and then resets it to
    /// 0.
    /// </summary>
    private int _item_index;
    private int temp_weapon_level;
    private int _avatar_index;
    /// <summary>
    /// Entry count last returned by the dungeon server; a count of zero blocks dungeon_admission.
    /// </summary>
    private int dungeon_count;

    public Button Ads_button;
    public Text Ads_Text;
    public GameObject Ads_touch;
    public GameObject get_Ads_notice;
    public Text get_Ads_Text;

    public Purchaser puh;

    /// <summary>
    /// Result code for the save/load alert: 0 saved, 1 loaded, anything else an error; saveload_yes
    /// restarts the scene only for 1.
    /// </summary>
    private int saveload_value;

    // 코드 리딤
    public GameObject coupon_notice;
    public Text coupon_text;
    public InputField cp_input;

    public GameObject coupon_alarm;
    public Text coupon_text_alarm;
    /// <summary>
    /// Reward amounts parsed from a redeemed coupon: element 0 is gold and element 1 is gems.
    /// </summary>
    public List<int> coupon_list = new List<int>();

    void Awake()
    {
        //배경음
        if (CsManager.GetInstance().user.audio_setting == 1)
        {
            CsManager.GetInstance().bg_stop();
            CsManager.GetInstance().sf_stop();
        }
        else
        {
            CsManager.GetInstance().bg_play();
            CsManager.GetInstance().sf_play();
        }


         
        notice_img.sprite = CsManager.GetInstance().notice_img;

        //아바타 적용
        int level = CsManager.GetInstance().user.avatar_level;
        CsManager.GetInstance().avatar_option = CsManager.GetInstance().avatar_List.avatar[level].Avatr_Ability;

        // The first time this scene opens after login, the notice stays up; every later load of
        // the scene closes it at once.
        if (CsManager.GetInstance().login == true)
        {
            this.notice_close();
        }
        else
        {
            CsManager.GetInstance().login = true;
        }

        this.total_d();
    }

    /// <summary>
    /// Works out the damage value sent to the leaderboard: base damage plus percent bonuses from
    /// armor slot 1, the avatar and pet 5, each cut to a whole number. Example: damage 1000, armor
    /// 10%, avatar 5% and pet 20% give 1000 + 150 + 200 = 1350.
    /// </summary>
    private void total_d() {
        long t_damage = CsManager.GetInstance().user.damage;
        float t_pe = CsManager.GetInstance().user.sub_option[1];
        float t_ae = CsManager.GetInstance().avatar_option;
        float tpd = CsManager.GetInstance().user.pat_list[5].Ability;

        double t1 = t_damage * (tpd*0.01);
        double t2 = t_damage * ((t_pe * 0.01) + (t_ae * 0.01));

        long tt = t_damage + (long)t2 + (long)t1;
        CsManager.GetInstance().total_damage_leaderboard_1(tt);
    }

    void Start()
	{

        // Every child of enemy_form starts in the lineup; StartSetting then removes the ones
        // already beaten.
        foreach (Transform child in enemy_form)
        {
            enemy_play.Add(child.gameObject.GetComponent<CsEnemy>());
        }

        foreach (Transform child in hud_form)
        {
            hud_pool.Add(child.gameObject.GetComponent<Text>());
        }

        foreach (Transform child in gold_hud_form)
        {
            gold_hud_pool.Add(child.gameObject.GetComponent<Text>());
        }

        foreach (Transform child in gem_hud_form)
        {
            gem_hud_pool.Add(child.gameObject.GetComponent<Text>());
        }

        foreach (Transform child in return_hud_form)
        {
            return_hud_pool.Add(child.gameObject.GetComponent<Text>());
        }

        foreach (Transform child in Effect_form)
        {
            Effect_pool.Add(child.gameObject);
        }

        // Registers this manager with the singleton, so code holding CsManager can reach it.
        CsManager.GetInstance().cgm = GetComponent<CsGameManager>();

        // Same tint rule as audion_on_off: grey while muted, white otherwise.
        if (CsManager.GetInstance().user.audio_setting == 1)
        {
            audio_img.color = new Color(0.4f, 0.4f, 0.4f);
        }
        else
        {
            audio_img.color = new Color(1, 1, 1);
        }

        
        // Hooks up the three ad sources: Unity Ads reports through OnAdsShowResultCallBack,
        // AdColony through OnVideoFinished, and Vungle through the handlers in
        // initializeEventHandlers.
        _ShowOpt.resultCallback = OnAdsShowResultCallBack; 
        initializeEventHandlers();

        //AdColony  
        AdColony.OnVideoStarted = OnVideoStarted;
        AdColony.OnVideoFinished = OnVideoFinished;


        // The coroutine runs only up to its first yield here, which starts the walk tween. By the
        // time it resumes and calls enemy_meet or stage_end, StartSetting below has built the
        // lineup.
        StartCoroutine("player_start");
        CsManager.GetInstance().Loadxml();

        int p_level = CsManager.GetInstance().user.level;
        // Weapon tier comes from the damage table row for the current enhancement level.
        CsManager.GetInstance().user.weapon_level = CsManager.GetInstance().damage_list.damage[p_level].Level;
        // The order matters: pat_Ability fills each pet's Price and Ability before
        // pat_text_setting formats them, and armor_setting fills sub_option before the damage and
        // gold formulas read it.
        pat_button_setting();
        StartSetting();
        pat_Ability();
        pat_text_setting();
        enchant_gold();
        armor_setting();
        touchChange();
        accessory_text();


    }


    /// <summary>
    /// Rebuilds the current stage from saved progress: it shows the owned pets, removes enemies
    /// already beaten, and loads this stage's stats into the rest.
    /// </summary>
    void StartSetting() {

       
        for (int i = 0; i < pat.Length; i++)
        {
            // Level 0 means the pet is not owned, so its object stays hidden.
            if (CsManager.GetInstance().user.pat_list[i].Level !=0 ){
                pat[i].gameObject.SetActive(true);
            }
        }
        

        //몬스터 준비
        for (int i = 0; i < CsManager.GetInstance().user.mon_count; i++)
        {
            enemy_pool.Add(enemy_play[0]);
            enemy_play[0].transform.localPosition = new Vector3(enemy_play[0].transform.localPosition.x, 100, 0);
            enemy_play.Remove(enemy_play[0]);
            enemy_form.transform.position = new Vector3(enemy_form.transform.position.x - 0.2f, 0.34f, 0f);
        }

        //스테이지 준비
        int level = CsManager.GetInstance().user.stage - 1;
        Monster_HP = CsManager.GetInstance().stage_list.stage[level].Monster_HP;
        Monster_Gold = CsManager.GetInstance().stage_list.stage[level].Monster_Gold;
        Boss_HP = CsManager.GetInstance().stage_list.stage[level].Boss_HP;
        Boss_Gold = CsManager.GetInstance().stage_list.stage[level].Boss_Gold;


        //몬스터 세팅 
        for (int i = 0; i < enemy_play.Count; i++)
        {
            if (i == enemy_play.Count - 1)
            {
                enemy_play[i].hpmax = Boss_HP;
                enemy_play[i].gold = Boss_Gold;
            }
            else
            {
                enemy_play[i].hpmax = Monster_HP;
                enemy_play[i].gold = Monster_Gold;
            }
            enemy_play[i].Enemy_reset();
        }
        //텍스트 
        monster_text.text = enemy_play.Count.ToString() + "/20";
        stage_text.text = CsManager.GetInstance().user.stage.ToString() + "층";
    }

    /// <summary>
    /// Walks the player on screen when the scene starts. If all 20 kills were saved, it finishes
    /// the stage; otherwise it engages the first enemy left.
    /// </summary>
    IEnumerator player_start()
    {

        //가이드리아 이속
        if (CsManager.GetInstance().user.ads_move_time > 0.0f) {
            player.anim.speed = 2;
        }
        else {
            player.anim.speed = 1;
        }

        //메인으로 오기때문에 이동속도 일시 조정
        Tween myTween = player_object.transform.DOMoveX(0, StartMoveTime).SetEase(Ease.Linear);
        // Control comes back here only once the walk tween has finished.
        yield return myTween.WaitForCompletion();

        if (CsManager.GetInstance().user.mon_count == 20) {
            StartCoroutine("stage_end");
        }
        else {
            enemy_meet();
        }
    }

    /// <summary>
    /// Every frame this refreshes the currency texts, treats Escape as a back button and turns taps
    /// on the touch target into clicker attacks.
    /// </summary>
    void Update()
    {
        //텍스트 업데이트
        gold_text.text = unit_change(CsManager.GetInstance().user.gold);
        gem_text.text = CsManager.GetInstance().user.gem.ToString("#,##0");
        thread_text.text = CsManager.GetInstance().user.avatar_coin.ToString("#,##0");
        // Keeps the icon just left of its number, at minus the text's preferred width minus 5.
        // Example: a number 60 units wide puts the icon at x = -65.
        thread_icon.localPosition = new Vector3(-(thread_text.preferredWidth + 5), 0.0f, 0f);
        return_text.text = unit_change(CsManager.GetInstance().user.return_Point);
        //버튼 활성화 갱신
        enchantButton_setting();

        //터치확인
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (loading.activeSelf == true) {
                return;
            }
            else if (four.activeSelf == true)
            {
                four.SetActive(false);
            }
            else if (alarm.activeSelf == true)
            {
                alarm_close();
            }
            else if (save_notice.activeSelf == true)
            {
                save_close();
            }
            else if (load_notice.activeSelf == true)
            {
                load_close();
            }
            else if (saveload_alarm.activeSelf == true)
            {
                saveload_yes();
            }
            else if (coupon_notice.activeSelf == true)
            {
                coupon_notice_close();
            }
            else if (coupon_alarm.activeSelf == true)
            {
                coupon_alarm_close();
            }
            else if (Menu.activeSelf == true)
            {
                Menu.SetActive(false);
            }
            else if (open_notice != null)
            {
                backButton();
            }
            else if (open_notice == null)
            {
                exit_open();
            }
        }

        // Panel 1's texts are rebuilt every frame while it is open, so they track buffs and
        // currencies live.
        if (panel_index == 1)
        {
            info_setting();
        }
        // A tap counts only while an enemy is engaged and still alive, and the ray must hit a
        // collider tagged Touch.
        if (playing_enemy != null && meeting == true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                RaycastHit hit;
                hit = new RaycastHit();
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                if (Physics.Raycast(ray.origin, ray.direction, out hit))
                {
                    if (hit.collider.tag == "Touch")
                    {
                        clicker_attack();
                    }
                }
            }
        }

    }

    /// <summary>
    /// Counts down buffs and pet cooldowns by 0.02 each fixed step, which equals real seconds at
    /// the default fixed timestep of 0.02. FixedUpdate stops while Time.timeScale is 0, so these
    /// timers pause while an ad plays.
    /// </summary>
    void FixedUpdate()
    {
        //장사치 쿨타임

        cool_Pat();

        // Every ad buff slot follows the same pattern. While its time is above zero, it subtracts,
        // shows the minutes left and brightens the icon; once it runs out, it dims the icon to
        // half alpha and hides the timer. Slots run damage 0, speed 1, gold 2, pet 3, move 4.
        if (CsManager.GetInstance().user.ads_damage_time > 0.0f)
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

        if (CsManager.GetInstance().user.ads_speed_time > 0.0f)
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

        if (CsManager.GetInstance().user.ads_gold_time > 0.0f)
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

        if (CsManager.GetInstance().user.ads_pat_time > 0.0f)
        {
            CsManager.GetInstance().user.ads_pat_time -= 0.02f;
            buff_text_setting(3, Mathf.FloorToInt(CsManager.GetInstance().user.ads_pat_time));
            Buff_Image[3].color = new Color(255, 255, 255, 255);
            // While the pet buff lasts, auto_Pat fires every ready pet on each fixed step.
            auto_Pat();
        }
        else
        {
            Buff_Image[3].color = new Color(255, 255, 255, 128 / 255f);
            Buff_Text[3].gameObject.SetActive(false);
        }

        if (CsManager.GetInstance().user.ads_move_time > 0.0f)
        {
            CsManager.GetInstance().user.ads_move_time -= 0.02f;
            buff_text_setting(4, Mathf.FloorToInt(CsManager.GetInstance().user.ads_move_time));
            Buff_Image[4].color = new Color(255, 255, 255, 255);
            // The move buff halves both walk times; _Walk and the stage walks read these fields
            // when they start their tweens.
            moveTime   = 0.5f;
            StartMoveTime = 1.0f;
        }
        else
        {
            moveTime = 1.0f;
            StartMoveTime = 2.0f;
            Buff_Image[4].color = new Color(255, 255, 255, 128 / 255f);
            Buff_Text[4].gameObject.SetActive(false);
        }


        //펫 버프
        if(_pet_crit == true)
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

    void clicker_attack()
    {

        player.clicker_attack();
    }

    /// <summary>
    /// Takes the next enemy off the front of enemy_play, starts the player's attack loop and shows
    /// the HP bar. It needs enemy_play to be non-empty; once the boss has been taken, the list
    /// stays empty until stage_restart refills it.
    /// </summary>
    public void enemy_meet()
    {
        playing_enemy = enemy_play[0];
        enemy_play.Remove(playing_enemy);
        player.Play_Attack();
        enemy_hp();
        meeting = true;
        enemy_slider.gameObject.SetActive(true);
    }

    /// <summary>
    /// Handles one player hit on playing_enemy and shows its popup; between fights it does nothing.
    /// </summary>
    public void enemy_attack()
    {
        if (playing_enemy != null) {
            long player_damage = CsManager.GetInstance().user.damage;
            float pb_item = CsManager.GetInstance().user.sub_option[1];
            float pc_item = CsManager.GetInstance().user.sub_option[2];
            float pd_item = CsManager.GetInstance().user.sub_option[3];
            float ae_item = CsManager.GetInstance().avatar_option;
            float pd_pat = CsManager.GetInstance().user.pat_list[5].Ability;
            float tpd = CsManager.GetInstance().pat_list.pat[CsManager.GetInstance().user.pat_list[4].Level].Pat5_Ability2;
            float pd_patlv = CsManager.GetInstance().user.pat_list[4].Ability;

            int pd_per;


            // The armor slot 1 and avatar bonuses are taken from the base damage before pet 5's
            // buff is added. Example: base 1000 with 10% and 5% gives sum_item 150.
            double sum_item = player_damage * ((pb_item * 0.01) + (ae_item * 0.01));
            double sum_cridamage = 0;
            double sum_coll = player_damage * (pd_pat * 0.01);


            // While pet 5's buff is on, its Ability percent of base damage is added to the base.
            // Example: 20% adds 200, making 1200.
            if (_pet_damage == true)
            {
                player_damage = player_damage + (long)sum_coll;
            }
                        

            // Crit bonus is a percent of base plus sum_item. Pet 4's buff adds its Ability to that
            // percent and its table's Pat5_Ability2 to crit chance. Example: 1150 at 50% gives 575
            // extra on a crit.
            if (_pet_crit == true)
            {
                sum_cridamage = (player_damage + sum_item) * ((pc_item * 0.01) + (pd_patlv * 0.01));
                pd_per        = (int)pd_item + (int)tpd;
            }
            else
            {
                sum_cridamage = (player_damage + sum_item) * (pc_item * 0.01);
                pd_per        = (int)pd_item;
            }


            // Range with int bounds leaves out the maximum, so ran is 1 to 100, and a hit is a
            // crit when ran is at most pd_per. pd_per 20 crits 20 times in 100; 100 or more always
            // crits, and 0 or less never does.
            int ran = UnityEngine.Random.Range(1, 101);

            int c = 0;
            // A normal hit deals base plus sum_item, times 5 while the ad damage buff runs.
            // Example: 1150, or 5750 with the buff.
            if (pd_per < ran)
            {
                //일반
                if (CsManager.GetInstance().user.ads_damage_time > 0.0f)
                {
                    player_damage = (player_damage + (long)sum_item) * 5;
                }
                else
                {
                    player_damage = player_damage + (long)sum_item;
                }
                c = 0;
            }
            else
            {
                // A crit also adds sum_cridamage before the times-5 buff. Example: 1150 + 575 =
                // 1725, or 8625 with the buff.
                if (CsManager.GetInstance().user.ads_damage_time > 0.0f)
                {
                    player_damage = (player_damage + (long)sum_item + (long)sum_cridamage) * 5;
                }
                else
                {
                    player_damage = player_damage + (long)sum_item + (long)sum_cridamage;
                }
                    //치명타
                c = 1;
            }


            playing_enemy.hp -= player_damage;
            playing_enemy.Enemy_damage();

            // c tells damage_hud_start whether to draw the crit style.
            StartCoroutine("effect_start");
            StartCoroutine(damage_hud_start(c, player_damage));

            //enemy 무적 체크
            if (playing_enemy.hp <= 0)
            {
                meeting = false;
                playing_enemy.hp = 0;
            }
            enemy_hp();
        }
    }

    /// <summary>
    /// Runs when an attack ends: a dead enemy is passed to enemy_die, and otherwise the next attack
    /// is queued while meeting is still true.
    /// </summary>
    public void enemy_attack_end()
    {
        if (playing_enemy != null)
        {
            if (playing_enemy.hp <= 0)
            {
                die_enemy = playing_enemy;
                playing_enemy = null;
                enemy_die();
            }
            else if (meeting == true)
            {
                player.Play_Attack();
            }
        }
        
    }

    /// <summary>
    /// Records the kill, parks the dead enemy off-screen and pays its gold. A normal enemy leads to
    /// another walk step, and the boss ends the stage.
    /// </summary>
    public void enemy_die()
    {
        monster_text.text = enemy_play.Count.ToString() + "/20";
        // enemy_play no longer holds the killed enemy or any earlier one, so 20 minus its count is
        // the kill count saved for reloading. Example: after the first kill 19 remain, so
        // mon_count becomes 1.
        CsManager.GetInstance().user.mon_count = 20 - enemy_play.Count;
        CsManager.GetInstance().user.total_monster++;
        CsManager.GetInstance().total_monster_leaderboard_3();

        enemy_pool.Add(die_enemy);
        die_enemy.transform.localPosition = new Vector3(die_enemy.transform.localPosition.x, 100, 0);
        enemy_slider.gameObject.SetActive(false);

        // Gold bonus percent is the avatar bonus plus the row for the accessory level in
        // opion_price[0]. Example: Monster_Gold 200 with 5% and 10% pays 230, or 690 under the ad
        // gold buff, which multiplies by 3.
        ulong tempGold = 0;
        float a_item = CsManager.GetInstance().avatar_option;
        int accessory_Price_index = (int)CsManager.GetInstance().user.opion_price[0];
        float accessory = CsManager.GetInstance().accessory_List.accessory[accessory_Price_index].Accessory1_Time;

        // type 0 is a normal enemy, and any other value is treated as the boss.
        if (die_enemy.type == 0)
        {
            StartCoroutine("_Walk");
            double sum_goldmonster = Monster_Gold * ((a_item * 0.01)+(accessory*0.01));

            if (CsManager.GetInstance().user.ads_gold_time > 0.0f) {
                tempGold = (Monster_Gold + (ulong)sum_goldmonster) * 3;
            }
            else {
                tempGold = Monster_Gold + (ulong)sum_goldmonster;
            }
            
        }
        else
        {
            //병기전
            StartCoroutine("stage_end");

            double sum_goldmonster2 = Boss_Gold * ((a_item * 0.01) + (accessory * 0.01));

            if (CsManager.GetInstance().user.ads_gold_time > 0.0f)
            {
                tempGold = (Boss_Gold + (ulong)sum_goldmonster2) * 3;
            }
            else {
                tempGold = Boss_Gold + (ulong)sum_goldmonster2;
            }
           
        }
        CsManager.GetInstance().user.gold += tempGold;

        // Passed through the string overload, the boxed ulong matches gold_hud_start's ulong
        // parameter.
        StartCoroutine("gold_hud_start", tempGold);

    }

    /// <summary>
    /// Walks one step to the next enemy. Road, background and enemy form move left together over
    /// moveTime, the background a quarter as far so it scrolls slower. Then the next enemy is met.
    /// </summary>
    IEnumerator _Walk()
    {
        player.Play_Walk();
        road.transform.DOLocalMoveX(road.transform.localPosition.x - 0.2f, moveTime);
        background.transform.DOLocalMoveX(background.transform.localPosition.x - 0.05f, moveTime);
        Tween form = enemy_form.transform.DOMoveX(enemy_form.transform.position.x - 0.2f, moveTime);

        // Progress is saved during the walk, after enemy_die has updated mon_count and gold.
        save();

        yield return form.WaitForCompletion();
        enemy_meet();

        // The road loops: after nine steps of 0.2 it reaches -1.8 and snaps back to 0.
        if (road.transform.localPosition.x <= -1.8f)
        {
            road.transform.localPosition = new Vector3(0, 0, 0);
        }

    }

    /// <summary>
    /// Ends a stage after the boss falls. It fades to black, adds the stage's Return_Point to
    /// cur_point, walks the player off to x = 1, puts them back at the entry point, grants one gem
    /// and starts the next stage.
    /// </summary>
    IEnumerator stage_end()
    {
        player.Play_Walk();
        _fade.DOFade(1, 2);
        //스테이지 포인트 지급

        int stage_index = CsManager.GetInstance().user.stage - 1;
        CsManager.GetInstance().user.cur_point += CsManager.GetInstance().stage_list.stage[stage_index].Return_Point;
        Tween myTween = player_object.transform.DOMoveX(1, StartMoveTime).SetEase(Ease.Linear);
        yield return myTween.WaitForCompletion();
        player_object.transform.position = new Vector3(-0.75f, 0.43f, 0);
        CsManager.GetInstance().user.gem ++;

        // 1ul matches gem_hud_start's ulong parameter when passed through the string overload.
        StartCoroutine("gem_hud_start", 1ul);
        StartCoroutine("stage_restart");
    }

    /// <summary>
    /// Sets up the next stage behind the fade. It clears the kill count, moves up one stage,
    /// returns every pooled enemy to the lineup, loads the new stats and walks the player in.
    /// </summary>
    IEnumerator stage_restart()
    {
        CsManager.GetInstance().user.mon_count = 0;
        // stage goes up before StartHP and Pat_stage, which both read the new value.
        CsManager.GetInstance().user.stage ++;

        CsManager.GetInstance().high();

        _fade.DOFade(0, 2);

        background.transform.localPosition = new Vector3(0, 0, 0);
        enemy_form.transform.position     = new Vector3(0, 0.34f, 0);
        // The pool is in kill order, so enemies come back in the same sequence and the last one is
        // again the boss.
        for (int i = 0; i < enemy_pool.Count; i++)
        {
            enemy_play.Add(enemy_pool[i]);
        }
        enemy_pool.Clear();
        StartHP();

        for (int i = 0; i < enemy_play.Count; i++)
        {
            if (i == enemy_play.Count - 1)
            {
                enemy_play[i].hpmax = Boss_HP;
                enemy_play[i].gold = Boss_Gold;
            }
            else
            {
                enemy_play[i].hpmax = Monster_HP;
                enemy_play[i].gold = Monster_Gold;
            }
            enemy_play[i].Enemy_reset();
        }

        stage_text.text = CsManager.GetInstance().user.stage + "층";
        monster_text.text = enemy_play.Count.ToString() + "/20";

        //장사치 스테이지 달성시 구매
        Pat_stage();

        save();
        Tween myTween = player_object.transform.DOMoveX(0, StartMoveTime).SetEase(Ease.Linear);
        yield return myTween.WaitForCompletion();
        enemy_meet();

    }


    /// <summary>
    /// Shows a damage number that floats up to local y 120 over one second: 42-point white for a
    /// normal hit (c = 0), 52-point red for a crit. It needs an idle Text in hud_pool, so the pool
    /// size caps how many popups can overlap.
    /// </summary>
    IEnumerator damage_hud_start(int c, long hud_damage)
    {


        Text txt = hud_pool[0];
        hud_play.Add(txt);
        txt.gameObject.SetActive(true);
        hud_pool.Remove(txt);

        txt.text = monster_unit_change(hud_damage);

        if (c == 0)
        {
            txt.fontSize = 42;
            txt.color = new Color(1.0f, 1.0f, 1.0f);
        }
        else
        {
            txt.fontSize = 52;
            txt.color = new Color(1.0f, 0.0f, 0.0f);
        }


        Tween textTween = txt.transform.DOLocalMoveY(120, 1);
        yield return textTween.WaitForCompletion();

        txt.gameObject.SetActive(false);
        // Resets to the start position so the next use floats from the same spot; reset_hud uses
        // the same coordinates.
        txt.transform.localPosition = new Vector3(120, 80, 0);
        hud_pool.Add(txt);
        hud_play.Remove(txt);
    }

    /// <summary>
    /// Same pooled float for pet 0's damage, rising to local y 40 and resetting to the origin.
    /// </summary>
    IEnumerator pat1_hud_start(long hud_damage)
    {


        Text txt = pat1_hud_pool[0];
        txt.gameObject.SetActive(true);
        pat1_hud_pool.Remove(txt);
        pat1_hud_play.Add(txt);

 
        txt.text = monster_unit_change(hud_damage);

      
            

        Tween textTween = txt.transform.DOLocalMoveY(40, 1);
        yield return textTween.WaitForCompletion();

        txt.gameObject.SetActive(false);
        txt.transform.localPosition = new Vector3(0, 0, 0);
        pat1_hud_play.Remove(txt);
        pat1_hud_pool.Add(txt);
    }

    /// <summary>
    /// Same pooled float for pet 1's damage, using its own pool.
    /// </summary>
    IEnumerator pat2_hud_start(long hud_damage)
    {


        Text txt = pat2_hud_pool[0];
        pat2_hud_play.Add(txt);
        txt.gameObject.SetActive(true);
        pat2_hud_pool.Remove(txt);

        txt.text = monster_unit_change(hud_damage);



        Tween textTween = txt.transform.DOLocalMoveY(40, 1);
        yield return textTween.WaitForCompletion();

        txt.gameObject.SetActive(false);
        txt.transform.localPosition = new Vector3(0, 0, 0);

        pat2_hud_pool.Add(txt);
        pat2_hud_play.Remove(txt);
    }

    /// <summary>
    /// Shows the gold from a kill in unit_change form; the Text goes back to x = -255 when done.
    /// </summary>
    IEnumerator gold_hud_start(ulong gold)
    {

        Text txt = gold_hud_pool[0];
        gold_hud_play.Add(txt);
        txt.gameObject.SetActive(true);
        gold_hud_pool.Remove(txt);

        txt.text = "+ " + unit_change(gold);

        Tween textTween = txt.transform.DOLocalMoveY(30, 1);
        yield return textTween.WaitForCompletion();

        txt.gameObject.SetActive(false);
        txt.gameObject.transform.localPosition = new Vector3(-255, 0, 0); ;
        gold_hud_pool.Add(txt);
        gold_hud_play.Remove(txt);
    }

    /// <summary>
    /// Same popup for pet 2's gold, sharing the kill gold pool.
    /// </summary>
    IEnumerator gold2_hud_start(ulong gold)
    {

        Text txt = gold_hud_pool[0];
        gold_hud_play.Add(txt);
        txt.gameObject.SetActive(true);
        gold_hud_pool.Remove(txt);

        txt.text = "+ " + unit_change(gold);

        Tween textTween = txt.transform.DOLocalMoveY(30, 1);
        yield return textTween.WaitForCompletion();

        txt.gameObject.SetActive(false);
        txt.gameObject.transform.localPosition = new Vector3(-255, 0, 0); ;
        gold_hud_pool.Add(txt);
        gold_hud_play.Remove(txt);
    }

    /// <summary>
    /// Shows gems gained, such as the one gem at the end of each stage, and goes back to x = 255.
    /// </summary>
    IEnumerator gem_hud_start(ulong gem)
    {

        Text txt = gem_hud_pool[0];
        gem_hud_play.Add(txt);
        txt.gameObject.SetActive(true);
        gem_hud_pool.Remove(txt);

        txt.text = "+ " + unit_change(gem);
        Tween textTween = txt.transform.DOLocalMoveY(30, 1);
        yield return textTween.WaitForCompletion();

        txt.gameObject.SetActive(false);
        txt.transform.localPosition = new Vector3(255, 0, 0);
        gem_hud_pool.Add(txt);
        gem_hud_play.Remove(txt);
    }

    /// <summary>
    /// Shows return points gained from pet 3.
    /// </summary>
    IEnumerator return_hud_start(ulong point)
    {

        Text txt = return_hud_pool[0];
        return_hud_play.Add(txt);
        txt.gameObject.SetActive(true);
        return_hud_pool.Remove(txt);

        txt.text = "+ " + unit_change(point);
        Tween textTween = txt.transform.DOLocalMoveY(30, 1);
        yield return textTween.WaitForCompletion();

        txt.gameObject.SetActive(false);
        txt.transform.localPosition = new Vector3(0, 0, 0);
        return_hud_pool.Add(txt);
        return_hud_play.Remove(txt);
    }

    /// <summary>
    /// Shows one pooled hit effect for one second of scaled time, then puts it back.
    /// </summary>
    IEnumerator effect_start()
    {

        GameObject txt = Effect_pool[0];
        Effect_play.Add(txt);
        txt.gameObject.SetActive(true);
        Effect_pool.Remove(txt);
        yield return new WaitForSeconds(1);
        txt.gameObject.SetActive(false);
        Effect_pool.Add(txt);
        Effect_play.Remove(txt);
    }

    /// <summary>
    /// Forces every popup and effect still in play back into its pool at its start position. This
    /// is needed after StopAllCoroutines, because the stopped coroutines would never return their
    /// objects and those pools would shrink.
    /// </summary>
    void reset_hud()
    {

        if (hud_play.Count != 0)
        {
            for (int i = 0; i < hud_play.Count; i++)
            {
                hud_play[i].gameObject.SetActive(false);
                hud_play[i].transform.localPosition = new Vector3(120, 80, 0);
                hud_pool.Add(hud_play[i]);
            }
            hud_play.Clear();
        }


        if (gold_hud_play.Count != 0)
        {
            for (int i = 0; i < gold_hud_play.Count; i++)
            {
                gold_hud_play[i].gameObject.SetActive(false);
                gold_hud_play[i].transform.localPosition = new Vector3(-255, 0, 0);
                gold_hud_pool.Add(gold_hud_play[i]);
            }
            gold_hud_play.Clear();
        }

        if (gem_hud_play.Count != 0)
        {
            for (int i = 0; i < gem_hud_play.Count; i++)
            {
                gem_hud_play[i].gameObject.SetActive(false);
                gem_hud_play[i].transform.localPosition = new Vector3(255, 0, 0);
                gem_hud_pool.Add(gem_hud_play[i]);
            }
            gem_hud_play.Clear();
        }

        if (return_hud_play.Count != 0)
        {
            for (int i = 0; i < return_hud_play.Count; i++)
            {
                return_hud_play[i].gameObject.SetActive(false);
                return_hud_play[i].transform.localPosition = new Vector3(0, 0, 0);
                return_hud_pool.Add(return_hud_play[i]);
            }
            return_hud_play.Clear();
        }

        if (pat1_hud_play.Count != 0)
        {
            for (int i = 0; i < pat1_hud_play.Count; i++)
            {
                pat1_hud_play[i].gameObject.SetActive(false);
                pat1_hud_play[i].transform.localPosition = new Vector3(0, 0, 0);
                pat1_hud_pool.Add(pat1_hud_play[i]);
            }
            pat1_hud_play.Clear();
        }

        if (pat2_hud_play.Count != 0)
        {
            for (int i = 0; i < pat2_hud_play.Count; i++)
            {
                pat2_hud_play[i].gameObject.SetActive(false);
                pat2_hud_play[i].transform.localPosition = new Vector3(0, 0, 0);
                pat2_hud_pool.Add(pat2_hud_play[i]);
            }
            pat2_hud_play.Clear();
        }

        if (Effect_play.Count != 0)
        {
            for (int i = 0; i < Effect_play.Count; i++)
            {
                Effect_play[i].gameObject.SetActive(false);
                Effect_pool.Add(Effect_play[i]);
            }
            Effect_play.Clear();
        }
    }
    /// <summary>
    /// Reloads the cached HP and gold for user.stage from stage_list, which counts from 0.
    /// </summary>
    void StartHP()
    {
        int level = CsManager.GetInstance().user.stage - 1;
        Monster_HP = CsManager.GetInstance().stage_list.stage[level].Monster_HP;
        Monster_Gold = CsManager.GetInstance().stage_list.stage[level].Monster_Gold;
        Boss_HP = CsManager.GetInstance().stage_list.stage[level].Boss_HP;
        Boss_Gold = CsManager.GetInstance().stage_list.stage[level].Boss_Gold;
    }

    /// <summary>
    /// Prestige reset, allowed only from stage 101. It closes the return dialog, lets CsManager
    /// reset progress, stops every coroutine and tween, recovers the popups and rebuilds the scene
    /// in _evolution_Setting.
    /// </summary>
    public void _evolution()
    {
        if (CsManager.GetInstance().user.stage >= 101)
        {
            return_close();
            CsManager.GetInstance()._evolution();
            // Stopping coroutines and killing tweens first keeps a walk or attack sequence from
            // finishing against the rebuilt lineup.
            StopAllCoroutines();
            DOTween.KillAll();
            reset_hud();
            meeting = false;
            playing_enemy = null;
            die_enemy = null;
            StartCoroutine("_evolution_Setting");
        }
        else
        {

        }

    }

    /// <summary>
    /// Rebuilds the battle from the reset data. Every child of enemy_form returns to the lineup,
    /// StartSetting reapplies saved kills and boss stats, and the player walks in over two seconds
    /// before the first enemy is met.
    /// </summary>
    IEnumerator _evolution_Setting()
    {

        // A fade of zero length turns the screen black at once, then it fades back in over two
        // seconds.
        _fade.DOFade(1, 0);
        _fade.DOFade(0, 2);

        player.Change();
        player.anim.speed = 1;

        background.transform.localPosition = new Vector3(0, 0, 0);

        enemy_form.transform.position = new Vector3(0, 0.34f, 0);

        StartHP();

        enemy_play.Clear();
        enemy_pool.Clear();
        meeting = false;
        playing_enemy = null;

        player.Play_Walk();

        armor_text();
        foreach (Transform child in enemy_form)
        {
            enemy_play.Add(child.gameObject.GetComponent<CsEnemy>());
        }

        // These HP values are only provisional: StartSetting below resets HP and gold for the
        // enemies left and makes the last one the boss.
        for (int i = 0; i < enemy_play.Count; i++)
        {
            enemy_play[i].hpmax = Monster_HP;
            enemy_play[i].Enemy_reset();
        }


        stage_text.text = CsManager.GetInstance().user.stage + "층";
        monster_text.text = enemy_play.Count.ToString() + "/20";
        player_object.transform.position = new Vector3(-0.75f, 0.43f, 0);

        Tween myTween = player_object.transform.DOMoveX(0, 2).SetEase(Ease.Linear);

        pat_button_setting();
        StartSetting();
        
        pat_text_setting();
        enchant_gold();

        enemy_slider.gameObject.SetActive(false);
        yield return myTween.WaitForCompletion();
        

        enemy_meet();

    }

    /// <summary>
    /// Gives a pet for free the first time a stage milestone is reached: stage 101 gives pet 0, 201
    /// pet 1, and so on up to 601 for pet 5. A pet already owned is left as it is.
    /// </summary>
    void Pat_stage()
    {
        if (CsManager.GetInstance().user.stage == 101)
        {
            if (CsManager.GetInstance().user.pat_list[0].Level == 0)
            {
                pat_buy(0);
            }

        }
        else if (CsManager.GetInstance().user.stage == 201)
        {
            if (CsManager.GetInstance().user.pat_list[1].Level == 0)
            {
                pat_buy(1);
            }

        }
        else if (CsManager.GetInstance().user.stage == 301)
        {
            if (CsManager.GetInstance().user.pat_list[2].Level == 0)
            {
                pat_buy(2);
            }

        }
        else if (CsManager.GetInstance().user.stage == 401)
        {
            if (CsManager.GetInstance().user.pat_list[3].Level == 0)
            {
                pat_buy(3);
            }

        }
        else if (CsManager.GetInstance().user.stage == 501)
        {
            if (CsManager.GetInstance().user.pat_list[4].Level == 0)
            {
                pat_buy(4);
            }

        }
        else if (CsManager.GetInstance().user.stage == 601)
        {
            if (CsManager.GetInstance().user.pat_list[5].Level == 0)
            {
                pat_buy(5);
            }

        }
    }

    /// <summary>
    /// Shortens a number with a letter suffix for each factor of a thousand: A = 10^3, B = 10^6, C
    /// = 10^9, D = 10^12, E = 10^15, with at most one decimal. Example: 1,234,567 becomes 1.2B;
    /// values under 1000, negatives included, print as they are.
    /// </summary>
    public string monster_unit_change(long unit)
    {
        if (unit >= 1000000000000000)
        {
            return string.Format("{0:#.#}E", unit / 1000000000000000f);
        }
        else if (unit >= 1000000000000)
        {
            return string.Format("{0:#.#}D", unit / 1000000000000f);
        }
        else if (unit >= 1000000000)
        {
            return string.Format("{0:#.#}C", unit / 1000000000f);
        }
        else if (unit >= 1000000)
        {
            return string.Format("{0:#.#}B", unit / 1000000f);
        }
        else if (unit >= 1000)
        {
            return string.Format("{0:#.#}A", unit / 1000f);
        }
        else
        {
            return unit.ToString();
        }
    }

    /// <summary>
    /// Same suffix scheme for unsigned amounts such as gold and return points. Example: 25,000
    /// becomes 25A and 999 stays 999.
    /// </summary>
    public string unit_change(ulong unit)
    {
        if (unit >= 1000000000000000)
        {
            return string.Format("{0:#.#}E", unit / 1000000000000000f);
        }
        else if (unit >= 1000000000000)
        {
            return string.Format("{0:#.#}D", unit / 1000000000000f);
        }
        else if (unit >= 1000000000)
        {
            return string.Format("{0:#.#}C", unit / 1000000000f);
        }
        else if (unit >= 1000000)
        {
            return string.Format("{0:#.#}B", unit / 1000000f);
        }
        else if (unit >= 1000)
        {
            return string.Format("{0:#.#}A", unit / 1000f);
        }
        else
        {
            return unit.ToString();
        }
    }

    /// <summary>
    /// Multiplier for return points by stage: 0 below stage 100, then one more for every 100
    /// stages, up to 13 from stage 1300. Example: stage 250 returns 2.
    /// </summary>
    public double return_percent()
    {
        if (CsManager.GetInstance().user.stage >= 1300)
        {
            return 13;
        }
        else if (CsManager.GetInstance().user.stage >= 1200)
        {
            return 12;
        }
        else if (CsManager.GetInstance().user.stage >= 1100)
        {
            return 11;
        }
        else if (CsManager.GetInstance().user.stage >= 1000)
        {
            return 10;
        }
        else if (CsManager.GetInstance().user.stage >= 900)
        {
            return 9;
        }
        else if (CsManager.GetInstance().user.stage >= 800)
        {
            return 8;
        }
        else if (CsManager.GetInstance().user.stage >= 700)
        {
            return 7;
        }
        else if (CsManager.GetInstance().user.stage >= 600)
        {
            return 6;
        }
        else if (CsManager.GetInstance().user.stage >= 500)
        {
            return 5;
        }
        else if (CsManager.GetInstance().user.stage >= 400)
        {
            return 4;
        }
        else if (CsManager.GetInstance().user.stage >= 300)
        {
            return 3;
        }
        else if (CsManager.GetInstance().user.stage >= 200)
        {
            return 2;
        }
        else if (CsManager.GetInstance().user.stage >= 100)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Sets the HP bar to hp divided by hpmax and prints the current HP. Example: 300 of 1200 sets
    /// the slider to 0.25.
    /// </summary>
    void enemy_hp()
    {
        float per = (float)playing_enemy.hp / (float)playing_enemy.hpmax;
        enemy_slider.value = per;
        enemy_text.text = monster_unit_change(playing_enemy.hp);
    }

    /// <summary>
    /// Applies one pet's effect, chosen by its index 0 to 5.
    /// </summary>
    public void Pat_attack(int p)
    {
        switch (p)
        {
            case 0:
                //고양이
                if (playing_enemy != null)
                {
                    // Pet 0 hits for its Ability percent of the player's boosted damage: base plus
                    // the armor slot 1 percent, times 5 under the ad damage buff. Example: base
                    // 1000, 10% armor and Ability 50 give 1100 times 0.5 = 550.
                    double pat1 = (CsManager.GetInstance().user.pat_list[0].Ability * 0.01);

                    long damage = CsManager.GetInstance().user.damage;

                    float pbitem = CsManager.GetInstance().user.sub_option[1];
                    double sum_item = damage * ((pbitem) * 0.01);

                    if (CsManager.GetInstance().user.ads_damage_time > 0.0f)
                    {
                        damage = (damage + (long)sum_item) * 5;
                    }
                    else
                    {
                        damage = damage + (long)sum_item;
                    }

                    double sum = damage * pat1;
                    damage = (long)sum;


                    playing_enemy.hp -= damage;
                    if (playing_enemy.hp <= 0)
                    {
                        meeting = false;
                        playing_enemy.hp = 0;
                    }
                    enemy_hp();
                    StartCoroutine("pat1_hud_start", damage);
                    //고양이
                }
                break;
            case 1:
                //코기
                if (playing_enemy != null)
                {
                    // Pet 1 removes its Ability percent of current HP, so each hit gets smaller as
                    // HP falls. With Ability below 100 it always leaves at least one HP, and the
                    // code makes no death check here. Example: 800 HP at 25% loses 200.
                    double pat2 = (CsManager.GetInstance().user.pat_list[1].Ability * 0.01);

                    double current_hp = playing_enemy.hp;
                    double sum = current_hp * pat2;
                    long damage = (long)sum;

                    playing_enemy.hp -= damage;
                    enemy_hp();
                    StartCoroutine("pat2_hud_start", damage);
                }
                break;
            case 2:
                //아기새
                ulong gold = (ulong)CsManager.GetInstance().user.pat_list[2].Ability;
                StartCoroutine("gold2_hud_start", gold);
                CsManager.GetInstance().user.gold += gold;

                break;
            case 3:
                //나비
                ulong point = (ulong)CsManager.GetInstance().user.pat_list[3].Ability;
                CsManager.GetInstance().user.return_Point += point;

                StartCoroutine("return_hud_start", point);
                break;
            case 4:
                //유니콘
                _pet_crit = true;
                _pet_crit_time = 10;
                break;
            case 5:
                //벌
                _pet_damage = true;
                _pet_damage_time = 10;
                break;
        }
    }

    //펫 버튼
    public void Pat_button(int index)
    {
        // Sends a pet button press to its handler by index 0 to 5; other values do nothing.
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

    void _Pat1()//고양이
    {
        // Each _Pat method plays the button sound and ignores the press while that pet is cooling
        // down. Otherwise it triggers its CsPat and restarts the cooldown from CoolTime_max.
        CsManager.GetInstance().sf_btn();
        if (CsManager.GetInstance().user.pat_list[0].CoolTime > 0)
        {
            return;
        }
        pat[0].Attack();
        CsManager.GetInstance().user.pat_list[0].CoolTime = CsManager.GetInstance().user.pat_list[0].CoolTime_max;
    }

    void _Pat2()//코기
    {
        CsManager.GetInstance().sf_btn();
        if (CsManager.GetInstance().user.pat_list[1].CoolTime > 0)
        {
            return;
        }
        pat[1].Attack();
        CsManager.GetInstance().user.pat_list[1].CoolTime = CsManager.GetInstance().user.pat_list[1].CoolTime_max;
    }

    void _Pat3()//아기새
    {
        CsManager.GetInstance().sf_btn();
        if (CsManager.GetInstance().user.pat_list[2].CoolTime > 0)
        {
            return;
        }
        pat[2].Attack();
        CsManager.GetInstance().user.pat_list[2].CoolTime = CsManager.GetInstance().user.pat_list[2].CoolTime_max;
    }

    void _Pat4()//나비
    {
        CsManager.GetInstance().sf_btn();
        if (CsManager.GetInstance().user.pat_list[3].CoolTime > 0)
        {
            return;
        }
        pat[3].Attack();
        CsManager.GetInstance().user.pat_list[3].CoolTime = CsManager.GetInstance().user.pat_list[3].CoolTime_max;
    }

    void _Pat5()//유니콘
    {
        CsManager.GetInstance().sf_btn();
        if (CsManager.GetInstance().user.pat_list[4].CoolTime > 0)
        {
            return;
        }
        pat[4].Attack();
        CsManager.GetInstance().user.pat_list[4].CoolTime = CsManager.GetInstance().user.pat_list[4].CoolTime_max;
    }

    void _Pat6()//벌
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
    /// Runs every fixed step for owned pets. It subtracts 0.02 from each cooldown, keeps its button
    /// disabled and shows the share left as the fill. Example: 1.5 left of 3 fills half; at zero or
    /// below, the button turns back on and the fill clears.
    /// </summary>
    void cool_Pat()
    {

        if (CsManager.GetInstance().user.pat_list[0].Level != 0)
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
        

        // Each buff flag stays set until its timer has run out, then clears on the next step.
        if(_pet_damage == true) {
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
    /// While the ad pet buff lasts, fires every owned, ready pet and restarts its cooldown. Pets 0
    /// and 1 need an engaged enemy because they deal damage; the others act without one.
    /// </summary>
    void auto_Pat()
    {
        if (CsManager.GetInstance().user.pat_list[0].Level != 0)
        {
            if (CsManager.GetInstance().user.pat_list[0].CoolTime <=0)
            {
                if (playing_enemy != null)
                {
                    pat[0].Attack();
                    CsManager.GetInstance().user.pat_list[0].CoolTime = CsManager.GetInstance().user.pat_list[0].CoolTime_max;
                }
            }
        }


        if (CsManager.GetInstance().user.pat_list[1].Level != 0)
        {
            if (CsManager.GetInstance().user.pat_list[1].CoolTime <= 0)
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
            if (CsManager.GetInstance().user.pat_list[2].CoolTime <= 0)
            {
                pat[2].Attack();
                CsManager.GetInstance().user.pat_list[2].CoolTime = CsManager.GetInstance().user.pat_list[2].CoolTime_max;
            }
        }

        if (CsManager.GetInstance().user.pat_list[3].Level != 0)
        {
            if (CsManager.GetInstance().user.pat_list[3].CoolTime <= 0)
            {
                pat[3].Attack();
                CsManager.GetInstance().user.pat_list[3].CoolTime = CsManager.GetInstance().user.pat_list[3].CoolTime_max;
            }
        }

        if (CsManager.GetInstance().user.pat_list[4].Level != 0)
        {
            if (CsManager.GetInstance().user.pat_list[4].CoolTime <= 0)
            {
                pat[4].Attack();
                CsManager.GetInstance().user.pat_list[4].CoolTime = CsManager.GetInstance().user.pat_list[4].CoolTime_max;
            }
        }

        if (CsManager.GetInstance().user.pat_list[5].Level != 0)
        {
            if (CsManager.GetInstance().user.pat_list[5].CoolTime <= 0)
            {
                pat[5].Attack();
                CsManager.GetInstance().user.pat_list[5].CoolTime = CsManager.GetInstance().user.pat_list[5].CoolTime_max;
            }
        }
        
    }

    /// <summary>
    /// Hides and forgets the current dialog; Awake calls it on later loads of the scene, and
    /// open_notice must point at a dialog.
    /// </summary>
    public void notice_close()
    {
        open_notice.SetActive(false);
        open_notice = null;
    }

    public void naver()
    {
        Application.OpenURL("http://cafe.example/community");
    }

    /// <summary>
    /// Switches between 0 (sound on) and 1 (muted), sets the icon tint the same way Start does, and
    /// saves. The click sound plays last, after the new setting has applied.
    /// </summary>
    public void audion_on_off()
    {
        if (CsManager.GetInstance().user.audio_setting == 0)
        {
            CsManager.GetInstance().user.audio_setting = 1;
            CsManager.GetInstance().bg_stop();
            CsManager.GetInstance().sf_stop();
            audio_img.color = new Color(0.4f, 0.4f, 0.4f);
        }
        else
        {
            CsManager.GetInstance().user.audio_setting = 0;
            CsManager.GetInstance().bg_play();
            CsManager.GetInstance().sf_play();
            audio_img.color = new Color(1, 1, 1);
        }
        save();
        CsManager.GetInstance().sf_btn();
    }

    public void four_open()
    {
        CsManager.GetInstance().sf_panelopen();
        four.SetActive(true);
    }

    public void four_close()
    {
        CsManager.GetInstance().sf_btn();
        four.SetActive(false);
    }

    public void alarm_open()
    {
        CsManager.GetInstance().sf_panelopen();
        alarm.SetActive(true);
    }

    public void alarm_close()
    {
        CsManager.GetInstance().sf_btn();
        alarm.SetActive(false);
    }

    /// <summary>
    /// Every pet info dialog opens the same way: it becomes open_notice, and the notice_touch
    /// blocker is shown behind it.
    /// </summary>
    public void pat1_notice_open()
    {
        CsManager.GetInstance().sf_panelopen();
        open_notice = pat1_notice;
        open_notice.SetActive(true);
        notice_touch.SetActive(true);
    }

    public void pat2_notice_open()
    {
        CsManager.GetInstance().sf_panelopen();
        open_notice = pat2_notice;
        open_notice.SetActive(true);
        notice_touch.SetActive(true);
    }

    public void pat3_notice_open()
    {
        CsManager.GetInstance().sf_panelopen();
        open_notice = pat3_notice;
        open_notice.SetActive(true);
        notice_touch.SetActive(true);
    }

    public void pat4_notice_open()
    {
        CsManager.GetInstance().sf_panelopen();
        open_notice = pat4_notice;
        open_notice.SetActive(true);
        notice_touch.SetActive(true);
    }

    public void pat5_notice_open()
    {
        CsManager.GetInstance().sf_panelopen();
        open_notice = pat5_notice;
        open_notice.SetActive(true);
        notice_touch.SetActive(true);
    }

    public void pat6_notice_open()
    {
        CsManager.GetInstance().sf_panelopen();
        open_notice = pat6_notice;
        open_notice.SetActive(true);
        notice_touch.SetActive(true);
    }

    /// <summary>
    /// Closes whichever pet dialog is current; open_notice must not be null here.
    /// </summary>
    public void pat_noticc_close() {
        CsManager.GetInstance().sf_btn();
        open_notice.SetActive(false);
        notice_touch.SetActive(false);
        open_notice = null;
    }


    /// <summary>
    /// Escape opens this when no dialog is open; ApplicationQuit_exit confirms it.
    /// </summary>
    void exit_open() {
        CsManager.GetInstance().sf_panelopen();
        open_notice = exit_notice;
        open_notice.SetActive(true);
        notice_touch.SetActive(true);
    }

    public void exit_close() {
        CsManager.GetInstance().sf_btn();
        open_notice.SetActive(false);
        notice_touch.SetActive(false);
        open_notice = null;
    }

    public void ApplicationQuit_exit()
    {
        CsManager.GetInstance().sf_btn();
        Application.Quit();
    }

    public void Menu_open()
    {
        CsManager.GetInstance().sf_panelopen();
        Menu.SetActive(true);
        // Shows the signed-in social user's ID in the menu.
        googld_text.text = "ID : " + Social.localUser.id;
        notice_touch.SetActive(true);
    }

    public void Menu_close()
    {
        CsManager.GetInstance().sf_btn();
        Menu.SetActive(false);
        notice_touch.SetActive(false);
    }

    /// <summary>
    /// Opens the prestige dialog and shows the return points it would grant. cur_point is raised by
    /// the armor slot 0 and avatar percents, then return_percent times that total is added.
    /// Example: cur_point 1000 with 10% and 5% gives 1150; at stage 250 the multiplier 2 adds 2300,
    /// showing 3450.
    /// </summary>
    public void return_open() {
        CsManager.GetInstance().sf_panelopen();
        open_notice = return_notice;
        open_notice.SetActive(true);

        float sum_rp = CsManager.GetInstance().user.sub_option[0];
        float sum_ae = CsManager.GetInstance().avatar_option;
        double a1 = CsManager.GetInstance().user.cur_point * ((sum_rp*0.01) + (sum_ae * 0.01));
        double rp = return_percent();
        double rr = (CsManager.GetInstance().user.cur_point + (ulong)a1) * rp;
        ulong sum = CsManager.GetInstance().user.cur_point + (ulong)a1;

        if (rp != 0)
        {
            sum += (ulong)rr;
        }

        return_notice_text.text = "[" + sum.ToString("#,##0")+"]포인트 획득";

        // The confirm button works only from stage 101, the same threshold _evolution checks.
        if (CsManager.GetInstance().user.stage>=101)
        {
            return_notcie_button.enabled = true;
            return_notcie_button.targetGraphic.color = new Color(1.0f, 1.0f, 1.0f);
        }
        else
        {
            return_notcie_button.enabled = false;
            return_notcie_button.targetGraphic.color = new Color(0.5f, 0.5f, 0.5f);
        }
    }

    public void return_close()
    {
        CsManager.GetInstance().sf_btn();
        open_notice.SetActive(false);
        open_notice = null;
    }

    /// <summary>
    /// Turns the enhance button on only when gold covers the cost of the next level. At the cap of
    /// 1050 it is left as it is.
    /// </summary>
    void enchantButton_setting()
    {
        int level = CsManager.GetInstance().user.level;
        if ( level!= 1050)
        {
            ulong enchant_gold = 0;
            enchant_gold = CsManager.GetInstance().damage_list.damage[level].Gold;

            if (CsManager.GetInstance().user.gold >= enchant_gold)
            {
                enchant_button.enabled = true;
                enchant_image.color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                enchant_button.enabled = false;
                enchant_image.color = new Color(0.4f, 0.4f, 0.4f);
            }
        }
    }

    /// <summary>
    /// Shows each pet as locked or usable. An unowned pet gets a disabled button, its Lock child
    /// and the purchase text; an owned one gets its Image child and the cooldown fill. Both
    /// children are found by those names.
    /// </summary>
    void pat_button_setting()
    {
        for (int i = 0; i < pat.Length; i++)
        {
            if (CsManager.GetInstance().user.pat_list[i].Level == 0)
            {
                Button p_b = pat_button[i].GetComponent<Button>();
                p_b.enabled = false;
                pat_button[i].transform.FindChild("Lock").gameObject.SetActive(true);
                pat_button[i].transform.FindChild("Image").gameObject.SetActive(false);
                pat_text_object[i].SetActive(true);
                pat_button_fiiled[i].gameObject.SetActive(false);
            }
            else
            {
                Button p_b = pat_button[i].GetComponent<Button>();
                p_b.enabled = true;
                pat_button[i].transform.FindChild("Lock").gameObject.SetActive(false);
                pat_button[i].transform.FindChild("Image").gameObject.SetActive(true);
                pat_text_object[i].SetActive(false);
                pat_button_fiiled[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Fills each pet's shop row. Level 0 offers purchase at Price, the last table row shows MAX
    /// and disables the button, and other levels show the CsPat's ability with a unit chosen by pet
    /// index. The description lines are then rebuilt from the current Ability values.
    /// </summary>
    void pat_text_setting() {

        //장사치
        for (int i = 0; i < pat.Length; i++)
        {
            Pat_Level_Text[i].text = "Lv." + CsManager.GetInstance().user.pat_list[i].Level.ToString();


            if (CsManager.GetInstance().user.pat_list[i].Level == 0)
            {
                Pat_skill_Text[i].text = "즉시 구매";
                Pat_price_Text[i].text = CsManager.GetInstance().user.pat_list[i].Price.ToString("#,##0");
                Pat_panel_btn[i].enabled = true;
            }
            else if (CsManager.GetInstance().user.pat_list[i].Level == CsManager.GetInstance().pat_list.pat.Count - 1)
            {
                
                Pat_price_Text[i].text = "MAX";
                Pat_panel_btn[i].enabled = false;
            }
            else
            {
                if (i == 3)
                {
                    Pat_skill_Text[i].text = "+ <size=24>" + pat[i].ability + " 회군포인트</size>";
                }
                else if (i == 2)
                {
                    Pat_skill_Text[i].text = "+ " + pat[i].ability + "골드";
                }
                else if (i == 4)
                {
                    Pat_skill_Text[i].text = "+ " + pat[i].ability + "%" + "\n+ " + pat[i].ability2 + "%";
                }
                else
                {
                    Pat_skill_Text[i].text = "+ " + pat[i].ability + "%";
                }
                    Pat_price_Text[i].text = CsManager.GetInstance().user.pat_list[i].Price.ToString("#,##0");
                    Pat_panel_btn[i].enabled = true;
            }
        }

        Pat_advice_Text[0].text = "용사 공격력의 " + CsManager.GetInstance().user.pat_list[0].Ability + "%로 공격";
        Pat_advice_Text[1].text = "몬스터의 현재 체력비례 " + CsManager.GetInstance().user.pat_list[1].Ability + "%로 공격";
        Pat_advice_Text[2].text = CsManager.GetInstance().user.pat_list[2].Ability + " 골드 획득";
        Pat_advice_Text[3].text = CsManager.GetInstance().user.pat_list[3].Ability + " 회군포인트 획득";
        Pat_advice_Text[4].text = "치명타 피해 " + CsManager.GetInstance().user.pat_list[4].Ability + "% 증가" + "\n치명타 확률 " + CsManager.GetInstance().pat_list.pat[CsManager.GetInstance().user.pat_list[4].Level].Pat5_Ability2 + "% 증가\n";
        Pat_advice_Text[5].text = "무기 데미지 " + CsManager.GetInstance().user.pat_list[5].Ability + "% 증가";
    }

    /// <summary>
    /// Copies price and ability for each pet's current level from pat_list, using the level as the
    /// row index, and sets base cooldowns of 3, 15, 5, 7, 10 and 10 seconds. pat_coolTime_Setting
    /// then lowers the first four by accessory bonuses, so it must run after these assignments.
    /// </summary>
    void pat_Ability() {
        
        int level1 = CsManager.GetInstance().user.pat_list[0].Level;
        CsManager.GetInstance().user.pat_list[0].Price = CsManager.GetInstance().pat_list.pat[level1].Pat1_Price; //고양이
        CsManager.GetInstance().user.pat_list[0].Ability = CsManager.GetInstance().pat_list.pat[level1].Pat1_Ability;
        CsManager.GetInstance().user.pat_list[0].CoolTime_max = 3;
        

        int level2                                      = CsManager.GetInstance().user.pat_list[1].Level;
        CsManager.GetInstance().user.pat_list[1].Price   = CsManager.GetInstance().pat_list.pat[level2].Pat2_Price; //코기
        CsManager.GetInstance().user.pat_list[1].Ability = CsManager.GetInstance().pat_list.pat[level2].Pat2_Ability;
        CsManager.GetInstance().user.pat_list[1].CoolTime_max = 15;
        

        int level3 = CsManager.GetInstance().user.pat_list[2].Level;
        CsManager.GetInstance().user.pat_list[2].Price = CsManager.GetInstance().pat_list.pat[level3].Pat3_Price; //아기새
        CsManager.GetInstance().user.pat_list[2].Ability = CsManager.GetInstance().pat_list.pat[level3].Pat3_Ability;
        CsManager.GetInstance().user.pat_list[2].CoolTime_max = 5;
    

        int level4 = CsManager.GetInstance().user.pat_list[3].Level;
        CsManager.GetInstance().user.pat_list[3].Price = CsManager.GetInstance().pat_list.pat[level4].Pat4_Price; //나비
        CsManager.GetInstance().user.pat_list[3].Ability = CsManager.GetInstance().pat_list.pat[level4].Pat4_Ability;
        CsManager.GetInstance().user.pat_list[3].CoolTime_max = 7;
       

        int level5 = CsManager.GetInstance().user.pat_list[4].Level;
        CsManager.GetInstance().user.pat_list[4].Price = CsManager.GetInstance().pat_list.pat[level5].Pat5_Price; //유니콘
        CsManager.GetInstance().user.pat_list[4].Ability = CsManager.GetInstance().pat_list.pat[level5].Pat5_Ability1;
        CsManager.GetInstance().user.pat_list[4].CoolTime_max = 10;

        int level6 = CsManager.GetInstance().user.pat_list[5].Level;
        CsManager.GetInstance().user.pat_list[5].Price = CsManager.GetInstance().pat_list.pat[level6].Pat6_Price; //벌
        CsManager.GetInstance().user.pat_list[5].Ability = CsManager.GetInstance().pat_list.pat[level6].Pat6_Ability;
        CsManager.GetInstance().user.pat_list[5].CoolTime_max = 10;
        
        pat_coolTime_Setting();
    }

    /// <summary>
    /// Shows only the chosen panel and hides the rest. Opening panel 5 or 3 resets its scroll
    /// content offsets, and panel 2 refreshes the armor texts.
    /// </summary>
    public void Touch_open(int index)
    {
        CsManager.GetInstance().sf_btn();
        panel_index = index;
        for (int i = 0; i < panel.Length; i++)
        {
            if (panel_index == i)
            {
                panel[i].SetActive(true);
            }
            else
            {
                panel[i].SetActive(false);
            }
        }
        if (panel_index == 5) {
            gem_rect.offsetMax = new Vector2 (5, 0);
            gem_rect.offsetMin = new Vector2(5, -265);
        }
        if (panel_index == 3) {
            pat_rect.offsetMax = new Vector2(5, 0);
            pat_rect.offsetMin = new Vector2(5, -125);
        }
        if (panel_index == 2) {
            armor_text();
        }
    }

    /// <summary>
    /// Builds the stats page. Total damage is base plus the armor slot 1 and avatar percents, plus
    /// pet 5's percent only while its buff runs. Example: base 1000 with 15% combined and a 20% pet
    /// buff shows 1350.
    /// </summary>
    void info_setting() {
        //스킬
        long damage = CsManager.GetInstance().user.damage;
        float pb_item = CsManager.GetInstance().user.sub_option[1];
        float ae_item = CsManager.GetInstance().avatar_option;
        float pd_pat = CsManager.GetInstance().user.pat_list[5].Ability;
        float pd_item = CsManager.GetInstance().user.pat_list[4].Ability;
        float pd_patlv = CsManager.GetInstance().pat_list.pat[CsManager.GetInstance().user.pat_list[4].Level].Pat5_Ability2;

        double sum_item = damage * ((pb_item * 0.01) + (ae_item*0.01));
        double sum = damage * (pd_pat * 0.01);
        long pat_damage = (long)sum;

        if (_pet_damage == false)
        {
            damage = damage + (long)sum_item;
        }
        else
        {
            damage = damage + (long)sum_item + pat_damage;
        }

        Info_text[0].text = CsManager.GetInstance().user.gold.ToString("#,##0") + " 골드";
        Info_text[1].text = CsManager.GetInstance().user.return_Point.ToString("#,##0") + " 회군포인트";
        Info_text[2].text = CsManager.GetInstance().user.gem.ToString("#,##0")  + " 보석";
        Info_text[3].text = "총 데미지 " + damage.ToString("#,##0");

        if (CsManager.GetInstance().user.pat_list[5].Level == 0)
        {
            Info_text[4].text = "무기 데미지 " + CsManager.GetInstance().user.damage.ToString("#,##0");
        }
        else
        {
            Info_text[4].text = "무기 데미지 " + CsManager.GetInstance().user.damage.ToString("#,##0") + " + (벌 데미지 " + pat_damage.ToString("#,##0") + ")";
        }

        Info_text[5].text = "추가 데미지 " + sum_item.ToString("#,##0");
        Info_text[6].text = "회군포인트 획득량 증가 " + (CsManager.GetInstance().user.sub_option[0] + CsManager.GetInstance().avatar_option).ToString() + "%";
        Info_text[7].text = "공격력 증가 " + (CsManager.GetInstance().user.sub_option[1] + CsManager.GetInstance().avatar_option).ToString() + "%";
        if (CsManager.GetInstance().user.pat_list[4].Level == 0)
        {
            Info_text[8].text = "치명타 피해 " + CsManager.GetInstance().user.sub_option[2].ToString() + "%";
        }
        else
        {
            Info_text[8].text = "치명타 피해 " + CsManager.GetInstance().user.sub_option[2].ToString() + "% + (유니콘 증가량 " + pd_item.ToString() + "%)";
        }
        if (CsManager.GetInstance().user.pat_list[4].Level == 0)
        {
            Info_text[9].text = "치명타 확률 " + CsManager.GetInstance().user.sub_option[3].ToString() + "%";
        }
        else
        {
            Info_text[9].text = "치명타 확률 " + CsManager.GetInstance().user.sub_option[3].ToString() + "% + (유니콘 증가량 " + pd_patlv.ToString() + "%)";
        }
        // The gold bonus shown is the avatar plus belt accessory percent, the same sum enemy_die
        // applies.
        int accessory_Price_index = (int)CsManager.GetInstance().user.opion_price[0];
        float accessory = CsManager.GetInstance().accessory_List.accessory[accessory_Price_index].Accessory1_Time;
        Info_text[13].text = "골드 획득 증가량 " + (CsManager.GetInstance().avatar_option + accessory).ToString() + "%";

        Info_text[10].text = "최고 층수 " + monster_unit_change(CsManager.GetInstance().user.high_level);
        Info_text[11].text = "총 몬스터 처치 수 " + monster_unit_change(CsManager.GetInstance().user.total_monster);
        Info_text[12].text = "지하던전 최고 몬스터 처치 수 " + monster_unit_change(CsManager.GetInstance().user.dungeon_monster);
    }

    /// <summary>
    /// Remembers which item was chosen and labels the confirmation dialog. Items 1 to 4 are buffs,
    /// 5 to 8 and 14 to 15 are pets, and 9 to 13 are accessories; pet and accessory labels show the
    /// current level.
    /// </summary>
    public void itme_buy(int b)
    {
        CsManager.GetInstance().sf_panelopen();

        _item_index = b;
        switch (_item_index)
        {
            case 1:
                item_name_text.text = "공격력 강화!!";
                break;
            case 2:
                item_name_text.text = "공격속도 증가!!";
                break;
            case 3:
                item_name_text.text = "골드량 증가!!";
                break;
            case 4:
                item_name_text.text = " 펫 스킬 시전!!";
                break;
            case 5:
                item_name_text.text = "고양이 Lv"+ CsManager.GetInstance().user.pat_list[0].Level.ToString();
                break;
            case 6:
                item_name_text.text = "코기 Lv" + CsManager.GetInstance().user.pat_list[1].Level.ToString();
                break;
            case 7:
                item_name_text.text = "아기새 Lv" + CsManager.GetInstance().user.pat_list[2].Level.ToString();
                break;
            case 8:
                item_name_text.text = "나비 Lv" + CsManager.GetInstance().user.pat_list[3].Level.ToString();
                break;
            case 9:
                item_name_text.text = "금벨트 Lv" + CsManager.GetInstance().user.opion_price[0].ToString();
                break;
            case 10:
                item_name_text.text = "반지 Lv" + CsManager.GetInstance().user.opion_price[1].ToString();
                break;
            case 11:
                item_name_text.text = "목걸이 Lv" + CsManager.GetInstance().user.opion_price[2].ToString();
                break;
            case 12:
                item_name_text.text = "팔찌 Lv" + CsManager.GetInstance().user.opion_price[3].ToString();
                break;
            case 13:
                item_name_text.text = "완장 Lv" + CsManager.GetInstance().user.opion_price[4].ToString();
                break;
            case 14:
                item_name_text.text = "유니콘 Lv" + CsManager.GetInstance().user.pat_list[4].Level.ToString();
                break;
            case 15:
                item_name_text.text = "벌 Lv" + CsManager.GetInstance().user.pat_list[5].Level.ToString();
                break;
        }
        item_notice.SetActive(true);
        open_notice = item_notice;
    }

    /// <summary>
    /// Carries out the purchase confirmed in the item dialog, taking gems through
    /// CsManager.Use_gem; with too few gems it opens the gem shop instead.
    /// </summary>
    public void buy_itme()
    {
        CsManager.GetInstance().sf_btn();
        int tempIndex = 0;
        switch (_item_index)
        {
            case 1:
                if (CsManager.GetInstance().user.gem >= 5)
                {
                    
                    // Buffs 1 to 4 cost 5, 10, 5 and 5 gems. A buy goes through only if the time
                    // left plus 30 minutes stays within 1000 minutes; otherwise nothing is
                    // charged. Example: 59400 seconds left plus 1800 is 61200, over 60000, so it
                    // is refused.
                    float ads_s = CsManager.GetInstance().user.ads_damage_time;
                    ads_s = ads_s + (30 * 60);

                    if (ads_s <= (1000*60)) {
                        CsManager.GetInstance().Get_damage_time();
                        CsManager.GetInstance().Use_gem(5);
                        save();
                    }
                }
                else
                {
                    gem_open();
                }
                break;
            case 2:
                if (CsManager.GetInstance().user.gem >= 10)
                {
                    float ads_s = CsManager.GetInstance().user.ads_speed_time;
                    ads_s = ads_s + (30 * 60);

                    if (ads_s <= (1000 * 60))
                    {
                        CsManager.GetInstance().Get_speed_time();
                        CsManager.GetInstance().Use_gem(10);
                        save();
                    }
                }
                else
                {
                    gem_open();
                }

                break;
            case 3:
                if (CsManager.GetInstance().user.gem >= 5)
                {
                    float ads_s = CsManager.GetInstance().user.ads_gold_time;
                    ads_s = ads_s + (30 * 60);

                    if (ads_s <= (1000 * 60))
                    {
                        CsManager.GetInstance().Get_gold_time();
                        CsManager.GetInstance().Use_gem(5);
                        save();
                    }
                }
                else
                {
                    gem_open();
                }
                break;
            case 4:
                if (CsManager.GetInstance().user.gem >= 5)
                {
                    float ads_s = CsManager.GetInstance().user.ads_pat_time;
                    ads_s = ads_s + (30 * 60);

                    if (ads_s <= (1000 * 60))
                    {
                        CsManager.GetInstance().Get_pat_time();
                        CsManager.GetInstance().Use_gem(5);
                        save();
                    }
                }
                else
                {
                    gem_open();
                }
                break;
            case 5:
                if (CsManager.GetInstance().user.gem >= CsManager.GetInstance().user.pat_list[0].Price)
                {
                    CsManager.GetInstance().Use_gem(CsManager.GetInstance().user.pat_list[0].Price);
                    pat_buy(0);
                }
                else
                {
                    gem_open();
                }
                break;
            case 6:
                if (CsManager.GetInstance().user.gem >= CsManager.GetInstance().user.pat_list[1].Price)
                {
                    CsManager.GetInstance().Use_gem(CsManager.GetInstance().user.pat_list[1].Price);
                    pat_buy(1);
                }
                else
                {
                    gem_open();
                }
                break;
            case 7:
                if (CsManager.GetInstance().user.gem >= CsManager.GetInstance().user.pat_list[2].Price)
                {
                    CsManager.GetInstance().Use_gem(CsManager.GetInstance().user.pat_list[2].Price);
                    pat_buy(2);
                }
                else
                {
                    gem_open();
                }
                break;
            case 8:
                if (CsManager.GetInstance().user.gem >= CsManager.GetInstance().user.pat_list[3].Price)
                {
                    CsManager.GetInstance().Use_gem(CsManager.GetInstance().user.pat_list[3].Price);
                    pat_buy(3);
                }
                else
                {
                    gem_open();
                }
                break;
            case 9:
                
                // An accessory's cost comes from the next level's row, opion_price + 1, in the
                // matching AccessoryN_Gem column.
                tempIndex = (int)CsManager.GetInstance().user.opion_price[0] + 1;
                if (CsManager.GetInstance().user.gem >= CsManager.GetInstance().accessory_List.accessory[tempIndex].Accessory1_Gem)
                {
                    CsManager.GetInstance().Use_gem(CsManager.GetInstance().accessory_List.accessory[tempIndex].Accessory1_Gem);
                    accessory_buy(0);
                }
                else
                {
                    gem_open();
                }
                break;
            case 10:
                tempIndex = (int)CsManager.GetInstance().user.opion_price[1] + 1;
                if (CsManager.GetInstance().user.gem >= CsManager.GetInstance().accessory_List.accessory[tempIndex].Accessory2_Gem)
                {
                    CsManager.GetInstance().Use_gem(CsManager.GetInstance().accessory_List.accessory[tempIndex].Accessory2_Gem);
                    accessory_buy(1);
                }
                else
                {
                    gem_open();
                }
                break;
            case 11:
                tempIndex = (int)CsManager.GetInstance().user.opion_price[2] + 1;
                if (CsManager.GetInstance().user.gem >= CsManager.GetInstance().accessory_List.accessory[tempIndex].Accessory3_Gem)
                {
                    CsManager.GetInstance().Use_gem(CsManager.GetInstance().accessory_List.accessory[tempIndex].Accessory3_Gem);
                    accessory_buy(2);
                }
                else
                {
                    gem_open();
                }
                break;
            case 12:
                tempIndex = (int)CsManager.GetInstance().user.opion_price[3] + 1;
                if (CsManager.GetInstance().user.gem >= CsManager.GetInstance().accessory_List.accessory[tempIndex].Accessory4_Gem)
                {
                    CsManager.GetInstance().Use_gem(CsManager.GetInstance().accessory_List.accessory[tempIndex].Accessory4_Gem);
                    accessory_buy(3);
                }
                else
                {
                    gem_open();
                }
                break;
            case 13:
                tempIndex = (int)CsManager.GetInstance().user.opion_price[4] + 1;
                if (CsManager.GetInstance().user.gem >= CsManager.GetInstance().accessory_List.accessory[tempIndex].Accessory5_Gem)
                {
                    CsManager.GetInstance().Use_gem(CsManager.GetInstance().accessory_List.accessory[tempIndex].Accessory5_Gem);
                    accessory_buy(4);
                }
                else
                {
                    gem_open();
                }
                break;
            case 14:
                if (CsManager.GetInstance().user.gem >= CsManager.GetInstance().user.pat_list[4].Price)
                {
                    CsManager.GetInstance().Use_gem(CsManager.GetInstance().user.pat_list[4].Price);
                    pat_buy(4);
                }
                else
                {
                    gem_open();
                }
                break;
            case 15:
                if (CsManager.GetInstance().user.gem >= CsManager.GetInstance().user.pat_list[5].Price)
                {
                    CsManager.GetInstance().Use_gem(CsManager.GetInstance().user.pat_list[5].Price);
                    pat_buy(5);
                }
                else
                {
                    gem_open();
                }
                break;
        }
        // Always clears the selection and closes the dialog, whatever happened.
        _item_index = 0;
        notice_touch.SetActive(false);
        item_notice.SetActive(false);
    }

    /// <summary>
    /// Raises one accessory level, refreshes its row, recomputes pet cooldowns because slots 1 to 4
    /// shorten them, and saves.
    /// </summary>
    void accessory_buy(int index) {
        CsManager.GetInstance().user.opion_price[index]++;
        accessory_text();
        pat_coolTime_Setting();
        save();
    }

    /// <summary>
    /// Buttons stay enabled below level 20. The price shown is the next row's gem cost, while the
    /// effect text uses the current row; at level 20 the price reads MAX, so the table needs rows 0
    /// to 20.
    /// </summary>
    void accessory_text() {

        for (int i = 0; i < accessory_lv.Length; i++ ) {
            accessory_lv[i].text    = "Lv " + CsManager.GetInstance().user.opion_price[i].ToString();
            if (CsManager.GetInstance().user.opion_price[i] < 20)
            {
                accessory_button[i].enabled = true;
            }
            else {
                accessory_button[i].enabled = false;
            }
        }

        int index1 = (int)CsManager.GetInstance().user.opion_price[0];
        if (index1 != 20)
        {
            accessory_gem[0].text = CsManager.GetInstance().accessory_List.accessory[index1 + 1].Accessory1_Gem.ToString();
            accessory_content[0].text = "몬스터 처치 골드량 " + CsManager.GetInstance().accessory_List.accessory[index1].Accessory1_Time + "% 증가";
        }
        else {
            accessory_gem[0].text = "MAX";
            accessory_content[0].text = "몬스터 처치 골드량 " + CsManager.GetInstance().accessory_List.accessory[index1].Accessory1_Time + "% 증가";
        }

        int index2 = (int)CsManager.GetInstance().user.opion_price[1];

        if (index2 != 20)
        {
            accessory_gem[1].text = CsManager.GetInstance().accessory_List.accessory[index2 + 1].Accessory2_Gem.ToString();
            accessory_content[1].text = "고양이 스킬 쿨타임 " + CsManager.GetInstance().accessory_List.accessory[index2].Accessory2_Time + "초 감소";
        }
        else
        {
            accessory_gem[1].text = "MAX";
            accessory_content[1].text = "고양이 스킬 쿨타임 " + CsManager.GetInstance().accessory_List.accessory[index2].Accessory2_Time + "초 감소";
        }

        int index3 = (int)CsManager.GetInstance().user.opion_price[2];
        if (index3 != 20)
        {
            accessory_gem[2].text = CsManager.GetInstance().accessory_List.accessory[index3 + 1].Accessory3_Gem.ToString();
            accessory_content[2].text = "코기 스킬 쿨타임 " + CsManager.GetInstance().accessory_List.accessory[index3].Accessory3_Time + "초 감소";
        }
        else
        {
            accessory_gem[2].text = "MAX";
            accessory_content[2].text = "코기 스킬 쿨타임 " + CsManager.GetInstance().accessory_List.accessory[index3].Accessory3_Time + "초 감소";
        }

        int index4 = (int)CsManager.GetInstance().user.opion_price[3];
        if (index4 != 20)
        {
            accessory_gem[3].text = CsManager.GetInstance().accessory_List.accessory[index4 + 1].Accessory4_Gem.ToString();
            accessory_content[3].text = "아기새 스킬 쿨타임 " + CsManager.GetInstance().accessory_List.accessory[index4].Accessory4_Time + "초 감소";
        }
        else
        {
            accessory_gem[3].text = "MAX";
            accessory_content[3].text = "아기새 스킬 쿨타임 " + CsManager.GetInstance().accessory_List.accessory[index4].Accessory4_Time + "초 감소";
        }

        int index5 = (int)CsManager.GetInstance().user.opion_price[4];
        if (index5 != 20)
        {
            accessory_gem[4].text = CsManager.GetInstance().accessory_List.accessory[index5 + 1].Accessory5_Gem.ToString();
            accessory_content[4].text = "나비 스킬 쿨타임 " + CsManager.GetInstance().accessory_List.accessory[index5].Accessory5_Time + "초 감소";
        }
        else
        {
            accessory_gem[4].text = "MAX";
            accessory_content[4].text = "나비 스킬 쿨타임 " + CsManager.GetInstance().accessory_List.accessory[index5].Accessory5_Time + "초 감소";
        }
    }

    /// <summary>
    /// Sets the cooldown of each of pets 0 to 3 to its base minus its accessory's cut, using
    /// opion_price[1] for pet 0 through opion_price[4] for pet 3. Example: base 3 with a 0.5 cut
    /// gives 2.5. opion_price[0] is the gold accessory and plays no part here.
    /// </summary>
    void pat_coolTime_Setting() {


        //고양이
        int index1 = (int)CsManager.GetInstance().user.opion_price[1];
        CsManager.GetInstance().user.pat_list[0].CoolTime_max = 3;
        CsManager.GetInstance().user.pat_list[0].CoolTime_max -= CsManager.GetInstance().accessory_List.accessory[index1].Accessory2_Time;
        //코기
        int index2 = (int)CsManager.GetInstance().user.opion_price[2];
        CsManager.GetInstance().user.pat_list[1].CoolTime_max = 15;
        CsManager.GetInstance().user.pat_list[1].CoolTime_max -= CsManager.GetInstance().accessory_List.accessory[index2].Accessory3_Time;
        //아기새
        int index3 = (int)CsManager.GetInstance().user.opion_price[3];
        CsManager.GetInstance().user.pat_list[2].CoolTime_max = 5;
        CsManager.GetInstance().user.pat_list[2].CoolTime_max -= CsManager.GetInstance().accessory_List.accessory[index3].Accessory4_Time;
        //나비
        int index4 = (int)CsManager.GetInstance().user.opion_price[4];
        CsManager.GetInstance().user.pat_list[3].CoolTime_max = 7;
        CsManager.GetInstance().user.pat_list[3].CoolTime_max -= CsManager.GetInstance().accessory_List.accessory[index4].Accessory5_Time;
    }

    /// <summary>
    /// Adds one level to a pet, which buys it when it is at 0, shows it, recomputes its stats,
    /// refreshes the shop row and buttons, then saves. Pet 5 feeds into total_d, so the leaderboard
    /// value is sent again.
    /// </summary>
    void pat_buy(int type) {
        
        pat[type].gameObject.SetActive(true);
        CsManager.GetInstance().user.pat_list[type].Level++;
        pat_Ability();
        pat_text_setting();
        pat_button_setting();
        save();
        if (type == 5) {
            total_d();
        }

    }

    /// <summary>
    /// Upgrades an armor slot with return points, paying the cost from the next level's row of
    /// return_list; if the points fall short, nothing happens.
    /// </summary>
    public void armor(int i) {

        CsManager.GetInstance().sf_btn();

        int _i      = i;
        int aLevel = CsManager.GetInstance().user.armor_list[_i].Armor_level+1;
        ulong point = CsManager.GetInstance().return_list._return[aLevel].Number;

        if (CsManager.GetInstance().user.return_Point >= point)
        {
            CsManager.GetInstance().user.return_Point -= point;
            CsManager.GetInstance().user.armor_list[_i].Armor_level++;
            total_d();
            armor_setting();
            armor_text();
        }
        else
        {

        }
    }


    /// <summary>
    /// Copies each slot's table value for its level into sub_option: slot 0 raises return points, 1
    /// attack, 2 crit damage and 3 crit chance, which is how the damage and return formulas read
    /// them.
    /// </summary>
    void armor_setting() {

        int aLevel = 0;

        aLevel = CsManager.GetInstance().user.armor_list[0].Armor_level;
        CsManager.GetInstance().user.armor_list[0].option = CsManager.GetInstance().return_list._return[aLevel].Armor1;
        CsManager.GetInstance().user.sub_option[0]        = CsManager.GetInstance().user.armor_list[0].option;
        aLevel = CsManager.GetInstance().user.armor_list[1].Armor_level;
        CsManager.GetInstance().user.armor_list[1].option = CsManager.GetInstance().return_list._return[aLevel].Armor2;
        CsManager.GetInstance().user.sub_option[1]        = CsManager.GetInstance().user.armor_list[1].option;
        aLevel = CsManager.GetInstance().user.armor_list[2].Armor_level;
        CsManager.GetInstance().user.armor_list[2].option = CsManager.GetInstance().return_list._return[aLevel].Armor3;
        CsManager.GetInstance().user.sub_option[2]        = CsManager.GetInstance().user.armor_list[2].option;
        aLevel = CsManager.GetInstance().user.armor_list[3].Armor_level;
        CsManager.GetInstance().user.armor_list[3].option = CsManager.GetInstance().return_list._return[aLevel].Armor4;
        CsManager.GetInstance().user.sub_option[3]        = CsManager.GetInstance().user.armor_list[3].option;
    }

    /// <summary>
    /// Refreshes the four armor rows. A slot at the last return_list row reads MAX; otherwise the
    /// next cost shows, and the button and icon turn on only when return points cover it, which
    /// overrides the setting made just before.
    /// </summary>
    void armor_text()
    {
        armor_Text[0].text = "회군포인트 획득량 " + CsManager.GetInstance().user.sub_option[0].ToString() + "% 증가";
        armor_Text[1].text = "공격력 " + CsManager.GetInstance().user.sub_option[1].ToString() + "% 증가";
        armor_Text[2].text = "치명타피해 " + CsManager.GetInstance().user.sub_option[2].ToString() + "% 증가";
        armor_Text[3].text = "치명타확률 " + CsManager.GetInstance().user.sub_option[3].ToString() + "% 증가";
        for (int i = 0; i < 4; i++)
        {
            armor_Lv_Text[i].text = "Lv." + CsManager.GetInstance().user.armor_list[i].Armor_level;
            int a = CsManager.GetInstance().user.armor_list[i].Armor_level;
            bool is_max = a == CsManager.GetInstance().return_list._return.Count - 1;
            if (is_max)
            {
                armor_point_Text[i].text = "MAX";
                armor_button[i].enabled = false;
            }
            else
            {
                armor_point_Text[i].text = unit_change(CsManager.GetInstance().return_list._return[a + 1].Number);
                armor_button[i].enabled = true;
            }
            // is_max is tested first, so row a + 1 is never read past the end of the table.
            if (!is_max && CsManager.GetInstance().user.return_Point >= CsManager.GetInstance().return_list._return[a + 1].Number)
            {
                armor_img[i].color = new Color(1, 1, 1);
                armor_button[i].enabled = true;
            }
            else
            {
                armor_img[i].color = new Color(0.4f, 0.4f, 0.4f);
                armor_button[i].enabled = false;
            }
        }
    }

    /// <summary>
    /// Cancels the item dialog without buying anything.
    /// </summary>
    public void no_item() {
        CsManager.GetInstance().sf_panelopen();
        _item_index = 0;
        notice_touch.SetActive(false);
        item_notice.SetActive(false);
        open_notice = null;
    }

    public void gem_open()
    {
        CsManager.GetInstance().sf_panelopen();
        gem_notice.SetActive(true);
        notice_touch.SetActive(true);
        open_notice = gem_notice;
    }

    public void gem_yes()
    {
        CsManager.GetInstance().sf_btn();
        gem_notice.SetActive(false);
        notice_touch.SetActive(false);
        open_notice = null;
    }

    public void weaponChange()
    {
        player.Change();
        touchChange();
    }

    /// <summary>
    /// Buys one enhancement level with gold, up to the cap of 1050. The cost, the new damage and
    /// the weapon tier all come from the row of the level before the increase, and damage is that
    /// row's Damage plus 10.
    /// </summary>
    public void Player_enchant()
    {

        CsManager.GetInstance().sf_btn();
        int p_level = CsManager.GetInstance().user.level;

        if (p_level != 1050)
        {
            ulong player_gold = 0;

            player_gold = CsManager.GetInstance().damage_list.damage[p_level].Gold;
            
            if (CsManager.GetInstance().user.gold >= player_gold)
            {
                CsManager.GetInstance().user.gold -= player_gold;
                CsManager.GetInstance().user.level ++;
                // Example: at level 5, row 5's cost is paid, level becomes 6, and a row 5 Damage
                // of 90 sets damage to 100.
                CsManager.GetInstance().user.damage = 10 + CsManager.GetInstance().damage_list.damage[p_level].Damage;

                CsManager.GetInstance().user.weapon_level = CsManager.GetInstance().damage_list.damage[p_level].Level;
                total_d();
                enchantChange();
                enchant_gold();
                save();
            }
            else
            {
            }
        }
        
    }

    /// <summary>
    /// Swaps the weapon shown only when the new tier's part or index differs from the equipped one,
    /// then redraws it through weaponChange.
    /// </summary>
    void enchantChange()
    {
        int player_weapon = CsManager.GetInstance().user.weapon_level;
        string weapon_part = CsManager.GetInstance().user.weapon_part;
        string change_part = CsManager.GetInstance().weapon_list.weapon[player_weapon].Weapon_part;

        int weapon_index = CsManager.GetInstance().user.weapon_index;
        int change_index = CsManager.GetInstance().weapon_list.weapon[player_weapon].Weapon_index;

        if (weapon_part == change_part)
        {
            if (weapon_index != change_index)
            {
                CsManager.GetInstance().user.weapon_part = change_part;
                CsManager.GetInstance().user.weapon_index = change_index;
                CsManager.GetInstance().user.now_weapon_level = player_weapon;
                weaponChange();
            }
        }
        else
        {
            CsManager.GetInstance().user.weapon_part = change_part;
            CsManager.GetInstance().user.weapon_index = change_index;
            CsManager.GetInstance().user.now_weapon_level = player_weapon;
            weaponChange();
        }
    }

    /// <summary>
    /// Puts the current weapon's sprite on the tap target at 2.3 times its sprite rect size.
    /// Example: a 40 by 60 sprite is drawn at 92 by 138.
    /// </summary>
    void touchChange()
    {
        int player_weapon = CsManager.GetInstance().user.now_weapon_level;
        Touch_image.sprite = CsManager.GetInstance().weapon_img[player_weapon];
        Touch_image.rectTransform.sizeDelta = new Vector2(CsManager.GetInstance().weapon_img[player_weapon].rect.width * 2.3f, CsManager.GetInstance().weapon_img[player_weapon].rect.height * 2.3f);
    }

    /// <summary>
    /// Labels the cost of reaching the next level, read from the current level's row; at 1050 it
    /// shows MAX LEVEL.
    /// </summary>
    void enchant_gold()
    {
        int p_level = CsManager.GetInstance().user.level;
        if (p_level != 1050)
        {
            ulong p_gold = 0;
            p_gold = CsManager.GetInstance().damage_list.damage[p_level].Gold;

            enchant_text.text = (p_level + 1) + "레벨 강화비용 : " + unit_change(p_gold);
        }
        else
        {
            enchant_text.text = "MAX LEVEL";
        }
    }

    /// <summary>
    /// Loads the dungeon scene without blocking; dungeon_use starts it only after the server
    /// replies go.
    /// </summary>
    IEnumerator dungeon_start()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync("Dungeon");
        yield return async;
    }

    /// <summary>
    /// Remembers which avatar was picked and shows its name for confirmation.
    /// </summary>
    public void avatar_buy_pop(int index)
    {
        _avatar_index = index;
        CsManager.GetInstance().sf_panelopen();
        avatar_title.text = CsManager.GetInstance().avatar_List.avatar[_avatar_index].Avatar_name;
        avatar_notice.SetActive(true);
        open_notice = avatar_notice;
        notice_touch.SetActive(true);
    }

    /// <summary>
    /// Buys the selected avatar if avatar_coin covers its price, applying its bonus at once and
    /// sending total_d again. Otherwise the buy dialog closes and the thread notice opens.
    /// </summary>
    public void avatar_buy_ok()
    {
        if (CsManager.GetInstance().user.avatar_coin >= CsManager.GetInstance().avatar_List.avatar[_avatar_index].Avatar_Coin)
        {

            CsManager.GetInstance().user.avatar_level = _avatar_index;
            CsManager.GetInstance().user.avatar_coin -= CsManager.GetInstance().avatar_List.avatar[_avatar_index].Avatar_Coin;


            CsManager.GetInstance().avatar_option = CsManager.GetInstance().avatar_List.avatar[_avatar_index].Avatr_Ability;
            total_d();
            avatar_view.allItemReset();
            save();
            avatar_buy_no();
        }
        else
        {
            avatar_buy_no();
            thread_notice_open();
        }
    }

    /// <summary>
    /// Sets avatar 5 and its bonus without spending avatar_coin, then refreshes the avatar list and
    /// saves.
    /// </summary>
    public void avatar_5_buy() {
        CsManager.GetInstance().user.avatar_level = 5;
        CsManager.GetInstance().avatar_option = CsManager.GetInstance().avatar_List.avatar[5].Avatr_Ability;
        avatar_view.allItemReset();
        save();
    }

    public void avatar_buy_no()
    {

        open_notice.SetActive(false);
        notice_touch.SetActive(false);
        _avatar_index = 0;
        open_notice = null;
    }

    void thread_notice_open() {
        open_notice = thread_notice;
        open_notice.SetActive(true);
        notice_touch.SetActive(true);
    }

    public void thread_notice_ok() {

        open_notice.SetActive(false);
        notice_touch.SetActive(false);
        open_notice = null;
    }

    public void dungeon_chack()
    {
        StartCoroutine("dungeon_request");
    }

    /// <summary>
    /// Asks the server how many dungeon entries the signed-in user has left. The request is checked
    /// once per frame and dropped after ten seconds of deltaTime; a timeout or an error shows the
    /// error alert. A good reply must be a plain integer, which int.Parse turns into dungeon_count.
    /// </summary>
    IEnumerator dungeon_request()
    {
        loading.SetActive(true);
        notice_touch.SetActive(true);

        string uniqueID = Social.localUser.id;
        string urlJson = "http://203.0.113.10/game_w/game_w_bp.php";

        WWWForm form = new WWWForm();
        form.AddField("select", "basement_prison");
        form.AddField("id", uniqueID);

        WWW www = new WWW(urlJson, form);

        float wwwTime = 0f;
        while (!www.isDone)
        {
            if (wwwTime < 10.0f)
            {
                wwwTime += Time.deltaTime;
            }
            else
            {
                saveload_end(2);
                loading.SetActive(false);
                www.Dispose();
                www = null;
                Resources.UnloadUnusedAssets();
                GC.Collect();

                yield break;
            }
            yield return true;
        }

        if (www.error != null)
        {
            loading.SetActive(false);
            saveload_end(2);
            www.Dispose();
            www = null;
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }
        else
        {
            loading.SetActive(false);
            // The raw reply text is also shown as the entry count in the prompt.
            dungeon_count = int.Parse(www.text);
            dungeon_text.text = "지하 던전에 입장하시겠습니까?" + "\n<size=28>" + "[입장횟수 : " + www.text + "]" + "</size>";
            dungeon_notice_open();
            www.Dispose();
            www = null;
            Resources.UnloadUnusedAssets();
            GC.Collect();

            CsManager.GetInstance().sf_panelopen();
        }
    }

    /// <summary>
    /// With zero entries, dungeon_im is shown in place of dungeon_po.
    /// </summary>
    void dungeon_notice_open()
    {
        open_notice = dungeon_notice;

        if (dungeon_count == 0)
        {
            dungeon_po.SetActive(false);
            dungeon_im.SetActive(true);
        }
        else
        {
            dungeon_po.SetActive(true);
            dungeon_im.SetActive(false);
        }

        open_notice.SetActive(true);
    }

    public void dungeon_admission()
    {

        // Entry is requested only when the last count was not zero.
        if (dungeon_count != 0)
        {
            StartCoroutine("dungeon_use");
        }
    }

    /// <summary>
    /// Asks the server to use one entry. The exact reply go loads the dungeon scene, and any other
    /// reply shows the error alert.
    /// </summary>
    IEnumerator dungeon_use()
    {
        loading.SetActive(true);
        string uniqueID = Social.localUser.id;
        string urlJson = "http://203.0.113.10/game_w/game_w_bp.php";

        WWWForm form = new WWWForm();
        form.AddField("select", "basement_prison_use");
        form.AddField("id", uniqueID);

        WWW www = new WWW(urlJson, form);

        float wwwTime = 0f;
        while (!www.isDone)
        {
            if (wwwTime < 10.0f)
            {
                wwwTime += Time.deltaTime;
            }
            else
            {
                saveload_end(2);
                loading.SetActive(false);
                www.Dispose();
                www = null;
                Resources.UnloadUnusedAssets();
                GC.Collect();

                yield break;
            }
            yield return true;
        }

        if (www.error != null)
        {
            loading.SetActive(false);
            saveload_end(2);
            www.Dispose();
            www = null;
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }
        else
        {
            if (www.text == "go")
            {
                www.Dispose();
                www = null;
                Resources.UnloadUnusedAssets();
                GC.Collect();
                StartCoroutine("dungeon_start");
            }
            else {
                saveload_end(2);
            }
        }
    }

    /// <summary>
    /// Closes the current dialog. If it was the ad reward notice, user.ads_time is set to 900 (30
    /// times 30). open_notice must not be null.
    /// </summary>
    public void backButton()
    {
        CsManager.GetInstance().sf_btn();
        if (open_notice == get_Ads_notice) {
            CsManager.GetInstance().user.ads_time = 30 * 30;
        }
        

        open_notice.SetActive(false);
        notice_touch.SetActive(false);
        open_notice = null;
    }

    /// <summary>
    /// Shows the buff time left in whole minutes, with at least two digits. Example: 1799 seconds
    /// shows 29; exactly 999 minutes reads MAX.
    /// </summary>
    void buff_text_setting(int i, int total)
    {
        Buff_Text[i].gameObject.SetActive(true);        
        int t = total;
        int ta = t / 60;
        string sb = string.Format("{0:D2}분", ta);

        if (ta == 999)
        {
            Buff_Text[i].text = "MAX";
        }
        else {
            Buff_Text[i].text = sb;
        }


    }

    /// <summary>
    /// Pauses the game with timeScale 0 and blocks input, then tries each ad network in turn: Unity
    /// Ads, then AdColony, then Vungle. If none has an ad, Ad_end reports it.
    /// </summary>
    public void OnBtnUnityAds()
    {
        Time.timeScale = 0f;
        CsManager.GetInstance().sf_btn();
        Ads_touch.SetActive(true);
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", _ShowOpt);
        }
        else {
            AdColony_Play();
        }
    }

    /// <summary>
    /// Reward for a finished ad from any network. It grants 5 to 50 gems, since the int Range
    /// leaves out 51, plus 30 more minutes of move buff if that stays within 1000 minutes. It also
    /// restores timeScale and shows the reward notice.
    /// </summary>
    void Ad_result()
    {
        CsManager.GetInstance().sf_panelopen();
        ulong tempGem = (ulong)UnityEngine.Random.Range(5, 51);
        CsManager.GetInstance().user.gem += tempGem;
        Time.timeScale = 1f;
        Ads_touch.SetActive(false);

        get_Ads_Text.text = "보석 " + tempGem.ToString() + "개 획득!!!" + "\n이동속도 30분 증가!!!";
        notice_touch.SetActive(true);
        get_Ads_notice.SetActive(true);
        float ads_s = CsManager.GetInstance().user.ads_move_time;
        ads_s = ads_s + (30 * 60);

        if (ads_s <= (1000 * 60))
        {
            CsManager.GetInstance().Get_move_time();
            save();
        }
        open_notice = get_Ads_notice;
        save();
    }


    /// <summary>
    /// No network had an ad: resumes time, lifts the input block and shows the no-ad notice.
    /// </summary>
    void Ad_end()
    {
        CsManager.GetInstance().sf_panelopen();
        Time.timeScale = 1;
        Ads_touch.SetActive(false);
        notice_touch.SetActive(true);
        ads_end_notice.SetActive(true);
        open_notice = ads_end_notice;
    }


    /// <summary>
    /// The ad was skipped or failed: resumes time and shows the failure notice without any reward.
    /// </summary>
    void Ad_fail()
    {
        CsManager.GetInstance().sf_panelopen();
        Time.timeScale = 1;
        Ads_touch.SetActive(false);
        notice_touch.SetActive(true);

        ads_fail_notice.SetActive(true);
        open_notice = ads_fail_notice;
    }

    public void Ad_end_ok()
    {
        CsManager.GetInstance().sf_btn();
        notice_touch.SetActive(false);
        open_notice.SetActive(false);
        open_notice = null;
    }

    public void Ad_Ok()
    {
        CsManager.GetInstance().sf_btn();
        notice_touch.SetActive(false);
        get_Ads_notice.SetActive(false);
        open_notice = null;
    }

    void OnAdsShowResultCallBack(ShowResult result)
    {
        // Finished grants the reward, while Skipped and Failed both count as failure.
        switch (result)
        {
            case ShowResult.Finished:
                Ad_result();
                break;
            case ShowResult.Skipped:
                Ad_fail();
                break;
            case ShowResult.Failed:
                Ad_fail();
                break;
        }
    }

    void AdColony_Play()
    {
        if (AdColony.IsVideoAvailable(CsManager.GetInstance().AdColony_zone_id))
        {
            AdColony.ShowVideoAd(CsManager.GetInstance().AdColony_zone_id);
        }
        else {
            Vungle_Play();
        }
    }


    void OnVideoStarted()
    {
    //비디오 시작후
    }

    /// <summary>
    /// AdColony reports whether the ad was actually shown, and only a shown ad is rewarded.
    /// </summary>
    void OnVideoFinished(bool ad_shown)
    {
    //비디오 종료후
        if (ad_shown)
        {
            Ad_result();
        }
        else {
            Ad_fail();
        }
    }

    void Vungle_Play() {
        if (Vungle.isAdvertAvailable())
        {
            Vungle.playAd(false, string.Empty, 6);
        }
        else {
            Ad_end();
        }
        
    }

    /// <summary>
    /// Kept in a field so OnDestroy can remove this same delegate from Vungle's static event, which
    /// would otherwise still hold this destroyed manager.
    /// </summary>
    Action<AdFinishedEventArgs> vungleFinished;

    /// <summary>
    /// Subscribes to Vungle's events; only the finished handler acts, rewarding a completed view
    /// and treating anything else as failure.
    /// </summary>
    void initializeEventHandlers()
    {
        Vungle.onAdStartedEvent += () =>
        {
            
        };

        Vungle.onAdFinishedEvent += vungleFinished = (args) =>
        {
            if (args.IsCompletedView)
            {
                Ad_result();
            }
            else
            {
                Ad_fail();
            }
        };

        // This lambda should be a no-op
        Vungle.adPlayableEvent += (adPlayable) => {
            
        };

        Vungle.onLogEvent += (log) => {
            
        };
    }

    void OnDestroy()
    {
        Vungle.onAdFinishedEvent -= vungleFinished;
    }

    //유니티 인앱 구매 함수
    public void inapp_gem100()
    {
        // Shows the loading screen, then asks the Purchaser to buy the consumable by product id;
        // each inapp_ method follows this pattern.
        CsManager.GetInstance().sf_btn();
        loading.SetActive(true);
        puh.BuyConsumable(gem100);
    }

    public void inapp_gem300()
    {
        CsManager.GetInstance().sf_btn();
        loading.SetActive(true);
        puh.BuyConsumable(gem300);
    }

    public void inapp_gem1000()
    {
        CsManager.GetInstance().sf_btn();
        loading.SetActive(true);
        puh.BuyConsumable(gem1000);
    }

    public void inapp_gem2000()
    {
        CsManager.GetInstance().sf_btn();
        loading.SetActive(true);
        puh.BuyConsumable(gem2000);
    }

    public void inapp_gem3000()
    {
        CsManager.GetInstance().sf_btn();
        loading.SetActive(true);
        puh.BuyConsumable(gem3000);
    }

    public void inapp_gem7500()
    {
        CsManager.GetInstance().sf_btn();
        loading.SetActive(true);
        puh.BuyConsumable(gem7500);
    }

    public void inapp_gem15000()
    {
        CsManager.GetInstance().sf_btn();
        loading.SetActive(true);
        puh.BuyConsumable(gem15000);
    }

    public void inapp_avatar_5() {
        CsManager.GetInstance().sf_btn();
        loading.SetActive(true);
        puh.BuyConsumable(avatar_5);

    }

    /// <summary>
    /// Every save in this class writes the user record through CsManager.
    /// </summary>
    void save() {
        CsManager.GetInstance().userInfo_save();
    }


    public void showLeaderboardUI()
    {
        CsManager.GetInstance().sf_btn();
        CsManager.GetInstance().showLeaderboardUI();
    }

    public void save_open()
    {
        CsManager.GetInstance().sf_panelopen();
        save_notice.SetActive(true);
    }

    public void save_close()
    {
        CsManager.GetInstance().sf_btn();
        save_notice.SetActive(false);
    }

    /// <summary>
    /// Cloud save needs a signed-in Google account; without one the error alert appears and nothing
    /// is saved.
    /// </summary>
    public void save_yes()
    {
        CsManager.GetInstance().sf_btn();
        if (CsManager.GetInstance().Google_login == false)
        {
            saveload_end(2);
            save_close();
            return;
        }

        //저장
        CsManager.GetInstance().SaveToCloud();
        //팝업받기
        save_close();
    }

    public void load_open()
    {
        CsManager.GetInstance().sf_panelopen();
        load_notice.SetActive(true);
    }

    public void load_close()
    {
        CsManager.GetInstance().sf_btn();
        load_notice.SetActive(false);
    }

    /// <summary>
    /// Cloud load has the same sign-in check as save_yes.
    /// </summary>
    public void load_yes()
    {
        CsManager.GetInstance().sf_btn();
        if (CsManager.GetInstance().Google_login == false)
        {
            saveload_end(2);
            load_close();
            return;
        }
        CsManager.GetInstance().LoadFromCloud();
        load_close();
       
    }

    /// <summary>
    /// Shared alert for save, load and network results: 0 saved, 1 loaded, anything else the login
    /// or connection message. It also hides the loading screen.
    /// </summary>
    public void saveload_end(int b)
    {
        CsManager.GetInstance().sf_panelopen();
        loading.SetActive(false);
        notice_touch.SetActive(true);
        saveload_alarm.SetActive(true);

        saveload_value = b;

        if (saveload_value == 0)
        {
            saveload_text.text = "데이터를 저장되었습니다.";
        }
        else if (saveload_value == 1)
        {
            saveload_text.text = "데이터를 불러왔습니다.";
        }
        else
        {
            saveload_text.text = "구글로그인 혹은 인터넷연결을 확인해주세요.";
        }
    }

    public void saveload_yes()
    {
        CsManager.GetInstance().sf_btn();
        // After a load, the Splash scene is reloaded; any other result just closes the alert.
        if (saveload_value == 1) {
            StartCoroutine("re_start");
        }
        notice_touch.SetActive(false);
        saveload_alarm.SetActive(false);
    }

    IEnumerator re_start()
    {
        loading.SetActive(true);
        AsyncOperation async = SceneManager.LoadSceneAsync("Splash");
        yield return async;
    }

    // 코드발급
    public void coupon_open()
    {
        // Fills the input with a placeholder prompt each time the dialog opens.
        CsManager.GetInstance().sf_panelopen();
        coupon_notice.SetActive(true);
        cp_input.text = "이 곳에 입력해주세요.";
    }

    /// <summary>
    /// Needs a signed-in account, then sends the text in coupon_text when it is not empty.
    /// </summary>
    public void coupon_use()
    {
        CsManager.GetInstance().sf_btn();

        if (CsManager.GetInstance().Google_login == false)
        {
            saveload_end(2);
            coupon_notice.SetActive(false);
            return;
        }


        if (coupon_text.text.Length != 0) {
            StartCoroutine("coupon_chk", coupon_text.text);
        }
    }

    /// <summary>
    /// Redeems a coupon on the server with the same ten-second polling timeout as the dungeon
    /// requests. The replies no coupon and use coupon show messages. Any other reply is read as
    /// JSON whose first element lists integer rewards, gold at index 0 and gems at 1, so it needs
    /// at least two entries.
    /// </summary>
    IEnumerator coupon_chk(string cp) {

        coupon_notice.SetActive(false);
        loading.SetActive(true);

        string uniqueID = Social.localUser.id;
        string urlJson = "http://203.0.113.10/game_w/game_w.php";

        WWWForm form = new WWWForm();
        form.AddField("select", "coupon_chk");
        form.AddField("id", uniqueID);
        form.AddField("coupon", cp);


        WWW www = new WWW(urlJson, form);

        float wwwTime = 0f;
        while (!www.isDone)
        {
            if (wwwTime < 10.0f)
            {
                wwwTime += Time.deltaTime;
            }
            else
            {
                saveload_end(2);
                loading.SetActive(false);
                www.Dispose();
                www = null;
                Resources.UnloadUnusedAssets();
                GC.Collect();
                yield break;
            }
            yield return true;
        }

        if (www.error != null)
        {
            saveload_end(2);
            loading.SetActive(false);
            www.Dispose();
            www = null;
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }
        else
        {

            if (www.text == "no coupon")
            {
                coupon_text_alarm.text = "없는 쿠폰입니다.";
            }
            else if (www.text == "use coupon")
            {
                coupon_text_alarm.text = "사용하신 쿠폰입니다.";
            }
            else
            {
                // The list is cleared first, so values from an earlier coupon cannot carry over.
                coupon_list.Clear();
                coupon_text_alarm.text = string.Empty;

                JSONNode N = JSON.Parse(www.text);
                for(int i = 0; i < N[0].Count; i ++)
                {
                    coupon_list.Add(int.Parse(N[0][i]));
                }

                // A zero amount is left out of the message and not added.
                if (coupon_list[0] != 0) {
                    coupon_text_alarm.text += coupon_list[0].ToString("#,##0") + " 골드\n";
                    CsManager.GetInstance().user.gold += (ulong)coupon_list[0];
                }

                if (coupon_list[1] != 0)
                {
                    coupon_text_alarm.text += coupon_list[1].ToString("#,##0") + " 보석\n";
                    CsManager.GetInstance().user.gem += (ulong)coupon_list[1];
                }

                coupon_text_alarm.text += "을(를) 획득했습니다.";

                www.Dispose();
                www = null;
                Resources.UnloadUnusedAssets();
                GC.Collect();
            }

            // Every reply that is not an error ends with the coupon alert showing its message.
            CsManager.GetInstance().sf_panelopen();
            loading.SetActive(false);
            coupon_alarm.SetActive(true);
        }

    }


    public void coupon_notice_close() {
        CsManager.GetInstance().sf_btn();
        coupon_notice.SetActive(false);
    }

    public void coupon_alarm_close() {
        CsManager.GetInstance().sf_btn();
        coupon_alarm.SetActive(false);
    }
}
