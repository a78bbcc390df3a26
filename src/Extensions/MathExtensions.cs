/*
 * Converts degrees to radians by multiplying by pi/180, so 90 gives pi/2.
 */
using System;

namespace CaltaRia.Extensions
{
    internal static class MathExtensions
    {
        public static double ConvertDegreesToRadians(this double degrees)
        {
            return (Math.PI / 180) * degrees;
        }
    }
}
