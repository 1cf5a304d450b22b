/*
 * On start, shows the character's lineage name in capitals and picks the sprite named after the
 * lineage in lowercase.
 */
using UnityEngine;

public class LineageDataPresenter : MonoBehaviour
{

    public UILabel label;
    public UISprite sprite;

    private void Start()
    {
        label.text = Character.Instance.Lineage.ToString().ToUpper();
        sprite.spriteName = Character.Instance.Lineage.ToString().ToLowerInvariant();
    }
}
