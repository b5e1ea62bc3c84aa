/*
 * AES-encrypts and decrypts whole files or byte arrays with a key and IV derived from the static
 * password and a fixed salt, so while password is unchanged any method can decrypt what another
 * encrypted. The coroutine variants start the work through BeginWrite or BeginRead, yield once per
 * frame until it completes and leave their output in static fields, which callers read after the
 * coroutine ends. FastCryptoStream supplies the threaded read used for decryption.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;
using System.Collections;
using System.Runtime.Remoting.Messaging;

public class Encryption {
	
	
	/// <summary>
	/// Set only when EncryptFromMemoryAsync finishes; until then it holds null or the previous
	/// run's output.
	/// </summary>
	public static byte[] EncryptFromMemoryAsyncResult;
	
	public static bool DecryptingFromMemory;
	public static byte[] DecryptFromMemoryAsyncResult;
	public static FastCryptoStream csDecrypt;
	public static byte[] fromEncrypt;

	/// <summary>
	/// Every derivation uses this same salt, so a given password always produces the same key and
	/// IV.
	/// </summary>
	private static readonly byte[] SALT = new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c, 0x0d, 0x0e, 0x0f };
	
	/// <summary>
	/// Read by every method here at call time; changing it between encrypting and decrypting makes
	/// decryption derive a different key.
	/// </summary>
	public static string password = "PASSWORD_PLACEHOLDER";
	public static string Key = "KEY_PLACEHOLDER";
	public static string IV = "IV_PLACEHOLDER";
	
	public  static void EncryptFile(string sInputFilename,
		string sOutputFilename,
		string sKey)
	{
		FileStream fsInput = new FileStream(sInputFilename,
		                                    FileMode.Open,
		                                    FileAccess.Read);
		
		FileStream fsEncrypted = new FileStream(sOutputFilename,
		                                        FileMode.Create,
		                                        FileAccess.Write);
		
		Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes (password, SALT);
		 
	
		var aes = Aes.Create() ;              
		// Key and IV are consecutive output of one derivation: the first 32 bytes give an AES-256
		// key and the next 16 the IV, and every method draws them in this order so they match.
		aes.Key =  pdb.GetBytes (32);
		aes.IV  = pdb.GetBytes (16);
	
		var encryptor = aes.CreateEncryptor();
		
		CryptoStream cryptostream = new CryptoStream(fsEncrypted, 
		                                             encryptor, 
		                                             CryptoStreamMode.Write);
		
		// The whole input is loaded into one array sized to the file, so memory use grows with the
		// file size.
		byte[] bytearrayinput = new byte[fsInput.Length];
		fsInput.Read(bytearrayinput, 0, bytearrayinput.Length);
		
		cryptostream.Write (bytearrayinput, 0, bytearrayinput.Length);
		// Closing the crypto stream pads and writes the final block and also closes fsEncrypted,
		// so the later Close on it does nothing more.
		cryptostream.Close ();
		fsInput.Close();
		fsEncrypted.Close();
	}

	public  static void EncryptFileAsync(string sInputFilename,
	                                string sOutputFilename)
	{
		FileStream fsInput = new FileStream(sInputFilename,
		                                    FileMode.Open,
		                                    FileAccess.Read);
		
		FileStream fsEncrypted = new FileStream(sOutputFilename,
		                                        FileMode.Create,
		                                        FileAccess.Write);
		
		Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes (password, SALT);
		
		
		var aes = Aes.Create() ;              
		aes.Key =  pdb.GetBytes (32);
		aes.IV  = pdb.GetBytes (16);
		
		var encryptor = aes.CreateEncryptor();
		
		CryptoStream cryptostream = new CryptoStream(fsEncrypted, 
		                                             encryptor, 
		                                             CryptoStreamMode.Write);
		
		byte[] bytearrayinput = new byte[fsInput.Length];
		fsInput.Read(bytearrayinput, 0, bytearrayinput.Length);
		
		// EndWrite right after BeginWrite waits for the write to finish, so the method returns
		// only once all data is encrypted, like EncryptFile.
		IAsyncResult r = cryptostream.BeginWrite(bytearrayinput, 0, bytearrayinput.Length, null, null);
		cryptostream.EndWrite(r);
		
		cryptostream.Close ();
		fsInput.Close();
		fsEncrypted.Close();
	}
	
	public static void DecryptFile(string sInputFilename,
	                               string sOutputFilename)
	{
		Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes (password, SALT);
		 
		var aes = Aes.Create () ;
		aes.Key =  pdb.GetBytes (32);
		aes.IV  = pdb.GetBytes (16);

		var decryptor = aes.CreateDecryptor();
		
		// Unlike encryption, decryption streams the file through CopyTo without holding it all in
		// memory.
		FileStream fsread = new FileStream(sInputFilename,
		                                   FileMode.Open,
		                                   FileAccess.Read);
		
		CryptoStream cryptostreamDecr = new CryptoStream(fsread,
		                                                 decryptor,
		                                                 CryptoStreamMode.Read);
		
		FileStream fsDecrypted = new FileStream(sOutputFilename, FileMode.Create, FileAccess.Write);
		// The decrypted bytes are copied as they are. A wrong password or corrupt input normally
		// fails at the padding check with a CryptographicException.
		cryptostreamDecr.CopyTo(fsDecrypted);
		cryptostreamDecr.Close();
		fsDecrypted.Flush();
		fsDecrypted.Close();
	}
	
	public static  byte[] EncryptFromMemory (byte[] plainFile)
	{
		Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes (password, SALT);
		
		
		var aes = Aes.Create () ;
		aes.Key =  pdb.GetBytes (32);
		aes.IV  = pdb.GetBytes (16);
		
		var encryptor = aes.CreateEncryptor();
		MemoryStream msEncrypt = new MemoryStream();
		
		CryptoStream csEncrypt = new CryptoStream ( msEncrypt, encryptor, CryptoStreamMode.Write);
		
		csEncrypt.Write (plainFile, 0, plainFile.Length);
		// FlushFinalBlock adds the padding and writes the last block; without it the returned
		// bytes would lack the final 16-byte block.
		csEncrypt.FlushFinalBlock();
		
		return msEncrypt.ToArray();
	}
	
	/// <summary>
	/// A coroutine: run it with StartCoroutine and read EncryptFromMemoryAsyncResult once it ends.
	/// It logs the output stream's position and length each frame while waiting.
	/// </summary>
	public static  IEnumerator EncryptFromMemoryAsync (byte[] plainFile)
	{
		Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes (password, SALT);
		
		var aes = Aes.Create() ;
		aes.Key =  pdb.GetBytes (32);
		aes.IV  = pdb.GetBytes (16);
		
		var encryptor = aes.CreateEncryptor();
		MemoryStream msEncrypt = new MemoryStream();
		
		CryptoStream csEncrypt = new CryptoStream ( msEncrypt, encryptor, CryptoStreamMode.Write);
		
		IAsyncResult write =  csEncrypt.BeginWrite (plainFile, 0, plainFile.Length, null,null);
		
		while (write.IsCompleted == false)
		{
			Debug.Log (msEncrypt.Position + " " + msEncrypt.Length);
			yield return null;
		}
		
		csEncrypt.FlushFinalBlock();
		
		EncryptFromMemoryAsyncResult = msEncrypt.ToArray();
	}
	
	
	
	public static byte[] DecryptFromMemory (byte[] encryptedFile)
	{
		Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes (password, SALT);
		
		var aes = Aes.Create () ;
		aes.Key =  pdb.GetBytes (32);
		aes.IV  = pdb.GetBytes (16);
		
		var decryptor = aes.CreateDecryptor();
		
		MemoryStream msDecrypt = new MemoryStream(encryptedFile);
		
		CryptoStream csDecrypt = new CryptoStream (  msDecrypt, decryptor, CryptoStreamMode.Read);
		
		
		
		// Sized to the ciphertext, which padding makes longer than the plaintext; the whole array
		// is returned, so positions past the decrypted bytes stay zero.
		byte[] fromEncrypt = new byte[encryptedFile.Length];
		
		//Read from the decrypting stream.
		csDecrypt.Read (fromEncrypt, 0, fromEncrypt.Length);
		
		return fromEncrypt;
	}
	
	/// <summary>
	/// Reports through static fields: DecryptingFromMemory is true while it runs, and
	/// DecryptFromMemoryAsyncResult stays null until the read succeeds. An overlapping call
	/// overwrites csDecrypt and fromEncrypt.
	/// </summary>
	public static IEnumerator DecryptFromMemoryAsync (byte[] encryptedFile)
	{
		DecryptingFromMemory = true;
		
		Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes (password, SALT);
		
		var aes = Aes.Create ();
		aes.Key =  pdb.GetBytes (32);
		aes.IV  = pdb.GetBytes (16);
		
		var decryptor = aes.CreateDecryptor();
		
		MemoryStream msDecrypt = new MemoryStream(encryptedFile);
		
		csDecrypt = new FastCryptoStream( msDecrypt, decryptor, CryptoStreamMode.Read);
		
		fromEncrypt = new byte[encryptedFile.Length];
		
		DecryptFromMemoryAsyncResult = null;
		//Read from the decrypting stream.
		IAsyncResult read =  csDecrypt.BeginRead (fromEncrypt, 0, fromEncrypt.Length, null,null);

		while (read.IsCompleted == false)
		{
			yield return null;
		}
		DecryptingFromMemory = false;
		// DecryptingFromMemory is cleared before EndRead, so if EndInvoke rethrows an error from
		// the background read, such as a padding failure, callers see the flag false with no
		// result.
		csDecrypt.EndRead(read);
		DecryptFromMemoryAsyncResult = fromEncrypt;
	}
	
	/// <summary>
	/// Replaces CryptoStream's asynchronous read and write with delegate BeginInvoke, which runs
	/// Read or Write on a thread-pool thread so a coroutine can poll IsCompleted without blocking
	/// the main thread.
	/// </summary>
	public class FastCryptoStream : CryptoStream
	{
	    public FastCryptoStream(System.IO.Stream stream, ICryptoTransform transform, CryptoStreamMode mode) :
	        base(stream, transform, mode)
	    {
	    }

	    private delegate int ReadDelegate(byte[] buffer, int offset, int count);

	    public override IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
	    {
	        var d = new ReadDelegate(this.Read);
	        return d.BeginInvoke(buffer, offset, count, callback, state);
	    }

	    public override int EndRead(IAsyncResult asyncResult)
	    {
	        // The IAsyncResult must come from this class's BeginRead: it is cast to AsyncResult to
	        // recover the delegate, whose EndInvoke returns the byte count or rethrows the read's
	        // exception.
	        var ar = (AsyncResult)asyncResult;
	        var d = (ReadDelegate)ar.AsyncDelegate;
	        return d.EndInvoke(asyncResult);
	    }

	    private delegate void WriteDelegate(byte[] buffer, int offset, int count);

	    public override IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
	    {
	        var d = new WriteDelegate(this.Write);
	        return d.BeginInvoke(buffer, offset, count, callback, state);
	    }

	    public override void EndWrite(IAsyncResult asyncResult)
	    {
	        var ar = (AsyncResult)asyncResult;
	        var d = (WriteDelegate)ar.AsyncDelegate;
	        d.EndInvoke(asyncResult);
	    }
	}
}
