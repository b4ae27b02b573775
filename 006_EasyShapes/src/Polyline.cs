/*
 * Stores a sequence of 2D vertices as a list that serves as an open path or, when its last vertex
 * lies within a small tolerance of the first, as a closed polygon. Queries read the vertices
 * directly: point containment uses an even-odd ray test, and there are signed area, centroid,
 * length and bounding-box methods. Transforms change each vertex object in place and, for rotation
 * and translation, also move the separate reference vertex. Offset calls OffsetInternal and, if
 * the area changed against the requested direction, restores the saved vertices and offsets again
 * with the negated distance. Simplify replaces runs of vertices with margin-bounded chords and
 * falls back to a Melkman-style convex hull.
 */
namespace Easy.Shapes
{
    #region DEPENDENCIES

    using System;
    using System.Collections.Generic;

    #endregion

    [Serializable]
    public class Polyline : List<Vertex>, ICloneable
    {
        #region FIELDS

        /// <summary>
        /// Distance tolerance for vertex equality in IsEqual, RemoveDoubles and
        /// GetFirstMatchingPoint, for the near-zero offset check, and for the small probe steps in
        /// IsInside(Polyline) and GetLastVertexWithinMargin; several other checks use a literal
        /// 0.001, which matches this default.
        /// </summary>
        double _dPrecision = 0.001;

        /// <summary>
        /// Extra vertex that is not part of the list; both RotateDegrees overloads and Translate
        /// move it along with the vertices and Clone copies it, but Scale, ReverseY and the offset
        /// methods leave it where it is.
        /// </summary>
        protected Vertex _vReference = new Vertex(); 

        #endregion

        #region CONSTRUCTORS

        public Polyline() { }

        /// <summary>
        /// Stores clones of both vertices rather than the passed objects, giving a two-vertex open
        /// path.
        /// </summary>
        public Polyline(Vertex vStart, Vertex vEnd)
        {

            Add((Vertex)vStart.Clone());
            Add((Vertex)vEnd.Clone());
        }

        /// <summary>
        /// Each vertex is built through the Vertex copy constructor rather than shared with lv; an
        /// empty list yields an empty polyline.
        /// </summary>
        public Polyline(List<Vertex> lv)
        {
            for (int i = 0; i < lv.Count; i++)
                Add(new Vertex(lv[i]));
        } 

        #endregion

        #region PROPERTIES

        public Vertex Reference
        {
            get { return _vReference; }
            // Stores the given object itself, so the transform methods later modify the caller's
            // vertex.
            set { _vReference = value; }
        }

        #endregion

        #region METHODS

        public bool IsInside(Vertex v)
        {
            // Forwards to the coordinate overload, so the same even-odd rule and boundary
            // behaviour apply.
            return IsInside(v.X, v.Y);
        }

        /// <summary>
        /// Hides List&lt;Vertex&gt;.Add with a plain pass-through; calls made through a
        /// List&lt;Vertex&gt; reference, and AddRange, reach the base list directly.
        /// </summary>
        public void Add(Vertex v)
        {
            
            base.Add(v);
        }

        // Closes the Polyline if its not closed
        public void Close()
        {
            // An empty polyline stays empty; a single vertex is never reported closed by IsClosed,
            // so it gets a clone of itself appended.
            if (Count < 1)
                return;

            if (!IsClosed())
                Add((Vertex) this[0].Clone());
        }

        public bool IsEqual(int iVertex1, int iVertex2)
        {
            // Both indices must be valid list indices or the List indexer throws; equality means a
            // distance strictly below _dPrecision.
            return this[iVertex1].DistanceTo(this[iVertex2]) < _dPrecision;
        }

        public bool IsClosed()
        {
            // With fewer than two vertices there is no distinct last vertex, so the path counts as
            // open; three vertices (0,0),(1,0),(0,0.0005) count as closed because the last lies
            // within 0.001 of the first.
            if (Count < 2)
                return false;

            if (IsEqual(0, Count -1))
                return true;
            else
                return false;
            
        }

        /// <summary>
        /// Returns a Polyline which contains all vertices of the specified Linelist
        /// excluding the double vertices
        /// </summary>
        /// <param name="ll"></param>
        /// <returns></returns>
        public static Polyline GetPolyVertices(LineList ll)
        {
            // Walks the lines cyclically, treating the first line as the successor of the last,
            // and keeps each endpoint the next line is not connected to. For lines A-B, B-C, C-A
            // this keeps A, B and C once each, because every shared joint is dropped as an end and
            // kept as the next line's start.
            Polyline pl = new Polyline();
            int iNext;

            // An empty line list yields an empty polyline.
            if (ll.Count < 1)
                return pl;

            for (int i = 0; i < ll.Count; i++)
            {
                if (i == ll.Count - 1)
                    iNext = 0;
                else
                    iNext = i + 1;

                if (!ll[iNext].IsConnected(ll[i].Start))
                    pl.Add(ll[i].Start);

                if (!ll[iNext].IsConnected(ll[i].End))
                    pl.Add(ll[i].End);
            }

            // The result is closed by appending a clone of its first vertex, so the example above
            // becomes A,B,C,A.
            if (pl.Count > 0)
                pl.Add((Vertex)pl[0].Clone());
            
            return pl;
        }

        public void SetToCircle(Vertex vCenter, double dDiameter)
        {
            // Replaces all vertices with the 20 points Circle.GetPoints produces for this centre
            // and a radius of half the diameter; the reference vertex is not changed.
            Circle c = new Circle();
            List<Vertex> lv = new List<Vertex>();

            Clear();
            c.Set(vCenter, dDiameter / 2);
            c.GetPoints(20, out lv);
            AddRange(lv); 
        }

        // Sets the values of this Polyline to a rectangle
        //      dWidth:         is in X direction
        //      dLength:        is in Y-direction
        //      vCenter:        is the middle of the rectangle
        public void SetToRectangle(Vertex vCenter, double dLength, double dWidth)
        {
            // Adds five vertices in clockwise order for a Y-up frame, starting at the top-left
            // corner and repeating it, so the result is closed; centre (0,0), length 2 and width 4
            // give (-2,1),(2,1),(2,-1),(-2,-1),(-2,1).
            Clear();

            this.Add(new Vertex(vCenter.X - dWidth / 2, vCenter.Y + dLength / 2));
            this.Add(new Vertex(vCenter.X + dWidth / 2, vCenter.Y + dLength / 2));
            this.Add(new Vertex(vCenter.X + dWidth / 2, vCenter.Y - dLength / 2));
            this.Add(new Vertex(vCenter.X - dWidth / 2, vCenter.Y - dLength / 2));
            this.Add(new Vertex(vCenter.X - dWidth / 2, vCenter.Y + dLength / 2));
        }


