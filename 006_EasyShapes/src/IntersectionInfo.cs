using System;
using System.Collections.Generic;

namespace Easy.Shapes
{
    /// <summary>
    /// Stores intersections along with other info
    /// </summary>
    public struct IntersectionInfo
    {
        #region Public Fields

        /// <summary>
        /// There are tangent lines
        /// </summary>
        public bool bTangent;
        /// <summary>
        /// Tangent Intersections
        /// </summary>
        public List<Vertex> lvTangents;
        /// <summary>
        /// Lines to which tangents where tested against
        /// </summary>
        public List<int> liTangentLinesPart;
        /// <summary>
        /// The polyline from which the part is from
        /// </summary>
        public List<int> liTangentLinesContainer;
        #endregion Public Fields
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="b"></param>
        public IntersectionInfo(bool b)
        {
            bTangent = false;
            lvTangents = new List<Vertex>();
            liTangentLinesPart = new List<int>();
            liTangentLinesContainer = new List<int>();
        }
        #endregion Constructors
        #region Methods
        /// <summary>
        /// Remove tangent
        /// </summary>
        /// <param name="vTangent"></param>
        /// <param name="dPrecision"></param>
        public void RemoveTangent(Vertex vTangent, double dPrecision)
        {
            for (int i = lvTangents.Count - 1; i > -1; i--)
            {
                if (vTangent.Equals(lvTangents[i], dPrecision))
                {
                    lvTangents.RemoveAt(i);
                    liTangentLinesPart.RemoveAt(i);
                    liTangentLinesContainer.RemoveAt(i);
                }
            }
        }
        #endregion Methods
    }
}
