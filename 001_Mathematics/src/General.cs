namespace Mathematics
{
    public class General
    {
        public static double GetDegrees(double dRad)
        {
            return 180 * dRad / 3.141592653589793;
        }
        
        public static double GetRadian(double dDegrees)
        {
            return dDegrees * 3.141592653589793 / 180;
        }
    }
}
