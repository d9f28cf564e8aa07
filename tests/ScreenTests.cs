/*
 * Integration tests that drive the shop, profile, honor, more and language panels by calling their
 * handlers directly, then assert on labels, sprites, active flags and the stored user and
 * best-value records. Each test seeds fields on User or Data, opens a panel with
 * Game.ShowNextPanel and clicks through it. Restart is called before checking that purchases and
 * choices are still there after a reload. Seconds and Frames let time pass so tweens and panel
 * setup have run before an assert.
 */
using System.Linq;
using GameDataEditor;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 14 to 20: the shop, the profile and its pet picker, honor and awards, the more panel, the
/// language and the saved data.
/// </summary>
public class ScreenTests : GameTest
{
	/// <summary>
	/// Both properties call Get on every access instead of caching, so each test reaches the
	/// controller in the scene it is running against.
	/// </summary>
	static ProfilePanelController Profile { get { return Get<ProfilePanelController>("UI/ProfilePanel"); } }
	static SelectPetPanelController Picker { get { return Get<SelectPetPanelController>("UI/ProfilePanel/SelectPet"); } }

	/// <summary>
	/// The order matters: the reward test indexes this array with the position of the shown texture
	/// in Shop.itemsTexture, so entry i must be the counter for the item drawn by texture i.
	/// </summary>
	static int[] ItemCounts()
	{
		return new[] { User.item_rocket, User.item_sprint1500, User.item_sprint3000, User.item_clock, User.item_bat, User.item_partner, User.item_petfood };
	}

	[Fact]
	public void TheShopSellsItemsWeaponLevelsRewardBoxesAndPets()
	{
		// 10000 coins cover the whole trace: 600 for the clock leaves 9400, 300 for a weapon level
		// leaves 9100, and the box and pet purchases bring it to 400, for 9600 spent in all.
		User.coin_num = 10000;
		Game.ShowNextPanel(Obj("UI/ShopPanel"));
		Shop.ItemButtonClick(Obj("UI/ShopPanel/Items/4"));
		Assert.True(Obj("UI/ShopPanel/Descriptions/4").activeSelf && !Obj("UI/ShopPanel/Descriptions/0").activeSelf);
		Assert.Equal(Obj("UI/ShopPanel/Items/4").transform.position, Obj("UI/ShopPanel/Frame").transform.position);
		Assert.Equal("600", Get<UILabel>("UI/ShopPanel/Price").text);
		Shop.purchaseClick();
		Assert.Equal(1, User.item_clock);
		Assert.Equal(9400, User.coin_num);

		// A second purchase click leaves the clock count at 1 and raises the weapon level instead,
		// taking 300 coins; the price label then shows 400 for the next level.
		Shop.purchaseClick();
		Assert.Equal(1, User.item_clock);
		Assert.Equal(2, Data.getCharacter1().bullet_level);
		Assert.Equal("400", Get<UILabel>("UI/ShopPanel/Price").text);
		Assert.Equal("9100", Get<UILabel>("UI/ShopPanel/TotalCoin").text);

		Buy(6);
		Assert.True(Obj("UI/ShopPanel/RewardBox").activeSelf);
		Seconds(1);
		// The rolled reward is found from the texture on display, and confirming twice must add
		// exactly one unit, to that item only, which the index check and the sum check both
		// enforce.
		int shown = System.Array.IndexOf(Shop.itemsTexture, Get<UITexture>("UI/ShopPanel/RewardBox/Item").mainTexture);
		int[] before = ItemCounts();
		Shop.ConfirmReward();
		Shop.ConfirmReward();
		Seconds(1);
		int[] after = ItemCounts();
		Assert.Equal(before[shown] + 1, after[shown]);
		Assert.Equal(before.Sum() + 1, after.Sum());
		Seconds(1);
		Assert.False(Obj("UI/ShopPanel/RewardBox").activeSelf);

		Buy(8);
		Seconds(0.25f);
		Get<PetRandom>("UI/ShopPanel/RandomPetPanel").stopRandom();
		// The pet sprite name has the form prefix_number, so the part after the underscore is the
		// id that stopRandom landed on; after Restart that id is in both pet lists.
		int pet = int.Parse(Get<UI2DSprite>("UI/ShopPanel/RandomPetPanel/Pet").sprite2D.name.Split('_')[1]);
		Restart();
		Assert.Equal(new[] { pet }, User.leftpetlist);
		Assert.Equal(new[] { pet }, User.rightpetlist);
		Assert.Equal(400, User.coin_num);
		Assert.Equal(9600, Data.getBestValue().TotalGoldConsumption);
		Assert.Equal(1, Data.getBestValue().GetNumberPet);
	}

