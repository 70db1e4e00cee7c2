/*
 * Runs a radial blur as a camera image effect: every rendered frame is drawn through a material
 * built from blurShader, with SampleDist and SampleStrength passed as shader floats.
 * SampleStrength is changed at runtime by ProjectileFollow1, and the effect also runs in edit
 * mode.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("Image Effects/RadialBlurFilter")]

public class RadialBlurScript : MonoBehaviour
{
    private Material blurMaterial;
    public Shader blurShader;
    public float SampleDist = 1.0f;
    public float SampleStrength = 2.2f;

    Material CheckMaterial(Shader shader, Material material)
    {
        // The material is rebuilt only when it is missing or its shader has changed; DontSave
        // keeps it out of saved scenes.
        if (material == null || material.shader != shader)
        {
            material = new Material(shader);
            material.hideFlags = HideFlags.DontSave;
        }

        return material;
    }

    // The DontSave material is released here; CheckMaterial builds it again when rendering resumes.
    void OnDisable()
    {
        if (blurMaterial)
            DestroyImmediate(blurMaterial);
    }


    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {


        blurMaterial = CheckMaterial(blurShader, blurMaterial);

        blurMaterial.SetTexture("_MainTex", source);
        blurMaterial.SetFloat("_SampleDist", SampleDist);
        blurMaterial.SetFloat("_SampleStrength", SampleStrength);


        Graphics.Blit(null, destination, blurMaterial); 


        // The source is no longer needed after drawing. For the destination only depth is
        // discarded and its colour is kept; the screen (a null destination) has nothing to discard.
        source.DiscardContents();
        if (destination != null)
            destination.DiscardContents(false, true);
    }


}