        /// <summary>
        /// Determines if the given point is inside the polygon
        /// </summary>
        /// <param name="pointX">the x coordinate of the given point</param>
        /// <param name="pointY">the y coordinate of the given point</param>
        /// <returns>true if the point is inside the polygon; otherwise, false</returns>
        public bool IsInside(double pointX, double pointY)
        {
            // Even-odd ray test: each edge crossed by a ray from the point toward negative X flips
            // the result, so an odd count means inside; an empty polyline has no edges and returns
            // false.
            bool result = false;
            int pointCount = this.Count;
            for (int i = 0; i < pointCount; i++)
            {
                // Wraps j to 0 for the last vertex so the edge from last to first is tested too;
                // when the last vertex equals the first exactly, that edge is horizontal and adds
                // no crossing.
                int j = (i + 1) % pointCount;

                // The half-open test (one end strictly below pointY, the other at or above) counts
                // a vertex lying exactly at pointY for only one of its two edges and skips
                // horizontal edges, so the division below never has a zero denominator.
                if ((this[i].Y < pointY && this[j].Y >= pointY
                    || this[j].Y < pointY && this[i].Y >= pointY))
                {
                    // X of the edge at height pointY by linear interpolation; edge (0,0)-(2,4) at
                    // pointY 1 gives 0 + 1/4 * 2 = 0.5, so a point with X 3 toggles the result.
                    if (this[i].X + (pointY - this[i].Y) / (this[j].Y - this[i].Y) * (this[j].X - this[i].X) < pointX)
                    {
                        result = !result;
                    }
                }
            }
            return result;
        }

        public bool IsInside(Polyline pl)
        {
            // pl counts as contained when each of its vertices is inside this polygon, or lies
            // within 0.001 of one of its edges and the segment of pl leaving that vertex passes
            // the inside test near both of its ends; an empty pl returns true.
            LineList ll = new LineList();
            bool bFound = false;
            Line l = new Line();
            Vertex v;

            // Check if all of this point are inside the polyline.
            // Do this by checking each point if it is inside the polyline!
            for (int i = 0; i < pl.Count; i++)
            {
                if (!IsInside(pl[i]))
                {
                    // If one point is outside the polygon.. we check if 
                    // one of the points of the other polyline is on the line.
                    bFound = false;

                    // The edge list of this polygon is built only when the first outside vertex is
                    // met and is reused for later ones.
                    if (ll.Count < 1 )
                        this.GetLines(ref ll);

                    for (int j = 0; j < ll.Count && !bFound; j++)
                    {
                        if (!ll[j].IsPointOnLine(pl[i], 0.001))
                            continue;

                        l.Start = pl[i];
                        // For the last vertex of pl the segment wraps around; on a closed pl it
                        // goes to index 1, because index 0 repeats the last vertex.
                        if (i == pl.Count - 1)
                            l.End = pl[pl.IsClosed() ? 1 : 0];
                        else
                            l.End = pl[i+1];
                        // Probe fractions are 2*_dPrecision divided by the segment length from
                        // each end; a segment of length 10 gives 0.0002 and 0.9998.
                        v = l.computePointOnLine(_dPrecision * 2 / l.GetLength());

                        if (!this.IsInside(v))
                            return false;

                        v = l.computePointOnLine(1 - _dPrecision * 2 / l.GetLength());

                        if (!this.IsInside(v))
                            return false;

                        // Only the first edge holding the vertex is checked, because bFound stops
                        // the inner loop.
                        bFound = true;
                    }

                    if (!bFound)
                        return false;
                }
            }

            return true;
        }

        public bool IsClockwise
        {
            get
            {
                // Sums the turn from each segment to the following one, where the segment after
                // the one ending at the last vertex is the one starting at index 0, so a closed
                // ring is expected. GetAngleClockwise values above pi count as counterclockwise
                // turns of 2*pi minus the value, and the rest count as clockwise turns.
                double dAngleSum = 0.0;
                double dTemp;
                double dAngleCounterclockwise = 0;
                double dAngleClockwise = 0;
                int iIndex;
                Vector lineA = new Vector();
                Vector lineB = new Vector();

                for (int i = 0; i < this.Count - 1; i++)
                {
                    lineA.Set(this[i], this[i + 1]);

                    iIndex = i + 1;

                    if (i == this.Count - 2)
                        iIndex = 0;

                    lineB.Set(this[iIndex], this[iIndex + 1]);

                    dTemp = lineA.GetAngleClockwise(lineB);

                    if (dTemp > Math.PI)
                        dAngleCounterclockwise += 2 * Math.PI - dTemp;
                    else
                        dAngleClockwise += dTemp;
                } 

                // A square whose four turns each give pi/2 sums to +2*pi and reports true; the
                // other way round each gives 3*pi/2, counted as -pi/2, totalling -2*pi and false.
                // With fewer than two vertices nothing is summed and the result is true.
                dAngleSum = dAngleClockwise - dAngleCounterclockwise;

                if (dAngleSum < 0 )
                    return false;
                else
                    return true;
            }
        }

        public void OrderClockwise()
        {
            // List.Reverse flips the vertex order in place; the reference vertex is unchanged.
            if (!IsClockwise)
                this.Reverse();
        }

        /// <summary>
        /// Adds all vertices of the specified polyline that are inside this polyline to the list.
        /// The list will be cleared!
        /// </summary>
        /// <param name="plOther"></param>
        /// <param name="lvInside"></param>
        public void GetVerticesInside(Polyline plOther, ref List<Vertex> lvInside)
        {
            // Clears the caller's list first, then adds clones of the vertices of plOther that
            // pass the even-odd test; a vertex lying exactly on an edge can fall on either side.
            lvInside.Clear();

            for (int i = 0; i < plOther.Count; i++)
            {
                if (IsInside(plOther[i]))
                    lvInside.Add((Vertex) plOther[i].Clone());
            }
        }

