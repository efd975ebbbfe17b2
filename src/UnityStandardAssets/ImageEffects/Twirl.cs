/*
 * A camera image effect that twirls the image around center, within radius, by angle. It passes
 * these settings and the base class's material to ImageEffects.RenderDistortion.
 */
using System;
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	[ExecuteInEditMode]
    [AddComponentMenu("Image Effects/Displacement/Twirl")]
	public class Twirl : ImageEffectBase
	{
		public Vector2 radius = new Vector2(0.3F, 0.3F);
		[Range(0.0F, 360.0F)]
		public float angle = 50;
		public Vector2 center = new Vector2(0.5F, 0.5F);

		// Called by the camera to apply the image effect
		void OnRenderImage(RenderTexture source, RenderTexture destination)
		{
			ImageEffects.RenderDistortion(material, source, destination, angle, center, radius);
		}
	}
}
