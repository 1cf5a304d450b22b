/*
 * Builds the character's look from the Character and CharacterEquipment singletons. Start applies
 * gender, skin colour, hair and face, then clothes and hand items outside the starting scene, then
 * the hand GUI actions. Each armor slot has a change method: a non-null item is passed this
 * controller through its wear call, and a null item turns off that slot's meshes or sprites.
 * updateAppearance rebuilds every slot, and updateAppearanceForSlot refreshes one. Visibility
 * follows setHidden through Update, or direct show and hide calls that keep isHidden in step.
 */
using UnityEngine;

public class CharacterAppearanceController : MonoBehaviour
{

    public GameObject meshes;
    public GameObject[] spriteParents;
    [HideInInspector]
    public bool isHidden;
    /// <summary>
    /// Update applies changes to this field; setPlayerHidden applies it on demand.
    /// </summary>
    public bool setHidden = false;
    /// <summary>
    /// Starts false, so a setHidden of true at load hides the player on the first Update.
    /// </summary>
    private bool _lastSetHidden = false;

    public CharacterHand leftHand;
    public CharacterHand rightHand;

    public SkinnedMeshRenderer leftArmClothMesh;
    public SkinnedMeshRenderer rightArmClothMesh;
    public SkinnedMeshRenderer torsoClothMesh;
    public SkinnedMeshRenderer legsClothMesh;
    public SkinnedMeshRenderer leftFootClothMesh;
    public SkinnedMeshRenderer rightFootClothMesh;
    public SkinnedMeshRenderer leftHandClothMesh;
    public SkinnedMeshRenderer rightHandClothMesh;

    public SpriteRenderer leftHandClothFrontSprite;
    public SpriteRenderer rightHandClothFrontSprite;

    public SpriteRenderer headGearSprite;

    public GameObject wingsAnchor;
    public SkinnedMeshRenderer[] skinMeshRenderers;
    public SpriteRenderer[] skinSprites;
    public HandHeldGUIElements leftHandCharacterActions;
    public HandHeldGUIElements rightHandCharacterActions;
    public AppearanceCustomization[] hairCustomizations;
    public AppearanceCustomization[] faceCustomizations;

    /// <summary>
    /// When true, Start skips clothes and hand items and applies only body customization and GUI
    /// actions.
    /// </summary>
    public bool isStartingScene;

