/*
 * Draws an arrow sprite from the shared texture at the cursor position `PrizeCollectWindow`
 * reports, and skips drawing while that x is negative.
 */
using UnityEngine;

[System.Serializable]
public partial class SellectArrow : MonoBehaviour {

	Texture  tex;
	Rect    src_arrow;
	float    size;

	public SellectArrow()
	{
		src_arrow = new Rect( 704*1f, 448*1f, 64*1f, 64*1f );
		size = 64;
	}

	#region MonoBehaviour methods

	public virtual void Start()
	{
		tex = CommonObject.GetTexture();
		src_arrow = Util.ConvLT2LB( src_arrow, tex );

		// When the width flag is 1, the drawn size halves from 64 to 32.
		if( DeviceInfo.ResolutionWidth == 1 ){
			size *= 0.5f;
		}
	}
	
	public virtual void OnGUI()
	{
		Vector2 pos = PrizeCollectWindow.GetSelectCursorPos();
		if( pos.x < 0 ) return;

		GUI.depth = 4;
		
		if (Event.current.type == EventType.Repaint) {
			Rect r = new Rect(
				pos.x,
				Screen.height - pos.y,
				size,
				size );
			
			Graphics.DrawTexture(
				r, tex, src_arrow, 0,0,0,0 );
		}
	}

	#endregion
	
	#region instance methods

	public virtual void Update()
	{}

	#endregion
}
