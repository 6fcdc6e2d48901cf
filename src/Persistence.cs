using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Small values live in PlayerPrefs. Larger texts (the game save) live each in its own file in
/// the persistent data folder, AES-encrypted with a key bound to this device.
/// </summary>
public static class Persistence
{
	const string FileExtension = ".dat";
	const string KeySalt = "game.persistence.v1.";

	public static void Save()
	{
		PlayerPrefs.Save();
	}

	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	public static bool GetBool(string key, bool defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
	}

	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	/// <summary>
	/// Doubles are kept as round-trip text, since PlayerPrefs floats would lose timestamp precision.
	/// </summary>
	public static double GetDouble(string key, double defaultValue)
	{
		return PlayerPrefs.HasKey(key) ? double.Parse(PlayerPrefs.GetString(key), CultureInfo.InvariantCulture) : defaultValue;
	}

	public static void SetDouble(string key, double value)
	{
		PlayerPrefs.SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
	}

	public static string GetString(string key, string defaultValue)
	{
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : defaultValue;
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	/// <summary>
	/// Clears PlayerPrefs and deletes every encrypted file.
	/// </summary>
	public static void DeleteAll()
	{
		PlayerPrefs.DeleteAll();
		foreach (string file in Directory.GetFiles(Application.persistentDataPath, "*" + FileExtension)) {
			File.Delete(file);
		}
	}

	public static bool HasEncryptedFile(string key)
	{
		return File.Exists(FilePath(key));
	}

	/// <summary>
	/// Writes the random IV followed by the AES-CBC cipher text.
	/// </summary>
	public static void EncryptToFile(string key, string text)
	{
		using (Aes aes = Aes.Create()) {
			aes.Key = DeviceKey;
			byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
			using (FileStream file = File.Create(FilePath(key))) {
				file.Write(aes.IV);
				file.Write(cipher);
			}
		}
	}

	/// <summary>
	/// Returns null when the file is missing or cannot be decrypted.
	/// </summary>
	public static string DecryptFromFile(string key)
	{
		try {
			byte[] bytes = File.ReadAllBytes(FilePath(key));
			using (Aes aes = Aes.Create()) {
				aes.Key = DeviceKey;
				return Encoding.UTF8.GetString(aes.DecryptCbc(bytes.AsSpan(16), bytes.AsSpan(0, 16)));
			}
		} catch (Exception e) when (e is IOException || e is CryptographicException || e is ArgumentException) {
			return null;
		}
	}

	static string FilePath(string key)
	{
		return Path.Combine(Application.persistentDataPath, key + FileExtension);
	}

	static byte[] DeviceKey {
		get {
			return SHA256.HashData(Encoding.UTF8.GetBytes(KeySalt + SystemInfo.deviceUniqueIdentifier));
		}
	}
}
