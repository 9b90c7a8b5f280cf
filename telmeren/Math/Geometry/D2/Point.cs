/*
 * An immutable 2D point whose DistanceTo gives the Euclidean distance, e.g. 5 from (0,0) to (3,4).
 */
namespace telmeren.Math.Geometry.D2
{
    public class Point
    {
        public double X { get; private set; }
        public double Y { get; private set; }

        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double DistanceTo(Point other)
            => System.Math.Sqrt((other.X - X) * (other.X - X) + (other.Y - Y) * (other.Y - Y));
    }
}
