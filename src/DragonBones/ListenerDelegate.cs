namespace DragonBones
{
    /// <summary>
    /// 定义事件监听器删除器
    /// @private
    /// </summary>
    /// <language>en_US</language>
    /// <language>zh_CN</language>

    //如果有参数需要定义EventObject类型的参数将参数包裹进去
    public delegate void ListenerDelegate<T>(string type, T eventObject);
}
