/*
 * Holds fixed UI strings in public static fields: Japanese coin purchase prompts and an item
 * description. Static getters return the Japanese text. The fields are mutable, so assigning one
 * changes what its getter returns from then on.
 */
using System;
using UnityEngine;

[Serializable]
public class TextManage : MonoBehaviour
{
	public static string coin30_jp	 = "コインを30枚購入します。";
	public static string coin30_en	 = "Text";
	public static string coin50_jp	 = "コインを50枚購入します。";
	public static string coin100_jp	 = "コインを100枚購入します。";
	public static string coin300_jp	 = "コインを300購入します。";
	public static string coin2000_jp = "コインを2000枚購入します。";
	public static string vacum_jp	 = "画面上のプライズを\n吸い取るステキアイテム";
	
	public static string Coin30()	{ return coin30_jp;  }
	public static string Coin50()	{ return coin50_jp;  }
	public static string Coin100()	{ return coin100_jp; }
	public static string Coin300()	{ return coin300_jp; }
	public static string Coin2000()	{ return coin2000_jp; }
	public static string Vacum()	{ return vacum_jp;   }
	
	public virtual void Main()		{ }
}
