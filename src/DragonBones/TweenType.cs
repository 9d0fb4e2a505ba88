namespace DragonBones
{

    /// <summary>
    /// Tween repetition: None, a single run, or continuous.
    /// </summary>
    enum TweenState
    {
        None = 0,
        Once = 1,
        Always = 2
    }
    /// <summary>
    /// - The tween easing mode.
    /// </summary>
    /// <language>en_US</language>
    /// <language>zh_CN</language>
    public enum TweenType
    {
        /// <summary>
        /// - No tween.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        None = 0,
        /// <summary>
        /// - Line easing.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        Line = 1,
        /// <summary>
        /// - Curve easing.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        Curve = 2,
        /// <summary>
        /// - Fade easing.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        QuadIn = 3,
        /// <summary>
        /// - Fade easing.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        QuadOut = 4,
        /// <summary>
        /// - Fade easing.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        QuadInOut = 5
    }
}
