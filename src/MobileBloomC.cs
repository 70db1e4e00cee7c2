/*
 * Applies a mobile bloom to the camera image, in the editor as well as in play: bright parts of
 * the frame are downsampled to half size, blurred, and blended back over the original.
 * CheckMaterial builds the three materials from the assigned shaders when they are needed.
 * OnRenderImage then runs the shrink, blur and blend passes in that order, using two temporary
 * half-size textures that it gets and releases each frame.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MobileBloomC : MonoBehaviour
{

	public Shader shrinkShader;
	private Material shrinkMaterial;

	public Shader blurShader;
	private Material blurMaterial;

	public Shader blendShader;
	private Material blendMaterial;

	public float spread = 3; 
	public float intensity = 1;
	public float threshold = 0.5f;

	/// <summary>
	/// Returns the given material, or a new unsaved one when it is missing or was built from a
	/// different shader, so a shader swapped in the inspector takes effect on the next frame.
	/// </summary>
	private Material CheckMaterial(Shader shader, Material material) {
		if (material == null || material.shader != shader) {
			material = new Material(shader);
			material.hideFlags = HideFlags.DontSave;
		}
		return material;
	}

	// The DontSave materials are released here; CheckMaterial builds them again when rendering resumes.
	void OnDisable() {
		if (shrinkMaterial)
			DestroyImmediate(shrinkMaterial);
		if (blurMaterial)
			DestroyImmediate(blurMaterial);
		if (blendMaterial)
			DestroyImmediate(blendMaterial);
	}

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {

        // Setup materials
        shrinkMaterial = CheckMaterial(shrinkShader, shrinkMaterial);
        blurMaterial = CheckMaterial(blurShader, blurMaterial);
        blendMaterial = CheckMaterial(blendShader, blendMaterial);

        // Setup temporary render target textures.
        RenderTexture intermediateTexture1 =
            RenderTexture.GetTemporary(source.width/2, source.height/2);
        intermediateTexture1.DiscardContents();

        RenderTexture intermediateTexture2 =
            RenderTexture.GetTemporary(source.width/2, source.height/2);
        intermediateTexture2.DiscardContents();

        // ドット抜けするピクセルのしきい値
        shrinkMaterial.SetFloat("threshold", threshold);
        // pullup rescales what passes the threshold; with threshold 0.5 it is 1 / 0.5 = 2.
        shrinkMaterial.SetFloat("pullup", 1f / (1f - threshold));

        // ダウンサンプリングして暗い部分を除外
        Graphics.Blit (source, intermediateTexture1, shrinkMaterial);


        // ブラー（拡散）の具合はシェーダでなくココで直す
        float vpix = spread / 100;

        // Two vertical and two horizontal passes ping-pong between the buffers and end in
        // intermediateTexture1; the offset is spread / 100, so the default 3 gives 0.03.
        blurMaterial.SetVector(
            "offset", new Vector4 (0, vpix, 0, 0));
        Graphics.Blit(intermediateTexture1, intermediateTexture2, blurMaterial);
        blurMaterial.SetVector(
            "offset", new Vector4 (vpix, 0, 0, 0));
        Graphics.Blit(intermediateTexture2, intermediateTexture1, blurMaterial);
		
        blurMaterial.SetVector(
            "offset", new Vector4 (0, vpix, 0, 0));
        Graphics.Blit(intermediateTexture1, intermediateTexture2, blurMaterial);

        blurMaterial.SetVector(
            "offset", new Vector4 (vpix, 0, 0, 0));
        Graphics.Blit(intermediateTexture2, intermediateTexture1, blurMaterial);
        


        // もうひとつ画像を用意して元画像と結合
        blendMaterial.SetFloat("intensity", intensity);
        // The unblurred frame reaches the blend shader as _ColorBuffer, while the blurred texture
        // is the blit source.
        blendMaterial.SetTexture("_ColorBuffer", source);
        Graphics.Blit (intermediateTexture1, destination, blendMaterial);

        // Release the temporary buffers
        RenderTexture.ReleaseTemporary (intermediateTexture1);
        intermediateTexture1.DiscardContents();
        RenderTexture.ReleaseTemporary (intermediateTexture2);
        intermediateTexture2.DiscardContents();

    }
}
