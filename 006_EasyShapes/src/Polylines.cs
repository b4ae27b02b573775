using System;
using System.Collections.Generic;

namespace Easy.Shapes
{
    /// <summary>
    /// A list of polylines
    /// </summary>
    [Serializable]
    public class Polylines : List<Polyline>, ICloneable
    {
        /******************************************************/
        /*Constructors                                        */
        #region Constructors
        /// <summary>
        /// Parameterless constructor
        /// </summary>
        public Polylines()
        {

        }
        #endregion Constructors

        /******************************************************/
        /*Methods                                             */
        #region Methods

        #region GetBoundingBox
        /// <summary>
        /// Returns a bounding box around all polylines
        /// </summary>
        /// <param name="vLowerLeft"></param>
        /// <param name="vUpperRight"></param>
        public void GetBoundingBox(ref Vertex vLowerLeft, ref Vertex vUpperRight)
        {
            Polyline polyline;
            double dXmin = double.MaxValue, dXmax = double.MinValue, dYmin = double.MaxValue, 
                dYmax = double.MinValue;

            for (int i = 0; i < this.Count; i++)
            {
                polyline = this[i];
                for (int j = 0; j < polyline.Count; j++)
                {
                    if (polyline[j].X < dXmin)
                        dXmin = polyline[j].X;

                    if (polyline[j].X > dXmax)
                        dXmax = polyline[j].X;

                    if (polyline[j].Y < dYmin)
                        dYmin = polyline[j].Y;

                    if (polyline[j].Y > dYmax)
                        dYmax = polyline[j].Y;
                }
            }
            vLowerLeft.Set(dXmin, dYmin);
            vUpperRight.Set(dXmax, dYmax);
        }
        #endregion GetBoundingBox

        #region Adapters
        /// <summary>
        /// Gets the number of points of the last polygon
        /// </summary>
        /// <returns></returns>
        public int GetNumberOfPoints()
        {
            Polyline polygon;

            polygon = GetLastPolyGon();
            if (polygon == null)
                return -1;

            return polygon.Count;
        }
        /// <summary>
        /// Get Point by index of last polygon
        /// </summary>
        /// <param name="i"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public bool GetPoint(int i, ref Vertex v2)
        {
            bool bRet;
            Polyline polygon;
            polygon = GetLastPolyGon();
            if (polygon == null)
                return false;

            bRet = i >= 0 && polygon.Count > i;
            if (!bRet)
                return false;

            v2 = polygon[i];
            return true;
        }
        /// <summary>
        /// Get First point of last polygon
        /// </summary>
        /// <param name="v2"></param>
        /// <returns></returns>
        public bool GetFirstPoint(ref Vertex v2)
        {
            return GetPoint(0, ref v2);
        }
        /// <summary>
        /// Get Last point added to the last polygon
        /// </summary>
        /// <param name="v2"></param>
        /// <returns></returns>
        public bool GetLastPointAdded(ref Vertex v2)
        {
            return GetPoint(GetNumberOfPoints() - 1, ref v2);
        }
        /// <summary>
        /// Add a polygon
        /// </summary>
        /// <param name="lv"></param>
        /// <returns></returns>
        public bool AddPolygon(List<Vertex> lv)
        {
            Polyline polygon = new Polyline();

            polygon.AddRange(lv);
            Add(polygon);
            return true;
        }
        /// <summary>
        /// Add an empty polygon
        /// </summary>
        /// <returns></returns>
        public bool AddPolygon()
        {
            Polyline polygon = new Polyline();
            Add(polygon);
            return true;
        }
        /// <summary>
        /// Get last added polygon, if list empty return null;
        /// </summary>
        /// <returns></returns>
        public Polyline GetLastPolyGon()
        {
            int iLastPolyGonIndex = Count - 1;
            if (iLastPolyGonIndex < 0)
                return null;

            return this[iLastPolyGonIndex];
        }
        /// <summary>
        /// Remove last point added. If no points to remove, function fails.
        /// </summary>
        /// <returns></returns>
        public bool RemoveLastAddedPoint()
        {
            Polyline polygon = GetLastPolyGon();
            if (polygon == null)
                return false;

            if (polygon.Count < 1)
                return false;

            polygon.RemoveAt(polygon.Count - 1);
            return true;
        }
        /// <summary>
        /// Add a point to the last polygon in the list. If the list is empty,
        /// this function fails, use AddPolygon first.
        /// </summary>
        /// <param name="v2"></param>
        /// <returns></returns>
        public bool AddPointToLastPolygon(Vertex v2)
        {
            Polyline polygon;
            Vertex v2Copy = (Vertex)v2.Clone();

            polygon = GetLastPolyGon();
            if (polygon == null)
                return false;

            polygon.Add(v2Copy);
            return true;
        }
        #endregion Adapters