        /// <summary>
        /// Adds all vertices of the specified polyline that are outside this polyline to the list.
        /// The list will be cleared!
        /// </summary>
        /// <param name="plOther"></param>
        /// <param name="lvOutside"></param>
        public void GetVerticesOutside(Polyline plOther, ref List<Vertex> lvOutside)
        {
            // Complement of GetVerticesInside: together the two lists split the vertices of
            // plOther.
            lvOutside.Clear();

            for (int i = 0; i < plOther.Count; i++)
            {
                if (!IsInside(plOther[i]))
                    lvOutside.Add((Vertex)plOther[i].Clone());
            }
        }

        /// <summary>
        /// Returns the center of the polyline vertices
        /// </summary>
        public Vector Center
        {
            get
            {
                // Plain average of all vertices, so a closed ring counts its repeated vertex
                // twice: the square (0,0),(2,0),(2,2),(0,2),(0,0) gives (0.8,0.8), unlike GetCOG's
                // (1,1). With no vertices this is 0/0, giving NaN components.
                double dX = 0.0;
                double dY = 0.0;

                for (int i = 0; i < Count; i++)
                {
                    dX += this[i].X;
                    dY += this[i].Y;
                }

                return new Vector(dX / Count, dY / Count);
            }
        }

        public void GetBounds(ref Vertex vTopLeft, ref Vertex BottomRight)
        {
            // Writes into the caller's vertex objects through Set rather than replacing them, so
            // both must be non-null; top is the largest Y.
            double dL, dT, dR, dB;

            GetBounds(out dL, out dT, out dR, out dB);

            vTopLeft.Set(dL, dT);
            BottomRight.Set(dR, dB);
        }

        /// <summary>
        /// Rotates the Polyline in <iNRotations> steps til 360 degree 
        /// and checks where the bounding box is the smallest.
        /// </summary>
        /// <param name="iNRotations"></param>
        public Bounds GetSmallestBoundingBox(int iNRotations)
        {
            double dAngle;
            Polyline plOriginal;
            Bounds bSmallest, bCandidate;
            double dAreaSmallest = double.MaxValue;

            // Compares the box of the unrotated polyline with the boxes after each further
            // rotation step of 360/iNRotations degrees. A clone is rotated about its own reference
            // so this polyline stays unchanged; 4 rotations test 0, 90, 180 and 270 degrees, and 1
            // or fewer test only the original. The winning box is in that step's rotated frame,
            // and its angle is not returned.
            bSmallest = GetBounds();
            dAreaSmallest = bSmallest.GetArea();
            // Use a copy of the original polyline to not destroy it
            plOriginal = (Polyline)this.Clone();

            // Calculate in which angles we rotate
            dAngle = 360.0 / iNRotations;

            for (int i = 1; i < iNRotations; i++)
            {
                // Rotate polyline
                plOriginal.RotateDegrees(dAngle);
                // Calculate new bounding box.
                bCandidate = plOriginal.GetBounds();
                // Ties keep the earlier box, since only a strictly smaller area replaces it.
                double dArea = bCandidate.GetArea();
                // If new box is not smaller than the smallest --> continue.
                if (dArea >= dAreaSmallest)
                    continue;

                // else set new smallest
                dAreaSmallest = dArea;
                bSmallest = bCandidate;

            }

            return bSmallest;
        }

        /// <summary>
        /// Returns bounds of this.
        /// </summary>
        public Bounds GetBounds()
        {
            // Wraps the out-parameter overload into a Bounds object in left, top, right, bottom
            // order.
            double dL, dT, dR, dB;
            Bounds b = new Bounds();

            GetBounds(out dL, out dT, out dR, out dB);
            b.Set(dL, dT, dR, dB);

            return b;
        }

        /// <summary>
        /// Returns bounds of this.
        /// </summary>
        /// <param name="dLeft"></param>
        /// <param name="dTop"></param>
        /// <param name="dRight"></param>
        /// <param name="dBottom"></param>
        public void GetBounds(out double dLeft, out double dTop, 
            out double dRight, out double dBottom)
        {
            // Opposite infinities let the first vertex set all four values; with no vertices they
            // stay infinite, so left exceeds right. Top is the largest Y and bottom the smallest.
            dLeft = double.PositiveInfinity;
            dTop = double.NegativeInfinity;
            dRight = double.NegativeInfinity;
            dBottom = double.PositiveInfinity;
            Vertex v;

         
            for (int i = 0; i < Count; i++)
            {
                v = this[i];

                if (v.X < dLeft)
                    dLeft = v.X;
                if (v.Y > dTop)
                    dTop = v.Y;
                if (v.X > dRight)
                    dRight = v.X;
                if (v.Y < dBottom)
                    dBottom = v.Y;
            }
        }


        /// <summary>
        /// Returns bounds of this.
        /// </summary>
        /// <param name="vLeft"></param>
        /// <param name="vTop"></param>
        /// <param name="vRight"></param>
        /// <param name="vBottom"></param>
        public void  GetBounds(ref Vertex vLeft, ref Vertex vTop, 
                                ref Vertex vRight, ref Vertex vBottom)
        {
            // Reports the extreme vertices themselves, copied into the caller's objects through
            // Set; the strict comparisons keep the first vertex on ties, and with no vertices the
            // caller's objects are left untouched.
            Vertex vCurrent;

            if (Count < 1)
                return;

            vLeft.Set(this[0]);
            vTop.Set(this[0]);
            vRight.Set(this[0]);
            vBottom.Set(this[0]);

            for (int i = 0; i < Count; i++)
            {
                vCurrent = this[i];

                if (vCurrent.X < vLeft.X)
                    vLeft.Set(vCurrent);
                if (vCurrent.Y > vTop.Y)
                    vTop.Set(vCurrent);
                if (vCurrent.X > vRight.X)
                    vRight.Set(vCurrent);
                if (vCurrent.Y < vBottom.Y)
                    vBottom.Set(vCurrent);
            }
        }


