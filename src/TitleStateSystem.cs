/*
 * Holds title-screen copies of coin and save values and loads or saves them through a
 * TitleFileManager on the same GameObject. Awake stores this component in stateObj so the static
 * TitleLoad and TitleSave can reach it, which needs Awake to have run first.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TitleStateSystem : MonoBehaviour {
	[NonSerialized]
	public static int coin = (60);
	
	[NonSerialized]
	public static int coin_buy;
	
	[NonSerialized]
	public static int coin_max = (60);
	
	[NonSerialized]
	public static int save_flg;
	
	[NonSerialized]
	public static int more_year;
	[NonSerialized]
	public static int more_month;
	[NonSerialized]
	public static int more_day;
	[NonSerialized]
	public static int more_hour;
	[NonSerialized]
	public static int more_minute;
	
	
	[NonSerialized]
	public static TitleStateSystem stateObj;
	
	public virtual void Awake () {
		stateObj = (TitleStateSystem)gameObject.GetComponent(typeof(TitleStateSystem));
	}
	
	public virtual void Update () {
	}
	
	public virtual void Load () {
		TitleFileManager file_manager = (TitleFileManager)this.gameObject.GetComponent( typeof( TitleFileManager ) );
		file_manager.Load();

		// if load error
		if ( file_manager.CheckLoadErr() != 0 ) {
			save_flg = 0;
		}
	}
	
	public virtual void Save () {
		// A failed Load clears save_flg, so nothing is written until save_flg becomes nonzero
		// again.
		if ( save_flg != 0 ) {
			TitleFileManager file_manager = (TitleFileManager)this.gameObject.GetComponent( typeof( TitleFileManager ) );
			file_manager.Save();
		}
	}
	
	public static void TitleLoad () {
		stateObj.Load();
	}
	
	public static void TitleSave () {
		stateObj.Save();
	}

}
