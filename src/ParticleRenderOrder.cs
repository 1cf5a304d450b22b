/*
 * At Start, in edit mode too, applies the sorting layer name and order to the particle renderer;
 * if no renderer is assigned, it uses the one on this ParticleSystem's object.
 */
using UnityEngine;
using UnityToolbag;

[ExecuteInEditMode]
[RequireComponent(typeof(ParticleSystem))]
public class ParticleRenderOrder : MonoBehaviour {

	public string sortingLayer;
	public int sortingOrder;

	public Renderer particleRenderer;

	// Use this for initialization
	void Start () {
        if(particleRenderer == null)
        {
            particleRenderer = GetComponent<ParticleSystem>().GetComponent<Renderer>();
        }
            
        particleRenderer.sortingLayerName = sortingLayer;
		particleRenderer.sortingOrder = sortingOrder;
	}
}
