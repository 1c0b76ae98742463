/*
 * One cell of the weapon list. view_setting copies slot v's part, index and level from the weapon
 * list into this cell and into the attached CsWeapon, which does the actual equip when pressed. A
 * weapon counts as unlocked when its level is at or below user.weapon_level. Otherwise the button
 * is disabled, and the art and frame are dimmed to 70% grey with the lock sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class CsView_Weapon : MonoBehaviour {
    public int index;
    public Sprite lock_img;
    public Image weapon_image;
    public Button weapon_button;
    public Image weapon_button_image;
    public CsGameManager cgm;
    public CsWeapon csw;

    public int weapon_level;
    public string weapon_part;
    public int weapon_index;
    public void view_setting(int v)
    {
        index = v;
        weapon_part = CsManager.GetInstance().weapon_list.weapon[index].Weapon_part;
        weapon_index = CsManager.GetInstance().weapon_list.weapon[index].Weapon_index;
        // A weapon's level is its Index in the list. CsWeapon uses the same value as its
        // enchant_level requirement.
        weapon_level = CsManager.GetInstance().weapon_list.weapon[index].Index;
        csw.enchant_level = weapon_level;
        csw.weapon_part = weapon_part;
        csw.weapon_index = weapon_index;
        if(weapon_level<=CsManager.GetInstance().user.weapon_level)
        {
            weapon_button.enabled = true;
            weapon_image.color = new Color(1.0f, 1.0f, 1.0f);
            weapon_button_image.color = new Color(1.0f, 1.0f, 1.0f);
            weapon_image.sprite = cgm.weapon_image[index];
            weapon_image.rectTransform.sizeDelta = new Vector2(cgm.weapon_image[index].rect.width * 0.7f, cgm.weapon_image[index].rect.height * 0.7f);
            
        }
        else
        {
            weapon_button.enabled = false;
            weapon_image.color = new Color(0.7f, 0.7f, 0.7f);
            weapon_button_image.color = new Color(0.7f, 0.7f, 0.7f);
            weapon_image.sprite = lock_img;
            weapon_image.rectTransform.sizeDelta = new Vector2(lock_img.rect.width * 0.7f, lock_img.rect.height * 0.7f);
            
        }
    }
}
