using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The keySecret sent with a high score submission: a hex digest of the pipe count.
/// </summary>
public class scoreHash {
	public static string getApiSecret(int pipeNum){
		byte[] digest = SHA256.HashData(Encoding.UTF8.GetBytes(pipeNum.ToString()));
		return Convert.ToHexString(digest).ToLowerInvariant();
	}
}
