using System;
using System.Collections.Generic;

namespace Easy.Shapes
{
	public class PolylineManipulator
	{
		#region Private Fields
		private int _iCurElement =0;
		private int _iEmptyElem =0;
		private List<int> _lLB = new List<int>(); // Integer array list
		private List<int> _lUB = new List<int>(); // Integer array list
		private List<bool> m_blRetain = new List<bool>();//Boolean array list
		#endregion
		// dTolerance -> Distance to original polyline
		// distance to original point(perpendicular to original)
		//Tolerance 0.0005492 meters at 44 degree north latitude = 1/10 second
		public void SimplifyThroughPoints(double dTolerance, bool bOutside, ref Polyline pl)
		{
			Polyline plow = new Polyline();
			double a, b, c, d;
			double f; // square of distance 
			double e;
			int g=-1; // Marked with the highest distance to simplified
			int i; // LowIndex used in stack of coordinates
			bool bClosed; // True if the first and last verteices are the same.
			int j; // HighIndex used in stack of coordinates, also loop iterator below
			Polyline plOriginal = null;
			if(bOutside)
			{
				plOriginal = (Polyline)pl.Clone();
			}
			bClosed = pl.IsClosed();
			if(pl.Count<3) return;
			if (bClosed) pl.RemoveAt(pl.Count-1);
			InitMembers(pl);
			dTolerance *= dTolerance;

			while(!StackIsEmpty())
			{
				StackNext(out i, out j);

				f=0;
				a = pl[i].X;  // Set the first point in the segment,
				b = pl[i].Y;
				// calculate the vector of the last part of the segment.
				c = pl[j].X-a;
				d = pl[j].Y-b;
			
				if((c!=0)||(d!=0))
				{
					// Look for the point with the highest distance 
					// to the current segment
					for (int k=i+1;k<j;k++)
					{
						e = Math.Abs((b-pl[k].Y)*c - (a-pl[k].X)*d);
					
						if(e>f) // f=highest distance to the original polyline
						{
							// Mark this as the highest distance
							f=e;
							g=k;
						} // If we did not find a higher distance
					}  // next point within current segment.
					f = f*f/(c*c+d*d);


					if(dTolerance==0) 
					{
						dTolerance= f*f/1.0e10;
					}
				} 
				else 
				{
					// The segment's ends meet: look for the point furthest from them
					for (int k=i+1;k<j;k++)
					{
						e = (a-pl[k].X)*(a-pl[k].X) + (b-pl[k].Y)*(b-pl[k].Y);
						if(e>f)
						{
							f=e;
							g=k;
						}
					}
				}

				// If there is a shorter distance to segment is found, then we toggle the 
				// point at the segment that is furthest as being marked for retention
				if (dTolerance != 0)
				{
					if (f > dTolerance)
					{
						// Mark point 'g' as being marked to be retained
						m_blRetain[g] = true;
						// Add the low index and g to the stack of high-low indicies
						StackAdd(i,g);
						// Add g and the high index to the stack of high-low indicies
						StackAdd(g,j);
					}
                }
                
			}
	
			for (j = 0; j < m_blRetain.Count; j++)
				if (m_blRetain[j])
					plow.Add((Vertex)pl[j].Clone());
			if (bClosed) 
				plow.Close();

			if (bOutside)
				PlaceLinesOutside(plOriginal, ref plow);

			pl.Clear();
			pl.AddRange(plow);

		}

		/// <summary>
		/// Simulate a stack for the simplified max min algo
		/// Returns the first available highest-lowest index
		/// Removes from the stack
		/// </summary>
		/// <param name="LB">Low Index</param>
		/// <param name="UB">High Index</param>
		private void StackNext(out int LB, out int UB)
		{
			LB = _lLB[_iCurElement];
			UB = _lUB[_iCurElement];
			_iCurElement -= 1;
		}

		private void InitMembers(Polyline pl)
		{
			this.m_blRetain.Clear();
			this._lLB.Clear();
			this._lUB.Clear();
			for (int i=0; i < pl.Count; i++)
				this.m_blRetain.Add(false);
			for (int i=0; i < pl.Count; i++)
				this._lLB.Add(0);
			for (int i=0; i < pl.Count; i++)
				this._lUB.Add(0);
			
			this._iCurElement = 0;
			this._iEmptyElem = this._iCurElement-1;
			this._lLB[_iCurElement] = 0;
			this._lUB[_iCurElement] = pl.Count - 1;
				
			m_blRetain[0] = true;
			m_blRetain[pl.Count-1] = true;

		}

