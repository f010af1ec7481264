/*
 * Draws an integer as a row of digit glyphs cut from one shared atlas texture during the GUI
 * repaint pass. FirstInit sets the digit count, capped at max_keta, and fetches the textures and
 * the material. SetNumber splits a value into numarray. OnGUI calls SetTexture on each repaint
 * while putflg is 1. NumType, SetNumSize and SetPosition choose the atlas cell, the glyph size and
 * the screen origin. Until FirstInit runs, num_keta is 0 and nothing is drawn.
 */
using System;
using UnityEngine;

[Serializable]
public class NumberTex : MonoBehaviour
{
	private int[]		numarray;
	
	private Texture[] 	texarray;
	private Material	mat;
	
	private int 		num_keta;
	private int 		num_zero;
	private int 		num_ketaen;
	private int 		num_ketaput;
	private int 		layout;
	private int 		put_x;
	private int 		put_y;
	private int 			tex_type;
	private int			putflg;
	private float 		base_uvx;
	private float 		base_uvy;
	private float 		base_uvsx;
	private float 		base_uvsy;
	private int 		num_offset_x;
	private int 		num_sizex;
	
	private int 		num_sizey;
	private int max_keta;

	public NumberTex() { max_keta = 7; }

	public virtual void Awake()
	{	
		numarray 	= new int[max_keta];
		texarray	= new Texture[max_keta];
	
		num_keta = 0;
		num_ketaput = 0;
		num_zero = 0;
		put_x			= 0;
		put_y			= 0;
		putflg		= 1;
		NumType(0);
	}

	public virtual void FirstInit(int keta , int zeroflg)
	{
		num_keta = keta;
		num_zero = zeroflg;
		if(num_keta >= max_keta) num_keta = max_keta;	
		// A nonzero zeroflg makes SetNumber skip leading zeros.
		if( num_zero != 0 ) num_ketaen = num_keta;
		
		numarray = new int[num_keta];
		texarray = new Texture[num_keta];
		
		int i;
		i = 0;
		for(; i < num_keta; i++ )
		{
			numarray[i] = 0;
			texarray[i] = CommonObject.GetTexture();
		}
		
		mat 		= CommonObject.GetMaterial();		
	}

	public virtual void OnGUI()
	{ 
		GUI.depth = 5;
		if(Event.current.type == EventType.Repaint && putflg == 1)	SetTexture();	
	}

	// Update is called once per frame
	public virtual void Update ()
	{
	}

	public virtual void SetNumber(int num)
	{
		int i;
		int ketabase;
		ketabase = 1;
		
		i=1;
		// ketabase starts at the place value of the top digit, for example 1000 for four digits.
		// Each pass divides by it, keeps the remainder and moves down one place.
		for(;i<num_keta;i++) ketabase *= 10;
		for(i=0 ; i < num_keta ; i++) numarray[i] = 0;
		
		int rest;
		rest = num;
		
		int skip_zero;
		skip_zero = num_zero;
		
		int addr;
		addr = 0;
		
		num_ketaput = 0;
		i=0;
		// With 4 digits and leading zeros skipped, 305 gives 305/1000 = 0 (skipped), then 3, 0 and
		// 5. numarray starts 3,0,5 and num_ketaput is 3. A zero that comes after the first kept
		// digit is stored, because skip_zero is already 0.
		for(; i < num_keta ; rest %= ketabase, ketabase /=10 , i++)
		{			
			numarray[addr] = rest / ketabase;	
			
			// While skip_zero is set, leading zeros are skipped without moving addr.
			if( numarray[addr] == 0 && skip_zero == 1)
			{
				continue;
			}	
			
			num_ketaput++;
			addr++;
			skip_zero = 0;
		}
		
		// When 0 is passed with zeros skipped, every digit was skipped, so a single 0 is forced to
		// keep something on screen.
		if(num == 0 && num_zero == 1)
		{
			numarray[0] = 0;
			num_ketaput = 1;
		}

		if( num_zero == 0 ) num_ketaen = num_ketaput;
	}

	public virtual void SetTexture()
	{
		Texture tex;
		tex = null;
		
		int i;
		// Hides every digit texture from the hierarchy, then the loop below unhides only the ones
		// it draws.
		for(i=0 ; i < num_keta ; i++)
		{	
			tex = texarray[i];
			tex.hideFlags = HideFlags.HideInHierarchy;
		}
	
		int x = put_x;
		int y = put_y;
		
		if(layout == 0) x += (num_keta - num_ketaen ) * num_offset_x;
		
		float uvx;
		uvx = 0;
		
		i=0;
		//超重要！！！！ここいじっちゃダメｗ
		for(; i < num_ketaput ; i++)
		{	
			tex = texarray[i];
			tex.hideFlags = 0;
			{
				// Atlas cells sit side by side, so digit 3 in type zero samples at u = 0 + 3 *
				// 0.0625 = 0.1875.
				uvx = base_uvx + numarray[i]*base_uvsx;
				// x advances before each draw, so the first glyph lands one offset right of put_x.
				// Glyphs are wider than the step (32 against 24 in type zero), so neighbours
				// overlap.
				x += num_offset_x;
				Graphics.DrawTexture(new Rect(x,y,num_sizex,num_sizey),tex,new Rect(uvx,base_uvy,base_uvsx,base_uvsy),0,0,0,0,mat);
			}
		}
	}

	public virtual void SetPosition(int x , int y)
	{
		put_x = x;
		put_y = y;
	}

	public virtual void SetTypeZero()
	{
		base_uvx = 0;
		base_uvy = 0.375f;
		base_uvsx = 0.0625f;
		base_uvsy = 0.125f;
		
		num_offset_x = (int)(24*DeviceInfo.ResolutionWidth);
		num_sizex = (int)(32*DeviceInfo.ResolutionWidth);
		num_sizey = (int)(64*DeviceInfo.ResolutionHeight);
	}
	
	public virtual void SetTypeOne()
	{
		base_uvx = 0.5f;
		base_uvy = 0.78125f;
		base_uvsx = 0.03125f;
		base_uvsy = 0.03125f;
		num_offset_x = (int)(12*DeviceInfo.ResolutionWidth);
		num_sizex = (int)(16*DeviceInfo.ResolutionWidth);
		num_sizey = (int)(16*DeviceInfo.ResolutionHeight);
	}

	public virtual void LeftLayout()
	{
		layout = 0;
	}
	
	public virtual void RightLayout()
	{
		layout = 1;
	}

	public virtual void NumType(int t)
	{
		tex_type = t;
		if(tex_type == 0) SetTypeZero();
		else				 SetTypeOne();
	}

	public virtual void SetNumSize(float rate)
	{
		// NumType is reapplied first so rate scales the base sizes instead of compounding earlier
		// calls. For example, 0.5 on type zero at resolution scale 1 gives an offset of 12 and a
		// size of 16x32.
		NumType(tex_type);
	
		num_offset_x = (int)(num_offset_x * rate);
		num_sizex = (int)(num_sizex * rate);
		num_sizey = (int)(num_sizey * rate);
	}
	
	public virtual void SetPutFlg(int flg)
	{
		putflg = flg;
	}
	public virtual void Main(){}
}
