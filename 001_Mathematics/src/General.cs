/*
 * Converts angles between radians and degrees through the fixed ratio of 180 degrees to pi
 * radians.
 */
using System;

namespace Mathematics
{
    public class General
    {
        public static double GetDegrees(double dRad)
        {
            // For example, pi / 2 radians gives 90 degrees.
            return 180 * dRad / Math.PI;
        }
        
        public static double GetRadian(double dDegrees)
        {
            return dDegrees * Math.PI / 180;
        }
    }
}
