namespace Common.Utils
{
    /// <summary>
    /// 判断两个对象是否相等的委托
    /// </summary>
    public delegate bool CompareDelegate<T>(T x, T y);
}
