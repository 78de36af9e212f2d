using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Turns save keys into fixed-length Base64 digests (HMAC-SHA256 with a fixed key).
/// </summary>
public static class SecurityPlayerPrefs
{
	private static readonly byte[] KEY = Encoding.UTF8.GetBytes("dungeon_userinfo_key");

	public static string Encrypt(string value)
	{
		return Convert.ToBase64String(HMACSHA256.HashData(KEY, Encoding.UTF8.GetBytes(value)));
	}
}
