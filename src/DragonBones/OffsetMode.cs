namespace DragonBones
{
    /// <summary>
    /// - Bone offset modes.
    /// </summary>
    /// <language>en_US</language>
    /// <language>zh_CN</language>
    /// <see cref="DragonBones.UnityArmatureComponent.boneOffsetMode"/>
    public enum OffsetMode
    {
        /// <summary>
        /// - Do not do bone offset.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        None = 0,
        /// <summary>
        /// - The offset of skin and replaceSlot with "BONE" type in the data will be cleared and replaced with this offset.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        Additive = 1,
        /// <summary>
        /// - Use this offset instead of the data in armature.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        Override = 2
    }
}
