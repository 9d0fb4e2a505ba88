namespace DragonBones
{
    /// <summary>
    /// - Bounding box type.
    /// @version 5.1.0
    /// </summary>
    /// <language>en_US</language>
    /// <language>zh_CN</language>
    public enum BoundingBoxType
    {

        /// <summary>
        /// -1 marks an unset type, keeping 0 for Rectangle.
        /// </summary>
        None = -1,
        /// <summary>
        /// - The bounding box is a rectangle.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        Rectangle = 0,
        /// <summary>
        /// - The bounding box is a ellipse.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        Ellipse = 1,
        /// <summary>
        /// - The bounding box is a polygon.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        Polygon = 2
    }
}