        public void GetVertices(int iNPoints, ref List<Vertex> lv)
        {
            // Resamples the path into iNPoints vertices evenly spaced by arc length and appends
            // them to lv without clearing it. When the next target lies beyond the current
            // segment, the walked length advances; otherwise a point is placed on the segment at
            // the remaining distance, and i = i - 1 re-examines the same segment for the next
            // target.
            double dDistance;
            double dCurrentLength = 0;
            double dDesiredLength = 0;
            Vector v = new Vector();
            double dLength = GetLength();

            // Length 10 and 5 points give a spacing of 2.5 and targets 2.5, 5 and 7.5; the loop
            // stops once a target reaches the length minus half a spacing (8.75), leaving the end
            // to the final vertex.
            dDistance = dLength/(iNPoints - 1);
            // Adds nothing when the spacing is not positive, such as a zero length or an empty
            // polyline, whose GetLength is -1.
            if (dDistance <= 0)
                return;

            // The first and last vertices are added as the existing objects; interpolated points
            // are new vertices.
            lv.Add(this[0]);
            dDesiredLength += dDistance;

            for (int i = 0; i < Count - 1 && dDesiredLength < dLength - dDistance / 2; i++)
            {
                v.Set(this[i], this[i+1]);

                if (dCurrentLength + v.Magnitude < dDesiredLength)
                {
                    dCurrentLength = dCurrentLength + v.Magnitude;
                    continue;
                }

                v.SetLength(dDesiredLength - dCurrentLength);
                Vertex vToAdd = new Vertex(this[i] + v);
                lv.Add(vToAdd);
                dDesiredLength = dDesiredLength + dDistance;
                i = i - 1;
            }

            lv.Add(this[Count - 1]);
        }

        public double GetLength()
        {
            // Sums only consecutive segments, so the closing edge counts only when the last vertex
            // repeats the first; returns -1 for an empty polyline and 0 for a single vertex.
            double dLength = -1;
            Vector lineA = new Vector();

            if (Count < 1)
                return dLength;

            dLength = 0;

            for (int i = 0; i < Count - 1; i++)
            {
                lineA.Set(this[i], this[i + 1]);
                dLength = dLength + lineA.Magnitude;
            }

            return dLength;
        }

        public double GetArea()
        {
            // Shoelace formula with the wrap-around term added explicitly; that term is zero when
            // the last vertex equals the first, so open and closed rings give the same value. The
            // sign follows the winding: (0,0),(2,0),(2,2),(0,2), counterclockwise in a Y-up frame,
            // gives +4.
            int iN = this.Count;
            double dArea = 0;

            if (iN == 0)
                return dArea;
            
            for (int i = 0; i < iN - 1; i++)
            {
                dArea = dArea + this[i].X * this[i + 1].Y - this[i + 1].X * this[i].Y;
            }

            dArea = dArea + this[Count - 1].X * this[0].Y - this[0].X * this[Count - 1].Y;
            dArea = dArea * 0.5;

            return dArea;
        }

        public void RotateDegrees(double dDegrees, Vertex vPointOfRotation)
        {
            // A zero angle returns at once; otherwise the vertex objects are rotated in place, so
            // a vertex shared with another holder through Set or AddRange moves there too.
            if (dDegrees == 0)
                return;

            for (int i = 0; i < Count; i++)
            {
                this[i].RotateDegrees(dDegrees, vPointOfRotation);
            }

            _vReference.RotateDegrees(dDegrees, vPointOfRotation);
        }

        /// <summary>
        /// Rotates the shape at its reference point
        /// </summary>
        public void RotateDegrees(double dDegrees)
        {
            // Rotates each vertex and the reference with the one-argument Vertex overload; unlike
            // the overload above there is no zero-angle shortcut.
            for (int i = 0; i < this.Count; i++)
            {
                this[i].RotateDegrees(dDegrees);
            }

            _vReference.RotateDegrees(dDegrees);
        }

        public void Translate(double dX, double dY)
        {
            for (int i = 0; i < this.Count; i++)
            {
                this[i].Translate(dX, dY);
            }

            // The reference vertex gets the same shift, so it keeps its position relative to the
            // shape.
            this._vReference.Translate(dX, dY);
        }

        public void Translate(Vector vector)
        {
            this.Translate(vector.X, vector.Y);
        }

        /// <summary>
        /// Offsets this polyline all around by the given distance
        /// </summary>
        /// <param name="dOffset"></param>
        public bool Offset(double dOffset)
        {
            // The sign picks the direction: a positive distance asks for a larger shape and a
            // negative one for a smaller shape, which the two-argument overload checks by area
            // afterwards.
            bool bToOutside = true;

            if (dOffset < 0)
                bToOutside = false;

            return Offset(dOffset, bToOutside);

        }

        /// <summary>
        /// Offsets this polyline all around by the given distance
        /// </summary>
        /// <param name="dOffset"></param>
        public bool Offset(double dOffset, bool bToOutside)
        {

            Polyline plResult;
            double dAreaAtZero, dAreaShrinked = 0;
            bool bZeroIsNull = false;

            // Distances strictly between -_dPrecision and +_dPrecision count as no change and
            // report success without touching the vertices.
            if (dOffset > -_dPrecision && dOffset < _dPrecision)
                return true;
            
            dAreaShrinked = 0;
            bZeroIsNull = false;

            // Area magnitudes are compared, so the check works for either winding; a 2x2 square
            // offset outward is expected to exceed 4.
            dAreaAtZero = Math.Abs(GetArea());
            plResult = new Polyline();
            // Keeps the current vertex objects in a separate list so they can be restored, because
            // OffsetInternal replaces the contents of this list.
            plResult.AddRange(this);

            // Now do shrinking, enlargen
            if (!OffsetInternal(dOffset))
                return false;

            // With fewer than three vertices there is no area to compare, so an outward request is
            // always redone with the opposite sign.
            if (Count < 3)
                bZeroIsNull = true;

            if (!bZeroIsNull)
                dAreaShrinked = Math.Abs(GetArea());

            // Retries once with the negated distance when the area moved against the request; an
            // outward offset that shrinks the area from 4 to 1 restores the saved vertices and
            // offsets by -dOffset.
            if ((bToOutside && bZeroIsNull) ||
                (bToOutside && dAreaShrinked < dAreaAtZero) ||
                (!bToOutside && dAreaShrinked > dAreaAtZero))
            {
                Clear();
                AddRange(plResult);
                return OffsetInternal(dOffset * (-1));
            }
            else
                return true;
        }

