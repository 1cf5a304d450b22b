/*
 * Orientation result: clockwise, counterclockwise or collinear, valued 0, 1 and 2.
 */
namespace Poly2Tri
{
    public enum Orientation
    {
        CW = 0,
        CCW = 1,
        Collinear = 2
    }
}
