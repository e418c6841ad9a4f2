/*
 * Checks that Crypt keeps both key and value encrypted in PlayerPrefs yet reads them back in
 * plain, and that absent keys fall back to the given default or an empty string.
 */
using UnityEngine;
using Xunit;

public class CryptTests : Play {

	[Fact]
	public void StoredValuesAreEncryptedAndReadBack () {
		Crypt.SetString ("name", "turtle");
		Crypt.SetInt ("score", 120);
		Assert.Equal ("turtle", Crypt.GetString ("name"));
		Assert.Equal (120, Crypt.GetInt ("score"));
		Assert.Equal (120, Crypt.GetInt ("score", 5));
		Assert.True (Crypt.HasKey ("score"));
		Assert.False (PlayerPrefs.HasKey ("name"));
		Assert.False (PlayerPrefs.HasKey ("score"));
		// No plain text survives under the encrypted key.
		Assert.NotEqual ("turtle", PlayerPrefs.GetString (Crypt.Encrypt ("name")));
		Assert.Equal (Crypt.Encrypt ("turtle"), Crypt.GetRaw ("name"));
	}

	[Fact]
	public void MissingKeysGiveTheDefaults () {
		Assert.Equal (9, Crypt.GetInt ("none", 9));
		Assert.Equal ("def", Crypt.GetString ("none", "def"));
		Assert.Equal ("", Crypt.GetString ("none"));
		Assert.False (Crypt.HasKey ("none"));
	}
}
