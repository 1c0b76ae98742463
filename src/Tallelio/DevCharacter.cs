/*
 * Shared enums and callback types for character rigs. They cover the body parts that can be drawn,
 * the package kinds that a unit, armor or weapon comes from, and the display options. Also here
 * are a listener for hit and attack-move animation moments and a per-character callback shape.
 */
using UnityEngine;
using Tallelio;

namespace Tallelio
{
public enum CHARACTER_PART
{
	ARM_MAIN, ARM_SUB,
	BODY, EYE,
	GLOVE_MAIN, GLOVE_SUB,
	FACE,
	HELM, NECK,
	LEG_0, LEG_1,
	
	/// <summary>
	/// The last entry gives the number of parts.
	/// </summary>
	_COUNT
}

public enum PACKAGE_TYPE
{
	NONE,
	UNIT, ARMOR,
	WEAPON_BOW, WEAPON_STAFF, WEAPON_MELEE, WEAPON_ARROW, WEAPON_SHIELD,
	WING
}

public enum SHOW_OPTION
{
	NONE,
	SHOW_HAIR,
	HIDE_FACE,
}

public interface IAnimEventListener
{
	// 캐릭터 공격하는 순간 호출 됨.
	void OnAnimation_Hitting( int _index );

	// 캐릭터 공격하며 움직이는 순간 호출 됨.
	void OnAnimation_AttackMove();
}

public delegate void func_character( DevCharacter _character, int _depth, bool _random );
}
