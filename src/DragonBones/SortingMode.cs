namespace DragonBones
{
    /// <summary>
    /// - The sorting mode of the UnityArmatureComponent sorting order.
    /// </summary>
    /// <language>en_US</language>
    /// <language>zh_CN</language>
    public enum SortingMode
    {
        /// <summary>
        /// - SortByZ.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        SortByZ = 0,

        /// <summary>
        /// - SortByOrder.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        SortByOrder = 1
    }
}