        /// <summary>
        /// Offsets this polyline all around by the given distance
        /// </summary>
        /// <param name="dOffset"></param>
        internal bool OffsetInternal(double dOffset)
        {
            
            int i;

            // Needs at least two vertices. It offsets each segment, handles a single segment
            // directly, and otherwise picks a starting segment. It then joins neighbouring offset
            // segments at corner points and repeatedly deletes loops where the joined path crosses
            // itself.
            int iCurrentClosestLine = 0;
            Line l;
            bool bExit = false;
            bool bFound = false;
            LineList llOffset = new LineList();

            // Do we really have a properly defined polyline?
            if (Count < 2)
                return false;

            // Bring everything into the line list structure
            for (i = 0; i < Count - 1; i++)
            {
                // llOffset is used only to choose the start segment, to count segments and for the
                // single-segment case; the corner points below are recomputed from this polyline.
                l = new Line(this[i], this[i + 1]);
                l.Offset(dOffset);
                llOffset.Add(l);
            }

            // Special case --> just a single line
            if (Count == 2)
            {
                // Two vertices form one segment, so the ends of its offset copy become the new
                // vertices with no corner to compute.
                this[0] = llOffset[0].Start;
                this[1] = llOffset[0].End;
                return true;
            }

            ////////
            // Find first coherent line segment
            ////////
            for (i = 0; i < llOffset.Count && !bFound; i++)
            {
                int iNext;

                if (i == llOffset.Count - 1)
                    iNext = 0;
                else
                    iNext = i + 1;

                // The walk starts at the first segment whose offset copy does not intersect the
                // offset copy of the next one, wrapping from the last to the first; if each pair
                // intersects, segment 0 is used.
                if (!llOffset[i].IsIntersecting(llOffset[iNext]))
                {
                    iCurrentClosestLine = i;
                    bFound = true;
                }
            }

            if (!bFound)
            {
                iCurrentClosestLine = 0;
            }

            Vertex vOffset = new Vertex();
            Polyline plNew = new Polyline();

            // The first point is the start corner of that segment, computed against the preceding
            // segment; after it, the end corner of each segment follows in turn.
            i = iCurrentClosestLine;
            // Get first point of the line
            this.GetOffsetStartPoint(i, dOffset, ref vOffset);
            plNew.Add(vOffset);

            // Get all precise offset point of the lines
            //      Intersection of 2 infinite lines
            do 
            {

                // The loop visits each segment once and stops after the one just before the start
                // segment; with 4 segments and start 2 it visits 2, 3, 0, 1.
                this.GetOffsetEndPoint(i, dOffset, ref vOffset);
                plNew.Add(new Vertex(vOffset));

                // Check if we have ran through already
                // and exit if we are at the first line again
                if ((iCurrentClosestLine == 0) && (i == llOffset.Count - 1))
                    bExit = true;
                else if ((i == iCurrentClosestLine - 1))
                    bExit = true;

                // Get next line
                if (i == llOffset.Count - 1)
                    i = 0;
                else
                    i = i + 1;

            } while (!bExit);

            // Look for intersections
            //      Mark intersections
            //      And erase everything between them
            bExit = false;
            int iLineIntersect = 0;
            do
            {
                // Each pass finds the first segment of the new path that crosses a non-adjacent
                // segment and removes the vertices between them, then rescans from the beginning
                // until no crossing remains; a crossing between segments 1 and 4 removes vertices
                // 2 to 4.
                bFound = false;
                for (i = 0; i < plNew.Count - 2 && !bFound; i++)
                {
                    if (plNew.GetClosestIntersection(i, ref iLineIntersect, ref vOffset))
                    {
                        bFound = true;
                        plNew.RemoveRange(i + 1, iLineIntersect - i);
                    }
                }

                if (!bFound)
                    bExit = true;

            } while (!bExit);

            // The rebuilt path replaces this polyline's vertices.
            Clear();
            AddRange(plNew);

            return true;
        }

        private bool GetClosestIntersection(int iLine, 
                                            ref int iLineIntersect, 
                                            ref Vertex vIntersection)
        {
            // Searches for the segment that crosses segment iLine with its crossing nearest to
            // that segment's start, reports its index in iLineIntersect, and returns false when
            // none crosses.
            bool bFound = false;
            Line lTemp = new Line();
            Line lIntersect = new Line();
            Vertex vIntersect = new Vertex();
            Vertex vClosest = new Vertex();

            lTemp.Set(this[iLine], this[iLine + 1]);

            for (int i = 0; i < this.Count - 1; i++)
            {
                // exclude lines with same start and end points
                if (i == iLine)
                    continue;

                // exclude lines that are next to each other
                if (this[i].Equals(lTemp.Start, 0.001) ||
                        this[i].Equals(lTemp.End, 0.001) ||
                        this[i + 1].Equals(lTemp.Start, 0.001) ||
                        this[i + 1].Equals(lTemp.End, 0.001))
                        continue;


                lIntersect.Set(this[i], this[i + 1]);

                // Make intersection test with all other Lines
                if (!lTemp.IsIntersecting(lIntersect))
                    continue;

                lTemp.GetIntersection(lIntersect, out vIntersect);

                // The first crossing found is taken; later ones replace it only when strictly
                // closer to the start of segment iLine.
                if (!bFound ||
                    vClosest.DistanceTo(lTemp.Start) > vIntersect.DistanceTo(lTemp.Start))
                {
                    bFound = true;
                    iLineIntersect = i;
                    vClosest = (Vertex) vIntersect.Clone();
                }
            }

            return bFound;
        }

        public bool IsVertexInRange(int iVertex)
        {
            if (iVertex < 0 || iVertex >= Count)
                return false;
            return true;
        }

        public bool GetVector(int iLine, ref Vector vector)
        {
            return GetVector(iLine, false, ref vector);
        }

