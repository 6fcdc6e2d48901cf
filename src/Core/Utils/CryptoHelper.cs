global using CryptoHelper = Core.Utils.CryptoHelper;
using System;
using System.Security.Cryptography;
using System.Text;

namespace Core.Utils
{
	public static class CryptoHelper
	{
		/// <summary>
		/// Lower-case hex SHA-1 of the UTF-8 bytes of the text.
		/// </summary>
		public static string Sha1(string text)
		{
			return Convert.ToHexStringLower(SHA1.HashData(Encoding.UTF8.GetBytes(text)));
		}
	}
}
