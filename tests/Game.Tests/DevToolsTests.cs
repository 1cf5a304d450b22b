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
	static Texture2D Png(string file)
	{
		var bytes = File.ReadAllBytes(file);
		Func<int, int> bigEndian = p => bytes[p] << 24 | bytes[p + 1] << 16 | bytes[p + 2] << 8 | bytes[p + 3];
		// The 8-byte PNG signature is followed by the IHDR chunk's 4-byte length and 4-byte type,
		// so the big-endian width starts at byte 16 and the height at byte 20.
		int width = bigEndian(16);
		int height = bigEndian(20);
		var compressed = new MemoryStream();
		// Each chunk holds a 4-byte length, a 4-byte type, its data and a 4-byte CRC, so the next
		// chunk starts 12 bytes past the end of the data.
		for (int p = 8; p < bytes.Length; p += bigEndian(p) + 12)
		{
			if (bytes[p + 4] == 'I' && bytes[p + 5] == 'D')
			{
				compressed.Write(bytes, p + 8, bigEndian(p));
			}
		}
		compressed.Position = 0;
		var raw = new MemoryStream();
		new ZLibStream(compressed, CompressionMode.Decompress).CopyTo(raw);
		var rows = raw.ToArray();
		var pixels = new Color[width * height];
		for (int y = 0; y < height; y++)
		{
			for (int x = 0; x < width; x++)
			{
				// Each inflated row is one filter byte followed by 4 bytes per pixel, and picture
				// row y comes from file row height-1-y; for width 2 and height 3, pixel (1, 0) is
				// at 2*9+1+4 = 23.
				int i = (height - 1 - y) * (width * 4 + 1) + 1 + x * 4;
				pixels[y * width + x] = new Color32(rows[i], rows[i + 1], rows[i + 2], rows[i + 3]);
			}
		}
		var picture = new Texture2D(width, height);
		picture.SetPixels(pixels);
		return picture;
	}

	/// <summary>
	/// Pixel (0, 0) counts from the bottom, so this is the picture's bottom-left pixel.
	/// </summary>
	static Color32 Corner(Texture2D picture) { return picture.GetPixels(0, 0, 1, 1)[0]; }

	/// <summary>Paints a sprite of the atlas scene's blank art in one color, as its art would have it.</summary>
	static void Paint(Sprite sprite, Color color)
	{
		// Pixels outside the sprite's rect stay at the default color, and SetPixels replaces the
		// whole texture, so each call clears anything painted earlier elsewhere on that texture.
		var pixels = new Color[sprite.texture.width * sprite.texture.height];
		Rect r = sprite.textureRect;
		for (int y = (int)r.y; y < r.y + r.height; y++)
		{
			for (int x = (int)r.x; x < r.x + r.width; x++)
			{
				pixels[y * sprite.texture.width + x] = color;
			}
		}
		sprite.texture.SetPixels(pixels);
	}

	static TexturePackager Packager { get { return GameObject.Find("Packager").GetComponent<TexturePackager>(); } }

	/// <summary>Runs an editor tool with the working folder at the test's data folder, as the editor runs it in the project.</summary>
	void InProject(Action run)
	{
		// The working folder is shared by the whole process, so the finally block restores it even
		// when the tool throws.
		string workingFolder = Directory.GetCurrentDirectory();
		Directory.CreateDirectory(Path.Combine(dataPath, "Assets", "WorldAtlases"));
		Directory.SetCurrentDirectory(dataPath);
		try
		{
			run();
		}
		finally
		{
			Directory.SetCurrentDirectory(workingFolder);
		}
	}

	[Fact]
	public void LootStatisticsGiveTheShareOfOneTwoAndThreeDropsForEachLevel()
	{
		// Nothing is logged in the first 4.9 seconds and the results appear in the next 0.2, so
		// they come between 4.9 and 5.1 seconds after load.
		Assert.DoesNotContain("Result", Logged(() => { Load("Tests"); Run(4.9f); }));
		var lines = Logged(() => Run(0.2f)).Split('\n').Select(l => l.Trim()).ToList();
		for (int level = 1; level <= 9; level++)
		{
			int i = lines.IndexOf("Result loot test for level " + level);
			var share = lines.Skip(i + 1).Take(3).Select(l => float.Parse(l.Substring(3), System.Globalization.CultureInfo.InvariantCulture)).ToArray();
			Assert.InRange(share[0], 0.27f, 0.33f);
			Assert.InRange(share[1], 0.09f, 0.13f);
			Assert.InRange(share[2], 0.015f, 0.045f);
			// The allowed range for the sum (0.41 to 0.47) is narrower than the three ranges added
			// together (0.375 to 0.505), so the three shares must also agree with one another.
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
		// From the second chest armour, two taps back go to the first and then wrap round to the
		// last.
		Assert.Equal(chests.Last().ID, CharacterEquipment.Instance.GetEquipedItem(ItemSlotType.Body).ID);
		Program.Tap("Female OnClick");
		Assert.True(Character.Instance.IsFemale);
		Assert.False(GameObject.Find("Male").GetComponent<UIToggle>().value);
	}

	[Fact]
	public void CreateAtlasesWritesAnAtlasForEachPartAndSplittingTagHoldingEachSpriteOnce()
	{
		Load("Atlases");
		var colors = new[] { Color.red, Color.cyan, Color.blue, Color.white, Color.yellow };
		for (int k = 0; k < colors.Length; k++)
		{
			Paint(Packager.Sprites[k], colors[k]);
		}
		InProject(() => Tap("Packager CreateAtlases"));
		var atlas = Packager.worldPartAtlases["0.2"];
		Assert.Equal(new[] { "house", "rock", "bush" }, atlas.spritePackings.Select(s => s.spritename));
		var picture = Png(Path.Combine(dataPath, "Assets", "WorldAtlases", "0.2.png"));
		for (int k = 0; k < 3; k++)
		{
			Rect r = atlas.spritePackings[k].rect;
			// A packed rect as wide as its source texture shows that the sprite was not shrunk to
			// fit.
			Assert.Equal(atlas.textures[k].width, (int)r.width);
			Color32 color = colors[Packager.Sprites.FindIndex(s => s.name == atlas.spritePackings[k].spritename)];
			// Every pixel inside the rect of the written file must equal that sprite's paint
			// color, compared at 8 bits per channel.
			Assert.All(picture.GetPixels((int)r.x, (int)r.y, (int)r.width, (int)r.height), c => Assert.Equal(color, (Color32)c));
		}
		Assert.Equal(new[] { "bare tree 1", "bare tree 2" }, Packager.worldPartAtlases["BareTrees"].spritePackings.Select(s => s.spritename));
		Assert.Equal("house", Packager.worldPartAtlases["0.3"].spritePackings.Single().spritename);
		Assert.True(File.Exists(Path.Combine(dataPath, "Assets", "WorldAtlases", "BareTrees.png")));
	}

	[Fact]
	public void SetOriginalTextureSwapsBackTheSpritesAndResetsResizedObjects()
	{
		Load("Atlases");
		var bush = GameObject.Find("Bush").GetComponent<SpriteRenderer>();
		var original = bush.sprite;
		var packed = new Sprite { name = "bush" };
		bush.sprite = packed;
		bush.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		Tap("Packager SetOriginalTexture");
		Assert.Same(original, bush.sprite);
		Assert.Equal(Vector3.one, bush.transform.localScale);

		new GameObject("Stone").AddComponent<SpriteRenderer>().transform.SetParent(bush.transform.parent, false);
		bush.sprite = packed;
		bush.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		Assert.Contains("Missing original sprite for Stone", Logged(() => Tap("Packager SetOriginalTexture")));
		Assert.Equal(Vector3.one, bush.transform.localScale);
		// With one original sprite missing, the scale is still reset, but the bush keeps its
		// packed sprite.
		Assert.Same(packed, bush.sprite);

		var stone = GameObject.Find("Stone").GetComponent<SpriteRenderer>();
		var moss = stone.sprite = new Sprite { name = "moss" };
		// Once the stone has a sprite of its own it is still reported as missing, and neither
		// sprite is swapped.
		Assert.Contains("Missing original sprite for Stone", Logged(() => Tap("Packager SetOriginalTexture")));
		Assert.Same(moss, stone.sprite);
		Assert.Same(packed, bush.sprite);
	}

	[Fact]
	public void SetSortingLayersOrdersStaticObjectsByTheirColliderTop()
	{
		Load("Atlases");
		var house = GameObject.Find("0.2/House");
		Tap("Packager SetSortingLayers");
		Assert.Equal(-30450, house.GetComponent<SpriteRenderer>().sortingOrder);
		Assert.False(house.GetComponent<WorldObject>().enabled);
		Assert.False(house.GetComponent<BoxCollider2D>().enabled);

		var shadow = new GameObject("Shadow").AddComponent<SpriteRenderer>();
		shadow.transform.SetParent(house.transform, false);
		house.AddComponent<TalkArea>();
		Tap("Packager SetSortingLayers");
		// A child sprite renderer is ordered 200 above its parent object.
		Assert.Equal(-30450 + 200, shadow.sortingOrder);
		house.GetComponent<WorldObject>().IgnoreZSorting = true;
		Tap("Packager SetSortingLayers");
		// With IgnoreZSorting set, the child's order is based on -1000000 in place of -30450,
		// still plus 200.
		Assert.Equal(-1000000 + 200, shadow.sortingOrder);
	}

	[Fact]
	public void ScreenshotCameraLoadsTheMapAndWritesItsViewAsPngOrPpm()
	{
		Application.SetDataPath(dataPath);
		Load("Screenshot");
		Run(1);
		Assert.Equal(16, WorldSceneLoader.WorldPartInScope.Count);
		Assert.True(SceneManager.GetSceneByName("1.1").isLoaded);
		Tap("ScreenshotCamera takeScreenshot");
		var picture = Png(Path.Combine(dataPath, "ScreenshotCamera.png"));
		Assert.Equal(new[] { 1920, 1080 }, new[] { picture.width, picture.height });
		Color32 background = GameObject.Find("ScreenshotCamera").GetComponent<Camera>().backgroundColor;
		Assert.Equal(background, Corner(picture));
		GameObject.Find("ScreenshotCamera").GetComponent<ScreenRecorder>().format = ScreenRecorder.Format.PPM;
		Tap("ScreenshotCamera takeScreenshot");
		var ppm = File.ReadAllBytes(Path.Combine(dataPath, "ScreenshotCamera.ppm"));
		string header = "P6\n1920 1080\n255\n";
		// The header is 17 bytes and each pixel takes 3 bytes with no alpha, so the file is 17 +
		// 1920*1080*3 = 6220817 bytes long.
		Assert.Equal(header.Length + 1920 * 1080 * 3, ppm.Length);
		Assert.Equal(new[] { background.r, background.g, background.b }, ppm.Skip(header.Length).Take(3));
	}

	[Fact]
	public void IconMakerWritesTheIconOfEachItemPrefabUnderResources()
	{
		Application.SetDataPath(dataPath);
		foreach (var type in new[] { "ChestArmor", "LegArmor", "FeetArmor", "GloveArmor" })
		{
			// The icons are written into these type folders, so they are created before the scene
			// loads.
			Directory.CreateDirectory(Path.Combine(dataPath, "Resources", "ItemIcons", type));
		}
		Load("IconMaker");
		Func<ItemPrefab> iconShown = () => UnityEngine.Object.FindObjectsOfType<ItemPrefab>().FirstOrDefault(i => i.getIconSpriteRenderer().sprite != null);
		Tap("IconMaker processAllPrefabData");
		RunUntil(() => iconShown() != null, 1);
		var item = iconShown();
		// While an icon is shown, the icon object is active, the item's textures-and-sprites
		// object is inactive, and the recorder's hideGameObject is active.
		Assert.True(item.icon.activeSelf && !item.texturesAndSprites.activeSelf && UnityEngine.Object.FindObjectOfType<ScreenRecorder>().hideGameObject.activeSelf);
		Assert.Equal(item.name, item.getIconSpriteRenderer().sprite.name);
		var picture = Png(Path.Combine(dataPath, "Resources", "ItemIcons", item.type.ToString(), item.name + ".png"));
		Assert.Equal(new[] { 128, 128 }, new[] { picture.width, picture.height });
		Assert.Equal((Color32)Camera.main.backgroundColor, Corner(picture));
		RunUntil(() => Directory.GetFiles(dataPath, "*.png", SearchOption.AllDirectories).Length == 8, 5);
	}

	[Fact]
	public void FpsCounterShowsTheSmoothedFrameTime()
	{
		Load("Screenshot");
		// Right after load the label reads 2 ms, that is 1000/2 = 500 fps; after three seconds of
		// frames the smoothed value has settled at 20 ms, 1000/20 = 50 fps.
		Assert.Equal("2.0 ms (500 fps)", GUI.labels.Single());
		Run(3);
		Assert.Equal("20.0 ms (50 fps)", GUI.labels.Single());
	}
}
