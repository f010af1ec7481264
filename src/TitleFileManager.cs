/*
 * Loads and saves title state in the JSStream file by seeking to fixed byte offsets and reading or
 * writing 32-bit integers into TitleStateSystem fields. Awake publishes this component as the
 * static myObj. Load sets save_err to 1 when the file is missing, and CheckLoadErr reports it.
 */
using System;
using UnityEngine;

[Serializable]
public class TitleFileManager : MonoBehaviour
{
	public byte getbyte;
	public int  getint;
	public float getfloat;
	public double getdouble;
	public int verno;
	public int save_err;
	[NonSerialized]
	public static TitleFileManager myObj;
	public JSStream jsStream;
	
	public virtual void Awake()
	{
		myObj = (TitleFileManager)gameObject.GetComponent(typeof(TitleFileManager));
	}

	public virtual void Start () {}

	public virtual void FileManByte(byte data)		{ getbyte = data;}
	public virtual void FileManInt(int data)		{ getint = data;}
	public virtual void FileManFloat(float data)	{ getfloat = data;}
	public virtual void FileManDouble(double data)	{ getdouble = data;}

	public virtual int CheckLoadErr()
	{
		return save_err;
	}

	public virtual void Load()
	{
		save_err = 0;
		if( !jsStream.FileExists() )	save_err = 1;	
		else {

			jsStream.MedalFileSeekLoadStart();
			
			// Byte layout: offset 0 holds save_flg, 4 a version number, 12 to 31 five more_
			// values, and 48 coin.
			jsStream.StreamSeekBegin(0);
			getint = -1;
			TitleStateSystem.save_flg = jsStream.StreamLoadInt();
			int file_verno = jsStream.StreamLoadInt ();

			// A flag of -1 skips the remaining reads and leaves the TitleStateSystem values as
			// they were.
			if( TitleStateSystem.save_flg != -1 )
			{
				jsStream.StreamSeekBegin(12);
				TitleStateSystem.more_year = jsStream.StreamLoadInt ();
				TitleStateSystem.more_month = jsStream.StreamLoadInt ();
				TitleStateSystem.more_day = jsStream.StreamLoadInt ();
				TitleStateSystem.more_hour = jsStream.StreamLoadInt ();
				TitleStateSystem.more_minute = jsStream.StreamLoadInt ();

				jsStream.StreamSeekBegin(48);
				TitleStateSystem.coin = jsStream.StreamLoadInt ();
			}
			
			jsStream.FileStreamEnd();
		}
	}

	public virtual void Save()
	{
		// Writes only offsets 12 to 31 and 48. The seek-save stream keeps existing bytes, so the
		// flag at 0 and the other offsets keep their stored values.
		jsStream.MedalFileSeekSaveStart();
		jsStream.StreamSeekBegin(12);
		jsStream.StreamSaveInt(TitleStateSystem.more_year);
		jsStream.StreamSaveInt(TitleStateSystem.more_month);
		jsStream.StreamSaveInt(TitleStateSystem.more_day);
		jsStream.StreamSaveInt(TitleStateSystem.more_hour);
		jsStream.StreamSaveInt(TitleStateSystem.more_minute);
		
		jsStream.StreamSeekBegin(48);
		jsStream.StreamSaveInt(TitleStateSystem.coin);
		jsStream.FileStreamEnd();
	}

	public virtual void Main(){}
}
