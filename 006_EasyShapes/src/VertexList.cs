using System;
using System.Collections.Generic;

namespace Easy.Shapes
{
    /// <summary>
    /// Utilities for lists of vertices
    /// </summary>
    public class VertexList : List<Vertex>
    {
        #region Generic Methods
        /// <summary>
        /// Gets all the indeces of a vertex
        /// </summary>
        /// <param name="lv"></param>
        /// <param name="v"></param>
        /// <param name="dPrecision"></param>
        /// <param name="liIndexes"></param>
        /// <returns></returns>
        public static int IndexesOf(List<Vertex> lv, Vertex v, double dPrecision, ref List<int> liIndexes)
        {
            int iStart = 0, iIndex;
            do
            {
                iIndex = IndexOf(lv, v, iStart, dPrecision);
                if (iIndex != -1)
                    liIndexes.Add(iIndex);

                iStart = iIndex + 1;
            }

            while (iIndex != -1);

            return liIndexes.Count;

        }
        #endregion Generic Methods

        #region Utilities

        /// <summary>
        /// Gets the index of a vertex using a precision parameter
        /// </summary>
        /// <param name="v"></param>
        /// <param name="dPrecision"></param>
        /// <returns></returns>
        public static int IndexOf(List<Vertex> lv, Vertex v, double dPrecision)
        {
            int iStart = 0;
            return IndexOf(lv, v, iStart, dPrecision);
        }

        /// <summary>
        /// Gets the index starting from the specified index
        /// </summary>
        /// <param name="v"></param>
        /// <param name="iStart"></param>
        /// <param name="dPrecision"></param>
        /// <returns></returns>
        public static int IndexOf(List<Vertex> lv, Vertex v, int iStart, double dPrecision)
        {
            for (int i = iStart; i < lv.Count; i++)
            {
                if (v.Equals(lv[i], dPrecision))
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Gets a list of all the doubles and returns their number
        /// </summary>
        /// <param name="dPrecision"></param>
        /// <param name="lv"></param>
        /// <param name="liDoubleIndexes"></param>
        public static int GetDoubles(double dPrecision, List<Vertex> lv, ref List<int> liDoubleIndexes)
        {
            int iStart = 0, iIndex;
            liDoubleIndexes.Clear();
            Vertex v;

            for (int i = 0; i < lv.Count; i++)
            {
                if (liDoubleIndexes.IndexOf(i) != -1)
                    continue;

                v = lv[i];
                iStart = i + 1;
                do
                {
                    iIndex = IndexOf(lv, v, iStart, dPrecision);
                    if (iIndex != -1)
                        liDoubleIndexes.Add(iIndex);

                    iStart = iIndex + 1;
                }
                while (iIndex != -1);
            }
            return liDoubleIndexes.Count;
        }
        #endregion Utilities

        #region Sorting

        /// <summary>
        /// Sorts by Y, then by X
        /// </summary>
        /// <param name="lvIntersections"></param>
        public static void OrderVertices(ref List<Vertex> lvIntersections)
        {
            for (int i = 0; i < lvIntersections.Count; i++)
            {
                lvIntersections.Sort(new Comparison<Vertex>(CompareVertex));
            }
        }

        /// <summary>
        /// Compares two vertices by Y, then by X
        /// </summary>
        /// <param name="vOne"></param>
        /// <param name="vTwo"></param>
        /// <returns></returns>
        public static int CompareVertex(Vertex vOne, Vertex vTwo)
        {
            if (vOne.Y < vTwo.Y)
                return -1;

            if (vOne.Y > vTwo.Y)
                return 1;

            if (vOne.X < vTwo.X)
                return -1;

            if (vOne.X > vTwo.X)
                return 1;

            return 0;
        }
        #endregion Sorting
    }
}