        public int GetVertexIndex(Vertex v, double dPrecision)
        {
            // Linear search returning the first vertex equal to v within dPrecision, or -1 when
            // none matches.
            for (int i = 0; i < Count; i++)
            {
                if (v.Equals(this[i], dPrecision))
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Get a vector from the current vertex Index[iVertex] to the next or previous.
        /// </summary>
        /// <param name="iVertex"></param>
        public bool GetVector(int iVertex, bool bBeforeThisVertex, ref Vector vector)
        {
            int iVertexStart, iVertexEnd;

            // Fewer than two vertices or an out-of-range index return false and leave vector
            // unchanged. Neighbours wrap cyclically, so on a closed ring the vector from the last
            // vertex goes to vertex 0, which nearly equals it.
            if (Count < 2)
                return false;

            if (!IsVertexInRange(iVertex))
                return false;

            if (bBeforeThisVertex)
            {
                iVertexStart = GetPreviousVertexIndex(iVertex);
                iVertexEnd = iVertex;
            }
            else
            {
                iVertexStart = iVertex;
                iVertexEnd = GetNextVertexIndex(iVertex);
            }

            vector.Set(this[iVertexStart], this[iVertexEnd]);

            return true;
        }

        public int GetNextVertexIndex(int iVertexIndex)
        {
            // If it is the last line then take the first point as the end point
            int iVertexAfter = iVertexIndex + 1;

            // Any index at or past the last wraps to 0, and GetPreviousVertexIndex maps any index
            // at or below 0 to the last; with 5 vertices next(2) is 3 and previous(0) is 4.
            if (iVertexIndex >= this.Count - 1)
                iVertexAfter = 0;

            return iVertexAfter;
        }

        public int GetPreviousVertexIndex(int iVertexIndex)
        {
            // If it is the first line then take the last Point as the start point
            int iVertexBefore = iVertexIndex - 1;

            if (iVertexIndex <= 0)
                iVertexBefore = this.Count - 1;

            return iVertexBefore;
        }


        /// <summary>
        /// Fills the list with the lines of this polyline. The list will be cleared!
        /// </summary>
        /// <param name="ll"></param>
        public void GetLines(ref LineList ll)
        {
            // Clears the caller's list, then adds one Line per consecutive vertex pair, Count-1 in
            // all, with no extra closing line; a closed ring supplies its closing edge through the
            // repeated vertex.
            ll.Clear();

            for (int i = 0; i < Count - 1; i++)
            {
                Line l = new Line();
                l.Set(this[i], this[i+1]);
                ll.Add(l);
            }
        }

        private void GetOffsetEndPoint(int iLineStart, double dOffset, ref Vertex vOffset)
        {
            // If it is the last line then take the first point as the end point
            int iNext;
            Line lFirst = new Line();
            Line lSecond = new Line();

            // Pairs this segment with the following one, wrapping from the last segment (index
            // Count-2) to 0. If the two share their joint vertex, the corner is where their offset
            // copies meet as infinite lines; otherwise the offset end of this segment is used.
            iNext = iLineStart;
            if (iNext == this.Count - 2)
                iNext = 0;
            else
                iNext = iNext + 1;

            lFirst.Set(this[iLineStart], this[iLineStart+1]);
            lSecond.Set(this[iNext], this[iNext + 1]);

            lFirst.Offset(dOffset);
            lSecond.Offset(dOffset);

            // If the points are the same then we take their point of intersection
            if (this[iLineStart + 1].Equals(this[iNext], 0.001))
            {
                lFirst.GetIntersectionInfinite(lSecond, out vOffset);
            }
            else
            {
                vOffset = lFirst.End;
            }
        }

        private void GetOffsetStartPoint(int iLineStart, double dOffset, ref Vertex vOffset)
        {
            // If it is the first line then take the last line as the previous one
            int iNext;
            Line lFirst = new Line();
            Line lSecond = new Line();

            // Mirror of GetOffsetEndPoint using the preceding segment, wrapping from segment 0 to
            // the last one; on a closed ring this joins the first segment to the closing segment
            // at vertex 0.
            iNext = iLineStart;
            if (iNext == 0)
                iNext = this.Count - 2;
            else
                iNext = iNext - 1;

            lFirst.Set(this[iNext], this[iNext + 1]);
            lSecond.Set(this[iLineStart], this[iLineStart + 1]);

            lFirst.Offset(dOffset);
            lSecond.Offset(dOffset);

            // If the points are the same then we take their point of intersection
            if (this[iNext + 1].Equals(this[iLineStart], 0.001))
            {
                lFirst.GetIntersectionInfinite(lSecond, out vOffset);
            }
            else
            {
                vOffset = lSecond.Start;
            }
        }


        public Vertex GetCOG()
        {
            // Polygon centroid from shoelace terms: each edge, including the wrap from last to
            // first, adds its endpoint sums weighted by its cross product. The totals are divided
            // by 6 times the signed area, so the winding cancels out. The square
            // (0,0),(2,0),(2,2),(0,2) gives 24/24 = (1,1); an empty polyline returns null, and
            // zero area gives non-finite coordinates.
            double dX = 0.0;
            double dY = 0.0;
            double dTemp;
            int n = this.Count;
            Vertex v = new Vertex();

            if (n == 0)
                return null;

            for (int i = 0; i < n - 1; i++)
            {
                dTemp = this[i].X * this[i + 1].Y - this[i + 1].X * this[i].Y;
                dX += (this[i].X + this[i + 1].X) * dTemp;
                dY += (this[i].Y + this[i + 1].Y) * dTemp;
            }

            dTemp = this[n - 1].X * this[0].Y - this[0].X * this[n - 1].Y;
            dX += (this[n - 1].X + this[0].X) * dTemp;
            dY += (this[n - 1].Y + this[0].Y) * dTemp;

            double dArea = GetArea();

            dX /= 6.0 * dArea;
            dY /= 6.0 * dArea;

            v.X = dX;
            v.Y = dY;

            return v;
        }

        public void ReverseY()
        {
            // Mirrors across the X axis in place, which also flips the winding and the sign of
            // GetArea; the reference vertex is not mirrored.
            for (int i = 0; i < Count; i++)
            {

                this[i].Y *= -1;
            }
        }

        public void RemoveDoubles()
        {
            // Drops each vertex within _dPrecision of its predecessor and steps back so the new
            // neighbour is compared too: (0,0),(0,0.0005),(0,0.0009),(1,0) becomes (0,0),(1,0).
            // First and last are never compared, so a closing vertex stays.
            for (int i = 1; i < this.Count; i++)
            {
                if (this[i - 1].Equals(this[i], _dPrecision))
                {
                    this.RemoveAt(i);
                    i = i - 1;
                }
            }
        }

        /// <summary>
        /// Searches for a point in this Polyline that
        /// is the same as the parameter
        /// </summary>
        /// <param name="v"></param>
        /// <returns>-1 if no point found, index of point else</returns>
        public int GetFirstMatchingPoint(Vertex v)
        {
            // Same search as GetVertexIndex, but with the fixed _dPrecision and a DistanceTo test.
            bool bMatch;
            int iMatch = -1;

            bMatch = false;

            for (int i = 0; i < this.Count && !bMatch; i++)
            {
                if (this[i].DistanceTo(v) < _dPrecision)
                {
                    bMatch = true;
                    iMatch = i;
                }
            }

            return iMatch;
        }

        /// <summary>
        /// Returns the closest vertex to v in this polyline
        /// </summary>
        /// <param name="bOnlyVertices"></param>
        /// <param name="v"></param>
        /// <param name="vNearest"></param>
        public void GetNearest(bool bOnlyVertices, Vertex v, ref Vertex vNearest)
        {
            // With bOnlyVertices the nearest vertex object itself is returned. Otherwise each
            // segment is tried with a perpendicular projection, falling back to its two ends when
            // ProjectPerpendicular reports false. Ties keep the first candidate, and an empty
            // polyline leaves vNearest unchanged.
            LineList ll = new LineList();
            Vertex vCandidate = new Vertex();
            double dCurrentDistance;
            double dClosestDistance = double.MaxValue;

            if (bOnlyVertices)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    dCurrentDistance = v.DistanceTo(this[i]);

                    if (dCurrentDistance < dClosestDistance)
                    {
                        vNearest = this[i];
                        dClosestDistance = dCurrentDistance;
                    }
                }
            }
            else
            {
                this.GetLines(ref ll);

                for (int i = 0; i < ll.Count; i++)
                {
                    if (ll[i].ProjectPerpendicular(v, out vCandidate))
                    {
                        dCurrentDistance = vCandidate.DistanceTo(v);
                        if (dCurrentDistance < dClosestDistance)
                        {
                            dClosestDistance = dCurrentDistance;
                            vNearest = vCandidate;
                        }
                    }
                    else
                    {
                        dCurrentDistance = ll[i].Start.DistanceTo(v);
                        if (dCurrentDistance < dClosestDistance)
                        {
                            dClosestDistance = dCurrentDistance;
                            vNearest = ll[i].Start;
                        }

                        dCurrentDistance = ll[i].End.DistanceTo(v);
                        if (dCurrentDistance < dClosestDistance)
                        {
                            dClosestDistance = dCurrentDistance;
                            vNearest = ll[i].End;
                        }
                    }
                }
            }
        }

