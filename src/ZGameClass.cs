/*
 * Keeps per-item shop state as one-character codes inside two strings, cached in static fields and
 * stored in PlayerPrefs. A getter loads its string on first use, writing a default of 1 followed
 * by zeros when the key is absent. Each setter calls its getter first so the cache is filled, then
 * replaces one character and writes the whole string back.
 */
using UnityEngine;

public class ZGameClass : MonoBehaviour {//游戏专用方法
	public static string shop_Player = string.Empty;//商店玩家信息
	public static string shop_Skateboard = string.Empty;//商店板子信息

	public static string GetPlayer(int Indext){//获取玩家信息
		if(shop_Player == string.Empty){
			shop_Player = GetString("shop_Player","100000000000000000000");
		}
		// Throws if Indext is at or beyond the end of the stored string.
		return shop_Player.Substring(Indext,1);
	}

	public static string SetPlayer(int Indext,string Value){//设置玩家信息
		GetPlayer(0);
		Debug.Log("Player:"+shop_Player);
		shop_Player = SetString("shop_Player",shop_Player,Indext,Value);
		Debug.Log("Player:"+shop_Player);
		return shop_Player;
	}

	public static string GetSkateboard(int Indext){//获取滑板信息
		Debug.Log("Get:shop_Skateboard:"+shop_Skateboard);
		if(shop_Skateboard == string.Empty){
			shop_Skateboard = GetString("shop_Skateboard","100000000000000000000");
		}
		Debug.Log("Get:shop_Skateboard:"+shop_Skateboard);
		return shop_Skateboard.Substring(Indext,1);
	}

	public static string SetSkateboard(int Indext,string Value){//设置滑板信息
		GetSkateboard(0);
		Debug.Log("shop_Skateboard:"+shop_Skateboard);
		shop_Skateboard = SetString("shop_Skateboard",shop_Skateboard,Indext,Value);
		Debug.Log("shop_Skateboard:"+shop_Skateboard);
		return shop_Skateboard;
	}

	public static string GetString(string Name,string Defaule){//获取储存信息
		if(PlayerPrefs.HasKey(Name)){
			return PlayerPrefs.GetString(Name);
		}
		PlayerPrefs.SetString(Name,Defaule);
		return Defaule;
	}

	public static string SetString(string Name,string Form,int Indext,string Value){//储存信息
		// Splices Value in place of one character. For example, Form "1000" with Indext 2 and
		// Value "1" gives "10" + "1" + "0" = "1010". A longer Value would shift every later
		// position.
		string new_Form = Form.Substring(0,Indext);
		string right_Form = Form.Substring(Indext+1,Form.Length-(Indext+1));
		string out_Form = new_Form+Value+right_Form;
		PlayerPrefs.SetString(Name,out_Form);
		return out_Form;
	}
}
