/*
 * Triangulation algorithm choice; DTSweep at 0 is the only one.
 */
namespace Poly2Tri
{
    public enum TriangulationAlgorithm
    {
        DTSweep = 0,
    }
}