        /***************************************************************************/
        /*Inner Polylines                                                          */
        #region Inner Polylines
        /// <summary>
        /// Get all inner polylines, and returns them in an array
        /// [i] - true when the polyline is inside another polyline
        /// </summary>
        /// <returns></returns>
        private void GetInnerPolylines(out bool[] baInner)
        {
            baInner = new bool[base.Count];
            for (int i = 0; i < baInner.Length; i++)
            {
                baInner[i] = false;
            }

            bool isInside;
            for (int i = 0; i < Count; i++)
            {
                isInside = false;
                for (int j = 0; j < Count && !isInside; j++)
                {
                    if (i == j)
                        continue;

                    if (baInner[i])
                        continue;

                    isInside = base[j].IsInside(this[i]);

                }
                baInner[i] = false;
                if (isInside)
                    baInner[i] = true;
            }
        }
        /// <summary>
        /// Gets an array of Polyline objects which represent the polygon outline
        /// </summary>
        /// <returns></returns>
        private void FilterOutInnerPolygons(out List<LineList> lllLinesOfPolygons)
        {
            LineList ll;
            LineList llHull = new LineList();
            List<Vertex> lv = new List<Vertex>();

            lllLinesOfPolygons = new List<LineList>();
            bool[] baInner;


            GetInnerPolylines(out baInner);
            for (int i = 0; i < Count; i++)
            {

                if (baInner[i])
                {
                }
                else
                {
                    ll = new LineList();
                    this[i].GetLines(ref ll);
                    lllLinesOfPolygons.Add(ll);
                }
            }
        }
        /// <summary>
        /// Returns copies of the polylines that are not inside another polyline
        /// </summary>
        /// <returns></returns>
        public Polylines GetFilteredOutInnerPolygons()
        {
            LineList ll = new LineList();
            LineList llHull = new LineList();
            List<Vertex> lv = new List<Vertex>();

            bool[] baInner;
            Polylines polylines = new Polylines();

            GetInnerPolylines(out baInner);
            for (int i = 0; i < Count; i++)
            {

                if (baInner[i])
                {
                }
                else
                    polylines.Add((Polyline)base[i].Clone());

            }
            return polylines;
        }