	[Fact]
	public void TheProfileShowsTheRecordsAndSellsANestForAnEmptySlot()
	{
		// The left pet is not set, so its sprite is null and its button opens the nest offer
		// instead of the picker, while the right pet 3 opens the picker.
		Data.getBestValue().TotalGoldConsumption = 123;
		User.right_pet = 3;
		User.coin_num = 20000;
		Game.ShowNextPanel(Obj("UI/ProfilePanel"));
		Assert.Equal("123", Get<UILabel>("UI/ProfilePanel/Best7").text);
		Assert.Equal("20000", Get<UILabel>("UI/ProfilePanel/Coins").text);
		Assert.Equal("1", Get<UILabel>("UI/ProfilePanel/BulletLevel").text);
		Assert.Equal("01_01", Get<UI2DSprite>("UI/ProfilePanel/Bullet").sprite2D.name);
		Assert.Null(Get<UI2DSprite>("UI/ProfilePanel/LeftPet").sprite2D);
		Assert.Equal("selectpet_3", Get<UI2DSprite>("UI/ProfilePanel/RightPet").sprite2D.name);

		Profile.RightPetButtonClick();
		Assert.True(Obj("UI/ProfilePanel/SelectPet").activeSelf);
		Profile.closePetSelect();
		Profile.LeftPetButtonClick();
		Assert.True(Obj("UI/ProfilePanel/AddPetNest").activeSelf);
		// Buying the nest spends all 20000 coins and adds pet 0 to the left list only; with 0
		// coins a second confirm fades in NoCoin, whose alpha passes 0.85 within 0.9 seconds.
		Profile.confirmBuyNest();
		Assert.False(Obj("UI/ProfilePanel/AddPetNest").activeSelf);
		Assert.Equal("selectpet_0", Get<UI2DSprite>("UI/ProfilePanel/LeftPet").sprite2D.name);
		Restart();
		Assert.Equal(0, User.left_pet);
		Assert.Equal(new[] { 0 }, User.leftpetlist);
		Assert.Empty(User.rightpetlist);
		Assert.Equal(0, User.coin_num);

		Game.ShowNextPanel(Obj("UI/ProfilePanel"));
		Profile.confirmBuyNest();
		Seconds(0.9f);
		Assert.True(Get<TweenAlpha>("UI/ProfilePanel/NoCoin").value > 0.85f);
	}

	[Fact]
	public void ThePetPickerSavesTheChoiceAndDeletesAPet()
	{
		User.leftpetlist = new System.Collections.Generic.List<int> { 1, 2, 3 };
		User.Set_leftpetlist();
		User.left_pet = 1;
		User.rightpetlist.Add(4);
		User.right_pet = 0;
		Game.ShowNextPanel(Obj("UI/ProfilePanel"));
		Profile.RightPetButtonClick();
		Assert.Equal("selectpet_4", Picker.pets[0].sprite2D.name);
		Profile.closePetSelect();
		Profile.LeftPetButtonClick();
		// In the left picker the slot of the current pet 1 is blank and the other pets keep their
		// list positions, so slot 1 shows pet 2 and slot 2 shows pet 3.
		Assert.Null(Picker.pets[0].sprite2D);
		Assert.Equal("selectpet_2", Picker.pets[1].sprite2D.name);

		Picker.petsButtonClick(Obj("UI/ProfilePanel/SelectPet/2"));
		Picker.selectComplete();
		Assert.Equal("selectpet_3", Get<UI2DSprite>("UI/ProfilePanel/LeftPet").sprite2D.name);
		Assert.False(Obj("UI/ProfilePanel/SelectPet").activeSelf);

		// With pet 3 now chosen, slot 0 holds pet 1; deleting it moves pet 2 into slot 0 and
		// leaves slot 1, the current pet, blank, and the saved list becomes 2, 3.
		Profile.LeftPetButtonClick();
		Picker.petsButtonClick(Obj("UI/ProfilePanel/SelectPet/0"));
		Picker.deletePet();
		Assert.Equal("selectpet_2", Picker.pets[0].sprite2D.name);
		Assert.Null(Picker.pets[1].sprite2D);
		Picker.selectComplete();
		Restart();
		Assert.Equal(3, User.left_pet);
		Assert.Equal(new[] { 2, 3 }, User.leftpetlist);
	}

