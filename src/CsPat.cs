/*
 * One pet (0 cat, 1 corgi, 2 bird, 3 butterfly, 4 unicorn, 5 bee). Attack plays its attack and
 * applies its skill through whichever manager is set. ability and ability2 are what the pet's next
 * level adds, from the pet table, as the shop shows it.
 */
using UnityEngine;

public class CsPat : MonoBehaviour
{
    public int index;
    public CsGameManager cgm;
    public CsDungeonManager cdm;

    public float ability
    {
        get { return next_gain(false); }
    }

    public float ability2
    {
        get { return next_gain(true); }
    }

    public void Attack()
    {
        GetComponent<Animator>().SetTrigger("attack");
        if (cgm != null)
            cgm.Pat_attack(index);
        if (cdm != null)
            cdm.Pat_attack(index);
    }

    float next_gain(bool second)
    {
        int level = CsManager.GetInstance().user.pat_list[index].Level;
        PatData now = CsManager.GetInstance().pat_list.pat[level];
        PatData next = CsManager.GetInstance().pat_list.pat[level + 1];
        return value(next, second) - value(now, second);
    }

    float value(PatData p, bool second)
    {
        switch (index)
        {
            case 0: return p.Pat1_Ability;
            case 1: return p.Pat2_Ability;
            case 2: return p.Pat3_Ability;
            case 3: return p.Pat4_Ability;
            case 4: return second ? p.Pat5_Ability2 : p.Pat5_Ability1;
            default: return p.Pat6_Ability;
        }
    }
}
