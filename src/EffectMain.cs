using UnityEngine;
using System;

/// <summary>
/// Holds the effect prefabs and spawns them through static calls.
/// </summary>
[Serializable]
public class EffectMain : MonoBehaviour {


	//注射効果
	public ParticleEmitter stareffect = null ;
	//汎用
	public ParticleEmitter generic = null ;
	//切断線
	public ParticleEmitter line = null ;

	//共有　ulするまで
	public Transform hit_tgt_1 = null ;
	public Transform hit_tgt_2 = null ;
	public Transform hit_tgt_3 = null ;
	public Transform hit_wall = null ;
	//自分の通常
	public Transform hashira = null ;
	public Transform hashira2 = null ;
	public Transform hashira3 = null ;
	public Transform hashira4 = null ;

	//めんどくさいからstatic
	[NonSerialized]
	public static EffectMain effMain = null ;

	// Use this for initialization
	virtual public void Start () {
		effMain = (EffectMain)gameObject.GetComponent("EffectMain") ;
	}//end Start ;
	
	// Update is called once per frame
	virtual public void Update () {
		
	}//end Update ;

	//sutatic
	public static void StarEffect(Vector3 pos)
	{
		// Each call makes a new instance at pos with no rotation; what cleans it up is up to the
		// prefab.
		Instantiate( effMain.stareffect, pos, Quaternion.identity ) ;
	}//end StarEffect ;

	public static void GenericEffect(Vector3 pos)
	{
		Instantiate( effMain.generic, pos, Quaternion.identity ) ;
	}//end GenericEffect ;

	public static void LineEffect(Vector3 pos)
	{
		Instantiate( effMain.line, pos, Quaternion.identity ) ;
	}//end LineEffect ;

	/// <summary>
	/// The hit_tgt prefabs are assigned in the inspector, and an unset one cannot be spawned.
	/// </summary>
	public static void HitShotEffect1(Vector3 pos)
	{
		Instantiate( effMain.hit_tgt_1, pos, Quaternion.identity ) ;
	}//end HitShotEffect1 ;

	public static void HitShotEffect2(Vector3 pos)
	{
		Instantiate( effMain.hit_tgt_2, pos, Quaternion.identity ) ;
	}//end HitShotEffect2 ;

	public static void HitShotEffect3(Vector3 pos)
	{
		Instantiate( effMain.hit_tgt_3, pos, Quaternion.identity ) ;
	}//end HitShotEffect3 ;

	public static void HitWallEffect(Vector3 pos)
	{
		Instantiate( effMain.hit_wall, pos, Quaternion.identity ) ;
	}//end HitWallEffect ;

	/// <summary>
	/// The hashira variants differ only in which prefab field they use.
	/// </summary>
	public static void HashiraEffect(Vector3 pos)
	{
		Instantiate( effMain.hashira, pos, Quaternion.identity ) ;
	}//end HashiraEffect ;

	public static void Hashira2Effect(Vector3 pos)
	{
		Instantiate( effMain.hashira2, pos, Quaternion.identity ) ;
	}//end Hashira2Effect ;

	public static void Hashira3Effect(Vector3 pos)
	{
		Instantiate( effMain.hashira3, pos, Quaternion.identity ) ;
	}//end Hashira3Effect ;

	public static void Hashira4Effect(Vector3 pos)
	{
		Instantiate( effMain.hashira4, pos, Quaternion.identity ) ;
	}//end Hashira4Effect ;

	virtual public void Main() {
	}//end void Main ;
}//end class
