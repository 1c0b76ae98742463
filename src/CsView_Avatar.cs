/*
 * One cell of the avatar shop. view_setting fills the cell for a slot from the shared user record
 * and the avatar list. button then either equips or buys, depending on the hold flag that
 * view_setting set. Slots up to user.avatar_level are owned and show the avatar art, an equip
 * label and the stat text. Higher slots show a lock image and a coin price, and slot 5 offers an
 * in-app purchase instead. unit_change formats large counts with letter suffixes.
 */
using UnityEngine;
using UnityEngine.UI;

public class CsView_Avatar : MonoBehaviour {
    public int index;
    /// <summary>
    /// True when the slot is owned; it decides whether button equips or buys.
    /// </summary>
    public bool hold;
    public Sprite lock_img;
    public Image avatar_image;
    public Button avatar_button;
    public Text tread_text;
    public GameObject tread_button;
    public Text text;

    public CsGameManager cgm;
    public Text[] tip_text;
    public GameObject buy_obj;
    public void view_setting(int i)
    {
        index = i;
        // Ownership goes by level: avatar_level 2 unlocks slots 0, 1 and 2.
        if(index<=CsManager.GetInstance().user.avatar_level)
        {
            avatar_image.sprite = cgm.avatar_image[index];
            // Owned art is drawn at 80% of the sprite's pixel size, and the lock image at 70%.
            avatar_image.rectTransform.sizeDelta = new Vector2(cgm.avatar_image[index].rect.width * 0.8f, cgm.avatar_image[index].rect.height * 0.8f);
            tread_button.SetActive(false);
            buy_obj.SetActive(false);
            text.gameObject.SetActive(true);
            // The label doubles as state. put_on acts only when the label reads the equip text, so
            // pressing the slot already worn does nothing.
            if(CsManager.GetInstance().user.avatar_index==index)
            {
                text.text = "착용 중";
            }
            else
            {
                text.text = "착용";
            }
            hold = true;
            avatar_button.enabled = true;
            tip_text[0].text = CsManager.GetInstance().avatar_List.avatar[index].Avatar_name;
            tip_text[1].text = "용사공격력 증가 " + CsManager.GetInstance().avatar_List.avatar[index].Avatr_Ability.ToString() + "%\n몬스터 처치시 골드 획득량 "
                + CsManager.GetInstance().avatar_List.avatar[index].Avatr_Ability.ToString() + "%\n회군포인트 획득량 " + CsManager.GetInstance().avatar_List.avatar[index].Avatr_Ability.ToString() + "%";
        }
        else
        {
            avatar_image.sprite = lock_img;
            avatar_image.rectTransform.sizeDelta = new Vector2(lock_img.rect.width * 0.7f, lock_img.rect.height * 0.7f);
            if (index==5)
            {
                buy_obj.SetActive(true);
                tread_button.SetActive(false);
            }
            else
            {
                buy_obj.SetActive(false);
                tread_button.SetActive(true);
            }
            tread_text.text = CsManager.GetInstance().avatar_List.avatar[i].Avatar_Coin.ToString("#,##0");
            text.gameObject.SetActive(false);
            hold = false;
            // Only the next slot, avatar_level+1, can be bought with avatar coins, and only once
            // the balance covers its Avatar_Coin price. Slot 5 stays pressable for the in-app
            // purchase.
            if (index==CsManager.GetInstance().user.avatar_level + 1 && CsManager.GetInstance().user.avatar_coin >= CsManager.GetInstance().avatar_List.avatar[index].Avatar_Coin)
            {
                avatar_button.enabled = true;
            }
            else if(index==5)
            {
                avatar_button.enabled = true;
            }
            else
            {
                avatar_button.enabled = false;
            }
            tip_text[0].text = "????";
            tip_text[1].text = "????";
        }
    }
    public void button()
    {
        if (hold)
        {
            put_on();
        }
        else
        {
            buy();
        }
    }
    void buy()
    {
        // The same test is run again at press time against the current coin balance.
        if (index == CsManager.GetInstance().user.avatar_level + 1 && CsManager.GetInstance().user.avatar_coin >= CsManager.GetInstance().avatar_List.avatar[index].Avatar_Coin)
        {
            cgm.avatar_buy_pop(index);
        }
        else if(index==5)
        {
            cgm.inapp_avatar_5();
        }
        else
        {
            Debug.Log("구매불가능");
        }
    }
    void put_on()
    {
        if(text.text=="착용")
        {        
            CsManager.GetInstance().user.avatar_index = index;
            cgm.player.Change();
            cgm.avatar_view.allItemReset();
        }
    }
    /// <summary>
    /// Shortens a count by powers of a thousand, using the letters A to E. For example, 1,500 gives
    /// 1.5A and 2,000,000 gives 2B, because the # pattern drops a zero decimal. Values below 1,000
    /// come back as the plain number.
    /// </summary>
    public string unit_change(ulong unit)
    {
        if (unit >= 1000000000000000)
        {
            return string.Format("{0:#.#}E", unit / 1000000000000000.0f);
        }
        else if (unit >= 1000000000000)
        {
            return string.Format("{0:#.#}D", unit / 1000000000000.0f);
        }
        else if (unit >= 1000000000)
        {
            return string.Format("{0:#.#}C", unit / 1000000000.0f);
        }
        else if (unit >= 1000000)
        {
            return string.Format("{0:#.#}B", unit / 1000000.0f);
        }
        else if (unit >= 1000)
        {
            return string.Format("{0:#.#}A", unit / 1000.0f);
        }
        return unit.ToString();
    }
}
