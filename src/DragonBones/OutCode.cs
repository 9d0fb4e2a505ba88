/*
 * Power-of-two flags, so Left with Top combines to 5.
 */
namespace DragonBones
{
    enum OutCode
    {
        InSide = 0,
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8,
    }
}
