using UnityEngine;

/// <summary>
/// Keeps the attacking units on the field, one slot each; a unit's slot number is the no it is
/// given by SetType and later reports to Dead. AllDelete clears the field when the fever starts.
/// </summary>
[System.Serializable]
public class PeopleManage : MonoBehaviour
{
	public BattlePeople people_prefab;
	public int people_max = 32;		// 同時に出せる数

	BattlePeople[] people;

	[System.NonSerialized]
	public static PeopleManage myObj;

	public virtual void Awake()
	{
		myObj = (PeopleManage)gameObject.GetComponent(typeof(PeopleManage));
		people = new BattlePeople[people_max];
	}

	//type(1:兵士 2:騎士 3:僧侶 4:勇者)を出す、空きがなければ出さない
	public static BattlePeople Entry(int type)
	{
		for (int i = 0; i < myObj.people_max; i++)
		{
			if (myObj.people[i] == null)
			{
				myObj.people[i] = (BattlePeople)Instantiate(myObj.people_prefab, Vector3.zero, Quaternion.identity);
				myObj.people[i].gameObject.SetActive(true);
				myObj.people[i].SetType(type, i);
				return myObj.people[i];
			}
		}
		return null;
	}

	//全消去
	public static void AllDelete()
	{
		for (int i = 0; i < myObj.people_max; i++)
		{
			if (myObj.people[i] != null)
				myObj.people[i].ForceDelete();
		}
	}

	//no番が場から消えた
	public static void Dead(int no)
	{
		if (myObj.people[no] != null)
			Destroy(myObj.people[no].gameObject);
		myObj.people[no] = null;
	}
}