		private bool StackIsEmpty()
		{
			return (_iCurElement <= _iEmptyElem);
		}

		private void StackAdd(int LB, int UB)
		{
			if(UB-LB>1)
			{
				_iCurElement += 1;
				_lLB[_iCurElement] = LB;  
				_lUB[_iCurElement] = UB;
			}
		}

		/// <summary>
		/// For each segment of the simplified polyline, find the original vertex outside
		/// the simplified polyline that lies furthest from the segment's perpendicular,
		/// and push the segment away by the vector between them.
		/// </summary>
		/// <param name="plOriginal"></param>
		/// <param name="pl"></param>
		public void PlaceLinesOutside(Polyline plOriginal, ref Polyline pl)
		{
			Line lOne = new Line();
			Vertex vOne, vTwo, vPerpendicular, vPerpendicularMax, vMax;
			vOne =null;
			int griLineIndexIntersect;
			int griLineIndexCurrent;
			int griLineIndexEnd;
			double dDistance;
			double dDistanceMax;

			Vector vectorIntersection;
			List<Vector> aVectorTab = new List<Vector>();
			Polyline plOutsidePolyLine = new Polyline();
			Vector vectorEven = new Vector();
			
			for (int iCurrentPolylineIndex=0; iCurrentPolylineIndex < pl.Count-1; iCurrentPolylineIndex++)
			{
				vOne = pl[iCurrentPolylineIndex];
				vTwo = pl[iCurrentPolylineIndex+1];
				griLineIndexCurrent = plOriginal.GetFirstMatchingPoint(vOne);
				griLineIndexEnd = plOriginal.GetFirstMatchingPoint(vTwo);
				lOne.Set(vOne,vTwo);
				dDistanceMax=double.MinValue;
				vPerpendicularMax = null;
				vMax = null;

				// Iterate through original line segments between the
				// simplified points
				for (griLineIndexIntersect=griLineIndexCurrent+1;griLineIndexIntersect<griLineIndexEnd;griLineIndexIntersect++)
				{	
					vOne = plOriginal[griLineIndexIntersect];
					
					// Skip vertices inside the simplified polyline
					if (pl.IsInside(vOne))
						continue;
					// Establish the intersection of line and a perpendicular from the vertex
					lOne.GetPerpendicular(vOne, out vPerpendicular);
					dDistance = vOne.DistanceTo(vPerpendicular);

					if(dDistance < dDistanceMax)
						continue;
					
					vPerpendicularMax = vPerpendicular;
					vMax = vOne;
					dDistanceMax=dDistance;
				}

				vectorIntersection = new Vector();
				vectorIntersection.Set(Vertex.Origin);
				if(vPerpendicularMax != null && vMax != null)
				{
					vectorIntersection.Set(vPerpendicularMax, vMax);
				}
				aVectorTab.Add(vectorIntersection);
				if(vectorIntersection.GetLength() > vectorEven.GetLength()) 
					vectorEven = vectorIntersection;
			} // Do for all points of the polyline
			if(aVectorTab.Count > 0)
			{
				for(griLineIndexCurrent=0;griLineIndexCurrent<pl.Count-1;griLineIndexCurrent++)
				{
					plOutsidePolyLine.Add((Vertex)pl[griLineIndexCurrent].Clone());
					plOutsidePolyLine.Add((Vertex)pl[griLineIndexCurrent+1].Clone());
				}
				// Translate each segment by its own vector
				for(griLineIndexCurrent=0;griLineIndexCurrent<aVectorTab.Count;griLineIndexCurrent++)
				{
					int iSegmentStart = griLineIndexCurrent * 2;
					plOutsidePolyLine[iSegmentStart].Translate(aVectorTab[griLineIndexCurrent]);
					plOutsidePolyLine[iSegmentStart + 1].Translate(aVectorTab[griLineIndexCurrent]);

				}
				pl.Clear();
				pl.AddRange(plOutsidePolyLine);
				pl.Close();
			}
	
	}
	}
}
