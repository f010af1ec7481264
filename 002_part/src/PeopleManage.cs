using UnityEngine;

/// <summary>
/// Keeps the attacking units on the field, one slot each; a unit's slot number is the no it is
/// given by SetType and later reports to Dead. While a god is on the field and not yet beaten, every
/// medal won sends one soldier at it; AllDelete clears the field when the fever starts.
/// </summary>
[System.Serializable]
public class PeopleManage : MonoBehaviour
{
	public BattlePeople people_prefab;
	public int people_max = 32;		// 同時に出せる数

	BattlePeople[] people;
	int medal_cnt;					// 前フレームまでに獲得したメダル数

	[System.NonSerialized]
	public static PeopleManage myObj;

	public virtual void Awake()
	{
		myObj = (PeopleManage)gameObject.GetComponent(typeof(PeopleManage));
		people = new BattlePeople[people_max];
	}

	public virtual void Start()
	{
		medal_cnt = Score.GetAddMedalNum();
	}

	public virtual void Update()
	{
		int get = Score.GetAddMedalNum() - medal_cnt;
		medal_cnt = Score.GetAddMedalNum();
		// Only while waiting on a living god (battle state 1); medals won at other times send no one.
		if (BattleManage.ChkFeverTime() != 0 || BattleManage.CheckDead() != 0)
			return;
		for (int i = 0; i < get; i++)
			Entry(1);
	}

	//兵を出す、空きがなければ出さない
	void Entry(int type)
	{
		for (int i = 0; i < people_max; i++)
		{
			if (people[i] == null)
			{
				people[i] = (BattlePeople)Instantiate(people_prefab, Vector3.zero, Quaternion.identity);
				people[i].gameObject.SetActive(true);
				people[i].SetType(type, i);
				return;
			}
		}
	}

	//全消去
	public static void AllDelete()
	{
		for (int i = 0; i < myObj.people_max; i++)
		{
			if (myObj.people[i] != null)
				myObj.people[i].FourceDelete();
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