        public void Simplify(double dMargin)
        {
            int iEnd, iCurrent;
            List<Vertex> lv = new List<Vertex>();
            Vertex v, vPerpendicular = new Vertex();
            Vector vDirection = new Vector();
            Line lTest = new Line();

            // Vertex: in which the greatest angle occurs
            int iMax;
            // Closure is recorded before the vertices are replaced and is reapplied through Close
            // at the end.
            bool bIsClosed = this.IsClosed();

            iMax = this.GetVertexWithGreatestAngleToNext();

            iCurrent = 0;
            bool bExit = false;
            do
            {
                int i;
                // Each pass gets the end of the run starting at iCurrent and, in i, the run's
                // farthest qualifying vertex or -1.
                iEnd = this.GetLastVertexWithinMargin(dMargin, iCurrent, out i);

                // A run spanning more than Count-3 steps covers nearly the whole polyline, so the
                // convex hull replaces the vertices instead; with 10 vertices a run from 0 to 8
                // triggers this, while 0 to 7 does not.
                if ((iEnd - iCurrent) > this.Count - 3)
                {
                    bExit = true;
                    continue;
                }

                lTest.Set(this[iCurrent], this[iEnd]);

                // When the run skips at least one vertex and a farthest vertex was found, the
                // chord is translated by the vector from the point GetPerpendicular returns to
                // that vertex.
                if ((i != -1) && (iEnd - iCurrent > 1))
                {
                    v = this[i];
                    lTest.GetPerpendicular(v, out vPerpendicular);

                    vDirection.Set(vPerpendicular, v);
                    lTest.Translate(vDirection);
                }

                // Both chord ends are collected, so consecutive runs add their shared vertex
                // twice; RemoveDoubles then merges such pairs when they coincide.
                lv.Add(lTest.Start);
                lv.Add(lTest.End);
                iCurrent = iEnd;

            } while (!bExit && iCurrent < this.Count - 1);

            if (bExit)
            {
                Polyline plConvex;

                ConvexHullMelkman(out plConvex);
                Clear();
                AddRange(plConvex);
            }
            else
            {
                Clear();
                AddRange(lv);
                RemoveDoubles();
            }

            if (bIsClosed)
                Close();
        }

        private int GetLastVertexWithinMargin(double dMargin, int iStart,
                                     out int iVertexGreatestDistance)
        {
            // Extends a chord from iStart to later vertices until some vertex between them lies at
            // least dMargin away, and returns the vertex before that end, or the last vertex when
            // none does. iVertexGreatestDistance gets the farthest vertex whose position, nudged
            // 2*_dPrecision further from the final chord, fails the inside test; it is -1 when
            // none qualifies.
            bool bFound = false;
            Line lTest = new Line();
            double dCurrentDistance;
            double dMostOutside = double.MinValue;
            int iMostOutside = -1;
            Vector v = new Vector();
            Vertex vCurrent = new Vertex();
            Vertex vPerpendicular = new Vertex();

            iVertexGreatestDistance = -1;

            // Fewer than two vertices follow iStart, so the run ends at the last vertex.
            if (iStart >= this.Count - 2)
                return this.Count - 1;
            

            // From iStart 0, chord 0-2 tests vertex 1 and chord 0-3 tests vertices 1 and 2; if
            // chord 0-4 is the first to leave a vertex at or beyond the margin, the run ends at 3.
            for (int i = iStart + 2; i < this.Count && !bFound; i++)
            {
                lTest.Set(this[iStart], this[i]);

                for (int j = iStart + 1; j < i; j++)
                {
                    if (this[iStart].DistanceTo(this[i]) < _dPrecision)
                    {
                        continue;
                    }

                    dCurrentDistance = lTest.DistanceTo(this[j], true);
                    if (dCurrentDistance < dMargin)
                        continue;

                    bFound = true;
                }

                if (bFound)
                    iMostOutside = i - 1;
            }
            
            if (!bFound)
                iMostOutside = this.Count - 1;

            lTest.Set(this[iStart], this[iMostOutside]);

            for (int i = iStart + 1; i < iMostOutside; i++)
            {
                dCurrentDistance = lTest.DistanceTo(this[i], true);
                
                if (dCurrentDistance > dMostOutside)
                {
                    lTest.GetPerpendicular(this[i], out vPerpendicular);
                    v.Set(vPerpendicular, this[i]);
                    v.SetLength(_dPrecision * 2);
                    vCurrent.Set(this[i]);
                    vCurrent.Translate(v);

                    if (!this.IsInside(vCurrent))
                    {
                        dMostOutside = dCurrentDistance;
                        iVertexGreatestDistance = i;
                    }
                }
            }

            return iMostOutside;


        }

