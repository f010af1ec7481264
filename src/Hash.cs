/*
 * Hashes a string's UTF-8 bytes with MD5 or SHA1 and returns the digest as lowercase hexadecimal
 * text. Each Verify method recomputes the digest with its matching Get method and compares it to
 * the supplied hash string.
 */
using System.Security.Cryptography;
using System.Text;
using System;

public class Hash {
	public Hash() {
	}

	// GetMD5(string) : string
	// MD5ハッシュを16進数の文字コードで返します
	public static string GetMD5(String str)
	{
		//MD5CryptoServiceProviderオブジェクトを作成
		MD5CryptoServiceProvider csp = new MD5CryptoServiceProvider();
		
		//文字列をbyte型配列に変換する
		byte[] srcBytes =	Encoding.UTF8.GetBytes(str);
		
		//ハッシュ値を計算する
		byte[] hashBytes = csp.ComputeHash(srcBytes);
		
		//byte型配列を16進数の文字列に変換
		StringBuilder result = new StringBuilder();
		for (int i = 0; i < hashBytes.Length; i++)
		{
			// "x2" writes each byte as two lowercase hex digits, so byte 10 becomes "0a" and the
			// 16-byte MD5 digest always gives 32 characters.
			result.Append(hashBytes[i].ToString("x2"));
		}
		
		//結果を返す
		return result.ToString();
	}

	// VerifyMD5(string, string) : bool
	// PHPのmd5関数を使用して取得したハッシュと一致しているか確認する関数
	public static bool VerifyMD5(String str, String hash) 
	{
		string key = GetMD5(str);
		// Only lowercase hex is ever produced, so a supplied hash written in uppercase does not
		// match.
		if (key.CompareTo(hash) == 0) {
			return true;
		}
		return false;
	}
	
	// GetSHA(str) : string
	// SHAで取得したものもPHPのsha1で取得した物と一致する
	public static string GetSHA(string str) 
	{
		// SHA1ハッシュ値を求める
		var shaM = new SHA1CryptoServiceProvider();
		
		var data = Encoding.UTF8.GetBytes(str);
		var result = shaM.ComputeHash(data);
		
		// 16進数文字列に変換
		var buf = new StringBuilder();
		for(int i = 0; i < result.Length; i++)
		{
			// SHA1 yields 20 bytes, so the result is always 40 lowercase hex characters.
			buf.AppendFormat("{0:x2}", result[i]);
		}
		return buf.ToString();
	}
	
	// VerifySHA(str, hash) : bool
	// PHPのsha1関数を使用して取得したハッシュと一致しているか確認する関数
	public static bool VerifySHA(string str, string hash) 
	{
		string key = GetSHA(str);
		if (key.CompareTo(hash) == 0) {
			return true;
		}
		return false;
	}
}
