/*
 * Plays the menu side of the scene: the data loaded at start-up, the sound and music toggles, the
 * panel stack, choosing a character and buying one. Each test drives the controllers' click
 * methods directly on a fresh save, then uses Restart to check what a new run on the same save
 * keeps.
 */
using System.Linq;
using System.Text.RegularExpressions;
using GameDataEditor;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1 to 5: start-up, sound and options, panels, choosing and buying a character.
/// </summary>
public class MenuTests : GameTest
{
	[Fact]
	public void StartUpLoadsTheDataAndShowsTheMainPanel()
	{
		Assert.Contains("Experience:49, Skills:21", Log);
		// This searches the whole run's output, not Log, so the session must start once across
		// every test even though each test builds the scene again.
		Assert.Single(Regex.Matches(output.ToString(), "Flurry: session started"));
		Assert.True(Obj("UI/MainPanel").activeSelf);
		Assert.Equal(new[] { Obj("UI/MainPanel") }, Game.UIPageList);
		// In a fresh save character 2 is locked, character 3 shows its buy button and character 1
		// is the highlighted choice.
		Assert.False(Get<UIButton>("UI/MainPanel/Characters/2").isEnabled);
		Assert.True(Obj("UI/MainPanel/Buy/3").activeSelf);
		Assert.Equal(Game.SelectColor, Get<UI2DSprite>("UI/MainPanel/Characters/1").color);
		Assert.Equal(Game.NotSelectColor, Get<UI2DSprite>("UI/MainPanel/Characters/3").color);
		Assert.Equal("0", Get<UILabel>("UI/GamePanel/RocketNumber").text);
		var music = Get<AudioSource>("SoundManager/Music");
		Assert.Equal("ui", music.clip.name);
		Assert.False(music.mute);
		Assert.True(Get<UIToggle>("UI/MainPanel/Sound").value && Get<UIToggle>("UI/MainPanel/Music").value);
	}

	[Fact]
	public void SoundAndMusicTogglesMuteAndStaySoAfterARestart()
	{
		// Each toggle's value is set before its click is handled, and the muted sources are
		// expected to follow that new value.
		Get<UIToggle>("UI/MainPanel/Sound").value = false;
		Game.SoundClick();
		Get<UIToggle>("UI/MainPanel/Music").value = false;
		Game.MusicClick();
		Assert.True(Get<AudioSource>("SoundManager/Efx").mute && Get<AudioSource>("SoundManager/Bullet").mute);
		Assert.True(Get<AudioSource>("SoundManager/Music").mute);

		Restart();
		// A frame after Restart's own lets the saved mute settings show on the sources and on the
		// Sound toggle.
		Frames(1);
		Assert.True(Get<AudioSource>("SoundManager/Enemy").mute && Get<AudioSource>("SoundManager/Music").mute);
		Assert.False(Get<UIToggle>("UI/MainPanel/Sound").value);

		// optionPanel works as a switch, so a second call hides the panel, and closeOptionPanel
		// hides it as well.
		Game.optionPanel();
		Assert.True(Obj("UI/OptionPanel").activeSelf);
		Game.optionPanel();
		Assert.False(Obj("UI/OptionPanel").activeSelf);
		Game.optionPanel();
		Game.closeOptionPanel();
		Assert.False(Obj("UI/OptionPanel").activeSelf);
	}

	[Fact]
	public void ThePanelStackShowsTheTopPanelAndBackNeverEmptiesIt()
	{
		// ShowNextPanel hides the panel below it, but ShowPanelOverride leaves it visible. From
		// Main, Shop and Profile, Back pops to Shop, then Main, and the third Back still leaves
		// Main alone on the stack.
		Game.ShowNextPanel(Obj("UI/ShopPanel"));
		Assert.False(Obj("UI/MainPanel").activeSelf);
		Game.ShowPanelOverride(Obj("UI/ProfilePanel"));
		Assert.True(Obj("UI/ShopPanel").activeSelf && Obj("UI/ProfilePanel").activeSelf);
		Game.BackToPreviousPanel();
		Assert.False(Obj("UI/ProfilePanel").activeSelf);
		Game.BackToPreviousPanel();
		Game.BackToPreviousPanel();
		Assert.Equal(new[] { Obj("UI/MainPanel") }, Game.UIPageList);
		Assert.True(Obj("UI/MainPanel").activeSelf && !Obj("UI/ShopPanel").activeSelf);

		// SendMessage reaches the button's OnClick as a real click would.
		Obj("UI/OptionButton").SendMessage("OnClick");
		Assert.True(Obj("UI/OptionPanel").activeSelf);
	}

	[Fact]
	public void ChoosingACharacterSavesAndHighlightsIt()
	{
		// The object named Characters/3 is saved as current_character 2. The saved index counts
		// from 0, while the object names count from 1.
		Game.chooseCurrentCharacter(Obj("UI/MainPanel/Characters/3"));
		Assert.Equal(Game.SelectColor, Get<UI2DSprite>("UI/MainPanel/Characters/3").color);
		Assert.Equal(Game.NotSelectColor, Get<UI2DSprite>("UI/MainPanel/Characters/1").color);
		Restart();
		Assert.Equal(2, User.current_character);
	}

	[Fact]
	public void BuyingACharacterTakesItsPriceAndUnlocksItOrFadesNoCoin()
	{
		// Character 2 costs 5000, so 6000 falls to 1000. At 1000 character 3 stays locked and
		// NoCoin fades in: above 0.85 at 0.9 s, back to 0 by 2.1 s.
		User.coin_num = 6000;
		Game.BuyCharacter(Obj("UI/MainPanel/Buy/2"));
		Assert.Equal(1000, User.coin_num);
		Assert.True(Get<UIButton>("UI/MainPanel/Characters/2").isEnabled);
		Assert.False(Obj("UI/MainPanel/Buy/2").activeSelf);

		Game.BuyCharacter(Obj("UI/MainPanel/Buy/3"));
		Assert.Equal(1000, User.coin_num);
		Assert.True(Data.getCharacter3().isLock);
		Seconds(0.9f);
		Assert.True(Get<TweenAlpha>("UI/MainPanel/NoCoin").value > 0.85f);
		Seconds(1.2f);
		Assert.Equal(0, Get<TweenAlpha>("UI/MainPanel/NoCoin").value, 2);

		Restart();
		Assert.False(Data.getCharacter2().isLock);
		Assert.Equal(1000, User.coin_num);
	}
}
