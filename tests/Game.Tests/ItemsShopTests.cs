/*
 * Drives inventory, equipment, shops and brewing through the taps the UI sends, then checks both
 * the managers' state and the labels and objects on screen. Helpers wrap a drag as two taps, read
 * which item a drag surface holds, and add catalogue items straight to the inventory; tests set up
 * state that way and then act through the UI. Shop helpers enter the village store by moving the
 * player and pressing interact, then read or press rows of its grid. Brewing tests move a brew's
 * finish time back instead of waiting, and some restart the program on the same save folder to
 * read back what was saved.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Inventory and equipment, shops and brewing, played in "mainscene" as a new game has it: the Vampire view from
/// the HUD, drags between surfaces, the village store entered and interacted with, the brewing panel.
/// </summary>
public class ItemsShopTests : GameTest
{
	/// <summary>
	/// A drag is a start tap then an end tap naming the target surface, each followed by 0.1
	/// seconds. Items are named by their object name, the item name and its primary type, as
	/// "Dagger HandHeld".
	/// </summary>
	static void Drag(string item, string surface)
	{
		Tap(item + " OnDragStart");
		Tap(item + " OnDragEnd " + surface);
	}

	static string Held(string surface)
	{
		// Reads the GUI surface, not the equipment, so tests check both; null when the surface
		// holds nothing.
		GUIItem held = GameObject.Find(surface).GetComponent<DragAndDropSurface>().itemInSlot;
		return held == null ? null : held.Item.Name;
	}
	static string Text(string label) { return GameObject.Find(label).GetComponent<UILabel>().text; }
	static Item Equipped(ItemSlotType slot) { return CharacterEquipment.Instance.GetEquipedItem(slot); }
	/// <summary>
	/// The item is returned even when TryAddItem refuses it.
	/// </summary>
	static Item Give(string name) { var i = ItemRepository.Instance.GetItem(name); CharacterInventory.Instance.TryAddItem(i); return i; }
	static bool Has(string name) { return CharacterInventory.Instance.GetItems().Any(i => i.Name == name); }

	// Inventory and equipment

	[Fact]
	public void DraggingArmourToTheBackpackAndBackUnequipsAndEquipsItWithItsWeightAndLook()
	{
		NewGame();
		Tap("Hud ShowVampireView");
		var rig = GameObject.Find("PlayerWorldRig").GetComponent<CharacterAppearanceController>();
		// A new game starts wearing the leather armour, weight 9 of 50.
		Assert.Equal("Leather Armor", Held("BodySlot"));
		Assert.Equal("9/50", Text("WeightLabel"));

		// In the backpack the armour is unequipped, the weight drops by 4 to 5, and the torso mesh
		// is hidden.
		Drag("Leather Armor ChestArmor", "Backpack3");
		Assert.Null(Equipped(ItemSlotType.Body));
		Assert.Equal("Leather Armor", Held("Backpack3"));
		Assert.Equal("5/50", Text("WeightLabel"));
		Assert.False(rig.torsoClothMesh.gameObject.activeSelf);

		Drag("Leather Armor ChestArmor", "BodySlot");
		Assert.Equal("Leather Armor", Equipped(ItemSlotType.Body).Name);
		Assert.Null(Held("Backpack3"));
		Assert.Equal("9/50", Text("WeightLabel"));
		Assert.True(rig.torsoClothMesh.gameObject.activeSelf);
		// Back in the slot the weight and mesh return, with the default texture.
		Assert.Equal("default_f", rig.torsoClothMesh.sharedMaterial.mainTexture.name);
	}

	[Fact]
	public void ADropThatDoesNotFitTheSlotOrMissesEverySlotIsRefused()
	{
		NewGame();
		Give("Minor Healing Potion");
		Give("Wooden Shield");
		Tap("Hud ShowVampireView");
		// Three refused drops, each leaving the item where it was: the potion and the leg armour
		// onto the body slot, and the shield onto the right hand.
		Drag("Minor Healing Potion UsableItem", "BodySlot");
		Drag("Leather Legs LegArmor", "BodySlot");
		Drag("Wooden Shield HandHeld", "HandRightSlot");
		Assert.Equal("Leather Armor", Held("BodySlot"));
		Assert.Equal("Leather Legs", Equipped(ItemSlotType.Legs).Name);
		Assert.Equal("Minor Healing Potion", Held("Potion1Slot"));
		Assert.Null(Equipped(ItemSlotType.HandRight));

		Drag("Wooden Shield HandHeld", "HandLeftSlot");
		Assert.Equal("Wooden Shield", Equipped(ItemSlotType.HandLeft).Name);

		// A drop on no surface puts the armour back visible, clickable and still in the body slot,
		// which keeps its taken sprite.
		Drag("Leather Armor ChestArmor", "Nowhere");
		var armour = GameObject.Find("Leather Armor ChestArmor");
		Assert.Equal(1f, armour.GetComponentInChildren<UITexture>().alpha);
		Assert.True(armour.GetComponent<BoxCollider>().enabled);
		Assert.Equal("item slot equipped taken", GameObject.Find("EquipBody").GetComponent<UISprite>().spriteName);
		Drag("Leather Armor ChestArmor", "Backpack2");
		Assert.Null(Equipped(ItemSlotType.Body));
	}

	[Fact]
	public void ASwapIsRefusedWhereTheItemInTheSlotMayNotGo()
	{
		NewGame();
		Give("Dagger");
		Give("Wooden Shield");
		Tap("Hud ShowVampireView");
		Drag("Dagger HandHeld", "HandRightSlot");
		Drag("Wooden Shield HandHeld", "HandLeftSlot");
		// The dagger onto the shield's slot would send the shield to the right hand, where it may
		// not go, so the swap is refused and both stay.
		Drag("Dagger HandHeld", "HandLeftSlot");
		Assert.Equal("Dagger", Equipped(ItemSlotType.HandRight).Name);
		Assert.Equal("Wooden Shield", Equipped(ItemSlotType.HandLeft).Name);
		Assert.Equal("Wooden Shield", Held("HandLeftSlot"));
	}

	[Fact]
	public void ASwapInTheGearTutorialClosesTheInventoryAndKeepsTheSwappedSlots()
	{
		NewGame();
		CharacterEquipment.Instance.EquipItem(Give("Stick"), ItemSlotType.HandRight);
		Give("Minor Healing Potion");
		Give("Healing Potion");
		// With Thirst at part 101 the fourth option of the captain's talk is expected to open the
		// inventory as part of the tutorial.
		ThirstAtPart(101);
		InteractAt("Captain Angmar");
		RunUntil(() => GameObject.Find("Option4") != null, 30);
		Tap("Option4 OnPress true");
		// The drag swaps the two potions and closes the inventory; reopening shows the swap kept.
		Drag("Minor Healing Potion UsableItem", "Potion2Slot");
		Assert.False(ViewManager.Instance.IsActive(ViewType.Vampire));
		Tap("Hud ShowVampireView");
		Assert.Equal("Minor Healing Potion", Held("Potion2Slot"));
		Assert.Equal("Healing Potion", Held("Potion1Slot"));
	}

	[Fact]
	public void SetPlayerHiddenHidesThePlayerWhileSetHiddenIsOn()
	{
		NewGame();
		Tap("Hud ShowVampireView");
		var rig = GameObject.Find("PlayerWorldRig").GetComponent<CharacterAppearanceController>();
		// setHidden is set and a frame runs before setPlayerHidden is tapped on the rig.
		rig.setHidden = true;
		Run(0.1f);
		Tap("PlayerWorldRig setPlayerHidden");
		Assert.True(rig.isHidden);
		Assert.False(rig.meshes.activeSelf);
	}

	[Fact]
	public void TheDodgeLossShownGrowsWithTheEquipLoad()
	{
		NewGame();
		CharacterEquipment.Instance.EquipItem(Give("Iron Breastplate"), ItemSlotType.Body);
		CharacterEquipment.Instance.EquipItem(Give("Iron Greaves"), ItemSlotType.Legs);
		CharacterEquipment.Instance.EquipItem(Give("Greathammer"), ItemSlotType.HandRight);
		Give("Greatsword");
		Tap("Hud ShowVampireView");
		// A load of 31 of 50 costs 1% dodge; adding the greatsword, 39, costs 2%.
		Assert.Equal("31/50", Text("WeightLabel"));
		Assert.Equal("Dodge -1%", Text("WeightPenalty"));
		Drag("Greatsword HandHeld", "HandLeftSlot");
		Assert.Equal("39/50", Text("WeightLabel"));
		Assert.Equal("Dodge -2%", Text("WeightPenalty"));
	}

	[Fact]
	public void CompareShowsTheEquippedWeaponAndTheHandItIsIn()
	{
		NewGame();
		Give("Stick");
		Give("Dagger");
		Tap("Hud ShowVampireView");
		Drag("Stick HandHeld", "HandRightSlot");
		// Clicking the unequipped dagger compares it with the stick in the right hand; a weapon
		// shows no drink button.
		Tap("Dagger HandHeld OnClick");
		var view = (CompareItemsView)ViewManager.Instance.AccessView(ViewType.CompareItem);
		Assert.Contains("Dagger", view.nameLabelLeft.text);
		Assert.Contains("Stick", view.nameLabelRight.text);
		Assert.Equal("Equipped in right hand", view.equipeHandLabel.text);
		Assert.False(view.drinkButton.activeSelf);
	}

	[Fact]
	public void APotionDrunkFromTheCompareViewHealsAndIsUsedUp()
	{
		NewGame();
		Give("Minor Healing Potion");
		Character.Instance.SetHealthTo(10);
		Tap("Hud ShowVampireView");
		Tap("Minor Healing Potion UsableItem OnClick");
		Tap("CompareItems Drink");
		// Health 10 rises to 22, and the potion leaves both the inventory and its slot.
		Assert.Equal(22, (int)Character.Instance.Health);
		Assert.False(Has("Minor Healing Potion"));
		Assert.Null(Equipped(ItemSlotType.UsableItem1));
		Assert.Null(Held("Potion1Slot"));
	}

	[Fact]
	public void WithTooManyItemsWhatIsDroppedOnDeleteIsDiscardedAtCloseAndWhatFitsIsKept()
	{
		NewGame();
		// None of the 22 items is usable or named Leather, so their names differ from the leather
		// gear a new game holds.
		var all = ItemRepository.Instance.GetItems(new ItemsFilter()).Where(i => i.PrimaryType != PrimaryType.UsableItem && !i.Name.StartsWith("Leather")).Take(22).ToList();
		foreach (var i in all.Take(20))
		{
			CharacterInventory.Instance.TryAddItem(i);
		}
		// Twenty go to the inventory and the last two become overflow.
		CharacterInventory.Instance.SetOverFlowItems(all.Skip(20).ToList());
		Tap("Hud ShowVampireView");
		Assert.Null(GameObject.Find("InventoryTab"));
		// all[0] dropped on Delete, all[20] moved into a backpack slot, all[21] left in overflow.
		Drag(all[0].Name + " " + all[0].PrimaryType, "Delete");
		Drag(all[20].Name + " " + all[20].PrimaryType, "Backpack1");
		Tap("Vampire ClickClose");
		Assert.False(Has(all[0].Name));
		Assert.True(Has(all[20].Name));
		Assert.False(Has(all[21].Name));
		// The deleted and the left-over items are gone at close and the moved one is kept; 23 is
		// the 20 added, plus all[20], less all[0], plus what the new game held.
		Assert.Equal(23, CharacterInventory.Instance.GetItems().Count);

		CharacterInventory.Instance.SetOverFlowItems(all.Skip(21).ToList());
		Tap("Hud ShowVampireView");
		// Reopened with all[21] as overflow, the delete surface starts empty and the overflow grid
		// holds just that item.
		Assert.Null(Held("Delete"));
		Assert.Equal(all[21].Name, GameObject.Find("OverflowGrid").GetComponentsInChildren<GUIItem>().Single().Item.Name);
	}

	[Fact]
	public void OverflowItemsSwappedIntoAFullBackpackOrOntoTheirSlotAreKeptAndWhatTheyReplaceStaysOverflow()
	{
		NewGame();
		for (int i = 0; i < 20; i++)
		{
			Give("Leather Gloves");
		}
		CharacterInventory.Instance.SetOverFlowItems(new[] { "Dagger", "Chainmail" }.Select(n => ItemRepository.Instance.GetItem(n)).ToList());
		Tap("Hud ShowVampireView");
		// The backpack is full of gloves; the dagger dropped on a backpack slot and the chainmail
		// on the body slot swap in, and the glove and leather armour they displace are what is
		// left over.
		Drag("Dagger HandHeld", "Backpack1");
		Drag("Chainmail ChestArmor", "BodySlot");
		Tap("Vampire ClickClose");
		Assert.True(Has("Dagger"));
		Assert.True(Has("Chainmail"));
		Assert.Equal("Chainmail", Equipped(ItemSlotType.Body).Name);
		Assert.Equal(new[] { "Leather Armor", "Leather Gloves" }, CharacterInventory.Instance.GetOpenWithTooManyItems().Select(i => i.Name).OrderBy(n => n));
	}

	[Fact]
	public void APotionSlotEmptiedInAFightShowsThePotionPutThereNext()
	{
		NewGame();
		Give("Minor Healing Potion");
		Tap("Hud ShowVampireView");
		Tap("Vampire ClickClose");
		// drunk in a fight, as Character.DrinkPotion does with the slot's index
		CharacterInventory.Instance.RemoveFromUsableItemSlot(0);
		// Run(0.5f) gives the reopened view time to show the new potion in the first slot.
		Give("Healing Potion");
		Tap("Hud ShowVampireView");
		Run(0.5f);
		Assert.Equal("Healing Potion", Held("Potion1Slot"));
	}

	// Shops

	static void EnterVillageStore()
	{
		// The player's own tap handler sets the position next to the store; the waits let the area
		// and then the shop view open.
		Tap("Player SetCharacterAtPostion 12,0");
		Run(0.5f);
		Program.Tap("InteractButton OnPress false");
		Run(0.5f);
	}

	/// <summary>
	/// The rows are the direct children of the object named Grid.
	/// </summary>
	static Transform[] Shown() { return GameObject.Find("Grid").transform.Cast<Transform>().ToArray(); }

	static Item Pick(Func<Item, bool> which)
	{
		// First shown row whose item matches; First throws if none does. The press is sent as an
		// OnPress message to the row itself.
		var row = Shown().First(t => which(t.GetComponent<StoreButton>().item));
		row.gameObject.SendMessage("OnPress", true);
		Run(0.1f);
		return row.GetComponent<StoreButton>().item;
	}

	[Fact]
	public void CatalogueItemsCostWhatTheirStatsPrice()
	{
		NewGame();
		var stick = ItemRepository.Instance.GetItem(5);
		// (6 + 6^2.41) x 1.05 for two actions, x (1.2 - 2 x 0.02) for its weight, - 12
		Assert.Equal(87, (int)stick.Cost);
		// The stick sells for 30 of its 87.
		Assert.Equal(30, stick.GetSellValue());
		var potion = ItemRepository.Instance.GetItem(33);
		// (1 bonus x level 1 x 2 + level 1 x 2) x (1.2 - 0.5 x 0.02); a tenth of that sells
		Assert.Equal(5, (int)potion.Cost);
		// A tenth of 5 is 0.5, sold for 0.
		Assert.Equal(0, potion.GetSellValue());
	}

	[Fact]
	public void TheVillageStoreSellsItsCatalogueStockAndBuysBack()
	{
		NewGame();
		Character.Instance.AddGold(500);
		EnterVillageStore();
		Assert.NotEmpty(Shown());
		// Every row is a hand-held catalogue item with its cost on its label.
		foreach (var row in Shown())
		{
			var item = row.GetComponent<StoreButton>().item;
			Assert.Equal(PrimaryType.HandHeld, ItemRepository.Instance.GetItem(item.Name).PrimaryType);
			Assert.Equal(item.Cost.ToString(), row.Find("CostLabel").GetComponent<UILabel>().text);
		}
		var bought = Pick(i => true);
		Tap("Shop Buy");
		// 525 is the new game's 25 plus the 500 added; the bought item leaves the stock.
		Assert.Equal(525 - bought.Cost, (int)Character.Instance.Gold);
		Assert.True(Has(bought.Name));
		Assert.DoesNotContain(Shown(), t => t.GetComponent<StoreButton>().item.Name == bought.Name);

		Tap("Shop SetFilterPotions");
		var potion = Pick(i => true);
		Tap("Shop Buy");
		// A bought potion goes straight to the first usable slot and stays in stock.
		Assert.Equal(potion, Equipped(ItemSlotType.UsableItem1));
		Assert.Contains(Shown(), t => t.GetComponent<StoreButton>().item.Name == potion.Name);

		Tap("Shop SetSellList");
		int gold = Character.Instance.Gold;
		var sold = Pick(i => i.Name == bought.Name);
		Assert.Equal(sold.GetSellValue().ToString(), Text("SellLabel"));
		Tap("Shop Sell");
		Assert.Equal(gold + sold.GetSellValue(), (int)Character.Instance.Gold);
		Assert.False(Has(bought.Name));
		Tap("Shop CloseShop");
		// Closing the shop leaves no view open.
		Assert.Equal(0, ViewManager.Instance.ViewCount());
	}

	[Fact]
	public void CaptainAngmarsWaresAreBoughtFromTheTalkAndTheBuyReturnsToIt()
	{
		NewGame();
		InteractAt("Captain Angmar");
		RunUntil(() => GameObject.Find("Option3") != null, 30);
		Tap("Option3 OnPress true");
		Run(0.5f);
		Assert.True(ViewManager.Instance.IsActive(ViewType.Shop));
		// This shop has no sell category.
		Assert.Null(GameObject.Find("SellCategory"));
		Tap("Shop SetFilterPotions");
		var potion = Pick(i => true);
		Tap("Shop Buy");
		Assert.Equal(25 - potion.Cost, (int)Character.Instance.Gold);
		Assert.Equal(potion, Equipped(ItemSlotType.UsableItem1));
		// After the buy the shop closes back into the dialog, with the vampire menu hidden.
		Assert.False(ViewManager.Instance.IsActive(ViewType.Shop));
		Assert.True(ViewManager.Instance.IsActive(ViewType.Dialog));
		Assert.False(Hud.Instance.VampireMenu.activeInHierarchy);
	}

	[Fact]
	public void ABuyIsRefusedWithoutTheGoldOrTheRoom()
	{
		NewGame();
		EnterVillageStore();
		// With 25 gold an item costing more is refused and the gold stays.
		var dear = Pick(i => i.Cost > 25);
		Tap("Shop Buy");
		Assert.Equal(25, (int)Character.Instance.Gold);
		Assert.False(Has(dear.Name));

		Character.Instance.AddGold(500);
		// Gloves are added until TryAddItem fails, leaving no room.
		while (CharacterInventory.Instance.TryAddItem(ItemRepository.Instance.GetItem("Leather Gloves")))
		{
		}
		Pick(i => true);
		Tap("Shop Buy");
		Assert.Equal(525, (int)Character.Instance.Gold);
		Assert.Equal("Not enough space in inventory!", ((ConfirmPopUpView)ViewManager.Instance.AccessView(ViewType.ConfirmPopUp)).label.text);
	}

	[Fact]
	public void TheStoreRestocksOnlyOnceTheLevelsItWaitsForAreGained()
	{
		NewGame();
		Character.Instance.SetLevel(3);
		Character.Instance.AddGold(500);
		EnterVillageStore();
		// At level 3 a bought item is still missing on the next visit.
		var bought = Pick(i => true);
		Tap("Shop Buy");
		Tap("Shop CloseShop");
		EnterVillageStore();
		Assert.DoesNotContain(Shown(), t => t.GetComponent<StoreButton>().item.Name == bought.Name);
		int before = Shown().Length;
		Tap("Shop CloseShop");

		// Adds the XP still missing for level 5; only then does the stock grow.
		Character.Instance.AddXP(CharacterXpHandler.GetXpRequiredToReachLevel(5) - Character.Instance.Xp);
		Assert.Equal(5, (int)Character.Instance.Level);
		EnterVillageStore();
		Assert.True(Shown().Length > before);
	}

	[Fact]
	public void ARandomItemComesFromTheWholeCatalogueWithNoNameOrTypeAndIsNoneWhereNothingMatches()
	{
		NewGame();
		Assert.NotNull(ItemRepository.Instance.GetRandomItem(new ItemsFilter()));
		Assert.Null(ItemRepository.Instance.GetRandomItem(new ItemsFilter { Name = "Silver Sword" }));
	}

	[Fact]
	public void TheVillageStoreStocksEachOfItsWeaponsAtSomeLevel()
	{
		NewGame();
		var area = GameObject.Find("Village Store").GetComponent<ShopArea>();
		var stocked = new System.Collections.Generic.HashSet<string>();
		// Stock is built for every level from 1 to 30 and the names pooled; each common hand-held
		// catalogue item must turn up at some level.
		for (int level = 1; level <= 30; level++)
		{
			Character.Instance.SetLevel(level);
			stocked.UnionWith(ShopManager.Instance.CreateItems(area, false).Select(i => i.Name));
		}
		var weapons = ItemRepository.Instance.GetItems(new ItemsFilter { ItemType = PrimaryType.HandHeld }).Where(i => i.Rarity == ItemRarity.Common);
		Assert.All(weapons, w => Assert.Contains(w.Name, stocked));
	}

	[Fact]
	public void AStoreSavedWithAnItemNoLongerInTheCatalogueOpensWithTheRest()
	{
		NewGame();
		EnterVillageStore();
		Tap("Shop CloseShop");
		string profile = PersistenceManager.currentProfile;
		string save = SaveFile;
		// In the save's text, the Id 33 nearest after a storeData key on the same line becomes
		// 999; without a Singleline option .*? does not cross a line break.
		File.WriteAllText(save, Regex.Replace(File.ReadAllText(save), "(\"storeData\".*?\"Id\":)33,", "${1}999,"));
		// Restart resets static state but keeps the save folder, so the profile is set again
		// before the scene loads.
		Restart();
		PersistenceManager.currentProfile = profile;
		Load("mainscene");
		Run(1);
		EnterVillageStore();
		Tap("Shop SetFilterPotions");
		// The edited entry is left out and the other potion still shows.
		Assert.Equal(new[] { "Healing Potion" }, Shown().Select(t => t.GetComponent<StoreButton>().item.Name));
	}

	// Brewing

	static UILabel SlotTime(int slot) { return GameObject.Find("BrewSlot" + slot).transform.Find("TimeLabel").GetComponent<UILabel>(); }

	static void Brew(int slot, int itemId)
	{
		// Opens the slot's recipe list, picks the recipe by item id, then gives the brew a second
		// to start.
		Tap("Crafting PressCraftButton BrewSlot" + slot);
		Tap("Crafting AddCraft Recipe" + itemId);
		Run(1);
	}

	/// <summary>The device clock that brewing reads moves on by the given seconds.</summary>
	static void ClockPasses(int slot, int seconds) { Character.Instance.GetCraft(slot - 1).FinishTime -= seconds * TimeSpan.TicksPerSecond; Run(1.1f); }

	[Fact]
	public void APotionBrewsForItsRecipeTimeAndIsThenPickedUp()
	{
		NewGame();
		Tap("Crafting ToggleCrafting");
		Brew(1, 33);
		// Just under a minute left, after the second Brew runs.
		Assert.StartsWith("00:5", SlotTime(1).text);
		Assert.Equal(33, (int)Character.Instance.GetCraft(0).ItemId);
		// Sixty seconds on, the brew is done.
		ClockPasses(1, 60);
		Assert.Equal("Done!", SlotTime(1).text);

		Tap("Crafting PickUp BrewSlot1");
		// Picking up puts the potion in the first usable slot, clears the craft and its timer, and
		// the recipe can be chosen again.
		Assert.Equal("Minor Healing Potion", Equipped(ItemSlotType.UsableItem1).Name);
		Assert.Null(Character.Instance.GetCraft(0));
		Assert.Equal("", SlotTime(1).text);
		Tap("Crafting PressCraftButton BrewSlot1");
		Assert.True(GameObject.Find("Recipe33").GetComponent<UIButton>().isEnabled);
	}

	[Fact]
	public void ABrewDrunkAtOnceHealsAndAnUnfinishedOneCanBeCancelled()
	{
		NewGame();
		Character.Instance.SetHealthTo(10);
		Tap("Crafting ToggleCrafting");
		Brew(1, 118);
		Brew(2, 33);
		// Under five minutes left for recipe 118.
		Assert.StartsWith("04:5", SlotTime(1).text);
		ClockPasses(1, 300);
		Tap("Crafting DrinkNow BrewSlot1");
		// Drinking the finished brew raises health from 10 to 35.
		Assert.Equal(35, (int)Character.Instance.Health);
		Assert.Null(Character.Instance.GetCraft(0));

		// Pressing a slot still brewing asks to cancel; yes clears it and gives no potion.
		Tap("Crafting PressCraftButton BrewSlot2");
		Tap("ConfirmPopUp PressYes");
		Assert.Null(Character.Instance.GetCraft(1));
		Assert.False(Has("Minor Healing Potion"));
	}

	[Fact]
	public void ABrewGoesOnWhileTheGameIsClosed()
	{
		NewGame();
		Tap("Crafting ToggleCrafting");
		Brew(2, 119);
		string profile = PersistenceManager.currentProfile;
		Restart();
		PersistenceManager.currentProfile = profile;
		Load("mainscene");
		Run(1);
		// GetCraft takes the slot number less one, so slot 2 is index 1; the brew survives the
		// restart.
		Assert.Equal(119, (int)Character.Instance.GetCraft(1).ItemId);
		ClockPasses(2, 900);
		Tap("Crafting ToggleCrafting");
		Assert.Equal("Done!", SlotTime(2).text);
		Tap("Crafting PickUp BrewSlot2");
		Assert.Equal("Greater Healing Potion", Equipped(ItemSlotType.UsableItem1).Name);
	}

	[Fact]
	public void BrewingOpensOnlyInACraftingAreaAndClosesOnLeavingIt()
	{
		NewGame();
		Tap("Crafting ToggleCrafting");
		Assert.True(CraftingManager.Instance.isShowingCrafting);
		// At 40,0 the player is in the wild and the panel closes by itself.
		Tap("Player SetCharacterAtPostion 40,0");
		Run(1.5f);
		Assert.Equal(WorldPartId.InTheWild, CharacterMovement.Instance.GetCurrenWorldPartId());
		Assert.False(CraftingManager.Instance.isShowingCrafting);
		// Toggling there is refused with a label that is gone within 3.5 seconds.
		Tap("Crafting ToggleCrafting");
		Assert.False(CraftingManager.Instance.isShowingCrafting);
		Assert.True(GameObject.Find("NotAvailableLabel") != null);
		Run(3.5f);
		Assert.Null(GameObject.Find("NotAvailableLabel"));
	}
}
