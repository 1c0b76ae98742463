/*
 * Dresses the hero from the user's saved avatar and weapon choices and drives its Animator for
 * walking, attacking and idling. Start and Change write the same look into character.Info and call
 * _Set_unit to apply it, and only Start also picks a walk clip from the weapon type. The attack
 * and walk methods read the ad-boost timers on the shared user record to raise the animation
 * speed. enemy_attack and attack_end forward to whichever of cgm and cdm is set, or to both, so
 * the same component serves either manager.
 */
using UnityEngine;
using Tallelio;

public class CsPlayer : MonoBehaviour
{
    public CsGameManager cgm;
    public CsDungeonManager cdm;
	public DevCharacter character;
    public Animator anim;
    /// <summary>
    /// Copy of user.avatar_index taken at the last dress-up.
    /// </summary>
    int avatar_index;
	// Use this for initialization
	void Start () {
        character.Info.order = 1;
        avatar_index = CsManager.GetInstance().user.avatar_index;
        // Avatar index 0 is the default human male in mithril armor. Any index n above 0 maps to
        // avatar unit n-1 with no armor, so avatar_index 3 selects unit_index 2.
        if(avatar_index==0)
        {
            character.Info.unit_part = "human-male";
            character.Info.unit_index = 0;

            character.Info.armor_part = "mithril-a";
            character.Info.armor_index = 1;
            character.Info.armor_color = 0;
        }
        else
        {
            character.Info.unit_part = "avatar";
            character.Info.unit_index = CsManager.GetInstance().user.avatar_index-1;

            character.Info.armor_part = "";
            character.Info.armor_index = 0;
            
 		}
        character.Info.main_weapon_part = CsManager.GetInstance().user.weapon_part;
		character.Info.main_weapon_index = CsManager.GetInstance().user.weapon_index;
		
		character.Info.sub_weapon_part = "";
		character.Info.sub_weapon_index = 0;
		
		// Called only after every Info field above is set, so the look is applied as a whole. The
		// weapon type switched on below is read after this call.
		character._Set_unit();
		
		switch (character.main_weapon_type) {
		case PACKAGE_TYPE.WEAPON_BOW:
			character.PlayAnimation("anim_bow_walk",false);
			break;
		case PACKAGE_TYPE.WEAPON_STAFF:
			character.PlayAnimation("anim_staff_walk",false);
			break;
		default:
			character.PlayAnimation("anim_melee_walk",false);
			break;
		}
	}
	/// <summary>
	/// Re-dresses the hero by the same rules as Start; the avatar panel calls it after equipping.
	/// Unlike Start, it does not restart the walk clip.
	/// </summary>
	public void Change()
    {
        character.Info.order = 1;
        avatar_index = CsManager.GetInstance().user.avatar_index;
        if (avatar_index == 0)
        {
            character.Info.unit_part = "human-male";
            character.Info.unit_index = 0;

            character.Info.armor_part = "mithril-a";
            character.Info.armor_index = 1;
            character.Info.armor_color = 0;
        }
        else
        {
            character.Info.unit_part = "avatar";
            character.Info.unit_index = CsManager.GetInstance().user.avatar_index-1;

            character.Info.armor_part = "";
            character.Info.armor_index = 0;

        }
        character.Info.main_weapon_part = CsManager.GetInstance().user.weapon_part;
        character.Info.main_weapon_index = CsManager.GetInstance().user.weapon_index;

        character.Info.sub_weapon_part = "";
        character.Info.sub_weapon_index = 0;

        character._Set_unit();
    }
    public void play_Idle()
    {
        anim.SetTrigger("anim_melee_idle");
    }
    public void Play_Attack()
    {
        // The speed is only raised here, never lowered. A boosted attack therefore stays at 4x
        // until Play_Walk sets the speed again.
        if(CsManager.GetInstance().user.ads_speed_time>0)
        {
            anim.speed = 4.0f;
        }
        anim.SetTrigger("anim_melee_attack3");
    }
    public void clicker_attack()
    {
        // Clicker attacks always run at 4x, whatever the ad timer holds.
        anim.speed = 4.0f;
        anim.SetTrigger("anim_melee_attack3");
    }
    public void enemy_attack()
    {
        if (cgm != null)
            cgm.enemy_attack();
        if (cdm != null)
            cdm.enemy_attack();
    }
    public void Play_Walk()
    {
        if (CsManager.GetInstance().user.ads_move_time > 0)
        {
            anim.speed = 2.0f;
        }
        else
            anim.speed = 1.0f;
        // The trigger fires only when base layer 0 is not already in the walk state, so repeated
        // calls do not restart the walk.
        if (!anim.GetCurrentAnimatorStateInfo(0).IsName("anim_melee_walk"))
            anim.SetTrigger("anim_melee_walk");
    }
    public void attack_end()
    {
        if (cgm != null)
            cgm.enemy_attack_end();
        if (cdm != null)
            cdm.enemy_attack_end();
    }
}
