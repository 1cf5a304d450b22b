/*
 * What each scene of the game holds, as the code finds it: the objects it looks up by name or tag, the
 * singletons, the components beside them and the children they need; everything else is left to the
 * engine's loader. References a scene leaves unwired (Unity keeps them null and the code tests them) are
 * cleared, with the loader's placeholders for them, by an Unwired object that wakes first in each scene.
 * The world parts "i.j" are a 2x2 corner of the map around the start position.
 */
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;

public static class Scenes
{
	public const string First = "StartScreen";
	public const string Catalogue = "Items";
	const float Part = 150f;

	public static void Register()
	{
		Engine.RegisterScene(First, Scene(StartScreen));
		Engine.RegisterScene("CharacterCreateScreen", Scene(CharacterCreate));
		Engine.RegisterScene("Introtest", Scene(IntroScene));
		Engine.RegisterScene("mainscene", Scene(MainScene));
		Engine.RegisterScene("BattleScene", Scene(BattleScene));
		Engine.RegisterScene("0.0", Scene(Village));
		Engine.RegisterScene("1.0", Scene(Forest));
		Engine.RegisterScene("0.1", Scene(Hills));
		Engine.RegisterScene("1.1", Scene(Road));
		Engine.RegisterScene("Tests", Scene(LootTests));
		Engine.RegisterScene("GearTest", Scene(GearTest));
		Engine.RegisterScene("Screenshot", Scene(Screenshot));
	}

	class Unwired : MonoBehaviour
	{
		public readonly List<KeyValuePair<Component, string>> fields = new List<KeyValuePair<Component, string>>();

		void Awake()
		{
			foreach (var p in fields)
				for (var t = p.Key.GetType(); t != null; t = t.BaseType)
				{
					var f = t.GetField(p.Value, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
					if (f == null) continue;
					var v = f.GetValue(p.Key);
					var g = v is Component c ? c.gameObject : v as GameObject;
					if (g != null && g.name == p.Value && g.transform.parent == p.Key.transform) DestroyImmediate(g);
					f.SetValue(p.Key, null);
					break;
				}
		}
	}

	static Unwired unwired;

	static void Unset(Component c, params string[] fields)
	{
		foreach (var f in fields) unwired.fields.Add(new KeyValuePair<Component, string>(c, f));
	}

	static Action Scene(Action build)
	{
		return () => { unwired = Go("Unwired").AddComponent<Unwired>(); build(); };
	}

