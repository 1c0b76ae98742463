/*
 * Equips the weapon that a CsView_Weapon cell loaded into it. If user.level is at least
 * enchant_level, it writes the part, index and level to the user record and calls
 * cgm.weaponChange; otherwise it does nothing.
 */
using UnityEngine;

public class CsWeapon : MonoBehaviour
{
    public CsGameManager cgm;
    public int enchant_level;
    public string weapon_part;
    public int weapon_index;
    public void Change()
    {
        if(CsManager.GetInstance().user.level>=enchant_level)
        {
            CsManager.GetInstance().user.weapon_part = weapon_part;
            CsManager.GetInstance().user.weapon_index = weapon_index;
            CsManager.GetInstance().user.now_weapon_level = enchant_level;
            cgm.weaponChange();
        }
    }

}
