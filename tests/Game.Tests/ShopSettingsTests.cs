/*
 * End-to-end tests of the shop, the settings screen and the avatar screen. Each test boots the
 * game with GameTest's Start and drives it with Do commands (tap, wait, drag, click, type). It
 * then reads the Screen text dump, whose lines look like `[gui] Name` or `Name "text"`, along with
 * the saved prefs file and the requests or achievements recorded by PhoneServices. Saved and
 * Volume are small readers that give the assertions persisted values and audio levels.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ShopSettingsTests : GameTest
{
	string Saved(string key)
	{
		// The prefs file holds one key, a tab and a value per line. The line "TotalCoin\t500"
		// gives "500", and a missing key gives null.
		return File.ReadAllLines(Prefs).Where(l => l.StartsWith(key + "\t")).Select(l => l.Substring(key.Length + 1)).FirstOrDefault();
	}

	static float Volume(string box) { return GameObject.Find(box).GetComponent<AudioSource>().volume; }

	[Fact]
	public void PaddleShop_BuySelectTooFewCoinsAndAchievements()
	{
		Start();
		// Buying paddle 2 from the starting coins leaves 500 and saves it as the selected paddle
		// at zero-based index 1.
		Do("tap Shop", "wait 1", "tap PaddleBuyButton2", "wait 0.5");
		string s = Screen();
		Assert.Contains("CoinText \"500\"", s);
		Assert.Contains("BuyButtonText2 \"Selected\"", s);
		Assert.Contains("BuyButtonText1 \"Select\"", s);
		Assert.Equal(new[] { "500", "1" }, new[] { Saved("TotalCoin"), Saved("selectedPaddleIndex") });

		// Choosing a paddle the player already owns costs nothing. Only the selected index
		// changes.
		Do("tap PaddleBuyButton1", "wait 0.5");
		s = Screen();
		Assert.Contains("CoinText \"500\"", s);
		Assert.Contains("BuyButtonText1 \"Selected\"", s);
		Assert.Equal("0", Saved("selectedPaddleIndex"));

		// With too few coins, tapping paddle 3 opens the coin-pack screen exactly once and leaves
		// the button text at "BUY". Back closes it again.
		Do("tap PaddleBuyButton3", "wait 1");
		s = Screen();
		Assert.Single(Regex.Matches(s, @"\[gui\] BuyButton2000Coin "));
		Assert.Contains("BuyButtonText3 \"BUY\"", s);
		Do("tap BackButtonBuyCoin", "wait 1");
		Assert.DoesNotContain("BuyButton2000Coin", Screen());

		// Enough coins for the four dearest paddles (19500) without winning a dozen matches first.
		playerScript.instance.TotalCoin = 20000;
		// The four buys spend 19500 of the 20000, leaving 500 and selecting button 6 (index 5).
		// The drag between buys pans across the list before the later buttons are tapped.
		Do("tap PaddleBuyButton3", "wait 0.5", "drag 800 300 100 300 0.3", "wait 1",
			"tap PaddleBuyButton4", "wait 0.5", "tap PaddleBuyButton5", "wait 0.5", "tap PaddleBuyButton6", "wait 0.5");
		s = Screen();
		Assert.Contains("BuyButtonText6 \"Selected\"", s);
		Assert.Contains("CoinText \"500\"", s);
		Assert.Equal(new[] { "500", "5" }, new[] { Saved("TotalCoin"), Saved("selectedPaddleIndex") });
		// The purchases report achievements "3" and "4".
		Assert.Equal(new[] { "3", "4" }, PhoneServices.Achievements);
	}

	[Fact]
	public void StadiumShop_BuyThenSelectLoadsSecondStadium()
	{
		Start();
		Do("tap Shop", "wait 1", "tap ShopStadiumButton", "wait 1");
		// Stadium 2 costs 1500, more than a new player's 1000.
		playerScript.instance.TotalCoin = 2000;
		// 2000 - 1500 leaves 500, and the bought stadium's Buy button is replaced by a Select
		// button.
		Do("tap BuyButtonStadium2", "wait 0.5");
		string s = Screen();
		Assert.Contains("CoinText \"500\"", s);
		Assert.Contains("[gui] SelectButtonStadium2 ", s);
		Assert.DoesNotContain("BuyButtonStadium2", s);

		Do("tap SelectButtonStadium2", "wait 0.5");
		Assert.Contains("[gui] SelectedButtonStadium2 ", Screen());
		Assert.True(Visible("Stadium2"));
		Assert.False(Visible("Stadium1"));
	}

	[Fact]
	public void CoinPacks_AskToBuy_UnpaidNothing_PaidAddsCoinsAndRemovesAds()
	{
		Start();
		Do("tap Shop", "wait 1", "tap shopmoreCoin", "wait 1");
		// Each pack sends a request even when unpaid. The ids run 1, 2, 3, 4, 6, 5, so 60000 is
		// pack 6 and 75000 is pack 5. Coins stay at 1000 and the ads flag stays 0.
		foreach (string pack in new[] { "2000", "5000", "12000", "25000", "60000", "75000" })
			Do("tap BuyButton" + pack + "Coin", "wait 0.2");
		Assert.Equal(new[] { "1", "2", "3", "4", "6", "5" }.Select(i => "InAppConsumable " + i),
			PhoneServices.Requests.Where(r => r.StartsWith("InApp")));
		string s = Screen();
		Assert.Contains("CoinText \"1000\"", s);
		Assert.Contains("[gui] RemoveAdsText ", s);
		Assert.Equal("0", Saved("isADSRemoved"));

		PhoneServices.Paid = true;
		// 1000 + 60000 = 61000. The paid purchase also removes ads, which hides RemoveAdsText.
		Do("tap BuyButton60000Coin", "wait 0.2");
		s = Screen();
		Assert.Contains("CoinText \"61000\"", s);
		Assert.DoesNotContain("RemoveAdsText", s);
		Assert.Equal(new[] { "61000", "1" }, new[] { Saved("TotalCoin"), Saved("isADSRemoved") });
	}

	[Fact]
	public void Settings_SoundMicrophonePrivacyAndSpeedSlider()
	{
		Start();
		// Sound_0 and Sfx_0 mute the music and the effects.
		Do("tap Setting", "wait 1", "tap Sound_0", "tap Sfx_0");
		Assert.Equal(new[] { 0f, 0f }, new[] { Volume("MusicBox"), Volume("SoundFXBox") });
		// The Custom edition opens the other settings screen and polls the microphone there.
		Start(eEXTERNAL_Build_Type.Custom);
		// The mute survives the restart, because the same prefs file is read back.
		Assert.Equal(new[] { 0f, 0f }, new[] { Volume("MusicBox"), Volume("SoundFXBox") });
		Do("tap Setting", "wait 1", "tap Sound_1", "tap Sfx_1");
		Assert.Equal(new[] { 1f, 1f }, new[] { Volume("MusicBox"), Volume("SoundFXBox") });
		Assert.Equal(new[] { "0", "0" }, new[] { Saved("Sound"), Saved("Music") });

		string s = Screen();
		// The toggle shows one button at a time. Each tap swaps the buttons and sends a MicStatus
		// request, first 1 and then 0.
		Assert.Contains("[gui] OptoutOn ", s);
		Assert.DoesNotContain("[gui] OptoutOff ", s);
		Do("tap OptoutOn");
		s = Screen();
		Assert.Contains("[gui] OptoutOff ", s);
		Assert.DoesNotContain("[gui] OptoutOn ", s);
		Do("tap OptoutOff");
		Assert.DoesNotContain("[gui] OptoutOff ", Screen());
		Assert.Equal(new[] { "MicStatus 1", "MicStatus 0" }, PhoneServices.Requests.Where(r => r.StartsWith("MicStatus")));

		Do("tap Privacy Policy");
		// Opening the policy writes a [url] line to the output.
		Assert.Contains("[url] http://studio.example/privacy-policy/", Out.ToString());

		// The handle starts mid-track (value 0.5); dragged to x 0.65 of the 0.35..0.8 track.
		Assert.Contains("[gui] SliderHandle [SliderHandle] (537, 262,", Screen());
		// On a 960-pixel-wide screen, 552 is 0.575 of the width (the middle of 0.35..0.8) and 624
		// is 0.65. The value is then (0.65 - 0.35) / 0.45 = 2/3, and the reported left edge stays
		// 15 px left of the pointer.
		Do("drag 552 282 624 282 0.2");
		Assert.Contains("[gui] SliderHandle [SliderHandle] (609, 262,", Screen());
		Assert.Equal(2f / 3f, GameManager.instance.SliderValue, 3);
		// Set left of the middle, it is still there on reopening, and the next release keeps it.
		Do("drag 624 282 380 282 0.3", "tap BackButton", "wait 1", "tap Setting", "wait 1", "click 100 600");
		// 380 / 960 ≈ 0.396, and (0.396 - 0.35) / 0.45 ≈ 0.102. The handle's left edge is at 380 -
		// 15 = 365.
		Assert.Contains("[gui] SliderHandle [SliderHandle] (365, 262,", Screen());
		Assert.Equal(0.102f, GameManager.instance.SliderValue, 3);
	}

	[Fact]
	public void AvatarAndName_ShownAndSaved()
	{
		Start();
		// The saved name keeps only the letters and digits of what was typed and reads PlayerAbc9.
		Do("tap AvtarButton", "wait 1", "tap Avatar2", "type Ab c_9!", "wait 0.2");
		Assert.Contains("CurrentAvatar [Avatar2]", Screen());
		Do("tap BackButton", "wait 1");
		Assert.Contains("AvtarButton [Avatar2]", Screen());
		Assert.Equal(new[] { "2", "PlayerAbc9" }, new[] { Saved("PlayerImageIndex"), Saved("PlayerName") });
	}
}
