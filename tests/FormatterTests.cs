/*
 * Checks that the AES helper returns the input only under the same password, and that the
 * progress, hour, time and distance formatters render a current and a total value.
 */
using System.Security.Cryptography;
using Xunit;

public class FormatterTests
{
	[Fact]
	public void AesDecryptGivesTheInputBackWithTheSamePasswordOnly()
	{
		krptAES aes = new krptAES();
		byte[] encrypted = aes.AES_Encrypt(aes.GetBytes("car 25 unlocked"), aes.GetBytes("secret"));

		Assert.Equal("car 25 unlocked", aes.GetString(aes.AES_Decrypt(encrypted, aes.GetBytes("secret"))));
		Assert.ThrowsAny<CryptographicException>(() => aes.AES_Decrypt(encrypted, aes.GetBytes("other")));
	}

	[Fact]
	public void FormattersWriteProgressAndTimeLeft()
	{
		Assert.Equal("3/10", new ProgressFormatter().Format(3, 10));
		// 90 of 300 seconds leaves 210 s, which is shown as 03:30.
		Assert.Equal("03:30", new HourFormatter().Format(90, 300));
		Assert.Equal("00:03:30", new TimeFormatter().Format(90, 300));
		// 3725 s left is 1 h, 2 min and 5 s.
		Assert.Equal("01:02:05", new TimeFormatter().Format(0, 3725));
		// Metres are shown as kilometres with one decimal, so 1500 becomes 1.5.
		Assert.Equal("1.5 / 10.0 km", new DistanceFormatter().Format(1500, 10000));
	}
}
