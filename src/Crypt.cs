/*
 * Static string helpers: an MD5 hash of the UTF-8 bytes rendered as lowercase hex, and a UTF-8
 * round trip through Base64.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using System;

public static class Crypt
{
	public static string EncodeMd5(string str)
	{
		UTF8Encoding encoder = new UTF8Encoding();
		byte[] combined = encoder.GetBytes(str);
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] buff = md5.ComputeHash(combined);
		
		string ret = String.Empty;
		// Each byte becomes two hex digits, with PadLeft keeping a leading zero (0x0a gives "0a"),
		// so the 16-byte hash yields 32 characters.
		for (int i=0; i<buff.Length; i++) ret += Convert.ToString(buff[i], 16).PadLeft(2, '0');
        return ret.PadLeft(32, '0').ToLower();
	}

    public static string EncodeBase64( string src)
    {
        byte[] buff = Encoding.UTF8.GetBytes(src);
        return Convert.ToBase64String(buff);
    }

    public static string DecodeBase64(string src)
    {
        // Convert.FromBase64String throws FormatException on malformed input, and this method does
        // not catch it.
        byte[] buff = Convert.FromBase64String(src);
        return Encoding.UTF8.GetString(buff);
    }
}
