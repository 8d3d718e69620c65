/*
 * Holds one global static flag, isAble, which starts as true.
 */
namespace Singleton
{
    public static class AbleInstance
    {
        public static bool isAble = true;
    }
}
