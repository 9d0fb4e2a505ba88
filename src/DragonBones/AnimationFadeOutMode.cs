namespace DragonBones
{

    /// <summary>
    /// - The animation fade out mode.
    /// </summary>
    /// <language>en_US</language>
    /// <language>zh_CN</language>
    /// <see cref="DragonBones.Animation.FadeOut"/>
    public enum AnimationFadeOutMode
	{
        /// <summary>
        /// - Do not fade out of any animation states.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        None = 0,
        /// <summary>
        /// - Fade out the animation states of the same layer.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        SameLayer = 1,
        /// <summary>
        /// - Fade out the animation states of the same group.
        /// </summary>
        /// <see cref="DragonBones.AnimationState.group"/>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        SameGroup = 2,
        /// <summary>
        /// - Fade out the animation states of the same layer and group.
        /// </summary>
        /// <see cref="DragonBones.AnimationState.layer"/>
        /// <see cref="DragonBones.AnimationState.group"/>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        SameLayerAndGroup = 3,
        /// <summary>
        /// - Fade out of all animation states.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        All = 4,
        /// <summary>
        /// - Does not replace the animation state with the same name.
        /// </summary>
        /// <see cref="DragonBones.Animation.FadeIn"/>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        Single = 5
    }
}
