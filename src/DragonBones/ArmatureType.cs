namespace DragonBones
{
    /// <summary>
    /// - The armature type defines the behavior of armature in animation blend.
    /// </summary>
    /// <language>en_US</language>
    /// <language>zh_CN</language>
    /// <see cref="DragonBones.Armature"/>
    /// <see cref="DragonBones.ArmatureData"/>
    public enum ArmatureType
    {
        /// <summary>
        /// - Unknown.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        None = -1,
        /// <summary>
        /// - The armature can blend animation.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        Armature = 0,
        /// <summary>
        /// - The animation data will be mapped to the display container's localMatrix (2D)
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        MovieClip = 1,
        /// <summary>
        /// - This type is extended and defined by the user.
        /// </summary>
        /// <version>DragonBones 5.1</version>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        Stage = 2
    }
}
