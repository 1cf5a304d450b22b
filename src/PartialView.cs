using UnityEngine;

/// <summary>
/// THIS CLASS IS ONLY USED FOR TABS INSIDE VIEWS
/// partViews dont have their own entry in viewType and are accessed by main view
/// </summary>
public class PartialView : MonoBehaviour
{
    /// <summary>
    /// called from main view, put logic that should be done when this dom is activated
    /// </summary>
    public virtual void Activate() {
    }

    /// <summary>
    /// should be called only once in lifetime
    /// </summary>
    public virtual void Init() {
    }
}
