/*
 * Tests the sound manager's name lookup and playback controls, JSON encoding and decoding, and
 * three visual effects: the swipe trail, the blinking loading prompt with the scaled match banner,
 * and particle objects that remove themselves. SoundsSince takes a character offset into the
 * captured output, recorded before the calls, and returns only the `[sound]` lines written after
 * it. The banner test uses reflection to read AdsScript's private scale factors and its rect
 * helper. The particle test resets the engine without starting the game, so only the two objects
 * it creates exist.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CJSON;
using UnityEngine;
using Xunit;

public class SoundJsonEffectsTests : GameTest
{
	string[] SoundsSince(int from)
	{
		// Lines are trimmed before filtering, so a line only needs to start with "[sound]" once
		// any leading whitespace is removed.
		return Out.ToString().Substring(from).Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("[sound]")).ToArray();
	}

	[Fact]
	public void Sound_PlayedByNameLoadsOnce_PauseResumeStopSlowDown()
	{
		Start();
		SoundManagerImplementation sound = SoundManager.Instance;
		// Counted before playing. Each array grows by exactly one, so a named clip is added on
		// first play and reused on the second. An unknown name plays nothing and adds nothing.
		int effects = sound.mSoundFXPlayer._ArrayClips.Length, tracks = sound.mBGMusicPlayer._BGMusicArray.Length;
		int from = Out.GetStringBuilder().Length;
		sound.PlaySFX("fault");
		sound.PlaySFX("fault");
		sound.PlaySFX("no such clip");
		sound.PlayBGMusic("gameplay bg crowd");
		sound.PlayBGMusic("gameplay bg crowd");
		Assert.Equal(new[] { "[sound] fault", "[sound] fault", "[sound] gameplay bg crowd", "[sound] gameplay bg crowd" }, SoundsSince(from));
		Assert.Equal(effects + 1, sound.mSoundFXPlayer._ArrayClips.Length);
		Assert.Equal(tracks + 1, sound.mBGMusicPlayer._BGMusicArray.Length);

		AudioSource music = GameObject.Find("MusicBox").GetComponent<AudioSource>();
		AudioSource fx = GameObject.Find("SoundFXBox").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		sound.OnPause();
		Assert.False(music.isPlaying);
		sound.OnResume();
		Assert.True(music.isPlaying);
		// Slowing down halves the pitch of both sources, and false puts both back to 1.
		sound.OnSlowDown(true);
		Assert.Equal(new[] { 0.5f, 0.5f }, new[] { music.pitch, fx.pitch });
		sound.OnSlowDown(false);
		Assert.Equal(new[] { 1f, 1f }, new[] { music.pitch, fx.pitch });
		sound.OnStop();
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void Json_EncodeDictionaryAndDecodeBack_NullsAsNull()
	{
		var data = new Dictionary<string, object> { { "name", "Ray" }, { "coins", 1500 }, { "won", true }, { "paddles", new ArrayList { "Club", 2 } } };
		string text = JSONObjectExt.encode(data);
		// Keys keep their insertion order, the bool is written as true and numbers are not quoted.
		Assert.Equal("{\"name\":\"Ray\",\"coins\":1500,\"won\":true,\"paddles\":[\"Club\",2]}", text);
		JSONObject back = JSONObjectExt.decode(text);
		// The decoded object holds keys and values as parallel lists in the same order, so list[1]
		// is the value of "coins".
		Assert.Equal(new[] { "name", "coins", "won", "paddles" }, back.keys);
		Assert.Equal("Ray", back.list[0].str);
		Assert.Equal(1500, back.list[1].n);
		Assert.True(back.list[2].b);
		Assert.Equal("Club", back.list[3].list[0].str);
		Assert.Equal(2, back.list[3].list[1].n);
		// A null value, in a list or a dictionary, is a JSON null.
		Assert.Equal("[null,{\"none\":null}]", JSONObjectExt.encode(new ArrayList { null, new Dictionary<string, object> { { "none", null } } }));
	}

	[Fact]
	public void Effects_SwipeTrailFollowsPointerAndGoesAfterRelease()
	{
		Start();
		Do("drag 100 100 300 200 0.3");
		GameObject trail = GameObject.Find("SwipeTrail(Clone)");
		// The trail should sit where the ray through the last pointer position is 10 units from
		// the camera.
		Vector3 at = Camera.main.ScreenPointToRay(new Vector3(300, 200, 0)).GetPoint(10);
		Assert.True((trail.transform.position - at).magnitude < 0.001f);
		// Still visible 0.6 s after release, gone by 1.0 s.
		Do("wait 0.6");
		Assert.True(Visible("SwipeTrail(Clone)"));
		Do("wait 0.4");
		Assert.False(Visible("SwipeTrail(Clone)"));
	}

	[Fact]
	public void Effects_LoadingScreenBlinks_MatchAdBannerScaledToScreen()
	{
		Start();
		Do("tap Play", "wait 1", "tap Challenger0", "wait 1");
		GUITexture texture = GameObject.Find("TapToContinue").GetComponent<GUITexture>();
		GUIText text = GameObject.Find("TapText").GetComponent<GUIText>();
		var alphas = new List<float>[] { new List<float>(), new List<float>() };
		// 40 samples of 0.02 s cover 0.8 s. Over that time both the texture and the text reach
		// alphas of 0.2 and 1.
		for (int i = 0; i < 40; i++)
		{
			Do("wait 0.02");
			alphas[0].Add(texture.color.a);
			alphas[1].Add(text.material.color.a);
		}
		foreach (List<float> a in alphas)
		{
			Assert.Equal(0.2f, a.Min(), 3);
			Assert.Equal(1f, a.Max(), 3);
		}

		Do("tap TapToContinue", "wait 5");
		AdsScript banner = GameObject.Find("AdsBanner").GetComponent<AdsScript>();
		Assert.StartsWith("GameAreaScreenAids", banner.transform.parent.gameObject.name);
		// OnGUI scales the 480 x 320 layout rect by the screen's factors each pass.
		FieldInfo width = typeof(AdsScript).GetField("widthFactor", BindingFlags.NonPublic | BindingFlags.Instance);
		FieldInfo height = typeof(AdsScript).GetField("heightFactor", BindingFlags.NonPublic | BindingFlags.Instance);
		// Both factors are 2 on this screen. The fields are private, so they are read by
		// reflection.
		Assert.Equal(new[] { 2f, 2f }, new[] { (float)width.GetValue(banner), (float)height.GetValue(banner) });
		Rect drawn = (Rect)typeof(AdsScript).GetMethod("ResolutionHelper", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(banner, new object[] { banner.AdsRect });
		Assert.Equal(new Rect(180, 0, 600, 50), drawn);
	}

	[Fact]
	public void Effects_ParticleEffectRemovesItselfWhenDone()
	{
		Engine.Reset();
		GameObject sparks = new GameObject("Sparks", typeof(ParticleSystem), typeof(CFX_AutoDestructShuriken));
		GameObject pooled = new GameObject("Pooled", typeof(ParticleSystem), typeof(CFX_AutoDestructShuriken));
		pooled.GetComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
		// Both effects last 1 s. Both are still visible at 0.9 s, and by 1.6 s one has been
		// destroyed while the other has only been switched off.
		sparks.GetComponent<ParticleSystem>().duration = pooled.GetComponent<ParticleSystem>().duration = 1f;
		Engine.Run(0.9f);
		Assert.True(Visible("Sparks") && Visible("Pooled"));
		Engine.Run(0.7f);
		// Unity's overloaded == reports a destroyed object as null, which a plain null assertion
		// would not detect.
		Assert.True(sparks == null);
		Assert.True(pooled != null && !pooled.activeSelf);
	}
}
