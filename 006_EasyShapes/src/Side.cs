/*
 * Six side values with no explicit numbers, so On is zero and Undefined is five.
 */
namespace Easy.Shapes
{
    public enum Side
    {
        On,
        Above,
        Underneeth,
        Left,
        Right,
        Undefined
    }
}