	[Fact]
	public void HonorListsTheAwardsAndAClaimPaysOnce()
	{
		// With TotalDistance at 1500, row 0, whose title names 1000, offers Award, while row 1
		// only offers View.
		Data.getBestValue().TotalDistance = 1500;
		Game.ShowNextPanel(Obj("UI/HonorPanel"));
		Frames(1);
		var rows = Obj("UI/HonorPanel/Experience").transform.Cast<Transform>().ToList();
		Assert.Equal(49, rows.Count);
		Assert.Equal(21, Obj("UI/HonorPanel/Skills").transform.Cast<Transform>().Count());
		Assert.Equal("Cumulative light 1000", rows[0].Find("Title").GetComponent<UILabel>().text);
		Assert.True(rows[0].Find("Award").gameObject.activeSelf);
		Assert.True(rows[1].Find("View").gameObject.activeSelf);

		Get<UIToggle>("UI/HonorPanel/ExperienceToggle").value = false;
		Get<UIToggle>("UI/HonorPanel/SkillsToggle").value = true;
		Get<HonorPanel>("UI/HonorPanel").OnSkillsButtonChange();
		Assert.True(Obj("UI/HonorPanel/Skills").activeSelf && !Obj("UI/HonorPanel/Experience").activeSelf);

		// ViewAward opens the award panel showing 100 coins with a GetAward button; after getAward
		// closes it, reopening hides the button, so the award pays once, and after Restart the
		// coins are 100 and light1 is marked as awarded.
		rows[0].GetComponent<ChangeItem>().ViewAward();
		Assert.True(Get<UIPanel>("UI/AwardPanel").enabled);
		Assert.Equal("100", Get<UILabel>("UI/AwardPanel/AwardCoin").text);
		Assert.True(Obj("UI/AwardPanel/GetAward").activeSelf);
		Get<AwardPanelController>("UI/AwardPanel").getAward();
		Assert.False(Get<UIPanel>("UI/AwardPanel").enabled);
		rows[0].GetComponent<ChangeItem>().GetAwardPanel();
		Assert.False(Obj("UI/AwardPanel/GetAward").activeSelf);
		Restart();
		Assert.Equal(100, User.coin_num);
		Assert.True(new GDEExperienceData("light1").isAward);
	}

	[Fact]
	public void TheMorePanelMovesItsDotsAndOpensTheMarket()
	{
		var more = Get<MorePanelController>("UI/More");
		more.OpenMorePanel();
		Frames(1);
		// Centering on page 3 lights only the third dot and switches dot 1 to Off; clicking dot 0
		// then sets it ON.
		Get<UICenterOnChild>("UI/More/MorePanel/Pages").CenterOn(Obj("UI/More/MorePanel/Pages/3").transform);
		Assert.Equal(new[] { false, false, true }, more.dotToggles.Select(t => t.ToggleOn.activeSelf));
		Assert.True(Obj("UI/More/MorePanel/Dots/1/Off").activeSelf);
		more.dotToggles[0].ClickToggleButton();
		Assert.Equal(ToggleStates.ON, more.dotToggles[0].CurrentStates);

		// Both calls are checked only through the log: each must write a market details line, one
		// for this app's identifier and one for another listing.
		more.RateMe();
		more.clickPanelContent("2");
		Assert.Contains("market://details?id=" + Application.identifier + ")", Log);
		Assert.Contains("market://details?id=com.forestfruit.crush)", Log);
		more.closeMorePanel();
		Assert.False(Obj("UI/More/MorePanel").activeSelf);
	}

	[Fact]
	public void TheLanguagePopupListsTheLanguagesAndSetsTheChoice()
	{
		var popup = Get<UIPopupList>("UI/Language");
		Assert.Equal(new[] { "English", "Chinese" }, popup.items);
		Assert.Equal(Localization.language, popup.value);
		// Switching the popup to the other item must change Localization.language to match.
		popup.value = popup.value == "English" ? "Chinese" : "English";
		Assert.Equal(popup.value, Localization.language);
	}

	[Fact]
	public void SavedDataOutlivesARestartResetsToTheFileAndClonesAreSeparate()
	{
		// The record is pushed with UpdateItem and written with Save before Restart; right_pet
		// stays -1 because only the list changed.
		User.coin_num = 55;
		User.rightpetlist.Add(2);
		GDEDataManager.UpdateItem(User);
		GDEDataManager.Save();
		Restart();
		Assert.Equal(55, User.coin_num);
		Assert.Equal(new[] { 2 }, User.rightpetlist);
		Assert.Equal(-1, User.right_pet);

		// DeepClone yields a record with its own Key, and editing its list or coins leaves User
		// unchanged.
		GDEUserData clone = User.DeepClone();
		clone.rightpetlist.Add(4);
		clone.coin_num = 1;
		Assert.NotEqual(User.Key, clone.Key);
		Assert.Equal(new[] { 2 }, User.rightpetlist);
		Assert.Equal(55, User.coin_num);

		// The reset calls go back to defaults: zero coins and items, empty pet lists and -1 for
		// the chosen left pet.
		User.Reset_coin_num();
		Assert.Equal(0, User.coin_num);
		User.item_bat = 3;
		User.ResetAll();
		Assert.Equal(0, User.item_bat);
		Assert.Empty(User.rightpetlist);
		Assert.Equal(-1, User.left_pet);
	}
}
