// Stand-in for Unity's Standard Assets image effects (UnityStandardAssets.ImageEffects): the base
// keeps the effect's material, and RenderDistortion sets its values and blits, with nothing drawn.
namespace UnityStandardAssets.ImageEffects
{
    using UnityEngine;

    public class ImageEffectBase : MonoBehaviour
    {
        Material effectMaterial;
        protected Material material => effectMaterial ??= new Material();
    }

    public static class ImageEffects
    {
        public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
        {
            material.SetFloat("_Angle", angle * Mathf.Deg2Rad);
            material.SetFloat("_CenterX", center.x);
            material.SetFloat("_CenterY", center.y);
            material.SetFloat("_RadiusX", radius.x);
            material.SetFloat("_RadiusY", radius.y);
            Graphics.Blit(source, destination, material);
        }
    }
}
