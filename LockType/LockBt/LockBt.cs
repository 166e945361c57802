/*
 * Declares an empty class with no members or behavior.
 */
namespace LockType.LockBt
{
    class LockBt
    {
    }
}