    // Use this for initialization
    public void Start()
    {
        // A GenderMainSwitch must sit on the same GameObject.
        GenderMainSwitch switcher = GetComponent<GenderMainSwitch>();
        if (Singleton<Character>.Instance.IsFemale)
            switcher.applyFemaleSpecific();
        else
            switcher.applyMaleSpecific();

        changeSkinColor(Singleton<Character>.Instance.GetSkinColor());

        foreach (var customization in this.hairCustomizations)
        {
            customization.setCustomization(Singleton<Character>.Instance.HairStyle);
        }

        foreach (var customization in this.faceCustomizations)
        {
            customization.setCustomization(Singleton<Character>.Instance.Face);
        }

        if (!this.isStartingScene)
            setupClothesAndHHItems();

        // GUI actions are set only when both hand panels are assigned.
        if (leftHandCharacterActions != null && rightHandCharacterActions != null)
        {
            leftHandCharacterActions.setHandHeldActions(Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.HandLeft) as HandHeld, false);
            rightHandCharacterActions.setHandHeldActions(Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.HandRight) as HandHeld, false);
        }
    }

    private void setupClothesAndHHItems()
    {
        changeBackItem(Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.Back) as BackArmor);
        changeChestItem(Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.Body) as ChestArmor);
        changeGlovesItem(Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.Glove) as GloveArmor);
        changeFeetItem(Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.Feet) as FeetArmor);
        changeHeadItem(Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.Head) as HeadArmor);
        changeLegsItem(Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.Legs) as LegArmor);
        // Hand slots go through changeHandItem, which destroys and re-instantiates the hand's
        // prefabs each time.
        changeHandItem(this.leftHand, Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.HandLeft));
        changeHandItem(rightHand, Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.HandRight));
    }

    public void updateAppearance()
    {
        // This rebuilds every slot, including handhelds that have not changed.
        setupClothesAndHHItems();
    }

    public void updateAppearanceForSlot(ItemSlotType itemSlotType)
    {
        // Each case rereads only its own slot from CharacterEquipment. Slot types with no case
        // leave the appearance as it is.
        switch (itemSlotType)
        {
            case ItemSlotType.Body:
                changeChestItem(Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.Body) as ChestArmor);
                break;
            case ItemSlotType.Legs:
                changeLegsItem(Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.Legs) as LegArmor);
                break;
            case ItemSlotType.Feet:
                changeFeetItem(Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.Feet) as FeetArmor);
                break;
            case ItemSlotType.HandLeft:
                changeHandItem(this.leftHand, Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.HandLeft));
                break;
            case ItemSlotType.HandRight:
                changeHandItem(this.rightHand, Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.HandRight));
                break;
            case ItemSlotType.Back:
                changeBackItem(Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.Back) as BackArmor);
                break;
            case ItemSlotType.Head:
                changeHeadItem(Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.Head) as HeadArmor);
                break;
            case ItemSlotType.Glove:
                changeGlovesItem(Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.Glove) as GloveArmor);
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Inspector changes to setHidden take effect once per change.
        if (_lastSetHidden != this.setHidden)
        {
            // show is the opposite of setHidden.
            showOrHidePlayer(!setHidden);
            this._lastSetHidden = setHidden;
        }
    }

    public void setPlayerHidden()
    {
        // Applies setHidden right away instead of waiting for the next Update.
        if (!this.setHidden)
        {
            showPlayer();
        }
        else
        {
            hidePlayer();
        }
    }

    public void changeSkinColor(Color color)
    {
        // Skin sprites are tinted directly and skin meshes go through H.changeMaterialSoft. Face
        // customizations are then re-run.
        foreach (var sprite in skinSprites)
        {
            sprite.color = color;
        }

        foreach (var skinMeshRenderer in skinMeshRenderers)
        {
            H.changeMaterialSoft(skinMeshRenderer, color, null, false);
        }

        foreach (var customization in this.faceCustomizations)
        {
            customization.doSpecificCustomizationsOnAllChildren();
        }
    }

    public void changeHairColor(Color color)
    {
        // Re-runs every hair customization on its children.
        foreach (var customization in this.hairCustomizations)
        {
            customization.doSpecificCustomizationsOnAllChildren();
        }
    }

    public void changeEyeColor(Color color)
    {
        // Re-runs every face customization on its children.
        foreach (var customization in this.faceCustomizations)
        {
            customization.doSpecificCustomizationsOnAllChildren();
        }
    }

    public void changeChestItem(ChestArmor chestArmor)
    {
        // A null item turns off the torso and both arm meshes. These methods never turn slot
        // objects back on, which is left to the armor's wear call.
        if (chestArmor != null)
        {
            chestArmor.wear(this);
        }
        else
        {
            torsoClothMesh.gameObject.SetActive(false);
            leftArmClothMesh.gameObject.SetActive(false);
            rightArmClothMesh.gameObject.SetActive(false);
        }
    }

    public void changeGlovesItem(GloveArmor glovesArmor)
    {
        if (glovesArmor != null)
        {
            glovesArmor.wear(this);
        }
        else
        {
            // With no gloves, both hand cloth meshes and both front hand sprites are turned off.
            leftHandClothMesh.gameObject.SetActive(false);
            rightHandClothMesh.gameObject.SetActive(false);
            leftHandClothFrontSprite.gameObject.SetActive(false);
            rightHandClothFrontSprite.gameObject.SetActive(false);
        }
    }

    public void changeLegsItem(LegArmor legsArmor)
    {
        if (legsArmor != null)
        {
            legsArmor.wear(this);
        }
        else
        {
            // With no leg armor, the legs mesh is turned off.
            legsClothMesh.gameObject.SetActive(false);
        }
    }

    public void changeFeetItem(FeetArmor feetArmor)
    {
        if (feetArmor != null)
        {
            feetArmor.wear(this);
        }
        else
        {
            // With no foot armor, both foot meshes are turned off.
            leftFootClothMesh.gameObject.SetActive(false);
            rightFootClothMesh.gameObject.SetActive(false);
        }
    }

    public void changeBackItem(BackArmor backArmor)
    {
        if (backArmor == null)
        {
            // With no back item, the whole wings anchor is turned off.
            wingsAnchor.SetActive(false);
        }
        else
        {
            backArmor.wear(this);
        }
    }

    public void changeHeadItem(HeadArmor headArmor)
    {
        if (headArmor == null)
        {
            // With no head armor, only the head gear renderer is disabled; its GameObject stays
            // active.
            headGearSprite.enabled = false;
        }
        else
        {
            headArmor.wear(this);
        }
    }

    public void changeHandItem(CharacterHand hand, Item item)
    {
        // An item that is not a HandHeld becomes null here, so the hand is simply emptied.
        hand.equipHandHeld(item as HandHeld);
    }

    public void swapToShieldFront()
    {
        // swapToShieldFront and swapToShieldBack need a left-hand handheld already instantiated.
        this.leftHand.showAlternativeView();
    }

    public void swapToShieldBack()
    {
        this.leftHand.showOriginalView();
    }

    public void hidePlayer()
    {
        this.isHidden = true;
        // Hiding turns off the mesh root and every sprite parent; showPlayer reverses exactly
        // these.
        this.meshes.SetActive(false);
        foreach (var spriteParent in spriteParents)
        {
            spriteParent.SetActive(false);
        }
    }

    public void showPlayer()
    {
        this.isHidden = false;
        this.meshes.SetActive(true);
        foreach (var spriteParent in spriteParents)
        {
            spriteParent.SetActive(true);
        }
    }

    public void showOrHidePlayer(bool show)
    {
        if (show)
        {
            showPlayer();
        }
        else
        {
            hidePlayer();
        }
    }

    public void showOrHideWeapons(bool show)
    {
        var anim = this.transform.GetComponent<Animator>();
        // This is the same WeaponsEquipped bool that CharacterAnimationController's sheath methods
        // set.
        anim.SetBool("WeaponsEquipped", show);
    }
}
