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

/// <summary>
/// Builds every scene in code rather than from scene files. Register maps each scene name to an
/// action from Scene, which first creates a fresh Unwired object and then runs that scene's builder
/// method. The builders create objects with NewObject and AddChild, fill the game components'
/// fields directly, and use Unset to list the fields that must end up null. Unwired.Awake later
/// reads that list, removes the matching placeholder children and clears the fields. The static
/// unwired field is the state the builders share, so Unset only works while a builder started by
/// Scene is running. World parts are placed from their "i.j" names by PartRoot, one Part apart.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Register stores the StartScreen builder under this name, and Program loads this scene first
	/// unless a developer scene is named.
	/// </summary>
	public const string First = "StartScreen";
	/// <summary>
	/// Resources path of the TextAsset given to GameInitilizer.asset; MainScene, LootTests and
	/// GearTest all load it the same way.
	/// </summary>
	public const string Catalogue = "Items";
	/// <summary>
	/// World units between neighbouring parts on each axis. PartRoot("1.1") sits at (150, 150), and
	/// MainScene's 2x2 loop places its part objects on the same grid.
	/// </summary>
	const float Part = 150f;
	/// <summary>
	/// Map units per world unit; MapView's offsets use it, and Avan's map location lands at Part *
	/// MapScale = 300 on both axes.
	/// </summary>
	const float MapScale = 2f;

	/// <summary>With developer set (a developer scene opened by name) the game's own scenes, which begin at the
	/// start screen, are left out; the world parts stay for the tools that load them.</summary>
	public static void Register(bool developer = false)
	{
		// When developer is true, the five game scenes are skipped. The world parts and the
		// developer scenes are registered in either case.
		if (!developer)
		{
			// Every builder is wrapped by Scene, so a new Unwired exists before the builder's
			// first Unset call.
			Engine.RegisterScene(First, Scene(StartScreen));
			Engine.RegisterScene("CharacterCreateScreen", Scene(CharacterCreate));
			Engine.RegisterScene("Introtest", Scene(IntroScene));
			Engine.RegisterScene("mainscene", Scene(MainScene));
			Engine.RegisterScene("BattleScene", Scene(BattleScene));
		}
		// These scene names are the same strings each builder passes to PartRoot, so a loaded
		// part's root object carries its scene's name.
		Engine.RegisterScene("0.0", Scene(Village));
		Engine.RegisterScene("1.0", Scene(Forest));
		Engine.RegisterScene("0.1", Scene(Hills));
		Engine.RegisterScene("1.1", Scene(Road));
		// These five names match the Developer array, which Program checks to accept --scene and
		// to allow coroutine taps.
		Engine.RegisterScene("Tests", Scene(LootTests));
		Engine.RegisterScene("GearTest", Scene(GearTest));
		Engine.RegisterScene("Screenshot", Scene(Screenshot));
		Engine.RegisterScene("Atlases", Scene(Atlases));
		Engine.RegisterScene("IconMaker", Scene(IconMaker));
	}

	/// <summary>
	/// Clears the component fields that a scene leaves unwired. Builders fill its list through
	/// Unset, and Awake works through that list once.
	/// </summary>
	class Unwired : MonoBehaviour
	{
		/// <summary>
		/// Each entry pairs a component with the name of one of its fields. The list is filled
		/// during the builder's run and read in Awake.
		/// </summary>
		public readonly List<KeyValuePair<Component, string>> fields = new List<KeyValuePair<Component, string>>();

		/// <summary>
		/// Unwired is created before the builder's own objects, so it is the first object in its
		/// scene.
		/// </summary>
		void Awake()
		{
			foreach (var p in fields)
			{
				// DeclaredOnly finds only the fields a type declares itself, so the walk moves up
				// the base types until one declares the name. The break stops at the first match.
				// If no type declares the name, the entry is skipped and nothing happens.
				for (var t = p.Key.GetType(); t != null; t = t.BaseType)
				{
					var f = t.GetField(p.Value, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
					if (f == null) continue;
					var v = f.GetValue(p.Key);
					// The field can hold either a component or a GameObject. For a component the
					// check uses the object it sits on; any other value type gives null and skips
					// the destroy.
					var g = v is Component ? ((Component)v).gameObject : v as GameObject;
					// The object is destroyed only if its name equals the field name and its
					// parent is the component's own transform. For example, a DragAndDropSurface
					// whose itemInSlot holds a direct child named "itemInSlot" loses that child.
					// An object with another name or parent is kept.
					if (g != null && g.name == p.Value && g.transform.parent == p.Key.transform) DestroyImmediate(g);
					// The field is cleared whether or not anything was destroyed.
					f.SetValue(p.Key, null);
					break;
				}
			}
		}
	}

	/// <summary>
	/// The Unwired object of the scene being built. Scene replaces it on every build, so Unset
	/// calls made outside a Scene-wrapped builder have no list to add to.
	/// </summary>
	static Unwired unwired;

	/// <summary>
	/// Several names can be given in one call. Each name adds its own entry, and a name repeated
	/// for the same component only clears an already cleared field a second time.
	/// </summary>
	static void Unset(Component c, params string[] fields)
	{
		foreach (var f in fields)
		{
			unwired.fields.Add(new KeyValuePair<Component, string>(c, f));
		}
	}

	/// <summary>
	/// The returned action creates the Unwired object before calling build. Every run of the action
	/// makes a new object with an empty list, so entries from an earlier load of the scene never
	/// carry over.
	/// </summary>
	static Action Scene(Action build)
	{
		return () => { unwired = NewObject("Unwired").AddComponent<Unwired>(); build(); };
	}

	/// <summary>
	/// The object is parented with worldPositionStays false before the position is set, so x and y
	/// are local to the parent; z is always 0. A null tag leaves the object untagged. Deactivation
	/// comes last, and callers add components to the object after it has been deactivated.
	/// </summary>
	static GameObject NewObject(string name, GameObject parent = null, bool active = true, string tag = null, float x = 0, float y = 0)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent.transform, false);
		if (tag != null) g.tag = tag;
		g.transform.localPosition = new Vector3(x, y, 0);
		if (!active) g.SetActive(false);
		return g;
	}

	/// <summary>
	/// Creates a named child of parent and adds T to it. With active false, the child starts
	/// inactive.
	/// </summary>
	static T AddChild<T>(GameObject parent, string name, bool active = true) where T : Component { return NewObject(name, parent, active).AddComponent<T>(); }
	static UILabel AddLabel(GameObject parent, string name, bool active = true) { return AddChild<UILabel>(parent, name, active); }

	/// <summary>
	/// The UISprite and the UIButton share one object, and its only child is a UILabel named
	/// "Label". BattleScene and HandGui rely on this when they reach the caption with
	/// GetComponentInChildren&lt;UILabel&gt;() right after calling AddButton.
	/// </summary>
	static UIButton AddButton(GameObject parent, string name, bool active = true)
	{
		var b = AddChild<UISprite>(parent, name, active).gameObject.AddComponent<UIButton>();
		AddLabel(b.gameObject, "Label");
		return b;
	}

	/// <summary>
	/// Appends an EventDelegate that names the method by string on the target; it is used for
	/// onClick, onChange and onFinished lists.
	/// </summary>
	static void AddHandler(List<EventDelegate> list, MonoBehaviour target, string method) { list.Add(new EventDelegate(target, method)); }

	/// <summary>
	/// A trigger square of size by size world units, tagged CityInteractable unless another tag is
	/// given. A null tag leaves the area untagged, as Angmar's store is.
	/// </summary>
	static T Area<T>(GameObject parent, string name, WorldObjectId id, float x, float y, float size = 4f, string tag = "CityInteractable") where T : AreaInteractable
	{
		var g = NewObject(name, parent, true, tag, x, y);
		var box = g.AddComponent<BoxCollider2D>();
		box.isTrigger = true;
		box.size = new Vector2(size, size);
		var a = g.AddComponent<T>();
		a.id = id;
		// The is test also matches subclasses of TalkArea, so every talk area gets its
		// questionMark field cleared on wake.
		if (a is TalkArea) Unset(a, "questionMark");
		return a;
	}

	/// <summary>
	/// BasicUI's message window and input blocker start inactive. The backend object is added only
	/// for scenes that ask for one, and only when no Backend is found, so loading a second backend
	/// scene while the first Backend is still present adds no duplicate.
	/// </summary>
	static void Common(bool backend)
	{
		var ui = NewObject("BasicUI").AddComponent<BasicUI>();
		ui.messageWindow = NewObject("MessageWindow", ui.gameObject, false);
		ui.messageLabel = AddLabel(ui.messageWindow, "MessageLabel");
		ui.inputBlocker = NewObject("InputBlocker", ui.gameObject, false);
		if (!backend || UnityEngine.Object.FindObjectOfType<Backend>() != null) return;
		var b = NewObject("Backend");
		b.AddComponent<GameSparkBackend>();
		b.AddComponent<GameSparksManager>();
	}

	/// <summary>
	/// The camera object is tagged "MainCamera", which is the tag Unity's Camera.main looks up.
	/// </summary>
	static Camera MainCamera()
	{
		return NewObject("Main Camera", null, true, "MainCamera").AddComponent<Camera>();
	}

	/// <summary>
	/// Builds a dressable character on g: an Animator, a GenderMainSwitch, the appearance
	/// controller, a "Meshes" child, face and hair choices from Looks, and the two hands from Hand.
	/// </summary>
	static CharacterAppearanceController Rig(GameObject g)
	{
		g.AddComponent<Animator>();
		g.AddComponent<GenderMainSwitch>();
		var c = g.AddComponent<CharacterAppearanceController>();
		c.meshes = NewObject("Meshes", g);
		c.faceCustomizations = Looks<AppearanceFace>(g, "Face");
		c.hairCustomizations = Looks<AppearanceHair>(g, "Hair");
		c.leftHand = Hand(g, "LeftHand", HeldInHand.Left);
		c.rightHand = Hand(g, "RightHand", HeldInHand.Right);
		return c;
	}

	/// <summary>
	/// Returns a two-item array, male first and female second. With name "Face", this builds a
	/// GenderChild named "Faces" with children "MaleFace" and "FemaleFace", each holding "Face1" to
	/// "Face3", and each of those holds an "Eyes" sprite.
	/// </summary>
	static AppearanceCustomization[] Looks<T>(GameObject rig, string name) where T : AppearanceCustomization
	{
		var sw = AddChild<GenderChild>(rig, name + "s");
		var r = new AppearanceCustomization[2];
		for (int i = 0; i < 2; i++)
		{
			r[i] = AddChild<T>(sw.gameObject, (i == 0 ? "Male" : "Female") + name);
			for (int j = 0; j < 3; j++)
			{
				// Only the first variant (j == 0) starts active, so each gender shows one face or
				// one hair style at first.
				var o = AddChild<SpriteRenderer>(r[i].gameObject, name + (j + 1), j == 0).gameObject;
				AddChild<SpriteRenderer>(o, "Eyes");
			}
		}
		// The switch's two children are the very objects held in the returned array.
		sw.maleChild = r[0].gameObject;
		sw.femaleChild = r[1].gameObject;
		return r;
	}

	/// <summary>
	/// The hand's handheldInScene field is cleared on wake. Its detached transform, such as
	/// "LeftHandDetached", is a sibling under the rig rather than a child of the hand.
	/// </summary>
	static CharacterHand Hand(GameObject rig, string name, HeldInHand inHand)
	{
		var h = AddChild<CharacterHand>(rig, name);
		Unset(h, "handheldInScene");
		h.inHand = inHand;
		h.detachedTransform = NewObject(name + "Detached", rig).transform;
		return h;
	}

	/// <summary>
	/// Each int is read as 0xRRGGBB and split into three channels divided by 255; alpha stays 1.
	/// For example, 0x102030 gives (16/255, 32/255, 48/255).
	/// </summary>
	static Color[] Colors(params int[] rgb)
	{
		var r = new Color[rgb.Length];
		for (int i = 0; i < rgb.Length; i++)
		{
			r[i] = new Color((rgb[i] >> 16) / 255f, (rgb[i] >> 8 & 255) / 255f, (rgb[i] & 255) / 255f);
		}
		return r;
	}

	/// <summary>
	/// A backend scene with a playlist object and the start screen controller. The saved-games
	/// panel starts inactive and holds the profile grid.
	/// </summary>
	static void StartScreen()
	{
		Common(true);
		NewObject("Music").AddComponent<PlaylistController>();
		var g = NewObject("StartScreen");
		var c = g.AddComponent<StartScreenController>();
		c.versionLabel = AddLabel(g, "VersionLabel");
		c.madeByLabel = AddLabel(g, "MadeByLabel");
		c.madeByLabel.text = "Made by";
		var saved = NewObject("SavedGames", g, false);
		c.savedGamesTween = saved.AddComponent<TweenAlpha>();
		c.profilesGrid = NewObject("ProfilesGrid", saved);
		c.profilesGrid.AddComponent<UIGrid>();
		// The number of slots comes from the controller's own slots field. Slot1 to SlotN each get
		// a background sprite plus picture, empty, name and level widgets; a count of 0 makes
		// none.
		for (int i = 1; i <= c.slots; i++)
		{
			var s = AddChild<GameSlotGUIElenent>(c.profilesGrid, "Slot" + i);
			s.backsprite = s.gameObject.AddComponent<UISprite>();
			s.emptySlotSprite = AddChild<UI2DSprite>(s.gameObject, "EmptySprite");
			s.profileTexture = AddChild<UITexture>(s.gameObject, "Picture");
			s.emptySlotLabel = AddLabel(s.gameObject, "EmptyLabel");
			s.nameLabel = AddLabel(s.gameObject, "Name");
			s.lvlLabel = AddLabel(s.gameObject, "Level");
		}
		c.exitingGameColor = Color.white;
		c.emptyColor = Color.gray;
		c.introMessage = NewObject("IntroMessage", g, false);
		c.getNewVersion = NewObject("GetNewVersion", g, false);
		c.creditScreen = NewObject("CreditScreen", g, false);
	}

	/// <summary>
	/// The character creator has no backend. The camera moves between FarPosition at (0, 0) and
	/// NearPosition at (0, 1), and the rig's face and hair arrays are the same arrays the
	/// controller pages through.
	/// </summary>
	static void CharacterCreate()
	{
		Common(false);
		var cam = MainCamera();
		var cc = cam.gameObject.AddComponent<CreateCharacterCamera>();
		cc.farPosition = NewObject("FarPosition", null, true, null, 0, 0).transform;
		cc.nearPosition = NewObject("NearPosition", null, true, null, 0, 1).transform;
		var rig = Rig(NewObject("CharacterRig"));
		rig.isStartingScene = true;
		// This scene has no battle GUI, so the rig's two hand action fields are cleared on wake.
		Unset(rig, "leftHandCharacterActions", "rightHandCharacterActions");
		var g = NewObject("CharacterCreate");
		var c = g.AddComponent<CreateCharacterController>();
		c.ccCamera = cc;
		c.characterAppearance = rig;
		c.faces = rig.faceCustomizations;
		c.hairstyles = rig.hairCustomizations;
		c.skinColors = Colors(0xF1C6A8, 0xD9A47E, 0xA8754F, 0x6B4630);
		c.hairColors = Colors(0x1C1410, 0x5A3A22, 0xB98A4B, 0xC9C2B8);
		c.eyeColors = Colors(0x3B6EA5, 0x4E7A3A, 0x5A3A22, 0x8A1C1C);
		c.all = NewObject("All", g);
		c.step1 = NewObject("Step1", c.all);
		c.input = AddChild<UIInput>(c.step1, "NameInput");
		AddLabel(c.input.gameObject, "Label");
		// One toggle object fills both fields: isMale and maleToggle refer to the same UIToggle,
		// and so do isFemale and femaleToggle.
		c.isMale = c.maleToggle = AddChild<UIToggle>(c.step1, "MaleToggle");
		c.isFemale = c.femaleToggle = AddChild<UIToggle>(c.step1, "FemaleToggle");
		// Both toggles share group 1, which makes them a radio pair.
		c.isMale.group = c.isFemale.group = 1;
		AddHandler(c.isMale.onChange, c, "GenderMaleToggle");
		AddHandler(c.isFemale.onChange, c, "GenderFemaleToggle");
		c.errorLabel = AddLabel(c.step1, "ErrorLabel");
		// Step2 starts inactive. Under its Lineage object sit four plain children, one named after
		// each lineage.
		c.step2 = NewObject("Step2", c.all, false);
		var lineage = NewObject("Lineage", c.step2);
		c.lineageSelector = lineage.AddComponent<LineageSelector>();
		foreach (var n in new[] { "Nosferatu", "Magistrav", "Ranjeni", "Equides" })
		{
			NewObject(n, lineage);
		}
	}

	/// <summary>
	/// The intro has no backend. Its controller is given speed 0.5, three pictures, a black sprite
	/// and a skip label, all under one "Intro" object.
	/// </summary>
	static void IntroScene()
	{
		Common(false);
		MainCamera();
		var g = NewObject("Intro");
		var c = g.AddComponent<Intro>();
		c.speed = 0.5f;
		c.introObject = NewObject("IntroText", g);
		c.firstPicture = AddChild<UITexture>(g, "FirstPicture");
		c.secondPicture = AddChild<UITexture>(g, "SecondPicture");
		c.thirdPicture = AddChild<UITexture>(g, "ThirdPicture");
		c.black = AddChild<UISprite>(g, "Black");
		c.skip = AddLabel(g, "SkipLabel");
	}

	/// <summary>
	/// The overworld scene. It holds boot objects, cutscene players, world scripts, a camera, the
	/// city limit triggers, the 2x2 world part loader, the HUD and views, and the player.
	/// </summary>
	static void MainScene()
	{
		Common(true);
		var boot = NewObject("GameInitilizer");
		boot.AddComponent<GameInitilizer>().asset = Resources.Load<TextAsset>(Catalogue);
		boot.AddComponent<ActionEnqueuer>(); // it subscribes on the first load only, so it stays with the kept boot object
		NewObject("SceneLoader").AddComponent<SceneLoader>();
		// Each child AnimationSequencePlayer is a named cutscene, and dialog answers can start one
		// by its name (Sava's "Who are you?" names "SavaIntro").
		var seq = NewObject("AnimationSequenceHandler");
		seq.AddComponent<AnimationSequenceHandler>();
		var intro = AddChild<AnimationSequencePlayer>(seq, "Intro");
		// The "Intro" cutscene waits 1 s and then starts the Thirst quest.
		var thirst = new QuestSequence();
		thirst.QuestIdToStart = QuestId.Thirst;
		thirst.preWait = 1f;
		intro.Sequences.Add(thirst);
		Monologue(AddChild<AnimationSequencePlayer>(seq, "WakeUpVampire"), "You wake in the dirt, alone. Your throat burns with a thirst you have never known.");
		Monologue(AddChild<AnimationSequencePlayer>(seq, "WakeUpVampireSeeBlood"), "The water does nothing for the thirst. Then you smell it: blood, somewhere close.");
		var savaIntro = new DialogSequence();
		savaIntro.preWait = 0.5f;
		savaIntro.talkerName = "Sava Savanovic";
		savaIntro.talkerId = WorldObjectId.FirstSava;
		savaIntro.Text = "I am Sava. I keep the wounded of this village alive, and the night keeps me alive. Will you let me drink from you?";
		// Accept, decline and maybe all carry the same world event id cast to int. Only the third
		// answer has button text, and the fourth is NoAnswer.
		savaIntro.answer1 = new DialogAnswer { type = DialogType.WorldEventAccept, data = (int)WorldEventId.BiteSavaWillingly };
		savaIntro.answer2 = new DialogAnswer { type = DialogType.WorldEventDecline, data = (int)WorldEventId.BiteSavaWillingly };
		savaIntro.answer3 = new DialogAnswer { buttonAnswer = "Maybe later", type = DialogType.WorldEventMaybe, data = (int)WorldEventId.BiteSavaWillingly };
		savaIntro.answer4 = new DialogAnswer { type = DialogType.NoAnswer };
		// After the dialog, the same cutscene calls ChangeHudVampireLabel.
		var vampireLabel = new CallMethodSequence();
		vampireLabel.methodToCall = CallMethodTypes.ChangeHudVampireLabel;
		var sava = AddChild<AnimationSequencePlayer>(seq, "SavaIntro");
		sava.Sequences.Add(savaIntro);
		sava.Sequences.Add(vampireLabel);
		var scripts = NewObject("WorldScripts");
		// AreaManager's two active-interactable fields are cleared on wake.
		Unset(scripts.AddComponent<AreaManager>(), "activeInteractable", "activeDynamicInteractable");
		scripts.AddComponent<AreaInputHandler>();
		Tutorials(scripts);

		// CameraFollow is bounded to ±1000 on both axes. The camera sits at z = -10, behind the z
		// = 0 plane where NewObject places everything.
		var cam = MainCamera();
		var follow = cam.gameObject.AddComponent<CameraFollow>();
		follow.minXAndY = new Vector2(-1000, -1000);
		follow.maxXAndY = new Vector2(1000, 1000);
		cam.transform.position = new Vector3(0, 0, -10);

		// Two "WorldPart" triggers 60 units square. The Village is at the origin and AvanLimits is
		// at (Part, Part) = (150, 150), the centre of world part "1.1". Each one's
		// DeathTravelPoint lies below its centre, at y -5 and -10.
		var limits = NewObject("CityLimitis");
		var village = NewObject("Village", limits, true, "WorldPart");
		var vbox = village.AddComponent<BoxCollider2D>();
		vbox.isTrigger = true;
		vbox.size = new Vector2(60, 60);
		var wpc = village.AddComponent<WorldPartCollision>();
		wpc.worldPartId = WorldPartId.Vampire;
		wpc.WorldPartName = "the Village";
		wpc.deathTravelPoint = NewObject("DeathTravelPoint", village, true, null, 0, -5);
		var avan = NewObject("AvanLimits", limits, true, "WorldPart", Part, Part);
		var avanBox = avan.AddComponent<BoxCollider2D>();
		avanBox.isTrigger = true;
		avanBox.size = new Vector2(60, 60);
		var avanPart = avan.AddComponent<WorldPartCollision>();
		avanPart.worldPartId = WorldPartId.Avan;
		avanPart.WorldPartName = "Avan";
		avanPart.deathTravelPoint = NewObject("DeathTravelPoint", avan, true, null, 0, -10);

		var loader = NewObject("WorldSceneLoader");
		loader.AddComponent<WorldSceneLoader>();
		// x and y each run over 0 and 1, giving "0.0", "0.1", "1.0" and "1.1" at (x*150, y*150).
		// Each part gets DrawWorldPart.Init(x, y) and two centred triggers.
		for (int x = 0; x < 2; x++)
		{
			for (int y = 0; y < 2; y++)
			{
				var part = NewObject(x + "." + y, loader, true, null, x * Part, y * Part);
				part.AddComponent<DrawWorldPart>().Init(x, y);
				// The In box is Part + 20 = 170 square and the Out box is Part + 60 = 210 square,
				// leaving 20 units on each side between them. For part "1.0" at (150, 0), In spans
				// x 65 to 235 and Out spans x 45 to 255.
				var inBox = NewObject(part.name + "In", part, true, "WorldPartScene").AddComponent<BoxCollider2D>();
				inBox.isTrigger = true;
				inBox.size = new Vector2(Part + 20, Part + 20);
				var outBox = NewObject(part.name + "Out", part, true, "WorldPartSceneOut").AddComponent<BoxCollider2D>();
				outBox.isTrigger = true;
				outBox.size = new Vector2(Part + 60, Part + 60);
			}
		}

		var ui = NewObject("UI Root");
		var hud = Hud(ui);

		// The player is tagged "Player", with a 2D rigidbody and a 1x1 box. Movement reads the
		// HUD's joystick, so Hud must be built first. It runs at 2 instead of 1 past the 0.7
		// threshold and travels among the CityLimitis children.
		var player = NewObject("Player", null, true, "Player");
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<BoxCollider2D>().size = new Vector2(1, 1);
		player.AddComponent<CharacterCollisions>();
		var move = player.AddComponent<CharacterMovement>();
		move.leftJoystick = hud.joystick.GetComponent<UIJoyStick>();
		move.walkSpeed = 1f;
		move.runSpeed = 2f;
		move.runThreshold = 0.7f;
		move.TravelToPlaces = limits;
		// A GenderChild with Male and Female Animator children is both the 3D gender switch and
		// the character picture.
		var model = AddChild<GenderChild>(player, "Model");
		model.maleChild = AddChild<Animator>(model.gameObject, "Male").gameObject;
		model.femaleChild = AddChild<Animator>(model.gameObject, "Female").gameObject;
		move.genderSwitch3DModel = model;
		move.characterPicture = model.gameObject;

		// A separate rig drawn in the vampire view. It has no battle GUI, so its hand action
		// fields are cleared on wake.
		var rig = Rig(NewObject("PlayerWorldRig"));
		Unset(rig, "leftHandCharacterActions", "rightHandCharacterActions");
		Views(ui, rig);
		Messages(ui);
		Crafting(ui);
		Chat(ui);
		var feedback = NewObject("Feedback", ui);
		feedback.AddComponent<StomtActivator>();
		AddChild<Stomt.StomtPopup>(feedback, "StomtPopup");
	}

	/// <summary>A cutscene of one line that the player thinks to themself.</summary>
	static void Monologue(AnimationSequencePlayer player, string text)
	{
		// The line has no answer1. Answers 2 to 4 share one NoAnswer object, and isMonologue is
		// set with "@" as the talker name.
		var line = new DialogSequence();
		line.preWait = 0.5f;
		line.isMonologue = true;
		line.talkerName = "@";
		line.Text = text;
		// One DialogAnswer instance fills all three fields, so a change to one of them shows in
		// the others.
		line.answer2 = line.answer3 = line.answer4 = new DialogAnswer { type = DialogType.NoAnswer };
		player.Sequences.Add(line);
	}

	/// <summary>
	/// Used by both MainScene and BattleScene. TutorialParent is a new root object rather than a
	/// child of g, while the four prefabs sit under an inactive TutorialPrefabs child of g.
	/// </summary>
	static void Tutorials(GameObject g)
	{
		var t = g.AddComponent<TutorialManager>();
		t.TutorialParent = NewObject("Tutorials");
		Unset(t, "activeTutorial");
		var prefabs = NewObject("TutorialPrefabs", g, false);
		t.PotionTutorialPrefab = Tutorial(prefabs, "PotionTutorialPrefab", "Drag healing potions into your potion slots, then drink them in a fight.");
		t.ComboTutorialPrefab = Tutorial(prefabs, "ComboTutorialPrefab", "A combo turn: queue several acts, then tap Go to perform them all.");
		t.BetaTutorialPrefab = Tutorial(prefabs, "BetaTutorialPrefab", "This is where the beta ends. Thank you for playing!");
		t.BattleTutorialPrefab = Tutorial(prefabs, "BattleTutorialPrefab", "Tap a weapon to strike. Every act costs stamina, and the enemy strikes back.");
	}

	static GameObject Tutorial(GameObject parent, string name, string text)
	{
		// Each prefab is a sprite holding its text label and a close button with
		// CloseTutorialButton on it.
		var g = AddChild<UISprite>(parent, name).gameObject;
		AddLabel(g, "TutorialText").text = text;
		AddButton(g, "CloseTutorialButton").gameObject.AddComponent<CloseTutorialButton>();
		return g;
	}

	/// <summary>
	/// The HUD: interact, vampire menu, map, menu, level-up and brew buttons, the joystick with its
	/// sprite and thumb, HP and coin labels, and the overlay widgets. The vampire menu, map, menu
	/// and level-up buttons call Hud methods by name through their onClick lists.
	/// </summary>
	static Hud Hud(GameObject ui)
	{
		var g = NewObject("Hud", ui);
		var h = g.AddComponent<Hud>();
		h.interactButton = AddButton(g, "InteractButton").gameObject;
		h.interactButton.AddComponent<AreaInteractableFakeButton>();
		var vampire = AddButton(g, "VampireMenu");
		AddHandler(vampire.onClick, h, "ShowVampireView");
		h.VampireMenu = vampire.gameObject;
		h.bottomMeny = NewObject("BottomMenu", g);
		AddHandler(AddButton(h.bottomMeny, "MapButton").onClick, h, "ShowMap");
		AddHandler(AddButton(h.bottomMeny, "MenuButton").onClick, h, "ShowMenuView");
		var levelUp = AddButton(g, "LevelUpButton");
		AddHandler(levelUp.onClick, h, "GoToLevelupView");
		h.levelUpButton = levelUp.gameObject;
		h.joystick = NewObject("Joystick", g);
		var stick = h.joystick.AddComponent<UIJoyStick>();
		stick.joyStickSprite = h.joystick.AddComponent<UISprite>();
		stick.thumb = NewObject("Thumb", h.joystick).transform;
		h.toManyItems = NewObject("TooManyItems", g);
		h.crafting = AddButton(g, "BrewButton").gameObject;
		h.crafting.AddComponent<BrewToggleButton>();
		h.hp = NewObject("HP", g);
		h.hpLabel = AddLabel(h.hp, "HPLabel");
		h.coin = NewObject("Coin", g);
		h.coinAmount = AddLabel(h.coin, "CoinAmount");
		h.UnlockedBite = AddChild<UISprite>(g, "UnlockedBite").gameObject;
		h.overLayText = AddLabel(g, "OverlayText");
		// Program.Screen prints only non-empty texts, so this label prints nothing until the game
		// writes to it.
		h.overLayText.text = "";
		h.overlayTransform = NewObject("OverlayAnchor", g).transform;
		h.vampireLabel = AddLabel(g, "VampireLabel");
		return h;
	}

	/// <summary>
	/// The main message label also carries HudMessageButton. The Gold and Xp sprites start
	/// inactive, each with its own label.
	/// </summary>
	static void Messages(GameObject ui)
	{
		var q = NewObject("HUDMessageQueue", ui).AddComponent<HUDMessageQueue>();
		q.label = AddLabel(q.gameObject, "MessageLabel");
		q.label.gameObject.AddComponent<HudMessageButton>();
		q.GoldLabel = AddLabel(AddChild<UISprite>(q.gameObject, "Gold", false).gameObject, "GoldLabel");
		q.XpLabel = AddLabel(AddChild<UISprite>(q.gameObject, "Xp", false).gameObject, "XpLabel");
	}

	/// <summary>
	/// The brewing UI. craftingParent sits 300 units up and also fills the crafting field, and
	/// CraftingManager's activeCraftingObject is cleared on wake.
	/// </summary>
	static void Crafting(GameObject ui)
	{
		var g = NewObject("Crafting", ui);
		var c = g.AddComponent<CraftingManager>();
		Unset(c, "activeCraftingObject");
		c.craftingParent = NewObject("CraftingParent", g, true, null, 0, 300);
		c.crafting = c.craftingParent;
		// Three slots with craftButtonId 0 to 2 at local y 0, -100 and -200. Each holds a
		// TimeLabel, PickUp and DrinkNow buttons under DoneButtons, and a Sprite texture, and each
		// is added to craftingObjects.
		for (int i = 0; i < 3; i++)
		{
			var slot = AddChild<CraftButton>(c.craftingParent, "BrewSlot" + (i + 1));
			slot.craftButtonId = i;
			slot.gameObject.transform.localPosition = new Vector3(0, -100 * i, 0);
			AddLabel(slot.gameObject, "TimeLabel");
			var done = NewObject("DoneButtons", slot.gameObject);
			AddButton(done, "PickUp");
			AddButton(done, "DrinkNow");
			AddChild<UITexture>(slot.gameObject, "Sprite");
			c.craftingObjects.Add(slot.gameObject);
		}
		// The third slot, index 2, is the one marked as unlockable.
		c.UnlockableCraftingObject = c.craftingObjects[2];
		// Each pair is {itemId, secondsToCraft}, so the first pair makes a button named "Recipe33"
		// with a 60-second craft.
		var recipes = new[] { new[] { 33, 60 }, new[] { 118, 300 }, new[] { 119, 900 } };
		foreach (var r in recipes)
		{
			var b = AddButton(c.craftingParent, "Recipe" + r[0]);
			var rb = b.gameObject.AddComponent<ChooseRecepitButton>();
			rb.itemId = r[0];
			rb.secondsToCraft = r[1];
			AddLabel(b.gameObject, "time");
			c.craftingRecepies.Add(b.gameObject);
		}
		c.potionTexture = AddChild<UITexture>(g, "PotionTexture");
		c.exlamationSprite = AddChild<UISprite>(g, "Exclamation");
		c.notAvaibleLabel = AddLabel(g, "NotAvailableLabel");
		// The prefab's parent "Prefabs" starts inactive, so the Potion texture stays hidden.
		c.craftPrefab = AddChild<UITexture>(NewObject("Prefabs", g, false), "Potion").gameObject;
	}

	/// <summary>
	/// The chat window. Its inner panel, conditions and new-message notice start inactive, and the
	/// message table sits inside the scroll view.
	/// </summary>
	static void Chat(GameObject ui)
	{
		var g = NewObject("Chat", ui);
		var c = g.AddComponent<ChatManager>();
		var inner = NewObject("ChatInner", g, false);
		c.chatConditions = NewObject("ChatConditions", g, false);
		c.newMessagesNotif = NewObject("NewMessages", g, false);
		c.playerMPName = AddLabel(inner, "MPName");
		c.chatInput = AddChild<UIInput>(inner, "ChatInput");
		c.chatInputLabel = AddLabel(c.chatInput.gameObject, "Label");
		c.scrollView = AddChild<UIScrollView>(inner, "ScrollView");
		c.chatMessagesTable = AddChild<UITable>(c.scrollView.gameObject, "Messages");
		c.scrollBar = AddChild<UIScrollBar>(inner, "ScrollBar");
		// The change-name window lives under its own "ChangeName" object, and its inner NameWindow
		// starts inactive with a scale tween.
		var n = c.changeNameUI = NewObject("ChangeName", g).AddComponent<ChangeNameUI>();
		n.innerWindow = NewObject("NameWindow", n.gameObject, false);
		n.windowTween = n.innerWindow.AddComponent<TweenScale>();
		// nameInput is given the UILabel named "Label" under the MPNameInput UIInput, not the
		// UIInput itself.
		n.nameInput = AddLabel(AddChild<UIInput>(n.innerWindow, "MPNameInput").gameObject, "Label");
		n.windowTitle = AddLabel(n.innerWindow, "Title");
		n.windowMessage = AddLabel(n.innerWindow, "Message");
		n.windowMessageTween = n.windowMessage.gameObject.AddComponent<TweenAlpha>();
		// The chat row prefab sits under an inactive Prefabs object of its own, separate from the
		// Views prefabs.
		var row = AddChild<ChatEntryRow>(NewObject("Prefabs", g, false), "ChatEntryRow");
		c.ChatEntryRowPrefab = row.gameObject;
	}

	/// <summary>
	/// Every view root (Shop, Dialog, Map, Vampire, Victory, CompareItems, ConfirmPopUp, Menu)
	/// starts inactive under one ViewManager, and the views share one inactive Prefabs object.
	/// </summary>
	static void Views(GameObject ui, CharacterAppearanceController rig)
	{
		var g = NewObject("Views", ui);
		var vm = g.AddComponent<ViewManager>();
		var prefabs = NewObject("Prefabs", g, false);

		var shop = NewObject("Shop", g, false);
		var sv = vm.shopView = shop.AddComponent<ShopView>();
		sv.scrollview = AddChild<UIScrollView>(shop, "ScrollView");
		sv.grid = AddChild<UIGrid>(sv.scrollview.gameObject, "Grid");
		// The shop item prefab carries cost and name labels and a PicObject texture; the grid in
		// the scroll view holds its copies.
		var shopItem = NewObject("ShopItem", prefabs);
		shopItem.AddComponent<StoreButton>();
		AddLabel(shopItem, "CostLabel");
		AddLabel(shopItem, "Name");
		AddChild<UITexture>(shopItem, "PicObject");
		sv.shopItemPrefab = shopItem;
		sv.BuyButton = AddButton(shop, "BuyButton").gameObject;
		sv.SellButton = AddButton(shop, "SellButton").gameObject;
		sv.CloseButton = AddButton(shop, "CloseButton").gameObject;
		sv.SellCategoryButton = AddButton(shop, "SellCategory").gameObject;
		sv.BuyCategoryButton = AddButton(shop, "BuyCategory").gameObject;
		sv.ActiveItem = NewObject("ActiveItem", shop);
		AddLabel(sv.ActiveItem, "Info");
		AddChild<UITexture>(AddLabel(sv.ActiveItem, "Name").gameObject, "PicObject");
		sv.coinLabel = AddLabel(shop, "CoinLabel");
		sv.dpsLabel = AddLabel(shop, "DpsLabel");
		sv.costLabel = NewObject("Cost", shop);
		sv.buyLabel = AddLabel(sv.costLabel, "BuyLabel");
		sv.sellLabel = AddLabel(sv.costLabel, "SellLabel");
		sv.weaponFilter = AddButton(shop, "WeaponFilter");
		sv.armorFilter = AddButton(shop, "ArmorFilter");
		sv.potionFilter = AddButton(shop, "PotionFilter");
		sv.jewleryFilter = AddButton(shop, "JewelryFilter");
		sv.weight = AddLabel(NewObject("Weight", shop), "WeightLabel");
		sv.itemRarity = AddLabel(shop, "Rarity");
		sv.compareButton = AddButton(shop, "CompareButton");

		var dialog = NewObject("Dialog", g, false);
		vm.dialogView = dialog.AddComponent<DialogView>();
		dialog.AddComponent<UIWidget>();
		var text = NewObject("questText", dialog);
		text.AddComponent<UILabel>();
		// The dialog's questText calls DialogView.TypeWriterFinsihed when its TypewriterEffect
		// finishes.
		AddHandler(text.AddComponent<TypewriterEffect>().onFinished, vm.dialogView, "TypeWriterFinsihed");
		// Buttons Option1 to Option4 get DialogButton Ids 0 to 3, so the Id is one less than the
		// number in the name.
		for (int i = 1; i <= 4; i++)
		{
			AddButton(dialog, "Option" + i).gameObject.AddComponent<DialogButton>().Id = i - 1;
		}
		AddLabel(NewObject("Sprite", dialog), "Name");
		AddHandler(AddButton(dialog, "CloseButton").onClick, vm.dialogView, "Close");
		AddHandler(AddButton(dialog, "NextButton").onClick, vm.dialogView, "ShowNext");

		var map = NewObject("Map", g, false);
		var mv = vm.mapView = map.AddComponent<MapView>();
		mv.zoomCamera = AddChild<Camera>(map, "MapCamera");
		mv.scrollView = AddChild<UIScrollView>(map, "ScrollView");
		// The UIPanel is added to the scroll view's own object, so the scroll panel and the scroll
		// view share one GameObject.
		mv.scrollpanel = mv.scrollView.gameObject.AddComponent<UIPanel>();
		mv.locations = NewObject("Locations", mv.scrollView.gameObject);
		// The map shows the world at MapScale map units to a world unit, and pans the other way.
		mv.offsetX = mv.offsetY = MapScale;
		mv.offsetXPanning = mv.offsetYPanning = -MapScale;
		foreach (var id in new[] { WorldPartId.Vampire, WorldPartId.Avan })
		{
			// Avan's map location is placed at Part * MapScale = 300 on both axes, which matches
			// AvanLimits at (150, 150) in the world; the Vampire location stays at 0.
			float at = id == WorldPartId.Avan ? Part * MapScale : 0;
			var loc = AddChild<Location>(mv.locations, id.ToString());
			loc.transform.localPosition = new Vector3(at, at, 0);
			loc.worldPartId = id;
			// Each location starts with "notvisited" active and "visited" inactive.
			NewObject("notvisited", loc.gameObject);
			NewObject("visited", loc.gameObject, false);
		}
		mv.character = NewObject("CharacterMarker", mv.scrollView.gameObject);
		AddButton(map, "MapClose").gameObject.AddComponent<GUICloseButton>();

		// The vampire and victory views are built into the same Views object and shared Prefabs.
		Vampire(vm, g, prefabs, rig);
		Victory(vm, g, prefabs);

		var compare = NewObject("CompareItems", g, false);
		var cv = vm.compareItemView = compare.AddComponent<CompareItemsView>();
		cv.popUpLeft = NewObject("PopUpLeft", compare);
		cv.popUpRight = NewObject("PopUpRight", compare);
		cv.drinkButton = AddButton(compare, "DrinkButton").gameObject;
		cv.compareLeft = AddButton(compare, "CompareLeft");
		cv.compareRight = AddButton(compare, "CompareRight");
		cv.picObject = AddChild<UITexture>(cv.popUpLeft, "PicObject").transform;
		cv.picObjectCompare = AddChild<UITexture>(cv.popUpRight, "PicObject").transform;

		// Confirm and Ok both call PressYes, and Decline calls PressNo.
		var confirm = NewObject("ConfirmPopUp", g, false);
		var pv = vm.confirmPopUpView = confirm.AddComponent<ConfirmPopUpView>();
		pv.label = AddLabel(confirm, "Label");
		pv.ConfirmButton = AddButton(confirm, "ConfirmButton");
		pv.DeclineButton = AddButton(confirm, "DeclineButton");
		pv.OkButton = AddButton(confirm, "OkButton");
		AddHandler(pv.ConfirmButton.onClick, pv, "PressYes");
		AddHandler(pv.OkButton.onClick, pv, "PressYes");
		AddHandler(pv.DeclineButton.onClick, pv, "PressNo");

		// The settings menu's four toggles each call their own MenuView method through onChange.
		var menu = NewObject("Menu", g, false);
		var mn = vm.menuView = menu.AddComponent<MenuView>();
		mn.FxToogle = AddChild<UIToggle>(menu, "FxToggle");
		mn.MusicToggle = AddChild<UIToggle>(menu, "MusicToggle");
		mn.ChatGlobalToggle = AddChild<UIToggle>(menu, "ChatGlobalToggle");
		mn.ChatMentionToggle = AddChild<UIToggle>(menu, "ChatMentionToggle");
		AddHandler(mn.FxToogle.onChange, mn, "ToogleFx");
		AddHandler(mn.MusicToggle.onChange, mn, "ToogleMusic");
		AddHandler(mn.ChatGlobalToggle.onChange, mn, "ToogleChatGlobalNotifs");
		AddHandler(mn.ChatMentionToggle.onChange, mn, "ToogleChatMentionNotifs");
		mn.AdminButton = AddButton(menu, "AdminButton").gameObject;
	}

	/// <summary>
	/// The vampire menu: five tab buttons, with handlers wired only on the character and quests
	/// tabs. It holds an inventory, character, quest, skill and ability part, each one inactive.
	/// </summary>
	static void Vampire(ViewManager vm, GameObject views, GameObject prefabs, CharacterAppearanceController rig)
	{
		var g = NewObject("Vampire", views, false);
		var v = vm.vampireView = g.AddComponent<VampireView>();
		v.characterAppearanceController = rig;
		v.menyButtons = NewObject("MenuButtons", g);
		v.inventory = AddButton(v.menyButtons, "InventoryTab");
		v.character = AddButton(v.menyButtons, "CharacterTab");
		AddHandler(v.character.onClick, v, "ClickCharacter");
		v.bloodlines = AddButton(v.menyButtons, "SkillsTab");
		v.abilites = AddButton(v.menyButtons, "AbilitiesTab");
		v.quests = AddButton(v.menyButtons, "QuestsTab");
		AddHandler(v.quests.onClick, v, "ClickQuest");
		v.closeButton = AddButton(g, "CloseButton").gameObject;
		v.overFlowSlots = NewObject("OverflowSlots", g, false);

		// The GUIItem prefab gets a 3D BoxCollider and a PicObject texture, and its "original"
		// field is cleared on wake.
		var inv = v.inventoryPartView = AddChild<InventoryPartView>(g, "Inventory", false);
		var item = NewObject("GUIItem", prefabs);
		Unset(item.AddComponent<GUIItem>(), "original");
		item.AddComponent<BoxCollider>();
		AddChild<UITexture>(item, "PicObject");
		inv.guiItemPrefab = item;
		inv.itemGrid = NewObject("ItemGrid", inv.gameObject);
		// Backpack1 to Backpack20 and Overflow1 to Overflow10 accept any item type
		// (PrimaryType.None). They are not added to resetAbleSlots.
		for (int i = 1; i <= 20; i++)
		{
			Surface(inv.itemGrid, "Backpack" + i, PrimaryType.None, ItemSlotType.None);
		}
		inv.overFlowGrid = NewObject("OverflowGrid", v.overFlowSlots);
		for (int i = 1; i <= 10; i++)
		{
			Surface(inv.overFlowGrid, "Overflow" + i, PrimaryType.None, ItemSlotType.None);
		}
		var equip = NewObject("Equipment", inv.gameObject);
		// Each equip area gets an "Equip"+name sprite with a name+"Slot" surface, and that surface
		// goes into resetAbleSlots. The field keeps the sprite, not the surface.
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
		// The Delete surface sits under the inactive OverflowSlots object and is the only
		// non-equipment entry in resetAbleSlots.
		inv.resetAbleSlots.Add(Surface(v.overFlowSlots, "Delete", PrimaryType.None, ItemSlotType.Delete));
		inv.potionlock = AddChild<UISprite>(equip, "PotionLock");
		inv.characterStatsLabel = AddLabel(inv.gameObject, "StatsLabel");
		inv.selectedSprite = AddChild<UISprite>(inv.gameObject, "Selected");
		inv.healthLabel = AddLabel(inv.gameObject, "HealthLabel");
		inv.healthBar = AddChild<UISlider>(inv.gameObject, "HealthBar");
		inv.weightPeneltyLabel = AddLabel(inv.gameObject, "WeightPenalty");
		inv.weightSprite = AddChild<UISprite>(inv.gameObject, "WeightSprite");
		inv.weightLabel = AddLabel(inv.gameObject, "WeightLabel");

		var ch = v.characterPartView = AddChild<CharacterPartView>(g, "Character", false);
		ch.achivments = NewObject("Achievements", ch.gameObject);
		// Achievements 1 to 3 start with "Locked" active and "Unlocked" inactive.
		for (int i = 1; i <= 3; i++)
		{
			var a = AddChild<AchivementButton>(ch.achivments, "Achievement" + i);
			a.id = i;
			NewObject("Locked", a.gameObject);
			NewObject("Unlocked", a.gameObject, false);
		}

		// QuestPartView's activeQuestButton is cleared on wake. The QuestRow prefab holds a title,
		// a QuestButton and an inactive "Things" child.
		var q = v.questPartView = AddChild<QuestPartView>(g, "Quests", false);
		Unset(q, "activeQuestButton");
		q.questGrid = AddChild<UIGrid>(q.gameObject, "QuestGrid");
		var qp = NewObject("QuestRow", prefabs);
		AddLabel(qp, "Title");
		var qb = AddButton(qp, "Button").gameObject;
		qb.AddComponent<QuestButton>();
		NewObject("Things", qp, false);
		q.questPrefab = qp;
		q.activeButton = AddButton(q.gameObject, "ActiveButton");
		AddHandler(q.activeButton.onClick, q, "PressActivate");
		q.doneButton = AddButton(q.gameObject, "DoneButton");
		AddHandler(q.doneButton.onClick, q, "PressDone");

		var s = v.skillPartView = AddChild<SkillPartView>(g, "Skills", false);
		// Each tree is built from skillTrees by category, and each category button is named after
		// its tree's category.
		s.SkillTreeAnger = SkillTree(s.gameObject, "AngerTree", SkillCategory.Anger);
		s.SkillTreeVitality = SkillTree(s.gameObject, "VitalityTree", SkillCategory.Vitality);
		s.SkillTreeDeciet = SkillTree(s.gameObject, "DeceitTree", SkillCategory.Deceit);
		s.weaponCategoryButton = AddButton(s.gameObject, "AngerButton");
		s.darknessCategoryButton = AddButton(s.gameObject, "VitalityButton");
		s.bloodCategoryButton = AddButton(s.gameObject, "DeceitButton");
		s.upgradeButton = AddButton(s.gameObject, "UpgradeSkillButton");
		AddHandler(s.upgradeButton.onClick, s, "UpgradeSkill");
		s.pointsDataSkills = NewObject("SkillPoints", s.gameObject);
		AddLabel(s.pointsDataSkills, "Label");

		var ab = v.abilityPartView = AddChild<AbilityPartView>(g, "Abilities", false);
		// Each ability tree object gets one button per id, in the order given.
		ab.InstinctButtonsButtons = AbilityTree(ab.gameObject, "InstinctTree", AbilityId.Prepare, AbilityId.Fracture, AbilityId.Sharpen, AbilityId.Bite);
		ab.InspireButtonsButtons = AbilityTree(ab.gameObject, "InspireTree", AbilityId.Backstab, AbilityId.Sacrifice, AbilityId.Terrify, AbilityId.Conjure, AbilityId.BatSwarm);
		ab.MightButton = AbilityTree(ab.gameObject, "MightTree", AbilityId.Revitalize, AbilityId.Clarity, AbilityId.Vigour, AbilityId.Daemon, AbilityId.Greed, AbilityId.Chaos);
		ab.instinctCategoryButton = AddButton(ab.gameObject, "InstinctButton");
		ab.influenceCategoryButton = AddButton(ab.gameObject, "InspireButton");
		ab.mightCategoryButton = AddButton(ab.gameObject, "MightButton");
		ab.upgradeButton = AddButton(ab.gameObject, "UpgradeAbilityButton");
		AddHandler(ab.upgradeButton.onClick, ab, "UpgradeAbility");
		ab.pointsDataAbility = NewObject("AbilityPoints", ab.gameObject);
		AddLabel(ab.pointsDataAbility, "Label");
	}

	static DragAndDropSurface Surface(GameObject parent, string name, PrimaryType type, ItemSlotType slot)
	{
		// The sprite object also carries the DragAndDropSurface and a 3D BoxCollider, and the
		// surface's itemInSlot field is cleared on wake.
		var d = AddChild<UISprite>(parent, name).gameObject.AddComponent<DragAndDropSurface>();
		d.itemSurfaceType = type;
		d.itemSlotType = slot;
		d.gameObject.AddComponent<BoxCollider>();
		Unset(d, "itemInSlot");
		return d;
	}

	static UISprite Equip(InventoryPartView inv, GameObject parent, string name, PrimaryType type, ItemSlotType slot)
	{
		// Returns the "Equip"+name sprite. The surface inside it is reachable only through
		// resetAbleSlots.
		var area = AddChild<UISprite>(parent, "Equip" + name);
		inv.resetAbleSlots.Add(Surface(area.gameObject, name + "Slot", type, slot));
		return area;
	}

	/// <summary>
	/// SkillTree reads these lists by category, so a category missing here throws
	/// KeyNotFoundException. Button order follows the array order.
	/// </summary>
	static readonly Dictionary<SkillCategory, SkillId[]> skillTrees = new Dictionary<SkillCategory, SkillId[]>
	{
		{ SkillCategory.Anger, new[] { SkillId.HardHitter, SkillId.PreciseHitter, SkillId.HardPreciseHitter, SkillId.StunningStrike, SkillId.BluntExpert, SkillId.SlashExpert, SkillId.PiercingExpert, SkillId.HarderHitter, SkillId.Berserker } },
		{ SkillCategory.Vitality, new[] { SkillId.LesserHealth, SkillId.MinorHealth, SkillId.MajorHealth, SkillId.GreaterHelath, SkillId.RefreshingCombo, SkillId.HealthyCombo, SkillId.ExtraCombo, SkillId.MaxFocus, SkillId.FocusRegen, SkillId.FocusedMind, SkillId.VampiricTouch } },
		{ SkillCategory.Deceit, new[] { SkillId.LesserDodge, SkillId.RefreshingDodge, SkillId.GreaterDodge, SkillId.DodgingDeath, SkillId.GoldFever, SkillId.ExperienceFever, SkillId.StrongBack, SkillId.ExtraPocket, SkillId.Backpacker } },
	};

	static GameObject SkillTree(GameObject parent, string name, SkillCategory category)
	{
		// The tree starts inactive and holds "Buttons" and an empty "Lines" child.
		var t = NewObject(name, parent, false);
		var buttons = NewObject("Buttons", t);
		NewObject("Lines", t);
		foreach (var id in skillTrees[category])
		{
			// The button is named after the enum value and its sprite is the lower-case form:
			// SkillId.HardHitter gives the button "HardHitter" and the sprite "hardhitter".
			var b = AddButton(buttons, id.ToString());
			b.normalSprite = id.ToString().ToLowerInvariant();
			b.gameObject.AddComponent<SkillButton>().skillId = id;
			AddLabel(b.gameObject, "SkillRank");
			AddLabel(b.gameObject, "LevelReq");
		}
		return t;
	}

	/// <summary>
	/// Each ability button holds Name, ReqLevel and Points labels plus Lock, TextureUnlocked and
	/// TextureLocked children, all active.
	/// </summary>
	static GameObject AbilityTree(GameObject parent, string name, params AbilityId[] ids)
	{
		var t = NewObject(name, parent, false);
		foreach (var id in ids)
		{
			var b = AddButton(t, id.ToString());
			b.gameObject.AddComponent<AbilityButton>().AbilityId = id;
			AddLabel(b.gameObject, "Name");
			AddLabel(b.gameObject, "ReqLevel");
			AddLabel(b.gameObject, "Points");
			NewObject("Lock", b.gameObject);
			NewObject("TextureUnlocked", b.gameObject);
			NewObject("TextureLocked", b.gameObject);
		}
		return t;
	}

	/// <summary>
	/// The coin prefab goes into the shared Prefabs object. Item slots 1 to 3 come from LootItem,
	/// and the close and speed-up buttons are left without handlers.
	/// </summary>
	static void Victory(ViewManager vm, GameObject views, GameObject prefabs)
	{
		var g = NewObject("Victory", views, false);
		var v = vm.victoryView = g.AddComponent<VictoryView>();
		v.coinPrefab = AddChild<CoinMovement>(prefabs, "Coin").gameObject;
		v.coinHolder = NewObject("CoinHolder", g);
		v.NoLootLabel = NewObject("NoLootLabel", g);
		v.darkScreen = AddChild<UISprite>(g, "DarkScreen");
		v.xpBar = AddChild<UISlider>(g, "XpBar");
		v.coin = AddChild<UISprite>(g, "CoinSprite");
		v.coinTotal = AddChild<UISprite>(g, "CoinTotal");
		v.newAbilitySprite = AddChild<UISprite>(g, "NewAbilitySprite");
		v.newAbility = NewObject("NewAbility", g);
		v.item1 = LootItem(g, "1");
		v.item2 = LootItem(g, "2");
		v.item3 = LootItem(g, "3");
		v.CloseButton = AddButton(g, "CloseButton").gameObject;
		v.SpeedUpButton = AddButton(g, "SpeedUpButton").gameObject;
	}

	static GameObject LootItem(GameObject parent, string name)
	{
		// Each loot slot has a ViewButton holding a PicObject texture, a plain Button and a Label.
		var g = NewObject(name, parent);
		AddChild<UITexture>(AddButton(g, "ViewButton").gameObject, "PicObject");
		AddButton(g, "Button");
		AddLabel(g, "Label");
		return g;
	}

	/// <summary>
	/// The battle scene has no backend. The player stands at PlayerStart (-4, 0) facing the enemy
	/// anchors at x 1, 4 and 5.
	/// </summary>
	static void BattleScene()
	{
		Common(false);
		MainCamera().gameObject.AddComponent<CameraShake>();
		var scripts = NewObject("WorldScripts");
		var bc = scripts.AddComponent<BattleController>();
		bc.oteManager = scripts.AddComponent<OverTurnsEffectManager>();
		bc.owaeManager = scripts.AddComponent<OverWeaponActionsEffectManager>();
		Tutorials(scripts);
		bc.follow2DEnemy = NewObject("EnemyCamera").AddComponent<Follow2D>();
		bc.enemyContainerTransform = NewObject("Enemies").transform;
		bc.cheatMenu = NewObject("CheatMenu", null, false);
		bc.itemsMenu = NewObject("ItemsMenu", null, false);

		var anchors = NewObject("Anchors").AddComponent<AnchorManager>();
		anchors.playerStartPosition = NewObject("PlayerStart", anchors.gameObject, true, null, -4, 0).transform;
		anchors.playerFrontPosition = NewObject("PlayerFront", anchors.gameObject, true, null, -1, 0).transform;
		anchors.enemyStartPosition = NewObject("EnemyStart", anchors.gameObject, true, null, 4, 0).transform;
		anchors.enemyFrontPosition = NewObject("EnemyFront", anchors.gameObject, true, null, 1, 0).transform;
		anchors.enemyBackPosition = NewObject("EnemyBack", anchors.gameObject, true, null, 5, 0).transform;
		NewObject("FXManager").AddComponent<FXManager>();
		NewObject("InBattleText").AddComponent<InBattleText>();
		NewObject("BattleBackground").AddComponent<BattleBackgroundManager>();

		var ui = NewObject("UI Root");
		var gui = bc.gui = NewObject("BattleGui", ui).AddComponent<BattleGui>();
		var g = gui.gameObject;
		gui.bleedMeterGameObject = NewObject("BleedMeter", g, false);
		gui.bleedFilling = AddChild<UISprite>(gui.bleedMeterGameObject, "Filling");
		gui.poisonMeterGameObject = NewObject("PoisonMeter", g, false);
		gui.poisonFilling = AddChild<UISprite>(gui.poisonMeterGameObject, "Filling");
		gui.battleActsTable = AddChild<UIGrid>(g, "ActQueue");
		// The queued-act button prefab sits under an inactive Prefabs object in the battle GUI.
		gui.BattleActButtonPrefab = AddButton(NewObject("Prefabs", g, false), "QueuedAct").gameObject;
		gui.playerHealthSlider = Bar(g, "PlayerHealth");
		gui.opponentHealthSlider = Bar(g, "OpponentHealth");
		gui.playerHealthSliderLabel = AddLabel(g, "PlayerHealthLabel");
		gui.opponentHealthSliderLabel = AddLabel(g, "OpponentHealthLabel");
		gui.playerNameLabel = AddLabel(g, "PlayerName");
		gui.opponentNameLabel = AddLabel(g, "OpponentName");
		gui.playerFocusLabel = AddLabel(g, "FocusLabel");
		gui.playerStaminaLabel = AddLabel(g, "StaminaLabel");
		gui.playerFocusSlider = Bar(g, "Focus");
		gui.playerStaminaSlider = Bar(g, "Stamina");
		gui.playerStaminaPreviewSlider = Bar(g, "StaminaPreview");
		gui.playerFocusPreviewSlider = Bar(g, "FocusPreview");
		// Both turn labels start inactive. The combo label goes with the act queue in
		// queueTurnItems, and the direct label alone makes up directTurnItems.
		var comboTurnLabel = AddLabel(g, "ComboTurnLabel", false);
		comboTurnLabel.text = "Combo Turn";
		var directTurnLabel = AddLabel(g, "DirectTurnLabel", false);
		directTurnLabel.text = "Direct Turn";
		gui.queueTurnItems = new[] { gui.battleActsTable.gameObject, comboTurnLabel.gameObject };
		gui.directTurnItems = new[] { directTurnLabel.gameObject };
		gui.actButtons = NewObject("ActButtons", g);
		gui.goSkipButton = AddButton(gui.actButtons, "GoSkipButton");
		// This is read right after AddButton, while the button's only UILabel is its "Label"
		// child.
		gui.goSkipButtonLabel = gui.goSkipButton.GetComponentInChildren<UILabel>();
		// Go/Skip calls BattleController.PlayerActQueue, not a BattleGui method.
		AddHandler(gui.goSkipButton.onClick, bc, "PlayerActQueue");
		gui.weaponActionsMenu = NewObject("WeaponActions", gui.actButtons);
		gui.weaponButton = AddButton(gui.actButtons, "WeaponTab");
		var abilityTab = AddButton(gui.actButtons, "AbilityTab");
		var abilities = NewObject("AbilityActs", gui.actButtons, false);
		// Each ability act type is added as a component to a button named after the type, inside
		// the inactive AbilityActs container, with a "Cost" label.
		foreach (var a in new[] { typeof(Prepare), typeof(Fracture), typeof(Sharpen), typeof(Bite), typeof(Backstab), typeof(Sacrifice), typeof(Terrify), typeof(BatSwarm) })
		{
			var b = AddButton(abilities, a.Name);
			b.gameObject.AddComponent(a);
			AddLabel(b.gameObject, "Cost");
		}
		// Each tab is paired with the container it opens and its own caption label.
		gui.skillsbuttons = new[]
		{
			new SkillsButton { button = gui.weaponButton, childButtons = gui.weaponActionsMenu, label = gui.weaponButton.GetComponentInChildren<UILabel>() },
			new SkillsButton { button = abilityTab, childButtons = abilities, label = abilityTab.GetComponentInChildren<UILabel>() },
		};
		gui.comboLabelGameObject = AddLabel(g, "ComboLabel", false).gameObject;
		gui.bigMessageLabelGameObject = AddLabel(g, "BigMessageLabel", false).gameObject;
		// The battle settings reuse MenuView with only a music toggle wired.
		gui.Settings = NewObject("Settings", g, false);
		var mn = gui.Settings.AddComponent<MenuView>();
		mn.MusicToggle = AddChild<UIToggle>(gui.Settings, "MusicToggle");
		AddHandler(mn.MusicToggle.onChange, mn, "ToogleMusic");
		// Both hand GUIs are built under WeaponActions and are given the BattleController.
		gui.leftHandGUI = HandGui(gui.weaponActionsMenu, "LeftHand", HeldInHand.Left, bc);
		gui.rightHandGUI = HandGui(gui.weaponActionsMenu, "RightHand", HeldInHand.Right, bc);

		var player = NewObject("Player", null, true, null, -4, 0);
		var pc = bc.playerCharacter = player.AddComponent<PlayerController>();
		// In this scene the rig's parts sit on the player object itself, and the hand action
		// fields get the battle GUIs instead of being cleared as in the other scenes.
		var rig = Rig(player);
		player.AddComponent<Puppet2D_GlobalControl>();
		var anim = pc.characterAnimationController = player.AddComponent<CharacterAnimationController>();
		anim.battleController = bc;
		anim.playerTransform = player.transform;
		// The same two GUI objects are given both to the animation controller and to the rig.
		anim.leftHandCharacterActions = rig.leftHandCharacterActions = gui.leftHandGUI;
		anim.rightHandCharacterActions = rig.rightHandCharacterActions = gui.rightHandGUI;
		anim.characterHands = new[] { rig.leftHand, rig.rightHand };
		bc.playerSpine = NewObject("Spine", player).transform;
	}

	static UISlider Bar(GameObject parent, string name)
	{
		// A slider with one child sprite named "healthbar", whatever the bar shows.
		var s = AddChild<UISlider>(parent, name);
		AddChild<UISprite>(s.gameObject, "healthbar");
		return s;
	}

	static HandHeldGUIElements HandGui(GameObject parent, string name, HeldInHand hand, BattleController bc)
	{
		// One attack button and two action buttons, named for example "LeftHandAttack",
		// "LeftHandAction1" and "LeftHandAction2".
		var g = NewObject(name, parent);
		var h = g.AddComponent<HandHeldGUIElements>();
		h.inHand = hand;
		h.battleController = bc;
		h.attackButton = AddButton(g, name + "Attack");
		h.attackLabelDamage = AddLabel(h.attackButton.gameObject, "Damage");
		h.primarySprite = AddChild<UITexture>(h.attackButton.gameObject, "Primary");
		h.secondarySprite = AddChild<UITexture>(h.attackButton.gameObject, "Secondary");
		h.costLabel = AddLabel(h.attackButton.gameObject, "Cost");
		h.GUIElements = new HandHeldGUIElements.HandHeldGUIElement[2];
		for (int i = 0; i < 2; i++)
		{
			var b = AddButton(g, name + "Action" + (i + 1));
			// Initializer members are set in the order written, so handHeldActionNameLabel is read
			// before the Damage and Cost labels exist and finds the button's "Label" child.
			h.GUIElements[i] = new HandHeldGUIElements.HandHeldGUIElement
			{
				handHeldActionButton = b,
				handHeldActionNameLabel = b.GetComponentInChildren<UILabel>(),
				handHeldActionDamageLabel = AddLabel(b.gameObject, "Damage"),
				handHeldActionCostLabel = AddLabel(b.gameObject, "Cost"),
				handheldActionSprite = AddChild<UISprite>(b.gameObject, "Type"),
			};
		}
		return h;
	}

	static GameObject PartRoot(string name)
	{
		// "0.3" gives (0 * 150, 3 * 150) = (0, 450). A name without two integer parts throws from
		// int.Parse or from the index.
		var p = name.Split('.');
		return NewObject(name, null, true, "WorldPartRoot", int.Parse(p[0]) * Part, int.Parse(p[1]) * Part);
	}

	/// <summary>
	/// The Village part's interactables, placed in units around the part root at the origin.
	/// </summary>
	static void Village()
	{
		var root = PartRoot("0.0");
		var angmar = Area<TalkArea>(root, "Captain Angmar", WorldObjectId.CaptainAngmar, 0, 10);
		angmar.talkerName = "Captain Angmar";
		angmar.ShowQuestionMarkIfStartDialogIsPresent = true;
		angmar.defaultDialog.Add("Keep your eyes open, recruit.");
		// Answers are listed with their requirements. Which ones appear depends on the Thirst
		// quest state checked by DialogRequirement.
		angmar.dialogs.Add(new Dialog
		{
			text = "So you are the new recruit. Rats have been seen at the gate, show me what you can do.",
			answers = new List<DialogAnswer>
			{
				new DialogAnswer { buttonAnswer = "Reporting for duty", type = DialogType.TalkInteraction, requirement = new DialogRequirement { DisquActiveOrFinishedeQuest = QuestId.Thirst, DisquActiveOrFinishQuestPart = 105 } },
				new DialogAnswer { buttonAnswer = "Reporting back", type = DialogType.TalkInteraction, type2 = DialogType.Fight, enemy = EnemyEnum.WITCHMASTER_01, requirement = new DialogRequirement { RequiredActiveQuest = QuestId.Thirst, ReqActivePartId = 105 } },
				new DialogAnswer { buttonAnswer = "Let's fight", type = DialogType.Fight, enemy = EnemyEnum.STARTINGRAT },
				new DialogAnswer { buttonAnswer = "See wares", type = DialogType.EnterShop, answerToGet = "Take what you need, recruit." },
				new DialogAnswer { buttonAnswer = "Check my gear", type = DialogType.OpenInventory, answerToGet = "A recruit fights with a weapon in the right hand.", requirement = new DialogRequirement { RequiredActiveQuest = QuestId.Thirst, ReqActivePartId = 101 } },
			}
		});
		angmar.postFightDialog = new Dialog
		{
			text = "Not bad for a recruit. Now go and find Sava, he will tend to your wounds.",
			answers = new List<DialogAnswer> { new DialogAnswer { buttonAnswer = "Yes, captain", type = DialogType.TalkInteraction } }
		};
		// The store is a child of Angmar at his position, one unit square and untagged because its
		// tag is null.
		var store = Area<ShopArea>(angmar.gameObject, "Angmar's Store", WorldObjectId.CaptainAngmarStore, 0, 0, 1f, null);
		// 6 items over three types gives Stock 2 of each.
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
			answers = new List<DialogAnswer>
			{
				new DialogAnswer { buttonAnswer = "Heal", type = DialogType.Heal },
				new DialogAnswer { type = DialogType.TalkInteraction },
				new DialogAnswer { buttonAnswer = "Who are you?", type = DialogType.StartAnimation, stringdata = "SavaIntro" },
			}
		});
		var well = Area<TalkArea>(root, "Well", WorldObjectId.BecomeVampireWell, 12, -20);
		well.isMonologue = true;
		well.dialogs.Add(new Dialog
		{
			text = "The old village well.",
			requirement = new DialogRequirement { RequiredActiveQuest = QuestId.Thirst, ReqActivePartId = 110 },
			answers = new List<DialogAnswer> { new DialogAnswer { buttonAnswer = "Drink", type = DialogType.TalkInteraction, type2 = DialogType.StartAnimation, stringdata = "WakeUpVampireSeeBlood" } }
		});
		var body = Area<TalkArea>(root, "Body", WorldObjectId.FirstBloodBody, -20, -20);
		body.isMonologue = true;
		body.dialogs.Add(new Dialog
		{
			text = "A traveller lies dead in the grass. The scent of blood is overwhelming.",
			requirement = new DialogRequirement { RequiredActiveQuest = QuestId.Thirst, ReqActivePartId = 111 },
			answers = new List<DialogAnswer> { new DialogAnswer { buttonAnswer = "Drink", type = DialogType.TalkInteraction } }
		});
		// The fight areas list one monster each with chanceToFight 1. This one also needs Thirst
		// part 103 through its own requirment object.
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
		// Medallion 1 to 4 stand at x 30, 38, 46 and 54 on y 30. Each requirement's
		// DisqWorldInformation and its answer's AddWorldInformation use the same 6 + i value.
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
		// The grave's accept and decline answers carry the same BuryMedallion event id.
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
		// Amount uses integer division, so the remainder is dropped: 12 over six types gives 2
		// each, while 10 over three types would give 3 each for 9 in all.
		shop.maxItems = max;
		shop.refreshAmount = 2;
		shop.criterias = new ShopItemsAmountAndType[types.Length];
		for (int i = 0; i < types.Length; i++)
		{
			shop.criterias[i] = new ShopItemsAmountAndType { Amount = max / types.Length, TierMin = 0, TierMax = 10, PrimaryType = types[i], WeaponType = WeaponType.None };
		}
	}

	static void Forest()
	{
		// One dynamic fight area 120 units square, tagged DynamicInteractable, lists the rat with
		// chanceToFight 2 and the soldier with 1.
		var root = PartRoot("1.0");
		var forest = Area<DynamicFightArea>(root, "Forest", WorldObjectId.NoneImportant, 0, 0, 120f, "DynamicInteractable");
		forest.threshold = DynamicFightAreaMonsterPresence.Normal;
		forest.monsters.Add(new MonsterContainer { id = EnemyEnum.RAT_01, chanceToFight = 2 });
		forest.monsters.Add(new MonsterContainer { id = EnemyEnum.SOLDIER_01, chanceToFight = 1 });
	}

	static void Hills()
	{
		var root = PartRoot("0.1");
		var hidden = Area<HiddenPillarArea>(root, "Pillar of Might", WorldObjectId.Pillar1, 0, 0, 8f, "DynamicInteractable");
		hidden.pillarWorldEvent = WorldEventId.ShowPillar1;
		hidden.system = AddChild<ParticleSystem>(hidden.gameObject, "Smoke");
		hidden.system2 = AddChild<ParticleSystem>(hidden.gameObject, "Sparks");
		// The pillar is a PillarArea child of the hidden area, on the default CityInteractable
		// tag.
		hidden.pillar = Area<PillarArea>(hidden.gameObject, "Pillar", WorldObjectId.NoneImportant, 0, 0).gameObject;
		var walk = Area<WorldEventArea>(root, "Soil Walk", WorldObjectId.NoneImportant, 0, -40, 4f, "DynamicInteractable");
		walk.WorldEventIdToGet = WorldEventId.WalkedSoilWalk1;
		walk.WorldEventStatus = WorldEventStatus.Yes;
		// The walk area hides or shows itself by a quest requirement. The trail's hider watches
		// WalkedSoilWalk1, the same event the walk area sets, and applies to its Footprints child.
		var walkHider = walk.gameObject.AddComponent<WorldObjectHider>();
		walkHider.gameObjectToSet = walk.gameObject;
		walkHider.requirment = new DialogRequirement { RequiredActiveQuest = QuestId.WalkerOfSoil1 };
		var trail = NewObject("Soil Trail", root, true, null, 0, -30).AddComponent<WorldObjectHider>();
		trail.reqWorldEventId = WorldEventId.WalkedSoilWalk1;
		trail.gameObjectToSet = NewObject("Footprints", trail.gameObject);
		var stone = Area<TalkArea>(root, "Walker's Stone", WorldObjectId.NoneImportant, 0, -55);
		stone.isMonologue = true;
		stone.dialogs.Add(new Dialog
		{
			text = "Footprints of soil lead up the mountain, for whoever would walk them to the end.",
			answers = new List<DialogAnswer>
			{
				new DialogAnswer { buttonAnswer = "Walk the path", type = DialogType.StartQuest, questId = QuestId.WalkerOfSoil1, requirement = new DialogRequirement { DisquActiveOrFinishedeQuest = QuestId.WalkerOfSoil1 } },
				new DialogAnswer { type = DialogType.ExitDialog },
			}
		});
	}

	static void Road()
	{
		var root = PartRoot("1.1");
		// Lado's two dialogs are gated on the HuntersLunch quest: the offer by the
		// DisquActiveOrFinished fields, the hand-in by the quest being active.
		var hunter = Area<TalkArea>(root, "Hunter", WorldObjectId.HunterNeedingLunch, 0, 0);
		hunter.talkerName = "Lado";
		hunter.ShowQuestionMarkIfStartDialogIsPresent = true;
		hunter.defaultDialog.Add("Fine weather for a hunt.");
		hunter.dialogs.Add(new Dialog
		{
			text = "Three days in the woods and my lunch is long gone. Would you bring me something? A healing potion would do.",
			requirement = new DialogRequirement { DisquActiveOrFinishedeQuest = QuestId.HuntersLunch, DisquActiveOrFinishJump = 2 },
			answers = new List<DialogAnswer>
			{
				new DialogAnswer { type = DialogType.StartQuest, type2 = DialogType.OpenQuestLog, questId = QuestId.HuntersLunch, answerToGet = "Thank you, stranger. I will be here." },
				new DialogAnswer { type = DialogType.ExitDialog },
			}
		});
		hunter.dialogs.Add(new Dialog
		{
			text = "Did you bring my lunch?",
			requirement = new DialogRequirement { RequiredActiveQuest = QuestId.HuntersLunch },
			answers = new List<DialogAnswer>
			{
				new DialogAnswer { buttonAnswer = "Here it is", type = DialogType.RequireItem, type2 = DialogType.TalkInteraction, data = 33, data2 = 1, answerToGet = "You saved my hunt!" },
				new DialogAnswer { buttonAnswer = "Not yet", type = DialogType.ExitDialog },
			}
		});
		var seals = Area<FightArea>(root, "Seals of Gont", WorldObjectId.NoneImportant, 20, 0);
		seals.monsters.Add(new MonsterContainer { id = EnemyEnum.SPIRIT_4SEALS_1, chanceToFight = 1 });
	}

	// Developer scenes, opened by name as the editor opens them: the loot statistics, the gear test screen, the
	// screenshot camera over all world parts (with the frame time counter), the atlas tools over two world parts'
	// sprites, and the icon maker over the item prefabs that the catalogue's items name.
	public static readonly string[] Developer = { "Tests", "GearTest", "Screenshot", "Atlases", "IconMaker" };

	/// <summary>
	/// Loot statistics only need the UI, a backend, the catalogue and the Tests component.
	/// </summary>
	static void LootTests()
	{
		Common(true);
		NewObject("GameInitilizer").AddComponent<GameInitilizer>().asset = Resources.Load<TextAsset>(Catalogue);
		NewObject("Tests").AddComponent<Tests>();
	}

	/// <summary>
	/// GearTest's rig and animation controller share the Player object. The animation controller's
	/// battle and hand action fields are cleared on wake because this scene has no battle.
	/// </summary>
	static void GearTest()
	{
		Common(true);
		MainCamera();
		NewObject("GameInitilizer").AddComponent<GameInitilizer>().asset = Resources.Load<TextAsset>(Catalogue);
		var player = NewObject("Player");
		var rig = Rig(player);
		Unset(rig, "leftHandCharacterActions", "rightHandCharacterActions");
		var c = NewObject("GearTest").AddComponent<GearTestController>();
		c.characterAppearance = rig;
		c.characterAnimationController = player.AddComponent<CharacterAnimationController>();
		Unset(c.characterAnimationController, "battleController", "leftHandCharacterActions", "rightHandCharacterActions");
		c.leftHand = rig.leftHand;
		c.rightHand = rig.rightHand;
		// Male and Female share group 1 and Male starts on. The other toggles have no group, and
		// all but Weapons start on.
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
		// The toggle is a child of the target's own object, and its onChange calls the named
		// method on that target.
		var t = AddChild<UIToggle>(target.gameObject, name);
		t.startsActive = on;
		t.group = group;
		AddHandler(t.onChange, target, method);
		return t;
	}

	/// <summary>
	/// A bare camera with PNG recording, screenshot and frame counter components, plus a
	/// SceneLoader; there is no UI or backend.
	/// </summary>
	static void Screenshot()
	{
		var cam = NewObject("ScreenshotCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<ScreenRecorder>().format = ScreenRecorder.Format.PNG;
		cam.AddComponent<CameraScreenshot>();
		cam.AddComponent<fpsCounter>();
		NewObject("SceneLoader").AddComponent<SceneLoader>();
	}

	static void Atlases()
	{
		// Every Placeholder call adds its sprite to the packager's list. house and rock are each
		// made once and drawn in more than one place.
		var packager = NewObject("Packager").AddComponent<TexturePackager>();
		packager.Sprites = new List<Sprite>();
		var house = Placeholder(packager, "house", 64, 64);
		var rock = Placeholder(packager, "rock", 48, 32);
		// Parts "0.2" and "0.3" sit at (0, 300) and (0, 450), outside the 2x2 grid MainScene
		// loads.
		var near = PartRoot("0.2");
		var building = Scenery(near, "House", house, 10, 4).gameObject;
		var box = building.AddComponent<BoxCollider2D>();
		box.size = new Vector2(2, 1);
		box.isTrigger = true;
		// The building's trigger is disabled, and WorldObject's three references are cleared on
		// wake.
		box.enabled = false;
		Unset(building.AddComponent<WorldObject>(), "boundsCollider", "connectedParticleSystem", "characterShadow");
		Trees(near, Placeholder(packager, "bare tree 1", 32, 64));
		Scenery(near, "Rock", rock, -10, 0);
		Scenery(near, "Rock (1)", rock, -14, 2);
		Scenery(near, "Bush", Placeholder(packager, "bush", 32, 48), 0, -6).gameObject.AddComponent<AtlasTextureResizer>().SetSizeToWhenInAtlas = 0.5f;
		var far = PartRoot("0.3");
		Scenery(far, "House", house, 0, 0);
		Trees(far, Placeholder(packager, "bare tree 2", 32, 64));
	}

	/// <summary>Blank art: a sprite cut from a transparent texture with a one-pixel margin, listed among the
	/// packager's original sprites.</summary>
	static Sprite Placeholder(TexturePackager packager, string name, int width, int height)
	{
		// A 64x64 request makes a 66x66 texture with textureRect (1, 1, 64, 64), one pixel of
		// margin on each side.
		var sprite = new Sprite();
		sprite.name = name;
		sprite.texture = new Texture2D(width + 2, height + 2);
		sprite.textureRect = new Rect(1, 1, width, height);
		packager.Sprites.Add(sprite);
		return sprite;
	}

	static SpriteRenderer Scenery(GameObject parent, string name, Sprite sprite, float x, float y)
	{
		// The sprite is drawn at (x, y) local to the part root.
		var renderer = NewObject(name, parent, true, null, x, y).AddComponent<SpriteRenderer>();
		renderer.sprite = sprite;
		return renderer;
	}

	static void Trees(GameObject part, Sprite tree)
	{
		var trees = NewObject("Trees", part);
		// The AtlasSplitter with the BareTrees tag sits on the container, which holds one "Tree"
		// at (20, 10).
		trees.AddComponent<AtlasSplitter>().SplittingTag = SplittingTag.BareTrees;
		Scenery(trees, "Tree", tree, 20, 10);
	}

	static void IconMaker()
	{
		// The camera records 128x128 PNGs with "Background" hidden, and loadInAllScenes is turned
		// off.
		var cam = MainCamera();
		var recorder = cam.gameObject.AddComponent<ScreenRecorder>();
		recorder.format = ScreenRecorder.Format.PNG;
		recorder.captureWidth = 128;
		recorder.captureHeight = 128;
		recorder.hideGameObject = NewObject("Background");
		cam.gameObject.AddComponent<CameraScreenshot>().loadInAllScenes = false;
		var maker = NewObject("IconMaker").AddComponent<ItemPrefabDataManager>();
		// The request and automatic lists are empty, so all item data comes from the custom list
		// built below.
		maker.dataReqs = new ItemPrefabDataReq[0];
		maker.prefabDataListAuto = new ItemPrefabData[0];
		// Blueprints is an inactive root object, so the templates under it stay hidden.
		maker.blueprints = NewObject("Blueprints", null, false);
		var items = new List<ItemPrefabData>();
		// Every GameObject under Resources/ItemPrefabs is loaded. Those without an ItemPrefab
		// component are skipped.
		foreach (var prefab in Resources.LoadAll<GameObject>("ItemPrefabs"))
		{
			var itemPrefab = prefab.GetComponent<ItemPrefab>();
			if (itemPrefab == null)
			{
				continue;
			}
			var data = new ItemPrefabData { name = prefab.name, type = itemPrefab.type, mainTexture = itemPrefab.mainTexture, leftTexture = itemPrefab.leftTexture, rightTexture = itemPrefab.rightTexture, leftSprite = itemPrefab.leftSprite, rightSprite = itemPrefab.rightSprite };
			// Only a name ending in "_f" counts as female; any other name, including one ending in
			// "_F", counts as male.
			data.gender = prefab.name.EndsWith("_f") ? ItemPrefabData.Gender.Female : ItemPrefabData.Gender.Male;
			items.Add(data);
			// transform.Find looks only at direct children, so one blueprint is made for each
			// distinct blueprint name; two prefabs that map to the same name share it.
			if (maker.blueprints.transform.Find(data.getBlueprintName()) == null)
			{
				Blueprint(maker.blueprints, data.getBlueprintName(), data.type);
			}
		}
		maker.prefabDataListCustom = items.ToArray();
	}

	static void Blueprint(GameObject blueprints, string name, PrimaryType type)
	{
		// The template holds a TexturesAndSprites child with Main, Left and Right mesh renderers
		// and LeftSprite and RightSprite sprite renderers, plus an inactive Icon.
		var blueprint = AddChild<ItemPrefab>(blueprints, name);
		blueprint.type = type;
		var parts = blueprint.texturesAndSprites = NewObject("TexturesAndSprites", blueprint.gameObject);
		blueprint.mainRenderer = AddChild<MeshRenderer>(parts, "Main");
		blueprint.leftRenderer = AddChild<MeshRenderer>(parts, "Left");
		blueprint.rightRenderer = AddChild<MeshRenderer>(parts, "Right");
		blueprint.leftSpriteRenderer = AddChild<SpriteRenderer>(parts, "LeftSprite");
		blueprint.rightSpriteRenderer = AddChild<SpriteRenderer>(parts, "RightSprite");
		blueprint.icon = AddChild<SpriteRenderer>(blueprint.gameObject, "Icon", false).gameObject;
	}
}
