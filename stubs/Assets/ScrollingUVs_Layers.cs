// Stand-in for an outside texture-scrolling asset (the lava's scroller), compiled with the game:
// while enabled, it moves its renderer's material texture offsets by uvAnimationRate per second.
using UnityEngine;

public class ScrollingUVs_Layers : MonoBehaviour
{
    public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
    public string textureName = "_MainTex";
    Vector2 uvOffset = Vector2.zero;

    void LateUpdate()
    {
        uvOffset += uvAnimationRate * Time.deltaTime;
        Renderer r = GetComponent<Renderer>();
        if (r != null && r.material != null)
        {
            r.material.SetTextureOffset(textureName, uvOffset);
        }
    }
}
