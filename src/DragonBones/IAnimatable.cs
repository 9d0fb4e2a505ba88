namespace DragonBones
{
    /// <summary>
    /// - Events for manual update animation instances.
    /// </summary>
    /// <see cref="DragonBones.WorldClock"/>
    /// <language>en_US</language>
    /// <language>zh_CN</language>
    public interface IAnimatable
	{
        /// <summary>
        /// - Update animation.
        /// </summary>
        /// <param name="passedTime"> - Passed time. </param>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        void AdvanceTime(float passedTime);
        /// <summary>
        /// - The WorldClock instance to which the current IAnimatable instance belongs.
        /// </summary>
        /// <language>en_US</language>
        /// <language>zh_CN</language>
        WorldClock clock { get; set; }
	}
}
