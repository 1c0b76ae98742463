/*
 * Tests a DevCharacter. Start builds a human-male unit in mithril-a armor. walk switches to the
 * next avatar unit index and rebuilds it, and idle plays the melee idle animation.
 */
using UnityEngine;

public class avatar_test : MonoBehaviour {

	public int index;

	public DevCharacter character;

	void Start () {
		//기본 데이타 셋팅
		character.Info.order = 1;
		character.Info.unit_part = "human-male";
		character.Info.unit_index = 0;
		character.Info.armor_part = "mithril-a";
		character.Info.armor_index = 1;
		character._Set_unit();
	}

	public void walk()
	{
		index ++;
		character.Info.order = 1;
		character.Info.unit_part = "avatar";
		character.Info.unit_index = index;
		character._Set_unit();
	}

	public void idle()
	{
		character.PlayAnimation("anim_melee_idle", false);
	}
}
