/*
 * Checks Encryption on files and in memory: encrypted sizes, round trips of text and binary data,
 * coroutine results matching the direct calls, and decryption failing under another password. The
 * password is static, so the third test swaps it and restores it in finally.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using Xunit;

public class EncryptionTests
{
	// Steps a coroutine to its end, as the engine does once a frame.
	static void RunToEnd(IEnumerator routine)
	{
		while (routine.MoveNext())
		{
			Thread.Sleep(1);
		}
	}

	[Fact]
	public void FilesRoundTripAndGrowToTheNextBlock()
	{
		string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(folder);
		string input = Path.Combine(folder, "in"), encrypted = Path.Combine(folder, "enc"), back = Path.Combine(folder, "back");

		File.WriteAllText(input, new string('b', 32));
		Encryption.EncryptFile(input, encrypted, null);
		// 32 bytes give 48 and 100 give 112: the output rounds up to the next 16-byte block,
		// adding a whole block when the input already fills one.
		Assert.Equal(48, new FileInfo(encrypted).Length);

		string text = new string('a', 100);
		File.WriteAllText(input, text);
		Encryption.EncryptFile(input, encrypted, null);
		byte[] expected = File.ReadAllBytes(encrypted);
		Assert.Equal(112, expected.Length);
		Encryption.DecryptFile(encrypted, back);
		Assert.Equal(text, File.ReadAllText(back));

		// Each of the 50 runs must give exactly the bytes of EncryptFile, complete as soon as
		// EncryptFileAsync returns.
		for (int i = 0; i < 50; i++)
		{
			Encryption.EncryptFileAsync(input, encrypted);
			Assert.Equal(expected, File.ReadAllBytes(encrypted));
			Encryption.DecryptFile(encrypted, back);
			Assert.Equal(text, File.ReadAllText(back));
		}

		// Non-text bytes check that the file path does no text conversion.
		byte[] binary = { 0xff, 0x00, 0x80, 0xfe, 0xc3 };
		File.WriteAllBytes(input, binary);
		Encryption.EncryptFile(input, encrypted, null);
		Encryption.DecryptFile(encrypted, back);
		Assert.Equal(binary, File.ReadAllBytes(back));
	}

	[Fact]
	public void MemoryRoundTripsAndTheCoroutinesLeaveTheSameResults()
	{
		byte[] data = new byte[100000];
		new Random(1).NextBytes(data);
		byte[] encrypted = Encryption.EncryptFromMemory(data);
		byte[] decrypted = Encryption.DecryptFromMemory(encrypted);
		// Memory decryption keeps the padded length, with the data first and zeros after it.
		Assert.Equal(encrypted.Length, decrypted.Length);
		Assert.Equal(data, new ArraySegment<byte>(decrypted, 0, data.Length));
		Assert.All(new ArraySegment<byte>(decrypted, data.Length, decrypted.Length - data.Length), b => Assert.Equal(0, b));

		RunToEnd(Encryption.EncryptFromMemoryAsync(data));
		Assert.Equal(encrypted, Encryption.EncryptFromMemoryAsyncResult);
		RunToEnd(Encryption.DecryptFromMemoryAsync(encrypted));
		Assert.Equal(decrypted, Encryption.DecryptFromMemoryAsyncResult);
		Assert.False(Encryption.DecryptingFromMemory);
	}

	[Fact]
	public void AnotherPasswordFailsToDecrypt()
	{
		byte[] encrypted = Encryption.EncryptFromMemory(new byte[] { 1, 2, 3, 4, 5 });
		string password = Encryption.password;
		Encryption.password = "another password";
		try
		{
			// Both paths throw; the coroutine throws from MoveNext, after which the busy flag is
			// clear and the result field is null.
			Assert.Throws<CryptographicException>(() => Encryption.DecryptFromMemory(encrypted));
			Assert.Throws<CryptographicException>(() => RunToEnd(Encryption.DecryptFromMemoryAsync(encrypted)));
			Assert.False(Encryption.DecryptingFromMemory);
			Assert.Null(Encryption.DecryptFromMemoryAsyncResult);
		}
		finally
		{
			Encryption.password = password;
		}
	}
}