	static GameObject Go(string name, GameObject parent = null, bool active = true, string tag = null, float x = 0, float y = 0)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent.transform, false);
		if (tag != null) g.tag = tag;
		g.transform.localPosition = new Vector3(x, y, 0);
		if (!active) g.SetActive(false);
		return g;
	}

	static T C<T>(GameObject parent, string name, bool active = true) where T : Component { return Go(name, parent, active).AddComponent<T>(); }
	static UILabel L(GameObject parent, string name, bool active = true) { return C<UILabel>(parent, name, active); }

	static UIButton B(GameObject parent, string name, bool active = true)
	{
		var b = C<UISprite>(parent, name, active).gameObject.AddComponent<UIButton>();
		L(b.gameObject, "Label");
		return b;
	}

	static void On(List<EventDelegate> list, MonoBehaviour target, string method) { list.Add(new EventDelegate(target, method)); }

	static T Area<T>(GameObject parent, string name, WorldObjectId id, float x, float y, float size = 4f, string tag = "CityInteractable") where T : AreaInteractable
	{
		var g = Go(name, parent, true, tag, x, y);
		var box = g.AddComponent<BoxCollider2D>();
		box.isTrigger = true;
		box.size = new Vector2(size, size);
		var a = g.AddComponent<T>();
		a.id = id;
		if (a is TalkArea) Unset(a, "questionMark");
		return a;
	}

	static void Common(bool backend)
	{
		var ui = Go("BasicUI").AddComponent<BasicUI>();
		ui.messageWindow = Go("MessageWindow", ui.gameObject, false);
		ui.messageLabel = L(ui.messageWindow, "MessageLabel");
		if (!backend || UnityEngine.Object.FindObjectOfType<Backend>() != null) return;
		var b = Go("Backend");
		b.AddComponent<GameSparkBackend>();
		b.AddComponent<GameSparksManager>();
	}

	static Camera MainCamera()
	{
		return Go("Main Camera", null, true, "MainCamera").AddComponent<Camera>();
	}

	static CharacterAppearanceController Rig(GameObject g)
	{
		g.AddComponent<Animator>();
		g.AddComponent<GenderMainSwitch>();
		var c = g.AddComponent<CharacterAppearanceController>();
		c.meshes = Go("Meshes", g);
		c.faceCustomizations = Looks<AppearanceFace>(g, "Face");
		c.hairCustomizations = Looks<AppearanceHair>(g, "Hair");
		c.leftHand = Hand(g, "LeftHand", HeldInHand.Left);
		c.rightHand = Hand(g, "RightHand", HeldInHand.Right);
		return c;
	}

	static AppearanceCustomization[] Looks<T>(GameObject rig, string name) where T : AppearanceCustomization
	{
		var sw = C<GenderChild>(rig, name + "s");
		var r = new AppearanceCustomization[2];
		for (int i = 0; i < 2; i++)
		{
			r[i] = C<T>(sw.gameObject, (i == 0 ? "Male" : "Female") + name);
			for (int j = 0; j < 3; j++)
			{
				var o = C<SpriteRenderer>(r[i].gameObject, name + (j + 1), j == 0).gameObject;
				C<SpriteRenderer>(o, "Eyes");
			}
		}
		sw.maleChild = r[0].gameObject;
		sw.femaleChild = r[1].gameObject;
		return r;
	}

	static CharacterHand Hand(GameObject rig, string name, HeldInHand inHand)
	{
		var h = C<CharacterHand>(rig, name);
		Unset(h, "handheldInScene");
		h.inHand = inHand;
		h.detachedTransform = Go(name + "Detached", rig).transform;
		return h;
	}

	static Color[] Colors(params int[] rgb)
	{
		var r = new Color[rgb.Length];
		for (int i = 0; i < rgb.Length; i++) r[i] = new Color((rgb[i] >> 16) / 255f, (rgb[i] >> 8 & 255) / 255f, (rgb[i] & 255) / 255f);
		return r;
	}

	static void StartScreen()
	{
		Common(true);
		Go("Music").AddComponent<PlaylistController>();
		var g = Go("StartScreen");
		var c = g.AddComponent<StartScreenController>();
		c.versionLabel = L(g, "VersionLabel");
		c.madeByLabel = L(g, "MadeByLabel");
		c.madeByLabel.text = "Made by";
		var saved = Go("SavedGames", g, false);
		c.savedGamesTween = saved.AddComponent<TweenAlpha>();
		c.profilesGrid = Go("ProfilesGrid", saved);
		c.profilesGrid.AddComponent<UIGrid>();
		for (int i = 1; i <= c.slots; i++)
		{
			var s = C<GameSlotGUIElenent>(c.profilesGrid, "Slot" + i);
			s.backsprite = s.gameObject.AddComponent<UISprite>();
			s.emptySlotSprite = C<UI2DSprite>(s.gameObject, "EmptySprite");
			s.profileTexture = C<UITexture>(s.gameObject, "Picture");
			s.emptySlotLabel = L(s.gameObject, "EmptyLabel");
			s.nameLabel = L(s.gameObject, "Name");
			s.lvlLabel = L(s.gameObject, "Level");
		}
		c.exitingGameColor = Color.white;
		c.emptyColor = Color.gray;
		c.introMessage = Go("IntroMessage", g, false);
		c.getNewVersion = Go("GetNewVersion", g, false);
		c.creditScreen = Go("CreditScreen", g, false);
	}

	static void CharacterCreate()
	{
		Common(false);
		var cam = MainCamera();
		var cc = cam.gameObject.AddComponent<CreateCharacterCamera>();
		cc.farPosition = Go("FarPosition", null, true, null, 0, 0).transform;
		cc.nearPosition = Go("NearPosition", null, true, null, 0, 1).transform;
		var rig = Rig(Go("CharacterRig"));
		rig.isStartingScene = true;
		Unset(rig, "leftHandCharacterActions", "rightHandCharacterActions");
		var g = Go("CharacterCreate");
		var c = g.AddComponent<CreateCharacterController>();
		c.ccCamera = cc;
		c.characterAppearance = rig;
		c.faces = rig.faceCustomizations;
		c.hairstyles = rig.hairCustomizations;
		c.skinColors = Colors(0xF1C6A8, 0xD9A47E, 0xA8754F, 0x6B4630);
		c.hairColors = Colors(0x1C1410, 0x5A3A22, 0xB98A4B, 0xC9C2B8);
		c.eyeColors = Colors(0x3B6EA5, 0x4E7A3A, 0x5A3A22, 0x8A1C1C);
		c.all = Go("All", g);
		c.step1 = Go("Step1", c.all);
		c.input = C<UIInput>(c.step1, "NameInput");
		L(c.input.gameObject, "Label");
		c.isMale = c.maleToggle = C<UIToggle>(c.step1, "MaleToggle");
		c.isFemale = c.femaleToggle = C<UIToggle>(c.step1, "FemaleToggle");
		c.isMale.group = c.isFemale.group = 1;
		On(c.isMale.onChange, c, "GenderMaleToggle");
		On(c.isFemale.onChange, c, "GenderFemaleToggle");
		c.errorLabel = L(c.step1, "ErrorLabel");
		c.step2 = Go("Step2", c.all, false);
		var lineage = Go("Lineage", c.step2);
		c.lineageSelector = lineage.AddComponent<LineageSelector>();
		foreach (var n in new[] { "Nosferatu", "Magistrav", "Ranjeni", "Equides" }) Go(n, lineage);
	}

	static void IntroScene()
	{
		Common(false);
		MainCamera();
		var g = Go("Intro");
		var c = g.AddComponent<Intro>();
		c.speed = 0.5f;
		c.introObject = Go("IntroText", g);
		c.firstPicture = C<UITexture>(g, "FirstPicture");
		c.secondPicture = C<UITexture>(g, "SecondPicture");
		c.thirdPicture = C<UITexture>(g, "ThirdPicture");
		c.black = C<UISprite>(g, "Black");
		c.skip = L(g, "SkipLabel");
	}

	static void MainScene()
	{
		Common(true);
		var boot = Go("GameInitilizer");
		boot.AddComponent<GameInitilizer>().asset = Resources.Load<TextAsset>(Catalogue);
		boot.AddComponent<ActionEnqueuer>(); // it subscribes on the first load only, so it stays with the kept boot object
		Go("SceneLoader").AddComponent<SceneLoader>();
		var seq = Go("AnimationSequenceHandler");
		seq.AddComponent<AnimationSequenceHandler>();
		var intro = C<AnimationSequencePlayer>(seq, "Intro");
		var thirst = new QuestSequence();
		thirst.QuestIdToStart = QuestId.Thirst;
		thirst.preWait = 1f;
		intro.Sequences.Add(thirst);
		foreach (var n in new[] { "WakeUpVampire", "WakeUpVampireSeeBlood", "SavaIntro" })
			C<AnimationSequencePlayer>(seq, n);
		var scripts = Go("WorldScripts");
		Unset(scripts.AddComponent<AreaManager>(), "activeInteractable", "activeDynamicInteractable");
		scripts.AddComponent<AreaInputHandler>();
		Tutorials(scripts);

		var cam = MainCamera();
		var follow = cam.gameObject.AddComponent<CameraFollow>();
		follow.minXAndY = new Vector2(-1000, -1000);
		follow.maxXAndY = new Vector2(1000, 1000);
		cam.transform.position = new Vector3(0, 0, -10);

		var limits = Go("CityLimitis");
		var village = Go("Village", limits, true, "WorldPart");
		var vbox = village.AddComponent<BoxCollider2D>();
		vbox.isTrigger = true;
		vbox.size = new Vector2(60, 60);
		var wpc = village.AddComponent<WorldPartCollision>();
		wpc.worldPartId = WorldPartId.Vampire;
		wpc.WorldPartName = "the Village";
		wpc.deathTravelPoint = Go("DeathTravelPoint", village, true, null, 0, -5);

		var loader = Go("WorldSceneLoader");
		loader.AddComponent<WorldSceneLoader>();
		for (int x = 0; x < 2; x++)
			for (int y = 0; y < 2; y++)
			{
				var part = Go(x + "." + y, loader, true, null, x * Part, y * Part);
				part.AddComponent<DrawWorldPart>().Init(x, y);
				var inBox = Go(part.name + "In", part, true, "WorldPartScene").AddComponent<BoxCollider2D>();
				inBox.isTrigger = true;
				inBox.size = new Vector2(Part + 20, Part + 20);
				var outBox = Go(part.name + "Out", part, true, "WorldPartSceneOut").AddComponent<BoxCollider2D>();
				outBox.isTrigger = true;
				outBox.size = new Vector2(Part + 60, Part + 60);
			}

		var ui = Go("UI Root");
		var hud = Hud(ui);

		var player = Go("Player", null, true, "Player");
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<BoxCollider2D>().size = new Vector2(1, 1);
		player.AddComponent<CharacterCollisions>();
		var move = player.AddComponent<CharacterMovement>();
		move.leftJoystick = hud.joystick.GetComponent<UIJoyStick>();
		move.walkSpeed = 1f;
		move.runSpeed = 2f;
		move.runThreshold = 0.7f;
		move.TravelToPlaces = limits;
		var model = C<GenderChild>(player, "Model");
		model.maleChild = C<Animator>(model.gameObject, "Male").gameObject;
		model.femaleChild = C<Animator>(model.gameObject, "Female").gameObject;
		move.genderSwitch3DModel = model;
		move.characterPicture = model.gameObject;

		var rig = Rig(Go("PlayerWorldRig"));
		Unset(rig, "leftHandCharacterActions", "rightHandCharacterActions");
		Views(ui, rig);
		Messages(ui);
		Crafting(ui);
		Chat(ui);
		var feedback = Go("Feedback", ui);
		feedback.AddComponent<StomtActivator>();
		C<Stomt.StomtPopup>(feedback, "StomtPopup");
	}

	static void Tutorials(GameObject g)
	{
		var t = g.AddComponent<TutorialManager>();
		t.TutorialParent = Go("Tutorials");
		Unset(t, "activeTutorial");
	}

	static Hud Hud(GameObject ui)
	{
		var g = Go("Hud", ui);
		var h = g.AddComponent<Hud>();
		h.interactButton = B(g, "InteractButton").gameObject;
		h.interactButton.AddComponent<AreaInteractableFakeButton>();
		var vampire = B(g, "VampireMenu");
		On(vampire.onClick, h, "ShowVampireView");
		h.VampireMenu = vampire.gameObject;
		h.bottomMeny = Go("BottomMenu", g);
		On(B(h.bottomMeny, "MapButton").onClick, h, "ShowMap");
		On(B(h.bottomMeny, "MenuButton").onClick, h, "ShowMenuView");
		var levelUp = B(g, "LevelUpButton");
		On(levelUp.onClick, h, "GoToLevelupView");
		h.levelUpButton = levelUp.gameObject;
		h.joystick = Go("Joystick", g);
		var stick = h.joystick.AddComponent<UIJoyStick>();
		stick.joyStickSprite = h.joystick.AddComponent<UISprite>();
		stick.thumb = Go("Thumb", h.joystick).transform;
		h.toManyItems = Go("TooManyItems", g);
		h.crafting = B(g, "BrewButton").gameObject;
		h.crafting.AddComponent<BrewToggleButton>();
		h.hp = Go("HP", g);
		h.hpLabel = L(h.hp, "HPLabel");
		h.coin = Go("Coin", g);
		h.coinAmount = L(h.coin, "CoinAmount");
		h.UnlockedBite = C<UISprite>(g, "UnlockedBite").gameObject;
		h.overLayText = L(g, "OverlayText");
		h.overLayText.text = "";
		h.overlayTransform = Go("OverlayAnchor", g).transform;
		h.vampireLabel = L(g, "VampireLabel");
		return h;
	}

	static void Messages(GameObject ui)
	{
		var q = Go("HUDMessageQueue", ui).AddComponent<HUDMessageQueue>();
		q.label = L(q.gameObject, "MessageLabel");
		q.label.gameObject.AddComponent<HudMessageButton>();
		q.GoldLabel = L(C<UISprite>(q.gameObject, "Gold", false).gameObject, "GoldLabel");
		q.XpLabel = L(C<UISprite>(q.gameObject, "Xp", false).gameObject, "XpLabel");
	}

	static void Crafting(GameObject ui)
	{
		var g = Go("Crafting", ui);
		var c = g.AddComponent<CraftingManager>();
		Unset(c, "activeCraftingObject");
		c.craftingParent = Go("CraftingParent", g, true, null, 0, 300);
		c.crafting = c.craftingParent;
		for (int i = 0; i < 3; i++)
		{
			var slot = C<CraftButton>(c.craftingParent, "BrewSlot" + (i + 1));
			slot.craftButtonId = i;
			slot.gameObject.transform.localPosition = new Vector3(0, -100 * i, 0);
			L(slot.gameObject, "TimeLabel");
			var done = Go("DoneButtons", slot.gameObject);
			B(done, "PickUp");
			B(done, "DrinkNow");
			C<UITexture>(slot.gameObject, "Sprite");
			c.craftingObjects.Add(slot.gameObject);
		}
		c.UnlockableCraftingObject = c.craftingObjects[2];
		var recipes = new[] { new[] { 33, 60 }, new[] { 118, 300 }, new[] { 119, 900 } };
		foreach (var r in recipes)
		{
			var b = B(c.craftingParent, "Recipe" + r[0]);
			var rb = b.gameObject.AddComponent<ChooseRecepitButton>();
			rb.itemId = r[0];
			rb.secondsToCraft = r[1];
			L(b.gameObject, "time");
			c.craftingRecepies.Add(b.gameObject);
		}
		c.potionTexture = C<UITexture>(g, "PotionTexture");
		c.exlamationSprite = C<UISprite>(g, "Exclamation");
		c.notAvaibleLabel = L(g, "NotAvailableLabel");
		c.craftPrefab = C<UITexture>(Go("Prefabs", g, false), "Potion").gameObject;
	}

	static void Chat(GameObject ui)
	{
		var g = Go("Chat", ui);
		var c = g.AddComponent<ChatManager>();
		var inner = Go("ChatInner", g, false);
		c.chatConditions = Go("ChatConditions", g, false);
		c.newMessagesNotif = Go("NewMessages", g, false);
		c.playerMPName = L(inner, "MPName");
		c.chatInput = C<UIInput>(inner, "ChatInput");
		c.chatInputLabel = L(c.chatInput.gameObject, "Label");
		c.scrollView = C<UIScrollView>(inner, "ScrollView");
		c.chatMessagesTable = C<UITable>(c.scrollView.gameObject, "Messages");
		c.scrollBar = C<UIScrollBar>(inner, "ScrollBar");
		var n = c.changeNameUI = Go("ChangeName", g).AddComponent<ChangeNameUI>();
		n.innerWindow = Go("NameWindow", n.gameObject, false);
		n.windowTween = n.innerWindow.AddComponent<TweenScale>();
		n.nameInput = L(C<UIInput>(n.innerWindow, "MPNameInput").gameObject, "Label");
		n.windowTitle = L(n.innerWindow, "Title");
		n.windowMessage = L(n.innerWindow, "Message");
		n.windowMessageTween = n.windowMessage.gameObject.AddComponent<TweenAlpha>();
		var row = C<ChatEntryRow>(Go("Prefabs", g, false), "ChatEntryRow");
		c.ChatEntryRowPrefab = row.gameObject;
	}

	static void Views(GameObject ui, CharacterAppearanceController rig)
	{
		var g = Go("Views", ui);
		var vm = g.AddComponent<ViewManager>();
		var prefabs = Go("Prefabs", g, false);

		var shop = Go("Shop", g, false);
		var sv = vm.shopView = shop.AddComponent<ShopView>();
		sv.scrollview = C<UIScrollView>(shop, "ScrollView");
		sv.grid = C<UIGrid>(sv.scrollview.gameObject, "Grid");
		var shopItem = Go("ShopItem", prefabs);
		shopItem.AddComponent<StoreButton>();
		L(shopItem, "CostLabel");
		L(shopItem, "Name");
		C<UITexture>(shopItem, "PicObject");
		sv.shopItemPrefab = shopItem;
		sv.BuyButton = B(shop, "BuyButton").gameObject;
		sv.SellButton = B(shop, "SellButton").gameObject;
		sv.CloseButton = B(shop, "CloseButton").gameObject;
		sv.SellCategoryButton = B(shop, "SellCategory").gameObject;
		sv.BuyCategoryButton = B(shop, "BuyCategory").gameObject;
		sv.ActiveItem = Go("ActiveItem", shop);
		L(sv.ActiveItem, "Info");
		C<UITexture>(L(sv.ActiveItem, "Name").gameObject, "PicObject");
		sv.coinLabel = L(shop, "CoinLabel");
		sv.dpsLabel = L(shop, "DpsLabel");
		sv.costLabel = Go("Cost", shop);
		sv.buyLabel = L(sv.costLabel, "BuyLabel");
		sv.sellLabel = L(sv.costLabel, "SellLabel");
		sv.weaponFilter = B(shop, "WeaponFilter");
		sv.armorFilter = B(shop, "ArmorFilter");
		sv.potionFilter = B(shop, "PotionFilter");
		sv.jewleryFilter = B(shop, "JewelryFilter");
		sv.weight = L(Go("Weight", shop), "WeightLabel");
		sv.itemRarity = L(shop, "Rarity");
		sv.compareButton = B(shop, "CompareButton");

		var dialog = Go("Dialog", g, false);
		vm.dialogView = dialog.AddComponent<DialogView>();
		dialog.AddComponent<UIWidget>();
		var text = Go("questText", dialog);
		text.AddComponent<UILabel>();
		On(text.AddComponent<TypewriterEffect>().onFinished, vm.dialogView, "TypeWriterFinsihed");
		for (int i = 1; i <= 4; i++) B(dialog, "Option" + i).gameObject.AddComponent<DialogButton>().Id = i - 1;
		L(Go("Sprite", dialog), "Name");
		On(B(dialog, "CloseButton").onClick, vm.dialogView, "Close");
		On(B(dialog, "NextButton").onClick, vm.dialogView, "ShowNext");

		var map = Go("Map", g, false);
		var mv = vm.mapView = map.AddComponent<MapView>();
		mv.zoomCamera = C<Camera>(map, "MapCamera");
		mv.scrollView = C<UIScrollView>(map, "ScrollView");
		mv.scrollpanel = mv.scrollView.gameObject.AddComponent<UIPanel>();
		mv.locations = Go("Locations", mv.scrollView.gameObject);
		foreach (var id in new[] { WorldPartId.Vampire, WorldPartId.Avan })
		{
			var loc = C<Location>(mv.locations, id.ToString());
			loc.worldPartId = id;
			Go("notvisited", loc.gameObject);
			Go("visited", loc.gameObject, false);
		}
		mv.character = Go("CharacterMarker", mv.scrollView.gameObject);
		B(map, "MapClose").gameObject.AddComponent<GUICloseButton>();

		Vampire(vm, g, prefabs, rig);
		Victory(vm, g, prefabs);

		var compare = Go("CompareItems", g, false);
		var cv = vm.compareItemView = compare.AddComponent<CompareItemsView>();
		cv.popUpLeft = Go("PopUpLeft", compare);
		cv.popUpRight = Go("PopUpRight", compare);
		cv.drinkButton = B(compare, "DrinkButton").gameObject;
		cv.compareLeft = B(compare, "CompareLeft");
		cv.compareRight = B(compare, "CompareRight");
		cv.picObject = C<UITexture>(cv.popUpLeft, "PicObject").transform;
		cv.picObjectCompare = C<UITexture>(cv.popUpRight, "PicObject").transform;

		var confirm = Go("ConfirmPopUp", g, false);
		var pv = vm.confirmPopUpView = confirm.AddComponent<ConfirmPopUpView>();
		pv.label = L(confirm, "Label");
		pv.ConfirmButton = B(confirm, "ConfirmButton");
		pv.DeclineButton = B(confirm, "DeclineButton");
		pv.OkButton = B(confirm, "OkButton");
		On(pv.ConfirmButton.onClick, pv, "PressYes");
		On(pv.OkButton.onClick, pv, "PressYes");
		On(pv.DeclineButton.onClick, pv, "PressNo");

		var menu = Go("Menu", g, false);
		var mn = vm.menuView = menu.AddComponent<MenuView>();
		mn.FxToogle = C<UIToggle>(menu, "FxToggle");
		mn.MusicToggle = C<UIToggle>(menu, "MusicToggle");
		mn.ChatGlobalToggle = C<UIToggle>(menu, "ChatGlobalToggle");
		mn.ChatMentionToggle = C<UIToggle>(menu, "ChatMentionToggle");
		On(mn.FxToogle.onChange, mn, "ToogleFx");
		On(mn.MusicToggle.onChange, mn, "ToogleMusic");
		On(mn.ChatGlobalToggle.onChange, mn, "ToogleChatGlobalNotifs");
		On(mn.ChatMentionToggle.onChange, mn, "ToogleChatMentionNotifs");
		mn.AdminButton = B(menu, "AdminButton").gameObject;
	}

	static void Vampire(ViewManager vm, GameObject views, GameObject prefabs, CharacterAppearanceController rig)
	{
		var g = Go("Vampire", views, false);
		var v = vm.vampireView = g.AddComponent<VampireView>();
		v.characterAppearanceController = rig;
		v.menyButtons = Go("MenuButtons", g);
		v.inventory = B(v.menyButtons, "InventoryTab");
		v.character = B(v.menyButtons, "CharacterTab");
		On(v.character.onClick, v, "ClickCharacter");
		v.bloodlines = B(v.menyButtons, "SkillsTab");
		v.abilites = B(v.menyButtons, "AbilitiesTab");
		v.quests = B(v.menyButtons, "QuestsTab");
		On(v.quests.onClick, v, "ClickQuest");
		v.closeButton = B(g, "CloseButton").gameObject;
		v.overFlowSlots = Go("OverflowSlots", g, false);

		var inv = v.inventoryPartView = C<InventoryPartView>(g, "Inventory", false);
		var item = Go("GUIItem", prefabs);
		Unset(item.AddComponent<GUIItem>(), "original");
		item.AddComponent<BoxCollider>();
		C<UITexture>(item, "PicObject");
		inv.guiItemPrefab = item;
		inv.itemGrid = Go("ItemGrid", inv.gameObject);
		for (int i = 1; i <= 20; i++) Surface(inv.itemGrid, "Backpack" + i, PrimaryType.None, ItemSlotType.None);
		inv.overFlowGrid = Go("OverflowGrid", v.overFlowSlots);
		for (int i = 1; i <= 10; i++) Surface(inv.overFlowGrid, "Overflow" + i, PrimaryType.None, ItemSlotType.None);
		var equip = Go("Equipment", inv.gameObject);
		inv.equipAreaBody = Equip(inv, equip, "Body", PrimaryType.ChestArmor, ItemSlotType.Body);
		inv.equipAreaAmulet = Equip(inv, equip, "Neck", PrimaryType.Necklace, ItemSlotType.Neck);
		inv.equipAreaLegs = Equip(inv, equip, "Legs", PrimaryType.LegArmor, ItemSlotType.Legs);
		inv.equipAreaFeet = Equip(inv, equip, "Feet", PrimaryType.FeetArmor, ItemSlotType.Feet);
		inv.equipAreaRingLeft = Equip(inv, equip, "RingLeft", PrimaryType.Ring, ItemSlotType.FingerLeft);
		inv.equipAreaRingRight = Equip(inv, equip, "RingRight", PrimaryType.Ring, ItemSlotType.FingerRight);
		inv.equipAreaWeaponLeft = Equip(inv, equip, "HandLeft", PrimaryType.HandHeld, ItemSlotType.HandLeft);
		inv.equipAreaWeaponRight = Equip(inv, equip, "HandRight", PrimaryType.HandHeld, ItemSlotType.HandRight);
		inv.equipAreaCape = Equip(inv, equip, "Back", PrimaryType.BackArmor, ItemSlotType.Back);
		inv.equipAreaHelmet = Equip(inv, equip, "Head", PrimaryType.HeadArmor, ItemSlotType.Head);
		inv.equipAreaGloves = Equip(inv, equip, "Gloves", PrimaryType.GloveArmor, ItemSlotType.Glove);
		inv.equipAreaUsableItems1 = Equip(inv, equip, "Potion1", PrimaryType.UsableItem, ItemSlotType.UsableItem1);
		inv.equipAreaUsableItems2 = Equip(inv, equip, "Potion2", PrimaryType.UsableItem, ItemSlotType.UsableItem2);
		inv.equipAreaUsableItems3 = Equip(inv, equip, "Potion3", PrimaryType.UsableItem, ItemSlotType.UsableItem3);
		inv.equipAreaUsableItems4 = Equip(inv, equip, "Potion4", PrimaryType.UsableItem, ItemSlotType.UsableItem4);
		inv.equipAreaUsableItems5 = Equip(inv, equip, "Potion5", PrimaryType.UsableItem, ItemSlotType.UsableItem5);
		inv.resetAbleSlots.Add(Surface(v.overFlowSlots, "Delete", PrimaryType.None, ItemSlotType.Delete));
		inv.potionlock = C<UISprite>(equip, "PotionLock");
		inv.characterStatsLabel = L(inv.gameObject, "StatsLabel");
		inv.selectedSprite = C<UISprite>(inv.gameObject, "Selected");
		inv.healthLabel = L(inv.gameObject, "HealthLabel");
		inv.healthBar = C<UISlider>(inv.gameObject, "HealthBar");
		inv.weightPeneltyLabel = L(inv.gameObject, "WeightPenalty");
		inv.weightSprite = C<UISprite>(inv.gameObject, "WeightSprite");
		inv.weightLabel = L(inv.gameObject, "WeightLabel");

		var ch = v.characterPartView = C<CharacterPartView>(g, "Character", false);
		ch.achivments = Go("Achievements", ch.gameObject);
		for (int i = 1; i <= 3; i++)
		{
			var a = C<AchivementButton>(ch.achivments, "Achievement" + i);
			a.id = i;
			Go("Locked", a.gameObject);
			Go("Unlocked", a.gameObject, false);
		}

		var q = v.questPartView = C<QuestPartView>(g, "Quests", false);
		Unset(q, "activeQuestButton");
		q.questGrid = C<UIGrid>(q.gameObject, "QuestGrid");
		var qp = Go("QuestRow", prefabs);
		L(qp, "Title");
		var qb = B(qp, "Button").gameObject;
		qb.AddComponent<QuestButton>();
		Go("Things", qp, false);
		q.questPrefab = qp;
		q.activeButton = B(q.gameObject, "ActiveButton");
		On(q.activeButton.onClick, q, "PressActivate");
		q.doneButton = B(q.gameObject, "DoneButton");
		On(q.doneButton.onClick, q, "PressDone");

		var s = v.skillPartView = C<SkillPartView>(g, "Skills", false);
		s.SkillTreeAnger = SkillTree(s.gameObject, "AngerTree", SkillCategory.Anger);
		s.SkillTreeVitality = SkillTree(s.gameObject, "VitalityTree", SkillCategory.Vitality);
		s.SkillTreeDeciet = SkillTree(s.gameObject, "DeceitTree", SkillCategory.Deceit);
		s.weaponCategoryButton = B(s.gameObject, "AngerButton");
		s.darknessCategoryButton = B(s.gameObject, "VitalityButton");
		s.bloodCategoryButton = B(s.gameObject, "DeceitButton");
		s.upgradeButton = B(s.gameObject, "UpgradeSkillButton");
		On(s.upgradeButton.onClick, s, "UpgradeSkill");
		s.pointsDataSkills = Go("SkillPoints", s.gameObject);
		L(s.pointsDataSkills, "Label");

		var ab = v.abilityPartView = C<AbilityPartView>(g, "Abilities", false);
		ab.InstinctButtonsButtons = AbilityTree(ab.gameObject, "InstinctTree", AbilityId.Prepare, AbilityId.Fracture, AbilityId.Sharpen, AbilityId.Bite);
		ab.InspireButtonsButtons = AbilityTree(ab.gameObject, "InspireTree", AbilityId.Backstab, AbilityId.Sacrifice, AbilityId.Terrify, AbilityId.Conjure, AbilityId.BatSwarm);
		ab.MightButton = AbilityTree(ab.gameObject, "MightTree", AbilityId.Revitalize, AbilityId.Clarity, AbilityId.Vigour, AbilityId.Daemon, AbilityId.Greed, AbilityId.Chaos);
		ab.instinctCategoryButton = B(ab.gameObject, "InstinctButton");
		ab.influenceCategoryButton = B(ab.gameObject, "InspireButton");
		ab.mightCategoryButton = B(ab.gameObject, "MightButton");
		ab.upgradeButton = B(ab.gameObject, "UpgradeAbilityButton");
		On(ab.upgradeButton.onClick, ab, "UpgradeAbility");
		ab.pointsDataAbility = Go("AbilityPoints", ab.gameObject);
		L(ab.pointsDataAbility, "Label");
	}

	static DragAndDropSurface Surface(GameObject parent, string name, PrimaryType type, ItemSlotType slot)
	{
		var d = C<UISprite>(parent, name).gameObject.AddComponent<DragAndDropSurface>();
		d.itemSurfaceType = type;
		d.itemSlotType = slot;
		d.gameObject.AddComponent<BoxCollider>();
		Unset(d, "itemInSlot");
		return d;
	}

	static UISprite Equip(InventoryPartView inv, GameObject parent, string name, PrimaryType type, ItemSlotType slot)
	{
		var area = C<UISprite>(parent, "Equip" + name);
		inv.resetAbleSlots.Add(Surface(area.gameObject, name + "Slot", type, slot));
		return area;
	}

	static readonly Dictionary<SkillCategory, SkillId[]> skillTrees = new Dictionary<SkillCategory, SkillId[]>
	{
		{ SkillCategory.Anger, new[] { SkillId.HardHitter, SkillId.PreciseHitter, SkillId.HardPreciseHitter, SkillId.StunningStrike, SkillId.BluntExpert, SkillId.SlashExpert, SkillId.PiercingExpert } },
		{ SkillCategory.Vitality, new[] { SkillId.LesserHealth, SkillId.MinorHealth, SkillId.MajorHealth, SkillId.GreaterHelath, SkillId.RefreshingCombo, SkillId.HealthyCombo, SkillId.ExtraCombo, SkillId.MaxFocus, SkillId.FocusRegen, SkillId.FocusedMind, SkillId.VampiricTouch } },
		{ SkillCategory.Deceit, new[] { SkillId.ExtraPocket, SkillId.Backpacker } },
	};

	static GameObject SkillTree(GameObject parent, string name, SkillCategory category)
	{
		var t = Go(name, parent, false);
		var buttons = Go("Buttons", t);
		Go("Lines", t);
		foreach (var id in skillTrees[category])
		{
			var b = B(buttons, id.ToString());
			b.normalSprite = id.ToString().ToLowerInvariant();
			b.gameObject.AddComponent<SkillButton>().skillId = id;
			L(b.gameObject, "SkillRank");
			L(b.gameObject, "LevelReq");
		}
		return t;
	}

	static GameObject AbilityTree(GameObject parent, string name, params AbilityId[] ids)
	{
		var t = Go(name, parent, false);
		foreach (var id in ids)
		{
			var b = B(t, id.ToString());
			b.gameObject.AddComponent<AbilityButton>().AbilityId = id;
			L(b.gameObject, "Name");
			L(b.gameObject, "ReqLevel");
			L(b.gameObject, "Points");
			Go("Lock", b.gameObject);
			Go("TextureUnlocked", b.gameObject);
			Go("TextureLocked", b.gameObject);
		}
		return t;
	}

	static void Victory(ViewManager vm, GameObject views, GameObject prefabs)
	{
		var g = Go("Victory", views, false);
		var v = vm.victoryView = g.AddComponent<VictoryView>();
		v.coinPrefab = C<CoinMovement>(prefabs, "Coin").gameObject;
		v.coinHolder = Go("CoinHolder", g);
		v.NoLootLabel = Go("NoLootLabel", g);
		v.darkScreen = C<UISprite>(g, "DarkScreen");
		v.xpBar = C<UISlider>(g, "XpBar");
		v.coin = C<UISprite>(g, "CoinSprite");
		v.coinTotal = C<UISprite>(g, "CoinTotal");
		v.newAbilitySprite = C<UISprite>(g, "NewAbilitySprite");
		v.newAbility = Go("NewAbility", g);
		v.item1 = LootItem(g, "1");
		v.item2 = LootItem(g, "2");
		v.item3 = LootItem(g, "3");
		v.CloseButton = B(g, "CloseButton").gameObject;
		v.SpeedUpButton = B(g, "SpeedUpButton").gameObject;
	}

	static GameObject LootItem(GameObject parent, string name)
	{
		var g = Go(name, parent);
		C<UITexture>(B(g, "ViewButton").gameObject, "PicObject");
		B(g, "Button");
		L(g, "Label");
		return g;
	}

	static void BattleScene()
	{
		Common(false);
		MainCamera();
		var scripts = Go("WorldScripts");
		var bc = scripts.AddComponent<BattleController>();
		bc.oteManager = scripts.AddComponent<OverTurnsEffectManager>();
		bc.owaeManager = scripts.AddComponent<OverWeaponActionsEffectManager>();
		Tutorials(scripts);
		bc.follow2DEnemy = Go("EnemyCamera").AddComponent<Follow2D>();
		bc.enemyContainerTransform = Go("Enemies").transform;
		bc.cheatMenu = Go("CheatMenu", null, false);
		bc.itemsMenu = Go("ItemsMenu", null, false);

		var anchors = Go("Anchors").AddComponent<AnchorManager>();
		anchors.playerStartPosition = Go("PlayerStart", anchors.gameObject, true, null, -4, 0).transform;
		anchors.playerFrontPosition = Go("PlayerFront", anchors.gameObject, true, null, -1, 0).transform;
		anchors.enemyStartPosition = Go("EnemyStart", anchors.gameObject, true, null, 4, 0).transform;
		anchors.enemyFrontPosition = Go("EnemyFront", anchors.gameObject, true, null, 1, 0).transform;
		anchors.enemyBackPosition = Go("EnemyBack", anchors.gameObject, true, null, 5, 0).transform;
		Go("FXManager").AddComponent<FXManager>();
		Go("InBattleText").AddComponent<InBattleText>();
		Go("BattleBackground").AddComponent<BattleBackgroundManager>();

		var ui = Go("UI Root");
		var gui = bc.gui = Go("BattleGui", ui).AddComponent<BattleGui>();
		var g = gui.gameObject;
		gui.bleedMeterGameObject = Go("BleedMeter", g, false);
		gui.bleedFilling = C<UISprite>(gui.bleedMeterGameObject, "Filling");
		gui.poisonMeterGameObject = Go("PoisonMeter", g, false);
		gui.poisonFilling = C<UISprite>(gui.poisonMeterGameObject, "Filling");
		gui.battleActsTable = C<UIGrid>(g, "ActQueue");
		gui.BattleActButtonPrefab = B(Go("Prefabs", g, false), "QueuedAct").gameObject;
		gui.playerHealthSlider = Bar(g, "PlayerHealth");
		gui.opponentHealthSlider = Bar(g, "OpponentHealth");
		gui.playerHealthSliderLabel = L(g, "PlayerHealthLabel");
		gui.opponentHealthSliderLabel = L(g, "OpponentHealthLabel");
		gui.playerNameLabel = L(g, "PlayerName");
		gui.opponentNameLabel = L(g, "OpponentName");
		gui.playerFocusLabel = L(g, "FocusLabel");
		gui.playerStaminaLabel = L(g, "StaminaLabel");
		gui.playerFocusSlider = Bar(g, "Focus");
		gui.playerStaminaSlider = Bar(g, "Stamina");
		gui.playerStaminaPreviewSlider = Bar(g, "StaminaPreview");
		gui.playerFocusPreviewSlider = Bar(g, "FocusPreview");
		gui.actButtons = Go("ActButtons", g);
		gui.goSkipButton = B(gui.actButtons, "GoSkipButton");
		gui.goSkipButtonLabel = gui.goSkipButton.GetComponentInChildren<UILabel>();
		On(gui.goSkipButton.onClick, bc, "PlayerActQueue");
		gui.weaponActionsMenu = Go("WeaponActions", gui.actButtons);
		gui.weaponButton = B(gui.actButtons, "WeaponTab");
		var abilityTab = B(gui.actButtons, "AbilityTab");
		var abilities = Go("AbilityActs", gui.actButtons, false);
		foreach (var a in new[] { typeof(Prepare), typeof(Fracture), typeof(Sharpen), typeof(Bite), typeof(Backstab), typeof(Sacrifice), typeof(Terrify), typeof(BatSwarm) })
		{
			var b = B(abilities, a.Name);
			b.gameObject.AddComponent(a);
			L(b.gameObject, "Cost");
		}
		gui.skillsbuttons = new[]
		{
			new SkillsButton { button = gui.weaponButton, childButtons = gui.weaponActionsMenu, label = gui.weaponButton.GetComponentInChildren<UILabel>() },
			new SkillsButton { button = abilityTab, childButtons = abilities, label = abilityTab.GetComponentInChildren<UILabel>() },
		};
		gui.comboLabelGameObject = L(g, "ComboLabel", false).gameObject;
		gui.bigMessageLabelGameObject = L(g, "BigMessageLabel", false).gameObject;
		gui.Settings = Go("Settings", g, false);
		var mn = gui.Settings.AddComponent<MenuView>();
		mn.MusicToggle = C<UIToggle>(gui.Settings, "MusicToggle");
		On(mn.MusicToggle.onChange, mn, "ToogleMusic");
		gui.leftHandGUI = HandGui(gui.weaponActionsMenu, "LeftHand", HeldInHand.Left, bc);
		gui.rightHandGUI = HandGui(gui.weaponActionsMenu, "RightHand", HeldInHand.Right, bc);

		var player = Go("Player", null, true, null, -4, 0);
		var pc = bc.playerCharacter = player.AddComponent<PlayerController>();
		var rig = Rig(player);
		player.AddComponent<Puppet2D_GlobalControl>();
		var anim = pc.characterAnimationController = player.AddComponent<CharacterAnimationController>();
		anim.battleController = bc;
		anim.playerTransform = player.transform;
		anim.leftHandCharacterActions = rig.leftHandCharacterActions = gui.leftHandGUI;
		anim.rightHandCharacterActions = rig.rightHandCharacterActions = gui.rightHandGUI;
		anim.characterHands = new[] { rig.leftHand, rig.rightHand };
		bc.playerSpine = Go("Spine", player).transform;
	}

	static UISlider Bar(GameObject parent, string name)
	{
		var s = C<UISlider>(parent, name);
		C<UISprite>(s.gameObject, "healthbar");
		return s;
	}

	static HandHeldGUIElements HandGui(GameObject parent, string name, HeldInHand hand, BattleController bc)
	{
		var g = Go(name, parent);
		var h = g.AddComponent<HandHeldGUIElements>();
		h.inHand = hand;
		h.battleController = bc;
		h.attackButton = B(g, name + "Attack");
		h.attackLabelDamage = L(h.attackButton.gameObject, "Damage");
		h.primarySprite = C<UITexture>(h.attackButton.gameObject, "Primary");
		h.secondarySprite = C<UITexture>(h.attackButton.gameObject, "Secondary");
		h.costLabel = L(h.attackButton.gameObject, "Cost");
		h.GUIElements = new HandHeldGUIElements.HandHeldGUIElement[2];
		for (int i = 0; i < 2; i++)
		{
			var b = B(g, name + "Action" + (i + 1));
			h.GUIElements[i] = new HandHeldGUIElements.HandHeldGUIElement
			{
				handHeldActionButton = b,
				handHeldActionNameLabel = b.GetComponentInChildren<UILabel>(),
				handHeldActionDamageLabel = L(b.gameObject, "Damage"),
				handHeldActionCostLabel = L(b.gameObject, "Cost"),
				handheldActionSprite = C<UISprite>(b.gameObject, "Type"),
			};
		}
		return h;
	}

	static GameObject PartRoot(string name)
	{
		var p = name.Split('.');
		return Go(name, null, true, "WorldPartRoot", int.Parse(p[0]) * Part, int.Parse(p[1]) * Part);
	}

	static void Village()
	{
		var root = PartRoot("0.0");
		var angmar = Area<TalkArea>(root, "Captain Angmar", WorldObjectId.CaptainAngmar, 0, 10);
		angmar.talkerName = "Captain Angmar";
		angmar.ShowQuestionMarkIfStartDialogIsPresent = true;
		angmar.defaultDialog.Add("Keep your eyes open, recruit.");
		angmar.dialogs.Add(new Dialog
		{
			text = "So you are the new recruit. Rats have been seen at the gate, show me what you can do.",
			answers = new List<DialogAnswer>
			{
				new DialogAnswer { buttonAnswer = "Reporting for duty", type = DialogType.TalkInteraction },
				new DialogAnswer { buttonAnswer = "Let's fight", type = DialogType.Fight, enemy = EnemyEnum.STARTINGRAT },
				new DialogAnswer { buttonAnswer = "See wares", type = DialogType.EnterShop, answerToGet = "Take what you need, recruit." },
			}
		});
		angmar.postFightDialog = new Dialog
		{
			text = "Not bad for a recruit. Now go and find Sava, he will tend to your wounds.",
			answers = new List<DialogAnswer> { new DialogAnswer { buttonAnswer = "Yes, captain", type = DialogType.TalkInteraction } }
		};
		var store = Area<ShopArea>(angmar.gameObject, "Angmar's Store", WorldObjectId.CaptainAngmarStore, 0, 0, 1f, null);
		Stock(store, 6, PrimaryType.HandHeld, PrimaryType.ChestArmor, PrimaryType.UsableItem);
		var shop = Area<ShopArea>(root, "Village Store", WorldObjectId.VampireStoreOwner, 12, 0);
		shop.shopName = "Village Store";
		shop.showIconArmorWeaponIcon = true;
		Stock(shop, 12, PrimaryType.HandHeld, PrimaryType.ChestArmor, PrimaryType.LegArmor, PrimaryType.FeetArmor, PrimaryType.Ring, PrimaryType.UsableItem);
		var sava = Area<TalkArea>(root, "Sava Savanovic", WorldObjectId.FirstSava, -12, 0);
		sava.showHealMark = true;
		sava.dialogs.Add(new Dialog
		{
			text = "You look pale, child. Let me tend to your wounds.",
			answers = new List<DialogAnswer> { new DialogAnswer { buttonAnswer = "Heal", type = DialogType.Heal }, new DialogAnswer { type = DialogType.TalkInteraction } }
		});
		var mushrooms = Area<FightArea>(root, "Mushrooms", WorldObjectId.NoneImportant, -25, 0);
		mushrooms.monsters.Add(new MonsterContainer { id = EnemyEnum.BEAST_SAVAQUEST, chanceToFight = 1 });
		mushrooms.requirment.RequiredActiveQuest = QuestId.Thirst;
		mushrooms.requirment.ReqActivePartId = 103;
		var fight = Area<FightArea>(root, "Training Ground", WorldObjectId.AvanFightScene, 0, -12);
		fight.monsters.Add(new MonsterContainer { id = EnemyEnum.SOLDIER_01, chanceToFight = 1 });
		var arja = Area<TalkArea>(root, "Arja", WorldObjectId.ArjaMedallions, 20, 20);
		arja.ShowQuestionMarkIfStartDialogIsPresent = true;
		arja.dialogs.Add(new Dialog
		{
			text = "Thieves scattered the four medallions of my family around the village. Will you find them?",
			answers = new List<DialogAnswer>
			{
				new DialogAnswer { type = DialogType.StartQuest, questId = QuestId.FindingTheMedallions, requirement = new DialogRequirement { DisquActiveOrFinishedeQuest = QuestId.FindingTheMedallions } },
				new DialogAnswer { type = DialogType.ExitDialog, requirement = new DialogRequirement { DisquActiveOrFinishedeQuest = QuestId.FindingTheMedallions } },
				new DialogAnswer { buttonAnswer = "Here they are", type = DialogType.TalkInteraction, requirement = new DialogRequirement { RequiredActiveQuest = QuestId.FindingTheMedallions, ReqActivePartId = 1003 }, answerToGet = "Lay them in the family grave." },
			}
		});
		for (int i = 0; i < 4; i++)
		{
			var m = Area<TalkArea>(root, "Medallion " + (i + 1), WorldObjectId.NoneImportant, 30 + 8 * i, 30);
			m.isMonologue = true;
			m.dialogs.Add(new Dialog
			{
				text = "A medallion lies in the grass.",
				requirement = new DialogRequirement { RequiredActiveQuest = QuestId.FindingTheMedallions, DisqWorldInformation = 6 + i },
				answers = new List<DialogAnswer> { new DialogAnswer { buttonAnswer = "Take it", type = DialogType.AddWorldInformation, data = 6 + i } }
			});
		}
		var grave = Area<TalkArea>(root, "Family Grave", WorldObjectId.NoneImportant, -20, 20);
		grave.isMonologue = true;
		grave.dialogs.Add(new Dialog
		{
			text = "The grave of Arja's family.",
			requirement = new DialogRequirement { RequiredActiveQuest = QuestId.FindingTheMedallions, ReqActivePartId = 1004 },
			answers = new List<DialogAnswer>
			{
				new DialogAnswer { buttonAnswer = "Bury the medallions", type = DialogType.WorldEventAccept, data = (int)WorldEventId.BuryMedallion },
				new DialogAnswer { buttonAnswer = "Keep them", type = DialogType.WorldEventDecline, data = (int)WorldEventId.BuryMedallion },
			}
		});
	}

	static void Stock(ShopArea shop, int max, params PrimaryType[] types)
	{
		shop.maxItems = max;
		shop.refreshAmount = 2;
		shop.criterias = new ShopItemsAmountAndType[types.Length];
		for (int i = 0; i < types.Length; i++)
			shop.criterias[i] = new ShopItemsAmountAndType { Amount = max / types.Length, TierMin = 0, TierMax = 10, PrimaryType = types[i], WeaponType = WeaponType.None };
	}

	static void Forest()
	{
		var root = PartRoot("1.0");
		var forest = Area<DynamicFightArea>(root, "Forest", WorldObjectId.NoneImportant, 0, 0, 120f, "DynamicInteractable");
		forest.threshold = DynamicFightAreaMonsterPresence.Normal;
		forest.monsters.Add(new MonsterContainer { id = EnemyEnum.RAT_01, chanceToFight = 2 });
		forest.monsters.Add(new MonsterContainer { id = EnemyEnum.SOLDIER_01, chanceToFight = 1 });
	}

	static void Hills()
	{
		var root = PartRoot("0.1");
		var hidden = Area<HiddenPillarArea>(root, "Pillar of Might", WorldObjectId.Pillar1, 0, 0, 8f);
		hidden.pillarWorldEvent = WorldEventId.ShowPillar1;
		hidden.system = C<ParticleSystem>(hidden.gameObject, "Smoke");
		hidden.system2 = C<ParticleSystem>(hidden.gameObject, "Sparks");
		hidden.pillar = Area<PillarArea>(hidden.gameObject, "Pillar", WorldObjectId.NoneImportant, 0, 0).gameObject;
		var walk = Area<WorldEventArea>(root, "Soil Walk", WorldObjectId.NoneImportant, 0, -40, 4f, "DynamicInteractable");
		walk.WorldEventIdToGet = WorldEventId.WalkedSoilWalk1;
		walk.WorldEventStatus = WorldEventStatus.Yes;
		var trail = Go("Soil Trail", root, true, null, 0, -30).AddComponent<WorldObjectHider>();
		trail.reqWorldEventId = WorldEventId.WalkedSoilWalk1;
		trail.gameObjectToSet = Go("Footprints", trail.gameObject);
	}

	static void Road()
	{
		var root = PartRoot("1.1");
		var hunter = Area<TalkArea>(root, "Hunter", WorldObjectId.HunterNeedingLunch, 0, 0);
		hunter.defaultDialog.Add("Fine weather for a hunt.");
	}

	// Developer scenes: the loot statistics, the gear test screen, and the screenshot camera that is loaded over
	// the main scene.
	static void LootTests()
	{
		Common(true);
		Go("GameInitilizer").AddComponent<GameInitilizer>().asset = Resources.Load<TextAsset>(Catalogue);
		Go("Tests").AddComponent<Tests>();
	}

	static void GearTest()
	{
		Common(true);
		MainCamera();
		Go("GameInitilizer").AddComponent<GameInitilizer>().asset = Resources.Load<TextAsset>(Catalogue);
		var player = Go("Player");
		var rig = Rig(player);
		Unset(rig, "leftHandCharacterActions", "rightHandCharacterActions");
		var c = Go("GearTest").AddComponent<GearTestController>();
		c.characterAppearance = rig;
		c.characterAnimationController = player.AddComponent<CharacterAnimationController>();
		Unset(c.characterAnimationController, "battleController", "leftHandCharacterActions", "rightHandCharacterActions");
		c.leftHand = rig.leftHand;
		c.rightHand = rig.rightHand;
		c.maleToggle = Toggle(c, "Male", "GenderMaleToggle", true, 1);
		c.femaleToggle = Toggle(c, "Female", "GenderFemaleToggle", false, 1);
		c.weaponsToggle = Toggle(c, "Weapons", "ToggleWeapons", false);
		c.chestToggleBox = Toggle(c, "Chest", "chestToggle", true);
		c.legsToggleBox = Toggle(c, "Legs", "legsToggle", true);
		c.feetToggleBox = Toggle(c, "Feet", "feetToggle", true);
		c.handsToggleBox = Toggle(c, "Hands", "handsToggle", true);
		c.lHandHeldToggleBox = Toggle(c, "LeftHandHeld", "lHandHeldToggle", true);
		c.rHandHeldToggleBox = Toggle(c, "RightHandHeld", "rHandHeldToggle", true);
	}

	static UIToggle Toggle(MonoBehaviour target, string name, string method, bool on, int group = 0)
	{
		var t = C<UIToggle>(target.gameObject, name);
		t.startsActive = on;
		t.group = group;
		On(t.onChange, target, method);
		return t;
	}

	static void Screenshot()
	{
		var cam = Go("ScreenshotCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<ScreenRecorder>().format = ScreenRecorder.Format.PNG;
		cam.AddComponent<CameraScreenshot>();
	}
}
