/*
 * Swaps the renderer's main texture between a male and a female texture. The set methods record
 * the texture currently on the shared material.
 */
using UnityEngine;

[RequireComponent (typeof(Renderer))]
public class GenderTexture : GenderSwitch {

	public Texture maleTexture;
	public Texture femaleTexture;

	public override void applyMaleSpecific ()
	{
		applyTexture (maleTexture);
	}
	
	public override void applyFemaleSpecific ()
	{
		applyTexture (femaleTexture);
	}

	public override void setMaleSpecific ()
	{
		maleTexture = GetComponent<Renderer>().sharedMaterial.mainTexture;
	}
	
	public override void setFemaleSpecific ()
	{
		femaleTexture = GetComponent<Renderer>().sharedMaterial.mainTexture;
	}

	private void applyTexture(Texture t)
	{
		var ren= GetComponent<Renderer>();
        // Copies the material first so that other renderers sharing the original keep their
        // texture. Each apply call creates another new Material.
        Material mat = new Material(ren.sharedMaterial);
        mat.mainTexture = t;
        ren.sharedMaterial = mat;
	}

}