        /// <summary>
        /// Splits lines into smaller lines by intersections
        /// </summary>
        /// <param name="lllLinesOfPolygons">Polygons from polyline divided in lines</param>
        /// <param name="lllLinesOfPolygonsNew">New lines arranged in LineList</param>
        private void GetNewLinesWithIntersectionPoints(List<LineList> lllLinesOfPolygons, out List<LineList> lllLinesOfPolygonsNew)
        {
            LineList ll1;
            LineList ll2 = new LineList();
            LineList llIntersecting = new LineList();
            Line l1 = null;//Current candidate for breaking into multiple lines
            List<Vertex> lvIntersections;
            List<Vertex> lvIntersectionsOfLineOnAllParts = new List<Vertex>();
            lllLinesOfPolygonsNew = new List<LineList>();

            for (int i = 0; i < lllLinesOfPolygons.Count; i++)
            {
                ll1 = lllLinesOfPolygons[i];
                lllLinesOfPolygonsNew.Add(new LineList());
                for (int j = 0; j < ll1.Count; j++)
                {
                    l1 = ll1[j];

                    //Get all intersections of current line with others
                    lvIntersectionsOfLineOnAllParts.Clear();
                    for (int k = 0; k < lllLinesOfPolygons.Count; k++)
                    {
                        if (i == k)
                            continue;//<--Don't test against myself

                        if (GetIntersecting(l1, lllLinesOfPolygons[k], out lvIntersections))
                            lvIntersectionsOfLineOnAllParts.AddRange(lvIntersections);
                    }

                    //if none, add the line
                    if (lvIntersectionsOfLineOnAllParts.Count == 0)
                    {
                        lllLinesOfPolygonsNew[i].Add(l1);
                    }
                    else
                    {//Order the intersections from closest to farthest
                        OrderIntersections(l1, ref lvIntersectionsOfLineOnAllParts);
                        //Construct new lines with the intersections points
                        lllLinesOfPolygonsNew[i].Add(new Line(l1.Start, lvIntersectionsOfLineOnAllParts[0]));
                        for (int k = 0; k < lvIntersectionsOfLineOnAllParts.Count - 1; k++)
                        {
                            lllLinesOfPolygonsNew[i].Add(
                                    new Line(lvIntersectionsOfLineOnAllParts[k], lvIntersectionsOfLineOnAllParts[k + 1]));
                        }
                        lllLinesOfPolygonsNew[i].Add(new Line(
                            lvIntersectionsOfLineOnAllParts[lvIntersectionsOfLineOnAllParts.Count - 1], l1.End));

                    }
                }
            }
        }

        public Polylines GetOuterPolylineTest()
        {
            List<LineList> lllLinesOfPolygons, lllLinesOfPolygonsNew;

            LineList llCopy = new LineList();
            LineList llNew = new LineList();

            Line lineClosest = null;
            Line nextLine;
            List<Vertex> lv = new List<Vertex>();
            int iLineToTestIndex;
            Polyline pl;
            Polylines plPolylines = new Polylines();

            pl = new Polyline();

            //Split the polylines
            FilterOutInnerPolygons(out lllLinesOfPolygons);
            GetNewLinesWithIntersectionPoints(lllLinesOfPolygons, out lllLinesOfPolygonsNew);

            //Remove invalid lines
            RemoveInsideVertices(ref lllLinesOfPolygonsNew);

            //Construct the vertices as polylines
            for (int i = 0; i < lllLinesOfPolygonsNew.Count; i++)
            {
                plPolylines.Add(GetPolyVertices(lllLinesOfPolygonsNew[i]));
            }
            return plPolylines;
        }

