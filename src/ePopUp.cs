/*
 * Pop-up message kinds; MAX comes last and equals the count before it.
 */
using UnityEngine;

public enum ePopUp
{
	COIN_BONUS,
	EXP_BONUS,
	FALL_OFF,
	LEVEL_UP,
	POWER_OF_CYCLONE,
	POWER_OF_EARTH,
	POWER_OF_LIGHTNING,
	POWER_OF_SEA,
	PRIZE_BONUS,
	PRIZE_GET,
	PRIZE_GIFT,
	MEDAL_UP,
	POWER_OB_COIN,
	MAX
};
