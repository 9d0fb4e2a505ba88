namespace DragonBones
{

    /// <summary>
    /// - The slot display type.
    /// Src: "image" | "armature" | "mesh" | "boundingBox" | "path"
    /// </summary>
    /// <language>en_US</language>
    /// <language>zh_CN</language>
    public enum DisplayType
	{
        /// <summary>
        /// - The display object is a custom extension display object.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        None = -1,
        /// <summary>
        /// - The display object is a texture.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        Image = 0,
        /// <summary>
        /// - The display object is a armature.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        Armature = 1,
        /// <summary>
        /// - The display object is a mesh.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        Mesh = 2,
        /// <summary>
        /// - The display object is a bounding box.
        /// @version 5.1.0
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        BoundingBox = 3,
        /// <summary>
        /// - The display object is a path object.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        Path = 4
    }
}
