using System;
using System.Collections.Generic;

namespace Easy.Shapes
{
    /// <summary>
    /// Only utility functions necessary for this level
    /// </summary>
    public class Circle : Polyline
    {
        #region Fields
        private Vertex _vCenter = new Vertex();
        private double _dRadius = 0;
        #endregion Fields
        #region Methods
        /// <summary>
        /// Sets the definition of the Circle
        /// </summary>
        /// <param name="vCenter"></param>
        /// <param name="dRadius"></param>
        public void Set(Vertex vCenter, double dRadius)
        {
            _vCenter = (Vertex)vCenter.Clone();
            _dRadius = dRadius;
        }

        public Vertex GetPointAtAngle(double dAngle)
        {
            return new Vertex(_vCenter.X + _dRadius * Math.Cos(dAngle),
                _vCenter.Y + _dRadius * Math.Sin(dAngle));
        }


        /// <summary>
        /// Get a formed circle according to the number of points given
        /// </summary>
        /// <param name="iNPoints"></param>
        /// <param name="lvCircle"></param>
        public void GetPoints(int iNPoints, out List<Vertex> lvCircle)
        {
            double dDeltaAngle = 2 * Math.PI / iNPoints;
            double dAngle = 0;
            lvCircle = new List<Vertex>();
            for(int i = 0; i < iNPoints; i++)
            {
                dAngle = i * dDeltaAngle;
                lvCircle.Add(GetPointAtAngle(dAngle));
            }
            lvCircle.Add (GetPointAtAngle(0));
        }
        #endregion Methods
    }
}
