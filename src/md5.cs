using System.Security.Cryptography;
using System.Text;

public static class md5
{
	/// <summary>
	/// The MD5 hash of the string's UTF-8 bytes, as lower-case hex.
	/// </summary>
	public static string MD5(string _text)
	{
		byte[] hash = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(_text));
		return MyBitConverter.ByteArrayToHexString(hash).ToLowerInvariant();
	}
}
