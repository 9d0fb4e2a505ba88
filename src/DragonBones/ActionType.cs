namespace DragonBones
{

    /// <summary>
    /// - Action type.
    /// </summary>
    /// <language>en_US</language>
    /// <language>zh_CN</language>
    /// <see cref="DragonBones.ActionData"/>
    public enum ActionType
    {
        /**
         * - Play the animation.
         * @see dragonBones.Animation#play()
         * @version DragonBones 4.5
         * @language en_US
         */
        /**
         * - 播放动画。
         * @see dragonBones.Animation#play()
         * @version DragonBones 4.5
         * @language zh_CN
         */
        Play = 0,

        /**
         * - Avtivate a frame action.
         * @see dragonBones.ActionFrame
         * @version DragonBones 4.5
         * @language en_US
         */
        /**
         * - 激活帧动作。
         * @see dragonBones.ActionFrame
         * @version DragonBones 4.5
         * @language zh_CN
         */
        Frame = 10,
        /**
         * - Avtivate a sound action.
         * @version DragonBones 4.5
         * @language en_US
         */
        /**
         * - 激活声音动作。
         * @version DragonBones 4.5
         * @language zh_CN
         */
        Sound = 11
    }
}
