/*
 * Saves strings and ints in PlayerPrefs with both the key and the value encrypted by Rijndael
 * (256-bit key and block, CBC, PKCS7) and Base64-encoded. The key and IV are fixed, so the same
 * plain key always encrypts to the same stored key; this is what lets the getters and HasKey find
 * entries written by the setters. Ints are stored as their encrypted decimal text and parsed back
 * on read.
 */
using UnityEngine;
using System; 
using System.IO;
using System.Security.Cryptography;
using System.Text;

internal class Crypt : MonoBehaviour {

	/// <summary>
	/// Used as raw UTF-8 bytes; it must encode to exactly 32 bytes to match the 256-bit KeySize, or
	/// creating the transform throws.
	/// </summary>
	private static string sKy = "YOUR_32_CHAR_ENCRYPTION_KEY_HERE";
	/// <summary>
	/// Must also encode to 32 bytes, since the IV length has to equal the 256-bit BlockSize.
	/// </summary>
	private static string sIV = "YOUR_32_CHAR_INITIAL_VECTOR_HERE";
	/********************************************************************
	*   Stringの取得
	*********************************************************************/
	public static string GetString(string key , string def){
		string str_key = Encrypt (key);
		if (PlayerPrefs.HasKey (str_key)) {
						return Decrypt (PlayerPrefs.GetString (str_key));
		}
		return def;
	}
	/// <summary>
	/// Unlike the overload above, there is no HasKey check, so for a missing key PlayerPrefs'
	/// default goes straight to Decrypt.
	/// </summary>
	public static string GetString(string key){
		string str_key = Encrypt (key);
		return Decrypt (PlayerPrefs.GetString (str_key));
	}
	
	/********************************************************************
	*   intの取得
	*********************************************************************/
	public static int GetInt(string key){
		string str_key = Encrypt (key);
		return int.Parse (Decrypt( PlayerPrefs.GetString (str_key )));
	}
	/// <summary>
	/// int.Parse throws FormatException if the decrypted text is not an integer.
	/// </summary>
	public static int GetInt(string key , int def){
		string str_key = Encrypt (key);
		if (PlayerPrefs.HasKey (str_key)) {
			return int.Parse (Decrypt (PlayerPrefs.GetString (str_key)));
		}
		return def;
	}
	/// <summary>
	/// Returns the stored ciphertext without decrypting it.
	/// </summary>
	public static string GetRaw(string key){
		string str_key = Encrypt (key);
		return PlayerPrefs.HasKey(str_key) ? PlayerPrefs.GetString(str_key) : string.Empty;
	}
	
	/********************************************************************
	*   Stringの設定
	*********************************************************************/
	public static void SetString(string key , string val){
		string str_key = Encrypt (key);
		PlayerPrefs.SetString (str_key , Encrypt(val));
	}
	
	/********************************************************************
	*   intの設定
	*********************************************************************/
	public static void SetInt(string key , int val){
		string str_key = Encrypt (key);
		PlayerPrefs.SetString (str_key , Encrypt(val.ToString()));
	}
	
	/********************************************************************
	*   値の有無
	*********************************************************************/
	public static bool HasKey(string key){
		string str_key = Encrypt (key);
		return PlayerPrefs.HasKey (str_key);
	}
	
	
	
	/* Encrypt */ 
	public static string Encrypt(string prm_text_to_encrypt) 
	{
		string sEncrypted = prm_text_to_encrypt;		
		RijndaelManaged RijndaelCipher = new  RijndaelManaged();
		
		RijndaelCipher.Padding = PaddingMode.PKCS7; 
		RijndaelCipher.Mode = CipherMode.CBC; 
		
		// 0x100 is 256 bits for both key and block.
		RijndaelCipher.KeySize = 0x100; 
		RijndaelCipher.BlockSize = 0x100; 
		
		byte[] sEncryptedAsBytes; 
		byte[] pwdBytes   		= new byte[0]; 
		byte[] keyBytes			= new byte[0]; 
		byte[] IVBytes			= new byte[0]; 

		pwdBytes = Encoding.UTF8.GetBytes(sKy); 
		IVBytes  = Encoding.UTF8.GetBytes(sIV); 

		keyBytes = pwdBytes;
		
		ICryptoTransform Encryptor= RijndaelCipher.CreateEncryptor(keyBytes, IVBytes); 
		
		MemoryStream memoryStream = new MemoryStream(); 
		CryptoStream cryptoStream = new CryptoStream(memoryStream, Encryptor, CryptoStreamMode.Write); 
		byte[] plainDataAsBytes = Encoding.UTF8.GetBytes(sEncrypted); 
		cryptoStream.Write(plainDataAsBytes, 0x0, plainDataAsBytes.Length); 
		
		// FlushFinalBlock writes the padded last block; without it the output would lack that
		// block. For example, 5 plaintext bytes pad to one 32-byte block, which Base64 turns into
		// 44 characters.
		cryptoStream.FlushFinalBlock(); 
		sEncryptedAsBytes = memoryStream.ToArray(); 
		
		return Convert.ToBase64String(sEncryptedAsBytes); 
	} 
	
	/* Decrypt */ 
	public static string Decrypt(string prm_text_to_decrypt) 
	{
		string sEncrypted = prm_text_to_decrypt;
		RijndaelManaged RijndaelCipher = new  RijndaelManaged();
		
		RijndaelCipher.Padding = PaddingMode.PKCS7; 
		RijndaelCipher.Mode = CipherMode.CBC; 
		
		RijndaelCipher.KeySize = 0x100; 
		RijndaelCipher.BlockSize = 0x100; 
		byte[] pwdBytes   	= new byte[0];
		byte[] keyBytes 	= new byte[0]; 
		byte[] IVBytes  	= new byte[0]; 

		pwdBytes = Encoding.UTF8.GetBytes(sKy); 

		IVBytes  = Encoding.UTF8.GetBytes(sIV); 
		keyBytes = pwdBytes; 
		ICryptoTransform Decryptor = RijndaelCipher.CreateDecryptor(keyBytes, IVBytes); 
		byte[] encryptedDataAsBytes = Convert.FromBase64String(sEncrypted); 
		
		// The buffer is as long as the ciphertext, which is never shorter than the plaintext.
		// Bytes left unfilled stay zero, and TrimEnd('\0') removes them along with any trailing
		// NUL characters in the original text.
		byte[] plainText = new byte[encryptedDataAsBytes.Length]; 
		MemoryStream memoryStream = new MemoryStream(encryptedDataAsBytes); 
		CryptoStream cryptoStream = new CryptoStream(memoryStream, Decryptor, CryptoStreamMode.Read); 
		
		cryptoStream.Read(plainText, 0x0, plainText.Length); 

		return Encoding.UTF8.GetString(plainText).TrimEnd('\0');
	} 
} 
