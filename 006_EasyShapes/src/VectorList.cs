/*
 * Sorts a vector list in place by ascending magnitude through List.Sort with CompareVector,
 * rerunning the sort once per element.
 */
using System;
using System.Collections.Generic;

namespace Easy.Shapes
{
	public class VectorList
	{
		public static void OrderVectors(ref List<Vector> lvectorIntersections)
		{
			for (int i=0; i < lvectorIntersections.Count; i++)
			{
				lvectorIntersections.Sort(new Comparison<Vector>(CompareVector));
			}
		}

		/// <summary>
		/// Orders the vectors by magnitude
		/// </summary>
		/// <param name="vectorOne"></param>
		/// <param name="vectorTwo"></param>
		/// <returns></returns>
		public static int CompareVector(Vector vectorOne, Vector vectorTwo)
		{
			// Larger magnitude sorts later; equal magnitudes compare as 0, so their relative order
			// is not kept.
			if (vectorOne.GetMagnitude() > vectorTwo.GetMagnitude()) return 1;
			if (vectorTwo.GetMagnitude() > vectorOne.GetMagnitude()) return -1;
			return 0;
		}
	}

}
