/*
 * Stand-in for the character rig plug-in's DevCharacter, which draws a hero from parts: nothing is
 * drawn. _Set_unit takes the look set in Info and the kind of its main weapon; PlayAnimation keeps
 * the clip that plays.
 */
using Tallelio;
using UnityEngine;

public class DevCharacter : MonoBehaviour
{
    public class CharacterInfo
    {
        public int order;
        public string unit_part = "";
        public int unit_index;
        public string armor_part = "";
        public int armor_index;
        public int armor_color;
        public string main_weapon_part = "";
        public int main_weapon_index;
        public string sub_weapon_part = "";
        public int sub_weapon_index;
    }

    public CharacterInfo Info = new CharacterInfo();
    public PACKAGE_TYPE main_weapon_type;
    /// <summary>The parts that the last _Set_unit applied, and the clip that plays.</summary>
    public string look = "", animation = "";

    public void _Set_unit()
    {
        string weapon = Info.main_weapon_part ?? "";
        main_weapon_type = weapon == "" ? PACKAGE_TYPE.NONE : weapon.Contains("bow") ? PACKAGE_TYPE.WEAPON_BOW
            : weapon.Contains("staff") ? PACKAGE_TYPE.WEAPON_STAFF : PACKAGE_TYPE.WEAPON_MELEE;
        look = string.Format("unit {0} {1}, armor {2} {3}, weapon {4} {5} ({6})", Info.unit_part, Info.unit_index,
            Info.armor_part, Info.armor_index, weapon, Info.main_weapon_index, main_weapon_type);
    }

    public void PlayAnimation(string name, bool loop)
    {
        animation = name;
    }
}