        private void SetVerticesOrder(int iNewStartIndex)
        {
            // Rotates the order so iNewStartIndex comes first, keeping the same vertex objects;
            // start 2 on A,B,C,D gives C,D,A,B.
            List<Vertex> lv = new List<Vertex>();

            if (iNewStartIndex == 0)
                return;

            for (int j = iNewStartIndex; j < this.Count; j++)
            {
                lv.Add(this[j]);
            }
            for (int j = 0; j < iNewStartIndex; j++)
            {
                lv.Add(this[j]);
            }

            this.Clear();
            this.AddRange(lv);
        }

        private int GetVertexWithGreatestAngleToNext()
        {
            // Returns the middle vertex of the consecutive segment pair with the largest AngleWith
            // value, keeping the earlier one on ties, or -1 with fewer than three vertices.
            int iMax = -1;
            double dMax = double.MinValue;
            double dAngle;
            Vector v1 = new Vector();
            Vector v2 = new Vector();

            for (int i = 0; i < this.Count - 2; i++)
            {
                v1.Set(this[i], this[i + 1]);
                v2.Set(this[i + 1], this[i + 2]);

                if (ReferenceEquals(v1, v2))
                    continue;

                dAngle = v1.AngleWith(v2);

                if (dAngle <= dMax)
                    continue;

                iMax = i + 1;
                dMax = dAngle;
            }
            return iMax;
        }

        public void Scale(Vertex vOrigin, double dFactor)
        {
            // Moves each vertex in place along its vector from vOrigin scaled by dFactor; origin
            // (1,1) and factor 2 map (2,3) to (3,5). The reference vertex is not scaled.
            Vector v = new Vector();
            
            foreach (Vertex vCurrent in this)
            {
                v.Set(vOrigin, vCurrent);
                vCurrent.Set(vOrigin + v * dFactor);
            }
        }

        public void ConvexHullMelkman(out Polyline pl)
        {
            // Melkman hull kept as a deque in lVertices whose front and back both hold the newest
            // hull vertex, so the output is a closed ring of clones.
            List<Vertex> lVertices = new List<Vertex>();
            Line l1 = new Line();
            Line l2 = new Line();
            Side o1, o2;

            // Three or fewer vertices are returned as a clone with no hull computation.
            if (Count <= 3)
            {
                pl = (Polyline) this.Clone();
                return;
            }
            
            pl = new Polyline();

            l1.Set(this[0], this[1]);
            o1 = Orientation(l1.Start, l1.End, this[2]);

            // The seed triangle is listed clockwise in a Y-up frame whichever side vertex 2 lies
            // on: [2,1,0,2] when it is left of 0-1, [2,0,1,2] otherwise.
            if (o1 == Side.Left)
            {
                lVertices.Insert(0, (Vertex) (this[2]).Clone());
                lVertices.Insert(0, (Vertex) (this[0]).Clone());
                lVertices.Insert(0, (Vertex) (this[1]).Clone());
                lVertices.Insert(0, (Vertex) (this[2]).Clone());
            }
            else
            {
                lVertices.Insert(0, (Vertex) (this[2]).Clone());
                lVertices.Insert(0, (Vertex) (this[1]).Clone());
                lVertices.Insert(0, (Vertex) (this[0]).Clone());
                lVertices.Insert(0, (Vertex) (this[2]).Clone());
            }

            for (int i = 3; i < Count; i++)
            {
                // A new vertex strictly left of both the back edge and the front edge, as these
                // lines orient them, is skipped as already enclosed.
                l1.Set(lVertices[lVertices.Count - 1], lVertices[lVertices.Count - 2]);
                o1 = Orientation(l1.Start, l1.End, this[i]);

                l2.Set(lVertices[1], lVertices[0]);
                o2 = Orientation(l2.Start, l2.End, this[i]);

                if (o1 == Side.Left && o2 == Side.Left)
                    continue;

                // Otherwise the back is popped until the vertex is left of the back edge and the
                // vertex is pushed there; the front is then popped the same way and the vertex
                // pushed at the front too, keeping it at both ends.
                while (o1 != Side.Left)
                {
                    lVertices.RemoveAt(lVertices.Count - 1);
                    l1.Set(lVertices[lVertices.Count - 1], lVertices[lVertices.Count - 2]);
                    o1 = Orientation(l1.Start, l1.End, this[i]);
                }

                lVertices.Add((Vertex) this[i].Clone());

                while (o2 != Side.Left)
                {
                    lVertices.RemoveAt(0);
                    l2.Set(lVertices[1], lVertices[0]);
                    o2 = Orientation(l2.Start, l2.End, this[i]);
                }

                lVertices.Insert(0, (Vertex) this[i].Clone());
            }

            pl.AddRange(lVertices);
        }

        private Side Orientation(Vertex v1, Vertex v2, Vertex v3)
        {
            return Orientation(v1.X, v1.Y, v2.X, v2.Y, v3.X, v3.Y);

        }

        private Side Orientation(double x1, double y1, 
                                double x2, double y2, 
                                   double px, double py)
        {
            // Sign of the cross product of (p2-p1) and (p-p1): positive is Left, a
            // counterclockwise turn in a Y-up frame; (0,0),(1,0),(0,1) gives 1. Only an exact zero
            // is On, with no tolerance.
            double dValue = (x2 - x1) * (py - y1) - (px - x1) * (y2 - y1);

            if (dValue > 0)
                return Side.Left;

            // Right 
            if (dValue < 0)
                return Side.Right;

            // On line
            return Side.On;
        } 

        public object Clone()
        {
            // Builds a new Polyline from clones of each vertex and of the reference vertex;
            // GetSmallestBoundingBox rotates such a clone in place of this polyline.
            Polyline pl = new Polyline();

            for (int i = 0; i < Count; i++)
                pl.Add((Vertex)this[i].Clone());

            pl.Reference = (Vertex)_vReference.Clone();

            return pl;
        }

        public void Set(Polyline pl)
        {
            // Takes the vertex objects of pl as they are, without cloning, so in-place transforms
            // of either polyline move the shared vertices; the reference vertex is not copied.
            Clear();
            AddRange(pl);
        }

        #endregion
    }

}
