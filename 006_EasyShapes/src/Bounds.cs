/*
 * Stores an axis-aligned box as four edges passed together to Set; width, height, area and center
 * are recomputed from them on each call, with height as top minus bottom.
 */
namespace Easy.Shapes
{
	/// <summary>
	/// Summary description for Bounds.
	/// </summary>
	public class Bounds
	{
		private double _dLeft;
		private double _dTop;
		private double _dRight;
		private double _dBottom;
		public Vertex GetCenter()
		{
			// Set(0, 10, 4, 2) gives width 4, height 8 and center (2, 6).
			Vertex v = new Vertex(_dLeft + this.GetWidth()/2, _dBottom + this.GetHeight() / 2);
			return v;
		}
		public void Set(double dLeft, double dTop, double dRight, double dBottom)
		{
			_dLeft = dLeft;
			_dTop =dTop;
			_dRight =dRight;
			_dBottom = dBottom;
		}

		public double GetWidth()
		{
			return _dRight - (_dLeft);
		}
		public double GetHeight()
		{
			return _dTop - (_dBottom);
		}
		public double GetArea()
		{
			return GetWidth() * GetHeight();
		}
		public Bounds()
		{
		}
	}
}
