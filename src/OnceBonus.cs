/*
 * On a fresh game (StateSystem.save_flg of 0) places a one-time set of items on the field: one
 * random prize, the two exp objects and three medal objects. Each placement asks GetSpace for a
 * free slot, marks it in setontbl so later placements cannot reuse it, converts the slot to a
 * position through GetTblPos, and turns the object with Rot. Placement order is prize, then exp,
 * then medals, so each later item picks from the slots that are still free. Six of the setnum
 * slots are taken.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class OnceBonus : MonoBehaviour
{
    /// <summary>
    /// Holds only the object placed most recently; each placement overwrites it.
    /// </summary>
    Transform placed;

    public Transform exp1;
    public Transform exp2;
    public Transform medal1;
    public Transform medal2;

    /// <summary>
    /// Number of slots in use; each position table below holds eight x,z pairs.
    /// </summary>
    public int setnum = 7;

    /// <summary>
    /// One flag per slot, 1 once an item sits there.
    /// </summary>
    int[] setontbl;

    float[] setpostbl = new float[] {-1,-0.1f,
							1.12f,-0.2f,
							-1,1.37f,
							1,1.46f,
							-1.25f,2.6f,					//1
							0.9f,2.8f ,					//2
							-1.25f,3.89f,           //3
							1.35f,4.1f
							};
    float[] setpostbl_1 = new float[] {-1,-0.1f,
							1.42f,-0.25f,
							-1,1.37f,
							1,1.44f ,
							-1.25f,2.6f,					//1
							0.9f,2.95f ,					//2
							-1.25f,3.89f,           //3
							1.35f,4.1f
							};
    float[] setpostbl_2 = new float[] {-1.2f,-0.25f ,
							0.8f,-0.65f,
							-0.87f,1.47f,
							1.55f,1.76f,
							-1.25f,2.75f,					//1
							0.95f,2.6f,					//2
							-1f,3.42f,           //3
							1.15f,3.87f
							};
    /// <summary>
    /// Each table is a list of x,z pairs, two floats per slot; slot 3 here gives x 0.77, z 1.46.
    /// </summary>
    float[] setpostbl_3 = new float[] {-1.45f,-0.56f ,
							1.02f,-0.42f,
							-0.97f,1.37f,
							0.77f,1.46f,
							-1.25f,2.6f,					//1
							1.38f,2.45f,					//2
							-1f,3.49f,           //3
							1.55f,3.55f
							};
    float[] setpostbl_4 = new float[] {-0.87f,-0.35f ,
							1.22f,-0.2f,
							-1.3f,1.07f,
							0.95f,1.56f,
							-1.11f,2.26f,					//1
							0.47f,2.8f,					//2
							-1.35f,3.29f,           //3
							0.95f,3.9f
							};
    float[] setpostbl_5 = new float[] {-1.35f,-0.15f,
							1.35f,-0.37f,
							-0.79f,1f,
							1.15f,1.26f,
							-1.25f,2.15f,					//1
							0.5f,2.4f,					//2
							-0.95f,3.7f,           //3
							1.35f,3.7f
							};
    float[] setpostbl_6 = new float[] {-1.25f,-0.1f,
							1.25f,-0.31f,
							-1.25f,1.5f ,
							1.25f,1.5f,
							-1f,2.9f ,					//1
							1f,2.9f,					//2
							-1f,4f,           //3
							 1f,4f
							};
    float[] setpostbl_7 = new float[] {-0.7f,0.35f,
							1f,-0.2f,
							-1.15f,  1.45f ,
							0.85f,1.6f,
							-0.94f,2.75f,					//1
							1.5f,3.15f,					//2
							-1.25f,3.64f,           //3
							1.35f,3.75f
							};
    /// <summary>
    /// Chooses the position table in GetTblPos: 0 reads setpostbl_1 through 6, which reads
    /// setpostbl_7.
    /// </summary>
    int settbl_idx;

    public virtual void Start()
    {

        // The later assignment of 2 replaces this random pick, so GetTblPos reads setpostbl_3.
        settbl_idx = (int)(UnityEngine.Random.value * 2);
        settbl_idx = 2;
        if (StateSystem.save_flg == 0)
        {
            Debug.Log("once");

            // setontbl is created only here, so the placement methods rely on Start having taken
            // this branch.
            setontbl = new Array(setnum).ToBuiltin(typeof(int)) as int[];


            {
                for (int no = 0; no < setnum; no++)
                {
                    setontbl[no] = 0;
                }
            }

            SetPrize();
            SetExMedal();

            SetMedalBonus();

        }
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Tries one random slot and, if taken, scans from 0 for the lowest free one; for example, if
    /// slots 0 to 2 are full and 1 is drawn, it returns 3.
    /// </summary>
    public virtual int GetSpace()
    {
        int idx;
        idx =0;
        idx = UnityEngine.Random.Range(0, setnum);
        int ret_idx;
        if (setontbl[idx] == 0)
        {
            ret_idx = idx;
        }
        else
        {
            idx = 0;
            for (; idx < setnum; idx++)
            {
                if (setontbl[idx] == 0) { break; }
            }
            ret_idx = idx;
        }

        return ret_idx;
    }

    /// <summary>
    /// Returns the position unchanged, so items sit exactly on table points.
    /// </summary>
    public virtual Vector3 GetRandomPos(Vector3 pos)
    {
        return pos;
    }

    public virtual void SetExMedal()
    {
        int idx;
		idx = 0;
        idx = GetSpace();
        setontbl[idx] = 1;
        Vector3 pos = GetTblPos(idx);
        pos = GetRandomPos(pos);
        placed = (Transform)Instantiate(exp1, pos, Quaternion.identity);
        Rot(placed);

        idx = GetSpace();
        setontbl[idx] = 1;
        pos = GetTblPos(idx);
        pos = GetRandomPos(pos);
        placed = (Transform)Instantiate(exp2, pos, Quaternion.identity);
        Rot(placed);
    }

    public virtual void SetMedalBonus()
    {
        int idx;
		idx = 0;
        idx = GetSpace();

        setontbl[idx] = 1;
        Vector3 pos = GetTblPos(idx);
        placed = (Transform)Instantiate(medal1, pos, Quaternion.identity);
        Rot(placed);

        idx = GetSpace();
        setontbl[idx] = 1;
        pos = GetTblPos(idx);
        pos = GetRandomPos(pos);
        placed = (Transform)Instantiate(medal2, pos, Quaternion.identity);
        Rot(placed);

        idx = GetSpace();
        setontbl[idx] = 1;
        pos = GetTblPos(idx);
        pos = GetRandomPos(pos);
        placed = (Transform)Instantiate(medal2, pos, Quaternion.identity);
        Rot(placed);
    }


    public virtual void SetPrize()
    {
        // Range with integers excludes the upper bound, so rank and index each lie in 0 to 4.
        int rank = UnityEngine.Random.Range(0, 5);
        int index = UnityEngine.Random.Range(0, 5);
        int idx;
		idx = 0;
        idx = GetSpace();
        setontbl[idx] = 1;
        Vector3 pos = GetTblPos(idx);
        // The prize sits at height 1.5 instead of the 0.5 that GetTblPos sets for other items.
        pos.y = 1.5f;
        pos = GetRandomPos(pos);
        placed = (Transform)Instantiate(CommonObject.GetPrizePrefab(rank, index), pos, Quaternion.identity);
        Rot(placed);
    }

    public virtual void Rot(Transform item)
    {
        // First tips the item 270 degrees about x, then multiplies a 180 degree turn about world y
        // onto it from the left, so the spin happens after the tip.
        item.rotation = Quaternion.AngleAxis(270, Vector3.right);
        item.rotation = Quaternion.AngleAxis(180, Vector3.up) * item.rotation;
    }

    public virtual Vector3 GetTblPos(int idx)
    {
        Vector3 pos;
        pos = new Vector3();
        // Height is fixed at 0.5; only x and z come from the table.
        pos.y = 0.5f;
        switch (settbl_idx)
        {
            case 0:
                {
                    pos.x = setpostbl_1[(idx) * 2];
                    pos.z = setpostbl_1[(idx) * 2 + 1];
                }
                break;
            case 1:
                {
                    pos.x = setpostbl_2[(idx) * 2];
                    pos.z = setpostbl_2[(idx) * 2 + 1];
                }
                break;
            case 2:
                {
                    pos.x = setpostbl_3[(idx) * 2];
                    pos.z = setpostbl_3[(idx) * 2 + 1];
                }
                break;
            case 3:
                {
                    pos.x = setpostbl_4[(idx) * 2];
                    pos.z = setpostbl_4[(idx) * 2 + 1];
                }
                break;
            case 4:
                {
                    pos.x = setpostbl_5[(idx) * 2];
                    pos.z = setpostbl_5[(idx) * 2 + 1];
                }
                break;
            case 5:
                {
                    pos.x = setpostbl_6[(idx) * 2];
                    pos.z = setpostbl_6[(idx) * 2 + 1];
                }
                break;
            case 6:
                {
                    pos.x = setpostbl_7[(idx) * 2];
                    pos.z = setpostbl_7[(idx) * 2 + 1];
                }
                break;
        }


        return pos;
    }

    public virtual void Main()
    {
    }

}
