/*
 * The game's shared state, made by the Splash scene and kept across scene loads. It holds the saved
 * player record (user), the data tables read by Loadxml, the sound, the leaderboards, the cloud save
 * and the return (_evolution) that starts a player over from floor 1 with its points.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Xml.Serialization;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

/// <summary>
/// One pet's saved state. CsPat reads only Level, which indexes the pet table.
/// </summary>
public class Pat
{
    public int Level;
    public float Ability;
    public ulong Price;
    public float CoolTime;
    public float CoolTime_max;
}

public class Armor
{
    public int Armor_level;
    public float option;
}

/// <summary>
/// The saved player record, written and read as XML. Its initial values are the new-player ones,
/// with damage 10 and stage 1, and _evolution takes its reset values from a fresh instance.
/// </summary>
public class UserInfo
{
    public ulong gold;
    public ulong gem;
    public ulong return_Point;
    public ulong cur_point;
    public long damage = 10;
    public long total_monster;
    public long high_level;
    public long dungeon_monster;
    public int level;
    public int stage = 1;
    public int mon_count;
    public int weapon_level;
    public int now_weapon_level;
    public string weapon_part;
    public int weapon_index;
    public int avatar_index;
    public int avatar_level;
    public int avatar_coin;
    public int audio_setting;
    public float ads_damage_time;
    public float ads_speed_time;
    public float ads_gold_time;
    public float ads_pat_time;
    public float ads_move_time;
    public float ads_time;
    public float[] sub_option = new float[4];
    public ulong[] opion_price = new ulong[4];
    public Pat[] pat_list = { new Pat(), new Pat(), new Pat(), new Pat(), new Pat(), new Pat() };
    public Armor[] armor_list = { new Armor(), new Armor(), new Armor(), new Armor() };
}

public class DamageData
{
    [XmlAttribute] public int Level;
    [XmlAttribute] public ulong Gold;
    [XmlAttribute] public long Damage;
}

public class DamageList
{
    [XmlElement] public List<DamageData> damage;
}

public class StageData
{
    /// <summary>
    /// Each attribute name maps a short XML name onto a field, for example hp onto Monster_HP.
    /// </summary>
    [XmlAttribute("hp")] public long Monster_HP;
    [XmlAttribute("gold")] public ulong Monster_Gold;
    [XmlAttribute("boss_hp")] public long Boss_HP;
    [XmlAttribute("boss_gold")] public ulong Boss_Gold;
    [XmlAttribute("point")] public ulong Return_Point;
}

public class StageList
{
    [XmlElement] public List<StageData> stage;
}

public class PatData
{
    [XmlAttribute] public ulong Pat1_Price, Pat2_Price, Pat3_Price, Pat4_Price, Pat5_Price, Pat6_Price;
    [XmlAttribute] public float Pat1_Ability, Pat2_Ability, Pat3_Ability, Pat4_Ability, Pat5_Ability1, Pat5_Ability2, Pat6_Ability;
}

public class PatList
{
    [XmlElement] public List<PatData> pat;
}

public class AccessoryData
{
    [XmlAttribute] public float Accessory1_Time, Accessory2_Time, Accessory3_Time, Accessory4_Time, Accessory5_Time;
    [XmlAttribute] public ulong Accessory1_Gem, Accessory2_Gem, Accessory3_Gem, Accessory4_Gem, Accessory5_Gem;
}

public class AccessoryList
{
    [XmlElement] public List<AccessoryData> accessory;
}

public class ReturnData
{
    [XmlAttribute] public ulong Number;
    [XmlAttribute] public float Armor1, Armor2, Armor3, Armor4;
}

public class ReturnList
{
    /// <summary>
    /// The XML element "return" is bound to _return, since return is a C# keyword.
    /// </summary>
    [XmlElement("return")] public List<ReturnData> _return;
}

public class AvatarData
{
    [XmlAttribute] public string Avatar_name;
    [XmlAttribute] public float Avatr_Ability;
    [XmlAttribute] public int Avatar_Coin;
}

public class AvatarList
{
    [XmlElement] public List<AvatarData> avatar;
}

public class WeaponData
{
    [XmlAttribute] public int Index;
    [XmlAttribute] public string Weapon_part;
    [XmlAttribute] public int Weapon_index;
}

public class WeaponList
{
    [XmlElement] public List<WeaponData> weapon;
}

public class CsManager : MonoBehaviour
{
    /// <summary>
    /// The first CsManager to wake up becomes the instance. Any later one destroys its own object
    /// in Awake.
    /// </summary>
    static CsManager instance;

    public UserInfo user;
    public DamageList damage_list;
    public StageList stage_list;
    public PatList pat_list;
    public AccessoryList accessory_List;
    public ReturnList return_list;
    public AvatarList avatar_List;
    public WeaponList weapon_list;

    public bool login;
    public bool Google_login;
    public CsGameManager cgm;
    public Sprite notice_img;
    public Sprite[] weapon_img;
    public float avatar_option;
    public string AdColony_zone_id = "ADCOLONY_ZONE_ID";

    // Sound: the background music and the effects.
    public AudioSource bg_source;
    public AudioSource sf_source;
    public AudioClip btn_clip;
    public AudioClip panelopen_clip;

    public static CsManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        // A fresh record stands until userInfo_load or a cloud load replaces it.
        user = new UserInfo();
    }

    /// <summary>
    /// Serializes user as XML into PlayerPrefs under "userInfo". The cloud save and load use the
    /// same key.
    /// </summary>
    public void userInfo_save()
    {
        StringWriter writer = new StringWriter();
        new XmlSerializer(typeof(UserInfo)).Serialize(writer, user);
        PlayerPrefs.SetString("userInfo", writer.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// When nothing has been saved, GetString returns an empty string, and XmlSerializer throws on
    /// empty input, so callers must have saved first.
    /// </summary>
    public void userInfo_load()
    {
        user = (UserInfo)new XmlSerializer(typeof(UserInfo)).Deserialize(new StringReader(PlayerPrefs.GetString("userInfo")));
    }

    /// <summary>
    /// Reads an XML TextAsset from Resources by name and deserializes it into T.
    /// </summary>
    T table<T>(string name)
    {
        TextAsset asset = Resources.Load<TextAsset>(name);
        return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(asset.text));
    }

    public void Loadxml()
    {
        damage_list = table<DamageList>("damage_list");
        stage_list = table<StageList>("stage_list");
        pat_list = table<PatList>("pat_list");
        accessory_List = table<AccessoryList>("accessory_List");
        return_list = table<ReturnList>("return_list");
        avatar_List = table<AvatarList>("avatar_List");
        weapon_list = table<WeaponList>("weapon_list");
        // A weapon_part that is still null means a new player, so the first weapon is given.
        if (user.weapon_part == null)
        {
            first_weapon();
        }
    }

    // A new player holds the weapon table's first weapon.
    void first_weapon()
    {
        // Relies on weapon_list already being loaded, and takes the table's entry 0.
        user.weapon_level = 0;
        user.now_weapon_level = 0;
        user.weapon_part = weapon_list.weapon[0].Weapon_part;
        user.weapon_index = weapon_list.weapon[0].Weapon_index;
    }

    // Sound
    public void bg_play()
    {
        bg_source.Play();
    }

    public void bg_stop()
    {
        bg_source.Stop();
    }

    public void sf_play()
    {
        // Effects are muted and unmuted rather than stopped, so sf_btn and sf_panelopen stay
        // silent while muted.
        sf_source.mute = false;
    }

    public void sf_stop()
    {
        sf_source.mute = true;
    }

    public void sf_btn()
    {
        sf_source.PlayOneShot(btn_clip);
    }

    public void sf_panelopen()
    {
        sf_source.PlayOneShot(panelopen_clip);
    }

    // Gems and buffs; a buff's time is in seconds, as the FixedUpdate countdowns count it.
    public void Use_gem(ulong gem)
    {
        user.gem -= gem;
    }

    public void Get_damage_time()
    {
        // Adds 30 minutes, 1800 seconds, to any remaining time. For example, 600 seconds left
        // becomes 2400.
        user.ads_damage_time += 30 * 60;
    }

    public void Get_speed_time()
    {
        user.ads_speed_time += 30 * 60;
    }

    public void Get_gold_time()
    {
        user.ads_gold_time += 30 * 60;
    }

    public void Get_pat_time()
    {
        user.ads_pat_time += 30 * 60;
    }

    public void Get_move_time()
    {
        user.ads_move_time += 30 * 60;
    }

    // Leaderboards
    public void total_damage_leaderboard_1(long score)
    {
        Social.ReportScore(score, GPGSIds.leaderboard_1, (bool success) => { });
    }

    public void high()
    {
        // Keeps the best stage reached and reports it, not the current stage.
        if (user.stage > user.high_level)
        {
            user.high_level = user.stage;
        }
        Social.ReportScore(user.high_level, GPGSIds.leaderboard_2, (bool success) => { });
    }

    public void total_monster_leaderboard_3()
    {
        Social.ReportScore(user.total_monster, GPGSIds.leaderboard_3, (bool success) => { });
    }

    public void dungeon_count(int count)
    {
        if (count > user.dungeon_monster)
        {
            user.dungeon_monster = count;
        }
        Social.ReportScore(user.dungeon_monster, GPGSIds.leaderboard_4, (bool success) => { });
    }

    public void showLeaderboardUI()
    {
        Social.ShowLeaderboardUI();
    }

    // Cloud save; the result goes to saveload_end: 0 saved, 1 loaded, 2 failed.
    public void SaveToCloud()
    {
        // The local save is written first, so the commit sends the same XML, as UTF-8 bytes.
        userInfo_save();
        cloud_open((game) =>
            PlayGamesPlatform.Instance.SavedGame.CommitUpdate(game, new SavedGameMetadataUpdate(), Encoding.UTF8.GetBytes(PlayerPrefs.GetString("userInfo")),
                (SavedGameRequestStatus status, ISavedGameMetadata saved) => cgm.saveload_end(status == SavedGameRequestStatus.Success ? 0 : 2)));
    }

    public void LoadFromCloud()
    {
        cloud_open((game) =>
            PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(game, (SavedGameRequestStatus status, byte[] data) =>
            {
                // On failure, null or empty data, the record is left untouched and the result is
                // 2.
                if (status != SavedGameRequestStatus.Success || data == null || data.Length == 0)
                {
                    cgm.saveload_end(2);
                    return;
                }
                // Stores the downloaded XML, loads it into user, then saves PlayerPrefs.
                PlayerPrefs.SetString("userInfo", Encoding.UTF8.GetString(data));
                userInfo_load();
                PlayerPrefs.Save();
                cgm.saveload_end(1);
            }));
    }

    void cloud_open(Action<ISavedGameMetadata> opened)
    {
        // Opens the saved game named "userInfo", resolving conflicts by the longest playtime. Any
        // failure to open reports 2.
        PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution("userInfo", DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime, (SavedGameRequestStatus status, ISavedGameMetadata game) =>
            {
                if (status == SavedGameRequestStatus.Success)
                {
                    opened(game);
                }
                else
                {
                    cgm.saveload_end(2);
                }
            });
    }

    // The return: grants the points that return_open shows and starts over from floor 1.
    public void _evolution()
    {
        // Example: cur_point 1000, sub_option[0] 10 and avatar_option 5 give a1 = 1000 * 0.15 =
        // 150 and point = 1150. With rp = 0.2 another 230 is added, so return_Point gains 1380.
        // The casts truncate any fractions.
        double a1 = user.cur_point * ((user.sub_option[0] * 0.01) + (avatar_option * 0.01));
        double rp = cgm.return_percent();
        ulong point = user.cur_point + (ulong)a1;
        if (rp != 0)
        {
            point += (ulong)((user.cur_point + (ulong)a1) * rp);
        }
        user.return_Point += point;

        // Only the fields listed here are reset from a fresh record. Gems, return points, pets,
        // armors and avatar data are kept.
        UserInfo start = new UserInfo();
        user.stage = start.stage;
        user.mon_count = start.mon_count;
        user.cur_point = start.cur_point;
        user.gold = start.gold;
        user.level = start.level;
        user.damage = start.damage;
        first_weapon();
        userInfo_save();
    }

    public void android_Topic()
    {
        // Subscribes this device to the "notice" messaging topic.
        Firebase.Messaging.FirebaseMessaging.Subscribe("notice");
    }
}
