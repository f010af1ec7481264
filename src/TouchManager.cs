/*
 * Singleton that, each frame, compares the touch count with last frame's to find how many touches
 * began (touchTrg) and ended (touchRel). It also counts moving touches and copies up to 10
 * positions. ButtonDown and GetPosition read these on iPhone and Android and fall back to mouse
 * button 0 and the mouse position elsewhere. Any later instance destroys its own GameObject in
 * Awake.
 */
using System;
using UnityScript.Lang;

[System.Serializable]
public class TouchManager : UnityEngine.MonoBehaviour {
	private int touchcount;
	private int touchTrg;
	private int touchRel;
	private int touchMove;
	private int touchMax = 10;
	private UnityEngine.Vector3[] touchPos;
	[System.NonSerialized]
	public static TouchManager instance;
	
	public virtual void Awake() {
		if(instance == null) {
			// The first instance registers itself; ButtonDown and GetPosition read it through
			// getInstance.
			instance = (TouchManager)this.gameObject.GetComponent(typeof(TouchManager));
		} else {
			UnityEngine.Object.DestroyObject(this.gameObject);
		}
	}
	
	// Use this for initialization
	public virtual void Start () {
		touchcount = 0;
		touchTrg = 0;
		touchRel = 0;
		
		touchPos = (UnityEngine.Vector3[])new UnityScript.Lang.Array(touchMax).ToBuiltin(typeof(UnityEngine.Vector3));
		var i = 0;
		for(i = 0;i < touchMax; ++i)
		{
			touchPos[i] = new UnityEngine.Vector3(0, 0, 0);
		}
	}

	public virtual void Update () {
		var count_changed = false;
		if(touchcount < UnityEngine.Input.touchCount)
		{
			// Only the net change counts: going from 1 to 3 touches gives 2, but a lift and a
			// press in the same frame give 0.
			touchTrg = UnityEngine.Input.touchCount - touchcount;
			count_changed = true;
		}
		else
		{
			touchTrg = 0;
		}
		if(UnityEngine.Input.touchCount < touchcount)
		{
			touchRel = touchcount - UnityEngine.Input.touchCount;
			count_changed = true;
		}
		else
		{
			touchRel = 0;
		}
		touchcount = UnityEngine.Input.touchCount;
		if(count_changed)
		{
			UnityEngine.Debug.Log("last touch cnt : " + touchcount);
		}
		touchMove = 0;
		var i = 0;
		// Clears every slot so positions beyond the current touch count read as zero.
		for(i = 0;i < touchMax; ++i)
		{
			touchPos[i].x = 0;
			touchPos[i].y = 0;
			touchPos[i].z = 0;
		}
		for(i = 0;i < UnityEngine.Input.touchCount; ++i)
		{
			var touch = UnityEngine.Input.touches[i];
			if(touch.phase == UnityEngine.TouchPhase.Moved) ++touchMove;
			// Touches past the tenth are counted for movement but not stored.
			if(i < touchMax)
			{
				touchPos[i] = (UnityEngine.Vector3)touch.position;
			}
		}
	}
	
	public static TouchManager getInstance() {
		return instance;
	}
	
	public static bool ButtonDown()
	{
		if(	UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ||
			UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android
		) {
			// True only on frames where the touch count rose.
			if(getInstance().touchTrg > 0)
			{
				return true;
			}
		} else {	
			return UnityEngine.Input.GetMouseButtonDown(0);
		}
		return false;
	}

	public static UnityEngine.Vector3 GetPosition()
	{
		if(	UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ||
			UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android
		) {
			// Returns the first slot, which is zero when nothing touches the screen.
			return getInstance().touchPos[0];
		} else {	
			return UnityEngine.Input.mousePosition;
		}
	}

}
