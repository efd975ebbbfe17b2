namespace DigitalOpus.MB.Core
{
    /// <summary>
    /// Values are implicit and sequential, and Unity serializes enums by value, so new options
    /// belong at the end to keep saved choices.
    /// </summary>
    public enum MB2_LightmapOptions
    {
        /// <summary>
        /// Does not modify the lightmapped. Could result in output meshes having UVs that contain texture from
        /// other parts of the lightmap. Avoids allocating more textures, or needing to pack lightmaps.
        /// </summary>
        preserve_current_lightmapping,
        /// <summary>
        /// Mesh Baker will not repack the UV2 channel.
        /// </summary>
        ignore_UV2,
        /// <summary>
        /// Mesh Baker will only combine meshes when their UV2 is exactly the same. 
        /// Copies the UV2 unchanged from source meshes into the combined mesh.
        /// </summary>
        copy_UV2_unchanged,
        /// <summary>
        /// Mesh Baker will pack all the UV2 channels of source meshes and generate new UV2 uv channels for the 
        /// combined mesh. The mesh will be unwrapped as a big atlas.
        /// </summary>
        generate_new_UV2_layout,
        /// <summary>
        /// Used for lightmapped scenes. The meshes are combined and the baked UV2 data is copied to the combined mesh's
        /// UV2 channels unchanged. 
        /// All renderers must be using the same lightmap(s).
        /// A separate material is created for each lightmap.
        /// </summary>
        copy_UV2_unchanged_to_separate_rects,
    }
}
