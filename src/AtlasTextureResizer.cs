/*
 * Marker component; SetOriginalTexture resets the scale of objects carrying it to one.
 */
using UnityEngine;

public class AtlasTextureResizer : MonoBehaviour
{
    public float SetSizeToWhenInAtlas;

    public AtlasTextureResizer()
    {
    }
}
