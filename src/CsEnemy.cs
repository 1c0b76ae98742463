/*
 * One enemy: its health, the gold it drops and whether it is a monster (type 0) or the floor's
 * boss (type 1). Enemy_reset fills its health again; Enemy_damage plays its hit reaction.
 */
using UnityEngine;

public class CsEnemy : MonoBehaviour
{
    public long hp;
    public long hpmax;
    public ulong gold;
    public int type;
    public SpriteRenderer spr;

    void Start()
    {
        Enemy_reset();
    }

    public void Enemy_reset()
    {
        hp = hpmax;
    }

    public void Enemy_damage()
    {
        GetComponent<Animator>().SetTrigger("damage");
    }
}
