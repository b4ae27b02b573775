using System;
using System.Collections.Generic;

namespace Easy.Shapes
{
	[Serializable]
	public class LineList : List<Line>
	{
		public bool IsIntersecting(Line l)
		{
			return IsIntersecting(l, -1,0.0);
		}
		public bool IsIntersecting(Line l, int iSkipIndex, double dPrecision)
		{
			for (int i=0; i < Count; i++)
			{
				if (i == iSkipIndex) 
					continue; // Skip the intersection for the skipped index
				if (l.Start.Equals(this[i].Start, dPrecision) ||
					l.Start.Equals(this[i].End, dPrecision))
					continue; // Start is the same, continue
				if (l.IsIntersecting(this[i]))
					return true;	// There is an intersection
			}
			return false; // No intersections found
		}
		public void GetVertices(out List<Vertex> lv)
		{
			lv = new List<Vertex>();
			if (Count == 0) return;
			lv.Add(this[0].Start);
			for (int i=0; i < Count; i++)
				lv.Add(this[i].End);

		}
		/// <summary>
		/// Returns the index of the line, which is closest to the supplied vertex
		/// </summary>
		/// <param name="v"></param>
		/// <param name="iClosest"></param>
		/// <returns></returns>
		public bool GetClosestIndex(Vertex v, out int iClosest)
		{	
			
			double dDistance;
			double dClosestDistance = double.MaxValue;
			iClosest = -1;
			if (Count < 1)
				return false;

			for (int i=0; i < Count; i++)
			{
				dDistance = this[i].DistanceTo(v,false);
				if (dDistance >= dClosestDistance)
					continue;
				else
				{
					iClosest = i;
					dClosestDistance = dDistance;
				}
			}
			if (iClosest == -1)
				return false;
			return true;
		}

		/// <summary>
		/// Orders the lines from
		/// Top to Bottom first
		/// Left to Right, second
		/// </summary>
		public void OrderLines()
		{
			// Order the edges						
			for (int i=0; i<Count; i++)
				Sort(new Comparison<Line>(CompareLines));
		}

		/// <summary>
		/// Order strategy from Top to Bottom then Left to Right
		/// </summary>
		/// <param name="lOne"></param>
		/// <param name="lTwo"></param>
		/// <returns></returns>
		public static int CompareLines(Line lOne, Line lTwo)
		{
			double dOneY = Math.Min(lOne.Start.Y, lOne.End.Y);
			double dTwoY = Math.Min(lTwo.Start.Y, lTwo.End.Y);

			if (dOneY < dTwoY)
				return -1;
			else if (dOneY > dTwoY)
			{
				return 1;
			}
			else
			{
				double dOneX = Math.Min(lOne.Start.X, lOne.End.X);
				double dTwoX  = Math.Min(lTwo.Start.X, lTwo.End.X);
				if (dOneX < dTwoX) return -1;
				else if (dOneX > dTwoX) return 1;
				else
					return 0;
			}
		}
	}
}