        /// <summary>
        /// Returns a single polyline that defines the hull
        /// </summary>
        /// <returns></returns>
        public Polyline GetOuterPolyline()
        {
            List<LineList> lllLinesOfPolygons, lllLinesOfPolygonsNew;

            LineList llCopy = new LineList();
            LineList llNew = new LineList();

            Line lineClosest = null;
            Line nextLine;
            List<Vertex> lv = new List<Vertex>();
            int iLineToTestIndex;
            Polyline pl = new Polyline();

            //Split the polylines
            FilterOutInnerPolygons(out lllLinesOfPolygons);
            GetNewLinesWithIntersectionPoints(lllLinesOfPolygons, out lllLinesOfPolygonsNew);
            //Remove invalid lines
            RemoveInsideVertices(ref lllLinesOfPolygonsNew);

            //Merge the IntersectionsList;
            for (int i = 0; i < lllLinesOfPolygonsNew.Count; i++)
            {
                llCopy.AddRange(lllLinesOfPolygonsNew[i]);
            }

            //Begin adding from the first one
            if (llCopy.Count > 0)
            {
                lineClosest = llCopy[0];
                llNew.Add(lineClosest);
                llCopy.RemoveAt(0);
            }

            //Continue connecting lines until there are no more to connect
            while (GetLineConnected(lineClosest, llCopy, out iLineToTestIndex))
            {
                nextLine = llCopy[iLineToTestIndex];
                llNew.Add(nextLine);
                llCopy.RemoveAt(iLineToTestIndex);
                lineClosest = nextLine;
            }

            //Construct the vertices as polylines
            pl = GetPolyVertices(llNew);

            return pl;
        }
        /// <summary>
        /// Test which line in the array are connected to the specified line
        /// </summary>
        /// <param name="lineIn"></param>
        /// <param name="ll"></param>
        /// <param name="iIndexConnected"></param>
        private bool GetLineConnected(Line lineIn, LineList ll, out int iIndexConnected)
        {
            iIndexConnected = -1;
            for (int i = 0; i < ll.Count && iIndexConnected == -1; i++)
            {
                if (lineIn.Equals(ll[i]))
                    continue;

                if (lineIn.Start.Equals(ll[i].Start, 0.0001))
                    iIndexConnected = i;
                else if (lineIn.Start.Equals(ll[i].End, 0.0001))
                    iIndexConnected = i;
                else if (lineIn.End.Equals(ll[i].Start, 0.0001))
                    iIndexConnected = i;
                else if (lineIn.End.Equals(ll[i].End, 0.0001))
                    iIndexConnected = i;
            }
            return iIndexConnected != -1;
        }
        /// <summary>
        /// Places all the intersections in a nice order from nearest to farthest
        /// </summary>
        /// <param name="line"></param>
        /// <param name="lvIntersectionsOfLineOnAllParts"></param>
        private void OrderIntersections(Line line, ref List<Vertex> lvIntersectionsOfLineOnAllParts)
        {
            List<Vertex> lvNew = new List<Vertex>();
            int iClosest;

            Vertex vCurr = line.Start;

            while (lvIntersectionsOfLineOnAllParts.Count > 0)
            {
                GetClosestIndex(vCurr, lvIntersectionsOfLineOnAllParts, out iClosest);
                lvNew.Add(lvIntersectionsOfLineOnAllParts[iClosest]);
                lvIntersectionsOfLineOnAllParts.RemoveAt(iClosest);
            }
            lvIntersectionsOfLineOnAllParts.AddRange(lvNew);
        }
        /// <summary>
        /// Works with the previous function in order to get the ordered points
        /// </summary>
        /// <param name="v"></param>
        /// <param name="lvIntersections"></param>
        /// <param name="iClosest"></param>
        private void GetClosestIndex(Vertex v, List<Vertex> lvIntersections, out int iClosest)
        {
            double dDis, dDisMin = double.MaxValue;

            iClosest = -1;

            if (lvIntersections.Count < 1)
                return;

            for (int i = 0; i < lvIntersections.Count; i++)
            {
                dDis = v.DistanceTo(lvIntersections[i]);

                if (dDis >= dDisMin)
                    continue;

                iClosest = i;
                dDisMin = dDis;
            }

        }
        /// <summary>
        /// Gets intersection of a line with all the other polylines
        /// </summary>
        /// <param name="line"></param>
        /// <param name="ll"></param>
        /// <param name="lvIntersections"></param>
        /// <returns></returns>
        private bool GetIntersecting(Line line, LineList ll, out List<Vertex> lvIntersections)
        {
            Line lCurr;
            bool bFound = false;
            lvIntersections = new List<Vertex>();
            Vertex vIntersection;

            for (int i = 0; i < ll.Count; i++)
            {
                lCurr = ll[i];

                if (line.GetIntersection(lCurr, out vIntersection))
                {
                    lvIntersections.Add(vIntersection);
                    bFound = true;
                }
            }
            return bFound;
        }
        /// <summary>
        /// Removes the vertices that are inside the intersection of all polylines
        /// </summary>
        private void RemoveInsideVertices(ref List<LineList> lllPolylineSets)
        {
            LineList ll;
            List<LineList> lllPolylineSetsClean = new List<LineList>();
            Line l;
            bool bInsideOne;
            bool bInsideTangent;

            for (int i = 0; i < lllPolylineSets.Count; i++)
            {
                ll = lllPolylineSets[i];
                lllPolylineSetsClean.Add(new LineList());
                for (int j = 0; j < ll.Count; j++)
                {
                    bInsideOne = false;
                    bInsideTangent = false;
                    l = ll[j];
                    for (int k = 0; k < lllPolylineSets.Count; k++)
                    {
                        if (i == k)
                            continue;//<--Don't test against myself


                        if (HasOneVertexInside(l, lllPolylineSets[k]))
                            bInsideOne = true;
                        if (IsStartAndEndTangent(l, lllPolylineSets[k]))
                            bInsideTangent = true;
                    }

                    if (!(bInsideOne || bInsideTangent))
                        lllPolylineSetsClean[i].Add(l);

                }
            }

            lllPolylineSets.Clear();
            lllPolylineSets.AddRange(lllPolylineSetsClean);
        }
        /// <summary>
        /// Checks if the vertex or its start and end is on same plane that one line
        /// </summary>
        /// <param name="line"></param>
        /// <param name="ll"></param>
        /// <returns></returns>
        private bool IsStartAndEndTangent(Line line, LineList ll)
        {
            bool bInside = false;
            Polyline plVertices = GetPolyVertices(ll);

            //See if the start is tangent to any of the lines
            if (IsOnOneLine(line.Start, ll))
                if (IsOnOneLine(line.End, ll))
                    bInside = true;

            

            return bInside;
        }
        /// <summary>
        /// Chceks if the Start or End vertex of a line is inside the polyline
        /// </summary>
        /// <param name="line"></param>
        /// <param name="ll"></param>
        /// <returns></returns>
        private bool HasOneVertexInside(Line line, LineList ll)
        {
            bool bInside = false;
            Polyline plVertices = GetPolyVertices(ll);

            if (plVertices.IsInside(line.Start) && !IsOnOneLine(line.Start, ll))//To fix the problem with poinds that are in perimeter, but not vertices
                bInside = true;
            else if (plVertices.IsInside(line.End) && !IsOnOneLine(line.End, ll))
                bInside = true;
            return bInside;
        }
        /// <summary>
        /// Checks if a point is on any line
        /// </summary>
        /// <param name="v"></param>
        /// <param name="ll"></param>
        /// <returns></returns>
        private bool IsOnOneLine(Vertex v, LineList ll)
        {
            bool bInside = false;

            for (int i = 0; i < ll.Count && !bInside; i++)
            {
                if (ll[i].IsPointOnLine(v, 0.0001))
                    bInside = true;
            }

            return bInside;
        }

        /// <summary>
        /// Converts a list of lines into vertices
        /// </summary>
        /// <param name="ll"></param>
        /// <returns></returns>
        private Polyline GetPolyVertices(LineList ll)
        {
            Polyline polyline = new Polyline();
            int iEndIndex;

            if (ll.Count < 1)
                return polyline;

            //Add the points
            for (int i = 0; i < ll.Count; i++)
            {
                if (i == ll.Count - 1)
                    iEndIndex = 0;
                else
                    iEndIndex = i + 1;

                if (!ll[iEndIndex].IsConnected(ll[i].Start))
                    polyline.Add(ll[i].Start);

                if (!ll[iEndIndex].IsConnected(ll[i].End))
                    polyline.Add(ll[i].End);
            }

            //Close the polyine
            if (polyline.Count > 0)
                polyline.Add((Vertex)polyline[0].Clone());

            return polyline;

        }
        #endregion Inner Polylines

        #endregion Methods

        #region ICloneable Members

        public object Clone()
        {
            Polylines polylines = new Polylines();
            for (int i = 0; i < Count; i++)
            {
                polylines.Add((Polyline)this[i].Clone());
            }
            return polylines;
        }

        #endregion ICloneable Members
    }
}
