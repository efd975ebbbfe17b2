namespace DigitalOpus.MB.Core
{
    /// <summary>
    /// Tells the baker what output to make. Can bake into a single game object, bake assets into place, or bake into a prefab for
    /// later instantiation.
    /// </summary>
    public enum MB2_OutputOptions
    {
        /// <summary>
        /// Bakes combined meshes into attached mesh renderer then disables sourceObjs.
        /// </summary>
        bakeIntoSceneObject,
        /// <summary>
        /// Creates mesh assets in place. (Works in Editor mode only).
        /// </summary>
        bakeMeshAssetsInPlace,
        /// <summary>
        /// Creates prefabs in the editor or a list of the results that can be used to instantiate the result.
        /// Disabled in WebPlayer build.
        /// </summary>
        bakeIntoPrefab
    }
}
