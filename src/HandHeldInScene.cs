/*
 * Component for a hand-held item in the battle scene. Once detectEnemyCollision is set, it flags
 * 2D contact with any object on the "BattleOpponent" layer. hasCollidedWithEnemy stays true,
 * because this class never sets it back to false. It can tint all child sprites, or swap their
 * materials to a shine material that Update animates each frame and back to a default sprite
 * material. Its view and physics methods are virtual hooks, which ShieldInScene overrides.
 */
using UnityEngine;

public class HandHeldInScene : MonoBehaviour {
    [HideInInspector]
    public int collideWithLayer;
    public HandHeld handheld;
    [HideInInspector]
    public bool detectEnemyCollision = false;
    [HideInInspector]
    public bool hasCollidedWithEnemy = false;
    private bool shineAnimation;
    private Material shinyMaterial;
    private Material defaultMaterial;
    private int shinyMaterialLocation;

    // Use this for initialization
    void Start()
    {
        collideWithLayer = LayerMask.NameToLayer("BattleOpponent");
    }

    // Update is called once per frame
    void Update()
    {
        // shineAnimation is set only after setSpriteShiny loads the material, so the loop never
        // touches a null material; PingPong moves the shine value from 0 to 1 and back every 0.4
        // s.
        if (shineAnimation)
        {
            shinyMaterial.SetFloat(shinyMaterialLocation, Mathf.PingPong(Time.time*5, 1f));
        }
    }

    public void applyColor(Color c)
    {
        SpriteRenderer[] renders = transform.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer rend in renders)
            rend.color = c;
    }

    public virtual void showAlternativeView()
    {
    }

    public virtual void showOriginalView()
    {
    }

    public virtual void enablePhysics(bool enable)
    {
        Rigidbody2D rigid = GetComponent<Rigidbody2D>();
        // Items without a Rigidbody2D are left unchanged.
        if (rigid != null)
        {
            rigid.simulated = enable;
            H.print(rigid.velocity + "");
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        // All three conditions must hold: the component is enabled, detection is on, and the other
        // object is on the layer looked up in Start.
        if (enabled && detectEnemyCollision && collideWithLayer == other.gameObject.layer)
        {
            hasCollidedWithEnemy = true;
        }
    }

    public void setSpriteShiny()
    {
        shinyMaterial = (Material)Resources.Load("SpriteShiny");
        shinyMaterialLocation = Shader.PropertyToID("_ShineLocation");

        SpriteRenderer[] renders = transform.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer rend in renders)
        {
            rend.material = shinyMaterial;
        }
        shineAnimation = true;
    }

    public void resetSpriteShiny()
    {
        shineAnimation = false;
        // The first reset builds a default-sprite material; each reset shares it across the children.
        if (defaultMaterial == null)
        {
            defaultMaterial = new Material(Shader.Find("Sprites/Default")); //this is the default shader for 2d objects
        }
        SpriteRenderer[] renders = transform.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer rend in renders)
        {
            rend.material = defaultMaterial;
        }
    }
}
