/*
 * Draws a tap prompt from a region of the shared texture, centred on screen, only while
 * ProjManage.CheckMainGameInput is nonzero; otherwise it disables the object's mesh renderer.
 */
using UnityEngine;
public class TapHere : MonoBehaviour
{
	private Rect uv = new Rect(192,448,320,64);
	private Rect pos = new Rect(320,240,320,64);
	private Texture tex;
	
	private MeshRenderer mesh_renderer;
	private Material mat;
	
	public virtual void  Start()
	{
		mat = CommonObject.GetMaterial();
		tex = CommonObject.GetTexture();
		
		uv = Util.ConvLT2LB(uv, tex);
		
		// A ResolutionHeight of 1 halves the prompt, and the 40-pixel offset scales with it.
		if(DeviceInfo.ResolutionHeight == 1){
			pos.width *= 0.5f;
			pos.height *= 0.5f;
		}
		
		pos.x = Screen.width*0.5f - pos.width*0.5f;
		pos.y = Screen.height*0.5f - pos.height*0.5f;
		//タップキャラより下
		pos.y -= 40 * DeviceInfo.ResolutionHeight;
		
		mesh_renderer = (MeshRenderer)gameObject.GetComponent(typeof(MeshRenderer));
		transform.rotation = CommonObject.GetCamera().transform.rotation;
	}
	
	public virtual void  OnGUI()
	{
		GUI.depth = 9;
		
		// Drawing happens only on the repaint event, but hiding is checked on every GUI event.
		if(Event.current.type == EventType.Repaint){
			if(ProjManage.CheckMainGameInput() != 0){
				
				mesh_renderer.enabled = true;
				Graphics.DrawTexture(pos, tex, uv, 0, 0, 0, 0, mat);
			}
		}
		if(ProjManage.CheckMainGameInput() == 0){
			mesh_renderer.enabled = false;
		}
	}
}
