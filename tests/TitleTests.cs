/*
 * Checks the title scene: the settings and hash that booting stores in PlayerPrefs, the single
 * start post to clear_update.php, and the one-second reaction to tapping the character.
 */
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

public class TitleTests : Play {

	[Fact]
	public void BootLoadsTheServerSettingsAndPostsTheStartLog () {
		Start ("Title");
		Assert.Equal (3, PlayerPrefs.GetInt ("actadRate"));
		Assert.Equal ("adon", PlayerPrefs.GetString ("adEnable"));
		Assert.Equal ("market://details?id=com.example.game", PlayerPrefs.GetString ("reviewurl"));
		Assert.Equal ("http://app-host.example/game/line", PlayerPrefs.GetString ("lineurl"));
		Assert.Equal (12, PlayerPrefs.GetInt ("toolpos"));
		// myHash must fall in 111111111 to 999999998, and the -1 default shows that MyScore was
		// written as 0 rather than left missing.
		int hash = PlayerPrefs.GetInt ("myHash");
		Assert.InRange (hash, 111111111, 999999998);
		Assert.Equal (0, PlayerPrefs.GetInt ("MyScore", -1));
		Assert.Equal (1, PlayerPrefs.GetInt ("os"));
		var post = GameServer.PostsTo ("clear_update.php").Single ();
		Assert.Equal (hash.ToString (), post ["myHash"]);
		Assert.Contains ("music タイトルBGM (loop)", Host.Log);
	}

	[Fact]
	public void TappingTheCharacterReactsForOneSecond () {
		Start ("Title");
		Tap ("CharaBase");
		Assert.Equal ("snow_base_2", SpriteOf ("CharaBase"));
		Assert.Equal ("snow_eye_1", SpriteOf ("Eyes"));
		Assert.False (Get<tk2dSpriteAnimator> ("Eyes").Playing);
		// During the reaction the character refuses taps and the eyes stop animating; after one
		// second the sprite, the animation and the collider all return.
		Assert.False (Host.Tap ("CharaBase"));
		Host.Wait (1f);
		Assert.Equal ("snow_base_1", SpriteOf ("CharaBase"));
		Assert.True (Get<tk2dSpriteAnimator> ("Eyes").Playing);
		Assert.True (Get<Collider> ("CharaBase").enabled);
	}
}
