/*
 * Encrypts and decrypts byte arrays with AES at a 256-bit key size in CBC mode. Both the key and
 * the IV are derived from a password through Rfc2898DeriveBytes with 1000 iterations and a fixed
 * salt. Both methods repeat the same setup, so AES_Decrypt reads back AES_Encrypt output given the
 * same password bytes. GetBytes and GetString convert text to and from UTF-8 for callers.
 */
using UnityEngine;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class krptAES{

	public krptAES () {

	}

	public byte[] AES_Encrypt(byte[] bytesToBeEncrypted, byte[] passwordBytes)
	{
		byte[] encryptedBytes = null;
		
		// Set your salt here, change it to meet your flavor:
		// The salt bytes must be at least 8 bytes.
		byte[] saltBytes = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };
		
		using (MemoryStream ms = new MemoryStream())
		{
			using (RijndaelManaged AES = new RijndaelManaged())
			{
				AES.KeySize = 256;
				AES.BlockSize = 128;
				
				var key = new Rfc2898DeriveBytes(passwordBytes, saltBytes, 1000);
				// The key takes the first 32 derived bytes and the IV the next 16. Reordering
				// these calls or changing the sizes would derive different values and break
				// decryption of existing data.
				AES.Key = key.GetBytes(AES.KeySize / 8);
				AES.IV = key.GetBytes(AES.BlockSize / 8);
				
				AES.Mode = CipherMode.CBC;
				
				using (var cs = new CryptoStream(ms, AES.CreateEncryptor(), CryptoStreamMode.Write))
				{
					cs.Write(bytesToBeEncrypted, 0, bytesToBeEncrypted.Length);
					// Closing the CryptoStream flushes the final padded block into ms, so ToArray
					// must come after it.
					cs.Close();
				}
				encryptedBytes = ms.ToArray();
			}
		}
		
		return encryptedBytes;
	}
	
	public byte[] AES_Decrypt (byte[] bytesToBeDecrypted, byte[] passwordBytes)
	{
		byte[] decryptedBytes = null;
		
		// Set your salt here, change it to meet your flavor:
		// The salt bytes must be at least 8 bytes.
		byte[] saltBytes = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };
		
		using (MemoryStream ms = new MemoryStream())
		{
			using (RijndaelManaged AES = new RijndaelManaged())
			{
				AES.KeySize = 256;
				AES.BlockSize = 128;
				
				var key = new Rfc2898DeriveBytes(passwordBytes, saltBytes, 1000);
				AES.Key = key.GetBytes(AES.KeySize / 8);
				AES.IV = key.GetBytes(AES.BlockSize / 8);
				
				AES.Mode = CipherMode.CBC;
				
				using (var cs = new CryptoStream(ms, AES.CreateDecryptor(), CryptoStreamMode.Write))
				{
					cs.Write(bytesToBeDecrypted, 0, bytesToBeDecrypted.Length);
					cs.Close();
				}
				decryptedBytes = ms.ToArray();
			}
		}

		return decryptedBytes;
	}

	public byte[] GetBytes(string str)
	{
		return Encoding.UTF8.GetBytes(str);
	}

	public string GetString(byte[] bytes)
	{
		return Encoding.UTF8.GetString(bytes);
	}

}
