/*
 * Static math helpers: atlas rect to UV conversion, screen point to view-ray direction, and
 * Hermite interpolation.
 */
using System;
using UnityEngine;

[Serializable]
public class Util : MonoBehaviour
{
	public static Rect ConvLT2LB(Rect rect , Texture tex)
	{
		rect.x = rect.x / 1024;
		// The texture size is fixed at 1024 whatever tex is. For example, (256,384,256,32) gives
		// 0.25, (1024-384-32)/1024 = 0.59375, 0.25 and 0.03125.
		rect.y = (1024 - rect.y - rect.height)/ 1024;
		rect.width  = rect.width / 1024;
		rect.height = rect.height / 1024;

		return rect;
	}

	public static Vector3 From2Dto3DViewRay(Vector3 src ,float scr_width , float scr_height , Matrix4x4 projmtx , Matrix4x4 viewmtx)
	{
		Vector3 ret;
		ret.x = 0;
		ret.y = 0;
		ret.z = 0;
		
		Vector3 scr_column;
			
		scr_column.x = src.x;
		scr_column.y = src.y;
		scr_column.z = -1;	
			
		// No centre is subtracted, so src must already be centre-relative. Half the screen maps to
		// ±1.
		scr_column.x = scr_column.x / (scr_width  / 2);
		scr_column.y = scr_column.y / (scr_height / 2);
			
		Matrix4x4 viewmtx_copy;
		viewmtx_copy = Matrix4x4.identity;	
		
		int i,j;
		// Only the 3x3 rotation part of the view matrix is copied, so the result is a direction
		// from the camera, not a point.
		for(i = 0; i < 3 ; i++)
		{
			for(j = 0 ; j < 3 ; j++)
			{
				viewmtx_copy[i,j] = viewmtx[i,j];
			}
		}
		
		Matrix4x4 mtx;
		Matrix4x4 invers;
		mtx    = projmtx * viewmtx_copy;
		invers = mtx.inverse;
			
		ret = invers.MultiplyVector(scr_column);
			
		return ret;
	}

	public static Vector3 SmoothHermite(	Vector3 src , 
											 Vector3 src_pm , 
											 Vector3 dst , 
											 Vector3 dst_pm , 
											 float tim)
	{
		Vector3 ret;
		float rateh1 = 2;
		float rateh2 = 3;
	
		// tim is clamped to 0..1. At 0 the result is src and at 1 it is dst, with src_pm and
		// dst_pm as the end tangents.
		if(tim < 0) tim = 0;
		if(tim > 1) tim = 1;
	
		float h00;
		float h01;
		float h10;
		float h11;
	
	
		float tim2;
		float tim3;
	
		tim2 = tim * tim;
		tim3 = tim * tim2;
	
		h00 = rateh1 * tim3 - rateh2 * tim2 + 1;
		h01 = -rateh1 * tim3 + rateh2  * tim2;
		h10 = tim3 - rateh1 * tim2 + tim;
		h11 = tim3 - tim2;
	
		ret.x = h00 * src.x + h01 * dst.x + h10 * src_pm.x + h11 * dst_pm.x;
		ret.y = h00 * src.y + h01 * dst.y + h10 * src_pm.y + h11 * dst_pm.y;
		ret.z = h00 * src.z + h01 * dst.z + h10 * src_pm.z + h11 * dst_pm.z;
		
		return ret;
	}

	public virtual void Main(){}
}
