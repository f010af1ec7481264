/*
 * Enumerations naming the item tables and the seven prize pieces.
 */
using UnityEngine;

public enum eItemTbl
{	Item1,
	Item2,
	Prize,
};

public enum ePrize
{	Helmet,
	Bracelet,
	Armor,
	Shield,
	Sword,
	Hammer,
	Boots,
};
