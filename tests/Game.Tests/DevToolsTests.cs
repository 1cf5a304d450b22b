using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DevToolsTests : GameTest
{
	/// <summary>Reads a PNG as the stand-in writes it (RGBA rows, no filter), bottom row first as Unity counts.</summary>
	static Color32[] Png(string file, out int w, out int h)
	{
		var b = File.ReadAllBytes(file);
		Func<int, int> be = p => b[p] << 24 | b[p + 1] << 16 | b[p + 2] << 8 | b[p + 3];
		w = be(16);
		h = be(20);
		var z = new MemoryStream();
		for (int p = 8; p < b.Length; p += be(p) + 12)
			if (b[p + 4] == 'I' && b[p + 5] == 'D') z.Write(b, p + 8, be(p));
		z.Position = 0;
		var raw = new MemoryStream();
		new ZLibStream(z, CompressionMode.Decompress).CopyTo(raw);
		var d = raw.ToArray();
		var c = new Color32[w * h];
		for (int y = 0; y < h; y++)
			for (int x = 0; x < w; x++)
			{
				int i = (h - 1 - y) * (w * 4 + 1) + 1 + x * 4;
				c[y * w + x] = new Color32(d[i], d[i + 1], d[i + 2], d[i + 3]);
			}
		return c;
	}

	static Sprite SpriteOf(string name, Color color, int w, int h)
	{
		var t = new Texture2D(w + 2, h + 2);
		var px = new Color[(w + 2) * (h + 2)];
		for (int y = 1; y <= h; y++)
			for (int x = 1; x <= w; x++) px[y * (w + 2) + x] = color;
		t.SetPixels(px);
		return new Sprite { name = name, texture = t, textureRect = new Rect(1, 1, w, h) };
	}

	static SpriteRenderer Renderer(GameObject parent, string name, Sprite sprite)
	{
		var g = new GameObject(name);
		g.transform.SetParent(parent.transform, false);
		var r = g.AddComponent<SpriteRenderer>();
		r.sprite = sprite;
		return r;
	}

	/// <summary>Runs an editor tool with the working folder at the test's data folder, as the editor runs it in the project.</summary>
	void InProject(Action run)
	{
		string cwd = Directory.GetCurrentDirectory();
		Directory.CreateDirectory(Path.Combine(dataPath, "Assets", "WorldAtlases"));
		Directory.SetCurrentDirectory(dataPath);
		try { run(); }
		finally { Directory.SetCurrentDirectory(cwd); }
	}

	[Fact]
	public void LootStatisticsGiveTheShareOfOneTwoAndThreeDropsForEachLevel()
	{
		Assert.DoesNotContain("Result", Logged(() => { Load("Tests"); Run(4.9f); }));
		var lines = Logged(() => Run(0.2f)).Split('\n').Select(l => l.Trim()).ToList();
		for (int level = 1; level <= 9; level++)
		{
			int i = lines.IndexOf("Result loot test for level " + level);
			var share = lines.Skip(i + 1).Take(3).Select(l => float.Parse(l.Substring(3), System.Globalization.CultureInfo.InvariantCulture)).ToArray();
			Assert.InRange(share[0], 0.27f, 0.33f);
			Assert.InRange(share[1], 0.09f, 0.13f);
			Assert.InRange(share[2], 0.015f, 0.045f);
			Assert.InRange(share.Sum(), 0.41f, 0.47f);
		}
	}

	[Fact]
	public void GearTestCyclesTheChestArmoursAndSwitchesGender()
	{
		Load("GearTest");
		var chests = ItemRepository.Instance.GetItems(new ItemsFilter(PrimaryType.ChestArmor));
		Program.Tap("GearTest chestNext");
		Program.Tap("GearTest chestNext");
		Assert.Equal(chests[1].ID, CharacterEquipment.Instance.GetEquipedItem(ItemSlotType.Body).ID);
		Program.Tap("GearTest chestPrevious");
		Program.Tap("GearTest chestPrevious");
		Assert.Equal(chests.Last().ID, CharacterEquipment.Instance.GetEquipedItem(ItemSlotType.Body).ID);
		Program.Tap("Female OnClick");
		Assert.True(Character.Instance.IsFemale);
		Assert.False(GameObject.Find("Male").GetComponent<UIToggle>().value);
	}

	[Fact]
	public void CreateAtlasesWritesEachPartsAtlasHoldingItsSpritesOnce()
	{
		var part = new GameObject("2.3") { tag = "WorldPartRoot" };
		var rock = SpriteOf("rock", Color.red, 3, 2);
		Renderer(part, "Rock", rock);
		Renderer(part, "Rock (1)", rock);
		Renderer(part, "Bush", SpriteOf("bush", Color.cyan, 2, 4));
		var packager = new GameObject("Packager").AddComponent<TexturePackager>();
		InProject(packager.CreateAtlases);
		var atlas = packager.worldPartAtlases["2.3"];
		Assert.Equal(new[] { "rock", "bush" }, atlas.spritePackings.Select(s => s.spritename));
		var px = Png(Path.Combine(dataPath, "Assets", "WorldAtlases", "2.3.png"), out int w, out int h);
		var colors = new[] { Color.red, Color.cyan };
		for (int k = 0; k < 2; k++)
		{
			Rect r = atlas.spritePackings[k].rect;
			Assert.Equal(atlas.textures[k].width, (int)r.width);
			for (int y = (int)r.y; y < r.y + r.height; y++)
				for (int x = (int)r.x; x < r.x + r.width; x++) Assert.Equal((Color32)colors[k], px[y * w + x]);
		}
	}

	[Fact]
	public void SplitterSendsTheSpritesBeneathItToOneAtlasPerTag()
	{
		var packager = new GameObject("Packager").AddComponent<TexturePackager>();
		foreach (var name in new[] { "0.2", "0.3" })
		{
			var part = new GameObject(name) { tag = "WorldPartRoot" };
			var trees = new GameObject("Trees");
			trees.transform.SetParent(part.transform, false);
			trees.AddComponent<AtlasSplitter>().SplittingTag = SplittingTag.BareTrees;
			Renderer(trees, "Tree", SpriteOf("tree" + name, Color.blue, 2, 2));
			Renderer(part, "House", SpriteOf("house", Color.white, 2, 2));
		}
		InProject(packager.CreateAtlases);
		Assert.Equal(new[] { "tree0.2", "tree0.3" }, packager.worldPartAtlases["BareTrees"].spritePackings.Select(s => s.spritename));
		Assert.Equal("house", packager.worldPartAtlases["0.3"].spritePackings.Single().spritename);
		Assert.True(File.Exists(Path.Combine(dataPath, "Assets", "WorldAtlases", "BareTrees.png")));
	}

	[Fact]
	public void SetOriginalTextureSwapsBackTheSpritesAndResetsResizedObjects()
	{
		var part = new GameObject("1.2") { tag = "WorldPartRoot" };
		var packed = SpriteOf("bush", Color.cyan, 2, 2);
		var bush = Renderer(part, "Bush", packed);
		bush.gameObject.AddComponent<AtlasTextureResizer>().SetSizeToWhenInAtlas = 0.5f;
		bush.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		var original = SpriteOf("bush", Color.cyan, 8, 8);
		var packager = new GameObject("Packager").AddComponent<TexturePackager>();
		packager.Sprites = new System.Collections.Generic.List<Sprite> { original };
		packager.SetOriginalTexture();
		Assert.Same(original, bush.sprite);
		Assert.Equal(Vector3.one, bush.transform.localScale);

		Renderer(part, "Stone", null);
		bush.sprite = packed;
		bush.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		Assert.Contains("Missing original sprite for Stone", Logged(packager.SetOriginalTexture));
		Assert.Equal(Vector3.one, bush.transform.localScale);
		Assert.Same(packed, bush.sprite);
	}

	[Fact]
	public void SetSortingLayersOrdersStaticObjectsByTheirColliderTop()
	{
		var part = new GameObject("3.1") { tag = "WorldPartRoot" };
		var tree = Renderer(part, "Tree", null).gameObject;
		tree.transform.localPosition = new Vector3(0, 3.456f, 0);
		var box = tree.AddComponent<BoxCollider2D>();
		box.size = Vector2.zero;
		box.isTrigger = true;
		box.enabled = false;
		var wo = tree.AddComponent<WorldObject>();
		new GameObject("Packager").AddComponent<TexturePackager>().SetSortingLayers();
		Assert.Equal(-345, tree.GetComponent<SpriteRenderer>().sortingOrder);
		Assert.False(wo.enabled);
		Assert.False(box.enabled);
	}

	[Fact]
	public void ScreenshotCameraLoadsTheMapAndWritesItsViewAsPng()
	{
		Application.SetDataPath(dataPath);
		Load("Screenshot");
		Run(1);
		Assert.Equal(16, WorldSceneLoader.WorldPartInScope.Count);
		Assert.True(SceneManager.GetSceneByName("1.1").isLoaded);
		Program.Tap("ScreenshotCamera takeScreenshot");
		var px = Png(Path.Combine(dataPath, "ScreenshotCamera.png"), out int w, out int h);
		Assert.Equal((1920, 1080), (w, h));
		Assert.Equal((Color32)GameObject.Find("ScreenshotCamera").GetComponent<Camera>().backgroundColor, px[0]);
	}

	[Fact]
	public void IconMakerWritesTheItemsIconUnderResources()
	{
		Application.SetDataPath(dataPath);
		Directory.CreateDirectory(Path.Combine(dataPath, "Resources", "ItemIcons", "ChestArmor"));
		var cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>().backgroundColor = Color.white;
		var recorder = cam.AddComponent<ScreenRecorder>();
		recorder.format = ScreenRecorder.Format.PNG;
		recorder.captureWidth = recorder.captureHeight = 64;
		recorder.hideGameObject = new GameObject("Background");
		var item = new GameObject("Leather Vest").AddComponent<ItemPrefab>();
		item.type = PrimaryType.ChestArmor;
		item.texturesAndSprites = new GameObject("Model");
		item.icon = new GameObject("Icon");
		item.icon.AddComponent<SpriteRenderer>();
		bool done = false;
		item.StartCoroutine(Done(item.createIconAndSavePrefab(), () => done = true));
		RunUntil(() => done, 1);
		var px = Png(Path.Combine(dataPath, "Resources", "ItemIcons", "ChestArmor", "Leather Vest.png"), out int w, out int h);
		Assert.Equal((64, 64), (w, h));
		Assert.Equal((Color32)Color.white, px[w * h - 1]);
		Assert.True(recorder.hideGameObject.activeSelf && item.icon.activeSelf && !item.texturesAndSprites.activeSelf);
		Assert.Equal("Leather Vest", item.getIconSpriteRenderer().sprite.name);
	}

	static System.Collections.IEnumerator Done(System.Collections.IEnumerator run, Action done)
	{
		yield return run;
		done();
	}

	[Fact]
	public void FpsCounterShowsTheSmoothedFrameTime()
	{
		new GameObject("Fps").AddComponent<fpsCounter>();
		Engine.Frame(0.02f);
		Assert.Equal("2.0 ms (500 fps)", GUI.labels.Single());
		Run(3);
		Assert.Equal("20.0 ms (50 fps)", GUI.labels.Single());
	}
}
