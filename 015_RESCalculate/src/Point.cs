/*
 * Holds one screw position as X and Y offsets.
 */
namespace RES.Calculate
{
    public class Point
    {
        public double X;
        public double Y;

        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}
