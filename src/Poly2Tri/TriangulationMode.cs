/*
 * Whether triangulation ignores constraints, honors them, or treats the input as a polygon.
 */
namespace Poly2Tri
{
    public enum TriangulationMode
    {
        Unconstrained = 0,
        Constrained = 1,
        Polygon = 2
    }
}
