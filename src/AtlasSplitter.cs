/*
 * Marker whose SplittingTag sends the sprites beneath it into a separate, tag-named atlas.
 */
using UnityEngine;

public class AtlasSplitter : MonoBehaviour
{
    public SplittingTag SplittingTag;

    public AtlasSplitter()
    {
    }
}
