// Stand-in for an outside image-effect asset (a camera effect that shifts the colour channels
// apart). A MonoBehaviour in the global namespace, as the asset has it, so RazgonEye finds it.
// Each rendered frame it draws the camera's image through a material carrying `amount`: the red
// channel is shifted by `amount` pixels one way and the blue channel the other way.
using UnityEngine;

public class SimpleChromaticAberration : MonoBehaviour
{
    public float amount;
    public Shader shader;
    Material material;

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (material == null)
        {
            material = new Material(shader != null ? shader : Shader.Find("Hidden/SimpleChromaticAberration"));
        }
        material.SetTexture("_MainTex", source);
        material.SetFloat("_Amount", amount);
        material.SetVector("_ChannelShift", new Vector4(amount / source.width, 0, -amount / source.width, 0));
        Graphics.Blit(source, destination, material);
    }
}
