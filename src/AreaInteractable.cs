/*
 * Base class for world zones the player can enter, leave, walk in or interact with. Awake
 * registers the zone with AreaManager under its id, unless the id is NoneImportant, and then calls
 * the OnAwake hook for subclasses. OnDestroy removes it again. Subclasses override the virtual
 * hooks for interaction, entering, leaving, moving on, overlay text and button visibility.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class AreaInteractable : MonoBehaviour
{

    public WorldObjectId id;
    public bool IsDynamic;
    public List<GameObject> BattleBackgrounds;
    [Header("Only use this for non-dialog requirments")]
    public DialogRequirement requirment;

    void Awake()
    {
        // NoneImportant zones never enter the registry, so AreaManager.FetchArea returns null for
        // that id.
        if (id != WorldObjectId.NoneImportant)
        {
            AreaManager.Instance.RegisterArea(this);
        }        
        // The hook runs after registration, so a subclass's setup runs with the zone already in
        // the registry.
        OnAwake();
    }

    protected virtual void OnAwake()
    {

    }
    public virtual void OnInteract(Action OnInteractionFinished = null)
    {
    }

    public virtual string GetOverlayName()
    {
        return name;
    }

    public virtual OverlayType GetOverlayType()
    {
        return OverlayType.Talk;
    }

    public virtual void OnMoveOn()
    {
    }

    public virtual void OnEnter()
    {
    }

    public virtual void OnExit()
    {

    }
   public virtual bool ShowInteractionButton()
    {
        // By default the interact button is offered only while the requirement's required quest is
        // active.
        if (!requirment.IsActiveRequiredQuestActive())
        {
            return false;
        }
        return true;
    }

    void OnDestroy()
    {
        // Unregistering is skipped when no AreaManager instance is available.
        if (id != WorldObjectId.NoneImportant && AreaManager.Instance != null)
        {
            AreaManager.Instance.UnRegisterArea(this);
        }
    }

    public void SetUpIcon(FloatingIconType iconType)
    {
        GameObject iconPrefab = null;
        switch (iconType)
        {
            case FloatingIconType.Weapon:
                iconPrefab = GameObject.Instantiate(Resources.Load<GameObject>("ArmorWeaponShopMark"));
                break;
            case FloatingIconType.Heal:
                iconPrefab = GameObject.Instantiate(Resources.Load<GameObject>("HealMark"));
                break;
            case FloatingIconType.Potion:
                iconPrefab = GameObject.Instantiate(Resources.Load<GameObject>("PotionShopMark"));
                break;
            default:
                break;
        }
        iconPrefab.transform.position = transform.position;
        // The icon is parented to the zone so it moves with it. The 0.62 scale is set afterwards
        // as a local scale, relative to the zone's own scale.
        iconPrefab.transform.parent = transform;
        iconPrefab.transform.position += new Vector3(0,0,0);
        iconPrefab.transform.localScale = new Vector3(0.62f, 0.62f, 0.62f);
    }

}
