/*
 * The start: it does the engine's part for this game. It registers a builder for each scene, which
 * makes the scene's objects and fills its scripts' public fields (objects are named after the field
 * or the class that holds them), starts the game server's stand-in, loads the Splash scene and runs
 * the commands typed on standard input, one a line (see README.md).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Starts the game, then feeds each line of standard input to Command until a quit is requested
    /// or input ends. The quit flag is tested before ReadLine, so no further line is read once the
    /// game has asked to quit. A null from ReadLine marks end of input and ends the loop.
    /// </summary>
    public static void Main()
    {
        Game.Start();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
            Game.Command(line, Console.Out);
    }
}

/// <summary>
/// Builds each scene's objects when the scene loads and runs the typed commands against them. The
/// made and popups registries link the builders, Fill, Wired, Buttons and Show together by object
/// name.
/// </summary>
public static class Game
{
    // GameObject fields that start shown; all other popups and panels start hidden.
    static readonly string[] shown = { "open_notice", "player_object", "road", "background", "pat_button", "panel[0]", "Splash[0]" };

    // Which popup or panel holds a field's objects, so that they show with it.
    static readonly Dictionary<string, string> holder = Pairs(@"saveload_text:saveload_alarm item_name_text:item_notice
        dungeon_text:dungeon_notice dungeon_po:dungeon_notice dungeon_im:dungeon_notice return_notice_text:return_notice
        return_notcie_button:return_notice avatar_title:avatar_notice get_Ads_Text:get_Ads_notice googld_text:Menu
        notice_img:open_notice coupon_text:coupon_notice cp_input:coupon_notice coupon_text_alarm:coupon_alarm
        enchant_text:panel[0] enchant_button:panel[0] enchant_image:panel[0] Info_text:panel[1] armor_Text:panel[2]
        armor_Lv_Text:panel[2] armor_point_Text:panel[2] armor_button:panel[2] armor_img:panel[2] Pat_Level_Text:panel[3]
        Pat_skill_Text:panel[3] Pat_price_Text:panel[3] Pat_advice_Text:panel[3] Pat_panel_btn:panel[3]
        accessory_lv:panel[5] accessory_content:panel[5] accessory_gem:panel[5] accessory_button:panel[5] tread_text:tread_button");

    // The button that the scene wires to a method: a field's button (of an array, the click's value
    // picks it; itme_buy's are picked in Wired), or one made in a popup and named after the method.
    static readonly Dictionary<string, string> wired = Pairs(@"Player_enchant:enchant_button armor:armor_button[]
        Pat_button:pat_button[] _evolution:return_notcie_button itme_buy:Pat_panel_btn[] GameStart:Splash[1]
        buy_itme:item_notice no_item:item_notice avatar_buy_ok:avatar_notice avatar_buy_no:avatar_notice
        coupon_use:coupon_notice dungeon_admission:dungeon_notice save_yes:save_notice load_yes:load_notice
        saveload_yes:saveload_alarm ApplicationQuit_exit:exit_notice exit_close:exit_notice exit_yes:exit_notice exit_no:exit_notice");

    /// <summary>
    /// A null separator array splits on any whitespace, so the pairs can span lines. Each pair
    /// splits at ':', and ToDictionary throws if a key appears twice.
    /// </summary>
    static Dictionary<string, string> Pairs(string text)
    {
        return text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(':')).ToDictionary(p => p[0], p => p[1]);
    }

    /// <summary>
    /// Holds the latest object made under each name, so a later Make with the same name replaces
    /// the entry, as with "contentRect". Entries from earlier scenes stay, and lookups therefore
    /// also test the object, since a destroyed Unity object tests false.
    /// </summary>
    static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
    /// <summary>
    /// Holds every GameObject-field element that Element made, in order of making. Show drops the
    /// destroyed ones before listing those shown.
    /// </summary>
    static readonly List<GameObject> popups = new List<GameObject>();

    /// <summary>Starts the game server's stand-in unless GAME_SERVER names a server, and loads Splash.</summary>
    public static void Start()
    {
        // GAME_SERVER is set to a new local GameServer's url only when the variable is unset or
        // empty.
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER")))
            Environment.SetEnvironmentVariable("GAME_SERVER", new GameServer().url);
        // The builders must be registered before the load. The frame after LoadSceneAsync runs the
        // load, so Splash's objects exist before the first command.
        SceneManager.Register("Splash", SplashScene);
        SceneManager.Register("Main", MainScene);
        SceneManager.Register("Dungeon", DungeonScene);
        SceneManager.Register("avatar_test", AvatarTestScene);
        SceneManager.LoadSceneAsync("Splash");
        Engine.Frame();
    }

    /// <summary>
    /// The line is echoed with a "&gt; " prefix and split on single spaces after trimming, so
    /// doubled spaces yield empty words. Most commands end with one frame. wait, show, an empty
    /// line and an unknown command return before that frame.
    /// </summary>
    public static void Command(string line, TextWriter output)
    {
        output.WriteLine("> " + line);
        string[] word = line.Trim().Split(' ');
        try
        {
            switch (word[0])
            {
                case "wait":
                    // Runs the engine for the given number of seconds, for example "wait 1.5".
                    Engine.Run(float.Parse(word[1]));
                    return;
                case "click":
                    // The form is click object method [int]. With an int, only a one-parameter
                    // method matches, and the int is passed to it.
                    Click(word[1], word[2], word.Length > 3 ? int.Parse(word[3]) : (int?)null, output);
                    break;
                case "tap":
                    // The tap hits the first collider tagged Touch, which only the Main and
                    // Dungeon builders make. In other scenes First throws, and the catch reports
                    // "no such object".
                    Input.Tap(Object.FindObjectsOfType<Collider>().First(c => c.tag == "Touch").transform.position);
                    break;
                case "key":
                    // Keys other than escape are ignored, but the frame below still runs.
                    if (word[1] == "escape") Input.Press(KeyCode.Escape);
                    break;
                case "type":
                    // Every word after the field name is joined with single spaces into the text
                    // of the first InputField whose path matches.
                    Object.FindObjectsOfType<InputField>().First(f => Named(f, word[1])).text = string.Join(" ", word.Skip(2));
                    break;
                case "drag":
                    // Picks a named script that has a contentRect field and moves its content by
                    // dx and dy. For example, "drag ScrollRect_weapon -200 0" shifts the content
                    // 200 to the left.
                    var view = Object.FindObjectsOfType<MonoBehaviour>().First(b => Named(b, word[1]) && b.GetType().GetField("contentRect") != null);
                    ((RectTransform)view.GetType().GetField("contentRect").GetValue(view)).localPosition += new Vector3(float.Parse(word[2]), float.Parse(word[3]), 0);
                    break;
                case "show":
                    Show(output);
                    return;
                case "scene":
                    SceneManager.LoadSceneAsync(word[1]);
                    Engine.Frame();
                    break;
                // A blank line trims and splits to a single empty word, so it returns here without
                // running a frame.
                case "":
                    return;
                default:
                    output.WriteLine("unknown command; see README.md");
                    return;
            }
            // This frame runs the scripts' updates, so the command's effect is visible to the next
            // show.
            Engine.Frame();
        }
        catch (Exception e) when (e is InvalidOperationException || e is IndexOutOfRangeException || e is FormatException)
        {
            output.WriteLine("no such object, method or value: " + line);
        }
    }

    /// <summary>
    /// Builds the path as the names from the root down, joined by '/', for example
    /// "CsGameManager/panel[0]".
    /// </summary>
    static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

    /// <summary>
    /// Matches the whole path or only whole trailing segments. "panel[0]" matches
    /// "CsGameManager/panel[0]", but "button" does not match "pat_button".
    /// </summary>
    static bool Named(Component c, string name) { string p = Path(c.transform); return p == name || p.EndsWith("/" + name); }

    /// <summary>
    /// Calls the method as its button would: the button wired to it, else one on the object; a
    /// disabled or hidden button takes no click.
    /// </summary>
    static void Click(string name, string method, int? value, TextWriter output)
    {
        // Scripts are tried in FindObjectsOfType order. A method matches by name and parameter
        // count alone, and the first script that has a match takes the click.
        foreach (var script in Object.FindObjectsOfType<MonoBehaviour>().Where(b => Named(b, name)))
        {
            MethodInfo m = script.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (value == null ? 0 : 1));
            if (m == null) continue;
            GameObject wire = Wired(method, value);
            Button button = (wire ? wire : script.gameObject).GetComponent<Button>();
            // Only a wired button is checked for being hidden. activeInHierarchy is false when the
            // button or any parent is inactive, such as a button inside a hidden popup.
            if (wire && !wire.activeInHierarchy)
            {
                output.WriteLine("the button is hidden");
                return;
            }
            // With no Button at all, the click goes through unchecked.
            if (button != null && !button.enabled)
            {
                output.WriteLine("the button is disabled");
                return;
            }
            // Invoke wraps exceptions thrown by the game method. They are printed here, and
            // Command still runs its frame.
            try { m.Invoke(script, value == null ? null : new object[] { value.Value }); }
            catch (TargetInvocationException e) { output.WriteLine("Exception: " + e.InnerException); }
            return;
        }
        // No named script has the method, so the caller reports "no such object, method or value".
        throw new InvalidOperationException();
    }

    /// <summary>
    /// Returns null when the method has no entry in wired or when the chosen object was never made
    /// or has been destroyed.
    /// </summary>
    static GameObject Wired(string method, int? value)
    {
        if (!wired.TryGetValue(method, out string name)) return null;
        // Values 5-8, 14 and 15 pick Pat_panel_btn by their position in that list, so 14 gives
        // Pat_panel_btn[4]. Values 9-13 pick accessory_button[value-9], so 11 gives
        // accessory_button[2]. Any other value gives an empty name, which matches nothing in made.
        if (method == "itme_buy") // the pets' buttons for 5-8, 14 and 15, the accessories' for 9-13
        {
            int pet = Array.IndexOf(new[] { 5, 6, 7, 8, 14, 15 }, value ?? 0);
            name = pet >= 0 ? name : value >= 9 && value <= 13 ? "accessory_button[]" : "";
            value = pet >= 0 ? pet : value - 9;
        }
        name = name.Replace("[]", "[" + value + "]");
        // A field object without a Button is a popup, so the button that Buttons made for the
        // method is used instead. For example, buy_itme leads to item_notice, which is a plain
        // GameObject, and then to the "buy_itme" button under it.
        if (made.TryGetValue(name, out var field) && field && field.GetComponent<Button>() == null) name = method;
        return made.TryGetValue(name, out var go) && go ? go : null;
    }

    static void Show(TextWriter output)
    {
        output.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        // Destroyed objects test false, so popups left from earlier scenes are removed here.
        popups.RemoveAll(p => !p);
        output.WriteLine("shown: " + string.Join(", ", popups.Where(p => p.activeInHierarchy).Select(p => p.name)));
        foreach (var text in Object.FindObjectsOfType<Text>())
            output.WriteLine(Path(text.transform) + ": " + text.text.Replace("\n", " / "));
        foreach (var image in Object.FindObjectsOfType<Image>().Where(i => i.sprite != null))
            output.WriteLine(Path(image.transform) + ": [image " + (image.sprite.name ?? image.sprite.rect.width + "x" + image.sprite.rect.height) + "]");
        foreach (var c in Object.FindObjectsOfType<DevCharacter>())
            output.WriteLine(Path(c.transform) + ": " + c.look + "; animation " + (c.GetComponent<Animator>()?.state ?? c.animation));
    }

    // Builders: each makes one scene's objects.

    static void SplashScene()
    {
        var manager = Add<CsManager>("CsManager");
        Fill(manager, 0);
        // Fill only fills null fields, so the sprite it made is dropped here, and the field starts
        // unset as it would before the download.
        manager.notice_img = null; // downloaded at start-up
        Fill(Add<SplashManager>("SplashManager"), 0);
        // Buttons runs after Fill because it places buttons only under popups that already exist.
        Buttons();
    }

    static void MainScene()
    {
        var cgm = Add<CsGameManager>("CsGameManager");
        // player_object and enemy_form are set before Fill. Fill skips fields that are already
        // set, so it makes no second object for them.
        cgm.player = Player(cgm, null);
        cgm.player_object = cgm.player.gameObject;
        cgm.pat = Pets(cgm, null);
        cgm.enemy_form = Make("enemy_form").transform;
        for (int i = 0; i < 20; i++)
            Enemy("enemy_" + i, cgm.enemy_form).type = i == 19 ? 1 : 0;
        cgm.gem_hud_form = Pool("gem_hud_form", 5);
        Pools(cgm);
        cgm.puh = Add<Purchaser>("Purchaser");
        cgm.puh.cgm = cgm;
        Touch();
        // Five buffs means Buff_Image and Buff_Text each get five elements.
        Fill(cgm, 5);
        // Through holder, both cp_input and coupon_text sit under coupon_notice, and the input
        // field shows its text through coupon_text.
        cgm.cp_input.textComponent = cgm.coupon_text;
        cgm.pat_buttonobject = PetButtons(cgm.pat_button, cgm.pat_buttonobject);
        Buttons();

        // The prefabs holder is made inactive, so the item templates under it stay hidden.
        var prefabs = Make("prefabs", null, false).transform;
        var avatar = Add<CsView_Avatar>("avatar_item", prefabs);
        avatar.cgm = cgm;
        // avatar_button is set before Fill, so Fill leaves it alone and makes no separate object
        // for it.
        avatar.avatar_button = avatar.gameObject.AddComponent<Button>();
        Fill(avatar, 0);
        cgm.avatar_view = View<VerticalScrollView>("ScrollRect_avatar", made["panel[4]"].transform, avatar, new Vector2(600, 200));
        // One entry per avatar sprite; Count gives avatar_image six, so the array has six entries.
        cgm.avatar_view.value = new string[cgm.avatar_image.Length];

        var weapon = Add<CsView_Weapon>("weapon_item", prefabs);
        weapon.cgm = cgm;
        weapon.csw = weapon.gameObject.AddComponent<CsWeapon>();
        weapon.csw.cgm = cgm;
        weapon.weapon_button_image = weapon.gameObject.AddComponent<Image>();
        weapon.weapon_button = weapon.gameObject.AddComponent<Button>();
        Fill(weapon, 0);
        View<HorizontalScrollView>("ScrollRect_weapon", made["panel[0]"].transform, weapon, new Vector2(600, 100))
            .testList = new string[cgm.weapon_image.Length];
    }

    static void DungeonScene()
    {
        var cdm = Add<CsDungeonManager>("CsDungeonManager");
        cdm.player = Player(null, cdm);
        cdm.player_object = cdm.player.gameObject;
        cdm.pat = Pets(null, cdm);
        cdm.die_enemy = Enemy("die_enemy", null);
        // die_enemy gets an hpmax of 100, which CsEnemy's Start copies into hp. Fill then runs
        // with four buffs.
        cdm.die_enemy.hpmax = 100;
        Pools(cdm);
        Touch();
        Fill(cdm, 4);
        cdm.pat_buttonobject = PetButtons(cdm.pat_button, cdm.pat_buttonobject);
        Buttons();
    }

    static void AvatarTestScene()
    {
        var test = Add<avatar_test>("avatar_test");
        // This scene holds only a DevCharacter for the avatar_test script.
        test.character = test.gameObject.AddComponent<DevCharacter>();
    }

    // The parts that the builders share.

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // SetParent with false keeps local values. A null parent leaves the object at the root.
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        // This replaces any earlier entry under the same name.
        made[name] = go;
        return go;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Gives an array field's length by its name. Fields starting with "armor" get 4 and those
    /// starting with "accessory" get 5, matching UserInfo's four armors and the five accessories.
    /// Everything else gets 6, so pat_button gets 6.
    /// </summary>
    static int Count(string field, int buffs)
    {
        switch (field)
        {
            case "panel": return 6;
            case "patBuff": return 2;
            case "Info_text": return 14;
            case "Splash": return 3;
            case "tip_text": return 2;
            case "avatar_image": return 6;
            case "weapon_image": case "weapon_img": return Resources.Load<TextAsset>("weapon_list").text.Split("<weapon ").Length - 1;
            case "Buff_Image": case "Buff_Text": return buffs;
        }
        return field.StartsWith("armor") ? 4 : field.StartsWith("accessory") ? 5 : 6;
    }

    /// <summary>
    /// Fills each unset public field of a script that holds objects, sprites or clips, but for other
    /// scripts, which the builders link: popups and panels first, so that what they hold goes in them.
    /// </summary>
    static void Fill(MonoBehaviour script, int buffs)
    {
        // Takes only public instance fields declared on the script's own class that are still
        // null; value-type fields are never null, so they drop out. GameObject fields are ordered
        // first so that holders exist before their contents. OrderBy is stable, so the rest keep
        // reflection order.
        var fields = script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
            .Where(f => f.GetValue(script) == null)
            .OrderBy(f => f.FieldType == typeof(GameObject) || f.FieldType == typeof(GameObject[]) ? 0 : 1).ToList();
        foreach (var f in fields)
        {
            Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            // MonoBehaviour fields are left for the builders to link. Fields that are not Unity
            // objects, such as strings or lists, stay as they are.
            if (typeof(MonoBehaviour).IsAssignableFrom(type) || !(typeof(Object).IsAssignableFrom(type))) continue;
            // The holder is used if it has been made and is not destroyed. Otherwise the element
            // goes under the script's object, for example enchant_text goes under panel[0].
            Transform parent = holder.TryGetValue(f.Name, out var p) && made.TryGetValue(p, out var h) && h ? h.transform : script.transform;
            if (!f.FieldType.IsArray)
            {
                f.SetValue(script, Element(type, f.Name, parent));
                continue;
            }
            var array = Array.CreateInstance(type, Count(f.Name, buffs));
            // Elements are named field[i], for example panel[0] to panel[5].
            for (int i = 0; i < array.Length; i++) array.SetValue(Element(type, f.Name + "[" + i + "]", parent), i);
            f.SetValue(script, array);
        }
    }

    static object Element(Type type, string name, Transform parent)
    {
        if (type == typeof(Sprite))
        {
            // The sprite is a blank 64x64 texture with its pivot at the corner and 100 pixels per
            // unit. It is named after the element so that Show prints it.
            var sprite = Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 64, 64), new Vector2(0, 0), 100);
            sprite.name = name;
            return sprite;
        }
        if (type == typeof(AudioClip)) return new AudioClip();
        // Objects behind component fields are always active. A GameObject field's object starts
        // hidden unless its full name or its base name is listed in shown.
        bool active = type != typeof(GameObject) || shown.Contains(name) || shown.Contains(name.Split('[')[0]);
        var go = Make(name, parent, active);
        if (type == typeof(GameObject))
        {
            popups.Add(go);
            return go;
        }
        if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
        // Buttons and input fields get an Image as well.
        if (typeof(Selectable).IsAssignableFrom(type)) go.AddComponent<Image>();
        return go.AddComponent(type);
    }

    /// <summary>
    /// One of cgm and cdm is set, matching the scene. The attack state lasts 0.5 seconds, with
    /// events enemy_attack at 0.3 and attack_end at 0.5.
    /// </summary>
    static CsPlayer Player(CsGameManager cgm, CsDungeonManager cdm)
    {
        var player = Add<CsPlayer>("player_object");
        player.transform.position = new Vector3(-0.75f, 0.43f, 0);
        player.cgm = cgm;
        player.cdm = cdm;
        player.character = player.gameObject.AddComponent<DevCharacter>();
        player.anim = player.gameObject.AddComponent<Animator>();
        player.anim.AddState("anim_melee_idle", 1f, true);
        player.anim.AddState("anim_melee_walk", 1f, true);
        player.anim.AddState("anim_melee_attack3", 0.5f, false, (0.3f, "enemy_attack"), (0.5f, "attack_end"));
        return player;
    }

    static CsPat[] Pets(CsGameManager cgm, CsDungeonManager cdm)
    {
        // Makes six hidden pets, indexed 0-5, matching the six entries in UserInfo.pat_list.
        return Enumerable.Range(0, 6).Select(i =>
        {
            var pat = Add<CsPat>("pat[" + i + "]", null, false);
            pat.index = i;
            pat.cgm = cgm;
            pat.cdm = cdm;
            var anim = pat.gameObject.AddComponent<Animator>();
            anim.AddState("idle", 1f, true);
            anim.AddState("attack", 0.5f, false);
            return pat;
        }).ToArray();
    }

    static CsEnemy Enemy(string name, Transform parent)
    {
        var enemy = Add<CsEnemy>(name, parent);
        enemy.spr = enemy.gameObject.AddComponent<SpriteRenderer>();
        var anim = enemy.gameObject.AddComponent<Animator>();
        anim.AddState("idle", 1f, true);
        anim.AddState("damage", 0.2f, false);
        return enemy;
    }

    /// <summary>A form: an object holding hidden pooled texts (GameObjects for the effects).</summary>
    static Transform Pool(string name, int size)
    {
        // The pooled objects start hidden and are named form_i. Effect_form's objects carry no
        // Text.
        var form = Make(name).transform;
        for (int i = 0; i < size; i++)
        {
            var item = Make(name + "_" + i, form, false);
            if (name != "Effect_form") item.AddComponent<Text>();
        }
        return form;
    }

    /// <summary>The pools that both managers have: forms, and the pets' lists of texts.</summary>
    static void Pools(MonoBehaviour manager)
    {
        // The fields are looked up by name, so the manager must declare each of them.
        // gold_hud_form and return_hud_form hold 5 objects; hud_form and Effect_form hold 30.
        foreach (string form in new[] { "hud_form", "gold_hud_form", "return_hud_form", "Effect_form" })
            manager.GetType().GetField(form).SetValue(manager, Pool(form, form == "gold_hud_form" || form == "return_hud_form" ? 5 : 30));
        foreach (string pool in new[] { "pat1_hud_pool", "pat2_hud_pool" })
            manager.GetType().GetField(pool).SetValue(manager, Pool(pool, 5).Cast<Transform>().Select(t => t.GetComponent<Text>()).ToList());
    }

    /// <summary>The pets' buttons, in place of the ones that Fill made for pat_buttonobject.</summary>
    static Button[] PetButtons(GameObject[] buttons, Button[] filled)
    {
        foreach (var button in filled) Object.Destroy(button.gameObject);
        return buttons.Select(button =>
        {
            // Each pat_button object gets an Image, Lock and Image children, and the Button that
            // is returned.
            button.AddComponent<Image>();
            Make("Lock", button.transform);
            Make("Image", button.transform);
            return button.AddComponent<Button>();
        }).ToArray();
    }

    /// <summary>Makes the buttons that the scene's popups hold, each named after its method.</summary>
    static void Buttons()
    {
        // Only entries whose value names a made, living popup get a button; an "[]" name never
        // matches a key in made. exit_yes, for example, gets a button named "exit_yes" under
        // exit_notice.
        foreach (var pair in wired.Where(p => made.TryGetValue(p.Value, out var popup) && popup && popups.Contains(popup)))
            Make(pair.Key, made[pair.Value].transform).AddComponent<Button>();
    }

    static void Touch()
    {
        var touch = Make("Touch");
        // The tap command finds the collider by this tag.
        touch.tag = "Touch";
        touch.AddComponent<Collider>();
    }

    static T View<T>(string name, Transform panel, MonoBehaviour item, Vector2 size) where T : MonoBehaviour
    {
        ((RectTransform)item.transform).sizeDelta = new Vector2(100, 100);
        var view = Add<T>(name, panel);
        ((RectTransform)view.transform).sizeDelta = size;
        var field = typeof(T).GetField("itemPrefab");
        field.SetValue(view, item.gameObject);
        // Making this "contentRect" replaces the made entry, so made keeps only the latest view's
        // content.
        typeof(T).GetField("contentRect").SetValue(view, (RectTransform)Make("contentRect", view.transform).transform);
        return view;
    }
}
