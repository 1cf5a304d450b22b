/*
 * Holds the textures and sprites for one item and switches the item's model between a textured
 * view and a flat icon. Data arrives through loadFromItemPrefabData, and loadTexturesAndSprites
 * then pushes it onto the renderers. createIconAndSavePrefab passes the component to the
 * ScreenRecorder on the main camera, shows the icon child, and loads the resulting sprite from
 * Resources. The item type and the GameObject name together form both the icon path and the prefab
 * asset path, so changing either changes where those files are looked for.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemPrefab : MonoBehaviour
{

    public PrimaryType type;
    public Texture2D mainTexture;
    public Texture2D leftTexture;
    public Texture2D rightTexture;
    public Sprite leftSprite;
    public Sprite rightSprite;
    public Renderer mainRenderer;
    public Renderer leftRenderer;
    public Renderer rightRenderer;
    public SpriteRenderer leftSpriteRenderer;
    public SpriteRenderer rightSpriteRenderer;
    /// <summary>
    /// texturesAndSprites and icon are two children that enableIcon and enableTexturesAndSprites
    /// keep in opposite states. Both must be assigned before either call.
    /// </summary>
    public GameObject texturesAndSprites;
    public GameObject icon;


    void Start()
    {

    }

    public void enableIcon()
    {
        texturesAndSprites.SetActive(false);
        icon.SetActive(true);
    }

    public void enableTexturesAndSprites()
    {
        texturesAndSprites.SetActive(true);
        icon.SetActive(false);
    }

    /// <summary>
    /// Hides each renderer whose matching texture or sprite is unset, so an empty slot shows
    /// nothing. Renderers that are themselves unassigned are skipped.
    /// </summary>
    public void resetEmptyTexturesAndSprites()
    {
        if (mainRenderer != null && mainTexture == null)
        {
            mainRenderer.gameObject.SetActive(false);
        }
        if (leftRenderer != null && leftTexture == null)
        {
            leftRenderer.gameObject.SetActive(false);
        }
        if (rightRenderer != null && rightTexture == null)
        {
            rightRenderer.gameObject.SetActive(false);
        }
        if (leftSpriteRenderer != null && leftSprite == null)
        {
            leftSpriteRenderer.gameObject.SetActive(false);
        }
        if (rightSpriteRenderer != null && rightSprite == null)
        {
            rightSpriteRenderer.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The order matters: the textured group is switched on and empty slots are hidden first, then
    /// each slot that has both a renderer and an asset receives it. Sprite renderers are
    /// reactivated here. Texture renderers only get a new material and are not reactivated.
    /// </summary>
    public void loadTexturesAndSprites()
    {
        enableTexturesAndSprites();
        resetEmptyTexturesAndSprites();
        if (mainRenderer != null && mainTexture != null)
        {
            H.changeMaterialSoft(mainRenderer, mainTexture, false);
        }
        if (leftRenderer != null && leftTexture != null)
        {
            H.changeMaterialSoft(leftRenderer, leftTexture, false);
        }
        if (rightRenderer != null && rightTexture != null)
        {
            H.changeMaterialSoft(rightRenderer, rightTexture, false);
        }
        if (leftSpriteRenderer != null && leftSprite != null)
        {
            leftSpriteRenderer.gameObject.SetActive(true);
            leftSpriteRenderer.sprite = leftSprite;
        }
        if (rightSpriteRenderer != null && rightSprite != null)
        {
            rightSpriteRenderer.gameObject.SetActive(true);
            rightSpriteRenderer.sprite = rightSprite;
        }
    }

    /// <summary>
    /// Looks up the ScreenRecorder on Camera.main on every call and waits until its saveItemPrefab
    /// coroutine finishes.
    /// </summary>
    public IEnumerator createIcon()
    {
        ScreenRecorder screenRecorder = Camera.main.gameObject.GetComponent<ScreenRecorder>();
        yield return StartCoroutine(screenRecorder.saveItemPrefab(this));
    }

    public SpriteRenderer getIconSpriteRenderer()
    {
        return icon.GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Builds a Resources-relative path with no extension, which is the form Resources.Load takes.
    /// For example, type Ring and name "GoldRing" give "ItemIcons/Ring/GoldRing".
    /// </summary>
    public string getIconPath()
    {
        return "ItemIcons/" + type.ToString() + "/" + this.gameObject.name;
    }

    /// <summary>
    /// Unlike getIconPath, this is a full asset path with an extension. The same Ring/"GoldRing"
    /// pair gives "Assets/Resources/ItemPrefabs/Ring/GoldRing.prefab".
    /// </summary>
    public string getPrefabPath()
    {
        return "Assets/Resources/ItemPrefabs/" + type.ToString() + "/" + this.gameObject.name + ".prefab";
    }

    /// <summary>
    /// Once the capture finishes, the icon child is shown and one frame passes before its sprite is
    /// loaded from getIconPath. The two final yields let two more frames pass before the coroutine
    /// ends.
    /// </summary>
    public IEnumerator createIconAndSavePrefab()
    {
        yield return StartCoroutine(createIcon());
        enableIcon();
        yield return null;
        getIconSpriteRenderer().sprite = Resources.Load<Sprite>(getIconPath());
        yield return null;
        yield return null;
    }

    /// <summary>
    /// Copies only the type, the asset references and the name. Nothing reaches the renderers until
    /// loadTexturesAndSprites runs.
    /// </summary>
    public void loadFromItemPrefabData(ItemPrefabData itemPrefabData)
    {
        this.type = itemPrefabData.type;
        this.mainTexture = itemPrefabData.mainTexture;
        this.leftTexture = itemPrefabData.leftTexture;
        this.rightTexture = itemPrefabData.rightTexture;
        this.leftSprite = itemPrefabData.leftSprite;
        this.rightSprite = itemPrefabData.rightSprite;
        this.gameObject.name = itemPrefabData.name;
    }

}
