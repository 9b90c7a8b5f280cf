/*
 * Defines interpolation levels with explicit values, and fixed or free surface types.
 */
using telmeren.SensorMat.Surface;

namespace telmeren.SensorMat.Surface
{
    public enum Interpolation
    {
        NONE = 0,
        MEDIUM = 3,
        FINE = 6
    };

    public enum SurfaceType
    {
        FIXED = 0,
        FREE = 1
    }
}
