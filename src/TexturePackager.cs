/*
 * Editor tools run from the context menu over every active object tagged WorldPartRoot.
 * CreateAtlases has CreateAtlas copy each distinct sprite into a per-part or per-SplittingTag
 * entry of worldPartAtlases, then packs each entry into a PNG under Assets/WorldAtlases and turns
 * the packed rects into pixel rects. SetOriginalTexture swaps renderers to same-named entries of
 * Sprites, but only after checking every renderer first. SetSortingLayers sets draw orders from
 * collider tops and leaves static WorldObjects disabled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public class TexturePackager : MonoBehaviour
{
    public List<Texture2D> atlases;
    /// <summary>
    /// Normalized rects from the latest PackTextures call.
    /// </summary>
    public Rect[] rects;

    /// <summary>
    /// Keyed by world part name or by a splitter tag's string; a tag entry is shared by every part
    /// using that tag.
    /// </summary>
    public Dictionary<string, WorldPartAtlas> worldPartAtlases = new Dictionary<string, WorldPartAtlas>();

    public class WorldPartAtlas
    {
        public string atlasName;
        public List<Texture2D> textures = new List<Texture2D>();
        /// <summary>
        /// Appended in step with textures, so entry i describes texture i; the pack loop relies on
        /// this.
        /// </summary>
        public List<SpritePacking> spritePackings = new List<SpritePacking>();
    }

    public class SpritePacking
    {
        /// <summary>
        /// Holds the source textureRect until CreateAtlases replaces it with the packed pixel rect.
        /// </summary>
        public Rect rect;
        public string spritename;
    }
    public List<Sprite> Sprites;
    #region Set Texture
    [ContextMenu("Set original texture")]
    public void SetOriginalTexture()
    {
        var worldParts = GameObject.FindGameObjectsWithTag("WorldPartRoot");
        bool foundMissingOriginalSprite = false;
        foreach (var worldPartGameobject in worldParts)
        {
            if (worldPartGameobject.transform.childCount == 0)
            {
                continue;
            }

            // Check pass: a renderer without a sprite throws on the name read and is only flagged,
            // as is one whose sprite has no same-named entry, so every gap is logged before the
            // method gives up.
            foreach (var cgameObj in worldPartGameobject.GetComponentsInChildren<Transform>(true))
            {
                var spriteRenderer = cgameObj.GetComponent<SpriteRenderer>();

                string spriteName = string.Empty;
                if (spriteRenderer != null)
                {
                    try
                    {
                        spriteName = spriteRenderer.sprite.name;
                        var existingSprite = Sprites.Where(x => x.name == spriteName).FirstOrDefault();
                        if (existingSprite == null)
                        {
                            Debug.Log("Missing original sprite for " + spriteRenderer.gameObject.name);
                            foundMissingOriginalSprite = true;
                        }

                        var atlasTextureResizer = spriteRenderer.gameObject.GetComponent<AtlasTextureResizer>();
                        if (atlasTextureResizer != null)
                        {
                            // This reset sticks even when the method later returns without
                            // swapping anything.
                            spriteRenderer.gameObject.transform.localScale = new Vector3(1, 1, 1);
                        }
                    }
                    catch (Exception ex)
                    {
                        Debug.Log("Missing original sprite for " + spriteRenderer.gameObject.name);
                        foundMissingOriginalSprite = true;
                    }
                }
            }
        }
        if (foundMissingOriginalSprite)
        {
            return;
        }
        // In the swap pass a null entry would make the name comparison throw partway through.
        if (Sprites.Any(x => x == null))
        {
            Debug.Log("Error, null sprite in sprites dictionary ");
            return;
        }
        foreach (var worldPartGameobject in worldParts)
        {
            if (worldPartGameobject.transform.childCount == 0)
            {
                continue;
            }

            foreach (var cgameObj in worldPartGameobject.GetComponentsInChildren<Transform>(true))
            {
                var spriteRenderer = cgameObj.GetComponent<SpriteRenderer>();

                string spriteName = string.Empty;
                if (spriteRenderer != null)
                {
                    try
                    {
                        spriteName = spriteRenderer.sprite.name;
                        // The check pass found a same-named entry for every renderer; a throw
                        // returns with earlier swaps kept.
                        var existingSprite = Sprites.Where(x => x.name == spriteName).FirstOrDefault();
                        spriteRenderer.sprite = existingSprite;
                    }
                    catch (Exception e)
                    {
                        Debug.Log("Missing sprite for " + spriteName + " Gameobject name: " + spriteRenderer.gameObject.name + e.Message);
                        return;
                    }
                }
            }
        }
    }
    #endregion


    [ContextMenu("Create atlases")]
    public void CreateAtlases()
    {
        var worldParts = GameObject.FindGameObjectsWithTag("WorldPartRoot");
        worldPartAtlases.Clear();
        foreach (var worldPartGameobject in worldParts)
        {
            if (worldPartGameobject.transform.childCount == 0)
            {
                continue;
            }
            rects = null;
            // The array lists the root, then descendants depth-first, inactive ones included,
            // which CreateAtlas's splitter tracking depends on.
            int numberSpritesinPart = CreateAtlas(worldPartGameobject.GetComponentsInChildren<Transform>(true), worldPartGameobject.name);
            // Only the part's own entry is removed; tag entries stay, and a part whose sprites all
            // went to tags keeps an empty entry that the pack loop skips.
            if(numberSpritesinPart == 0)
            {
                worldPartAtlases.Remove(worldPartGameobject.name);
            }
        }

        foreach (var atlas in worldPartAtlases)
        {
            if(atlas.Value.textures.Count == 0)
            {
                continue;
            }
            Texture2D atlasTexture = new Texture2D(4096, 4096);
            // PackTextures resizes the atlas to the smallest size that fits, up to 4096 per side,
            // and scales the textures down if they do not fit.
            rects = atlasTexture.PackTextures(textures: atlas.Value.textures.ToArray(), padding: 1, maximumAtlasSize: 4096);

            int i = 0;
            // Rects come back as fractions: (0.25, 0.5, 0.125, 0.0625) on a 4096 square gives
            // position (1024, 2048) and size 512 by 256.
            foreach (var spritePacking in atlas.Value.spritePackings)
            {
                spritePacking.rect = rects[i];
                spritePacking.rect.width = rects[i].width * atlasTexture.width;
                spritePacking.rect.height = rects[i].height * atlasTexture.height;
                spritePacking.rect.position = new Vector2(rects[i].position.x * atlasTexture.width, rects[i].position.y * atlasTexture.height);
                i++;
            }
            // The folder must exist, or WriteAllBytes throws and later atlases are not written;
            // same-named files are overwritten.
            File.WriteAllBytes("Assets/WorldAtlases/" + atlas.Value.atlasName + ".png", atlasTexture.EncodeToPNG());
        }
    }

    /// <summary>
    /// Returns the number of distinct sprites added to the part's entry and any tag entries; the
    /// first Add throws if the part's name is already a key.
    /// </summary>
    public int CreateAtlas(Transform[] worldPart, string name)
    {
        int totalCount = 0;

        AtlasSplitter currentSplitter = null;
        worldPartAtlases.Add(name, new WorldPartAtlas { atlasName = name });
        foreach (var gameObj in worldPart)
        {
            var spriteRenderer = gameObj.GetComponent<SpriteRenderer>();
            // IsChildOf holds for the splitter and its descendants, so it stays current until the
            // walk leaves its subtree; a splitter nested inside it is ignored.
            if (currentSplitter != null && !gameObj.IsChildOf(currentSplitter.transform))
            {
                currentSplitter = null;
            }
            if (currentSplitter == null)
            {
                currentSplitter = gameObj.GetComponent<AtlasSplitter>();
            }
            if (currentSplitter != null)
            {
                // Parts sharing a tag therefore pack into one atlas.
                string tag = currentSplitter.SplittingTag.ToString();
                if (!worldPartAtlases.ContainsKey(tag))
                {
                    worldPartAtlases.Add(tag, new WorldPartAtlas { atlasName = tag });
                    Debug.Log("Adding atlas splitter " + tag);
                }

            }
            try
            {
                string currentKey = string.Empty;
                if(currentSplitter != null)
                {
                    currentKey = currentSplitter.SplittingTag.ToString();
                }
                else
                {
                    currentKey = name;
                }
                // Sprites are deduplicated by name per entry, so one used by ten renderers is
                // copied once.
                if (spriteRenderer != null && !worldPartAtlases[currentKey].spritePackings.Any(x => x.spritename == spriteRenderer.sprite.name))
                {

                    var textureRect = spriteRenderer.sprite.textureRect;
                    // Only the sprite's region is copied; GetPixels throws unless the source
                    // texture is readable, and the catch logs it and moves on.
                    Color[] pixels = spriteRenderer.sprite.texture.GetPixels((int)textureRect.x, (int)textureRect.y, (int)textureRect.width, (int)textureRect.height);

                    Texture2D newTex = new Texture2D((int)textureRect.width, (int)textureRect.height);
                    newTex.SetPixels(pixels);
                    newTex.Apply();
                    worldPartAtlases[currentKey].textures.Add(newTex);
                    worldPartAtlases[currentKey].spritePackings.Add(new
                        SpritePacking { spritename = spriteRenderer.sprite.name, rect = textureRect });
                    totalCount++;
                }
            }
            catch (Exception e)
            {
                Debug.Log("Failed " + gameObj.name + " " + e.Message);
            }
        }
        return totalCount;
    }

    [ContextMenu("SetSortingLayers")]
    public void SetSortingLayers()
    {
        var gameObjs = GameObject.FindGameObjectsWithTag("WorldPartRoot");
        StringBuilder str = new StringBuilder();
        foreach (var go in gameObjs)
        {
            var children = go.GetComponentsInChildren<Transform>(true);
            SetSortingOrder(children);
        }
    }

    private void SetSortingOrder(Transform [] objects)
    {
        int totalCount = 0;
        int worldObjects = 0;
        foreach (var child in objects)
        {
            var worldObject = child.GetComponent<WorldObject>();
            if (worldObject != null)
            {
                if (worldObject.IsCharacter && worldObject.gameObject.tag != "Player")
                {
                    Debug.LogError("THIS IS NOT A PLAYER " + worldObject.gameObject.name);
                }
                // A disabled collider reports empty bounds, so disabled triggers are switched on
                // here for the bounds read and switched off again below.
                if (!child.CompareTag("CityInteractable") && !child.CompareTag("DynamicInteractable"))
                {
                    Collider2D worldobjectcol = worldObject.gameObject.GetComponent<Collider2D>();
                    if (worldobjectcol != null && worldobjectcol.isTrigger && !worldobjectcol.enabled)
                    {
                        worldobjectcol.enabled = true;
                    }
                }
                int sortingOrder = 0;
                // && binds before ||, so this covers Z-sorted static objects and anything with a
                // particle system. max.y 3.456 gives (int)345.6 = 345 and order -345, so higher
                // objects draw behind lower ones; a missing Collider2D or SpriteRenderer throws
                // and stops the run.
                if (!worldObject.IsCharacter && !worldObject.IgnoreZSorting || worldObject.connectedParticleSystem != null)
                {
                    sortingOrder = (int)(worldObject.gameObject.GetComponent<Collider2D>().bounds.max.y * 100) * -1;
                    worldObject.gameObject.GetComponent<SpriteRenderer>().sortingOrder = sortingOrder;
                }
                else if (!worldObject.IsCharacter && worldObject.IgnoreZSorting)
                {
                    // Far behind anything sorted by height.
                    worldObject.gameObject.GetComponent<SpriteRenderer>().sortingOrder = sortingOrder = -1000000;
                }

                // Characters get here with order 0, so their first child gets 200; an object at
                // -345 gives it -145, and a Z-ignoring one -999800.
                if (worldObject.HasShadow || worldObject.GetComponent<TalkArea>() != null)
                {
                    Transform child1 = worldObject.transform.GetChild(0);
                    if(child1 != null)
                    {
                        worldObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = sortingOrder + 200;
                    }
                }
                if (worldObject.connectedParticleSystem != null)
                {

                    var partRend = worldObject.connectedParticleSystem.GetComponent<ParticleSystemRenderer>();
                    if (worldObject.particleSystemOrderOffset > 0)
                    {
                        partRend.sortingOrder = worldObject.gameObject.GetComponent<SpriteRenderer>().sortingOrder + worldObject.particleSystemOrderOffset;
                    }
                    else
                    {
                        // With an offset of zero or less, the chained assignment lowers the sprite
                        // by one and gives the particles the same value: -345 becomes -346 for
                        // both.
                        partRend.sortingOrder = worldObject.gameObject.GetComponent<SpriteRenderer>().sortingOrder = worldObject.gameObject.GetComponent<SpriteRenderer>().sortingOrder + -1;
                    }
                }

                worldObjects++;

                // Only characters need the per-frame sorting in WorldObject.Update.
                if (!worldObject.IsCharacter)
                {
                    worldObject.enabled = false;
                }
                else
                {
                    worldObject.enabled = true;
                }

                // Every enabled trigger here ends disabled, including ones that were enabled
                // before the method ran.
                if (!child.CompareTag("CityInteractable") && !child.CompareTag("DynamicInteractable"))
                {
                    Collider2D col = worldObject.gameObject.GetComponent<Collider2D>();
                    if (col != null && col.isTrigger && col.enabled)
                    {
                        col.enabled = false;
                    }
                }

            }
            totalCount++;
        }
        Debug.Log("DONE. Total count: " + totalCount + " WorldObject count: " + worldObjects);
    }
}
