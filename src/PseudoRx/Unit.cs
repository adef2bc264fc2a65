/*
 * Provides a fieldless value type standing in for no value.
 */
namespace PseudoRx
{
    /// <summary>
    /// Void型の代替となる型
    /// </summary>
    public struct Unit
    {
        static Unit _default = new Unit();
        public static Unit Default { get { return _default; } }
    }
}
