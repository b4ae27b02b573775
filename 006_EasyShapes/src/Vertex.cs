using System;
#region Wrappers
///Vertex :
//Vertex - Constructs a Vertex object.
//Set (Vertex vertex) - Set the vertex to the value of the passed by Vertex
//Set (double dx, double dy) - Sets the vertex to the x and y values.
//DistanceTo (Vertex) - Returns the distance to the supplied vertex.
//Distance To (out Vertex lineSegment, out bool bPerpendicular) - Finds the distance from this vertex to the given line segment and returns a vertex on the line segment closest to this vertex. If bPerpendicular is true, the lineSegment vertex is perpendicular from this vertex.

#endregion
namespace Easy.Shapes
{
	/// <summary>
	/// Summary description for Vertex.
	/// </summary>
	[Serializable]
	public class Vertex : ICloneable
	{
		public Vertex()
		{
		}
		#region Constructors
		public Vertex(Vertex vOrigin)
		{
			Set(vOrigin);
		}

		public Vertex(double dX, double dY)
		{
			Set(dX,dY);

		}
		#endregion

		#region Public methods
		public void Set(Vertex vOrigin)
		{
			_dX = vOrigin.X; 
			_dY = vOrigin.Y;
		}
		public void Set(Vector vector)
		{
			_dX = vector.X;
			_dY = vector.Y;
		}
		public void Set(double dX, double dY)
		{
			_dX = dX; 
			_dY =dY;
		}
		static public Vertex Origin
		{
			get	
			{
				return new Vertex(0.0f,0.0f);
			}
		}
		#endregion
		#region Public Properties
		public double X
		{
			get	{return _dX;}
			set {_dX = value;}
		}
		public double Y
		{
			get	{return _dY;}
			set {_dY = value;}
		}
		#endregion
		#region Private Fields
		private double _dX;							// X-ordinate of the vertex
		private double _dY;							// Y-ordinate of the vertex

		#endregion

		#region Operators

		public static Vertex operator + (Vertex vertex, Vector vector)
		{
			return new Vertex (vertex.X + vector.X, vertex.Y + vector.Y); 
		}


		#endregion
	
		#region Public methods
		public bool Equals(Vertex vOther, double dPrecision)
		{
			if (DistanceTo(vOther) <= dPrecision) 
				return true;
			else
				return false;
		}
	
		public double DistanceTo(Vertex vOther)
		{
			// Returns the distance of this vertex from another vertex. 
			double x = vOther.X - _dX;
			double y = vOther.Y - _dY;
			return Math.Sqrt((x * x) + (y * y));
		}
		public void RotateDegrees(double dDegrees)
		{
			double dRadian = Mathematics.General.GetRadian(dDegrees); 
			Rotate(dRadian);
		}
		public void RotateDegrees(double dDegrees, Vertex vPointOfRotation)
		{
			double dRadian = Mathematics.General.GetRadian(dDegrees); 
			Rotate(dRadian,vPointOfRotation);
		}


		public void Rotate(double dAngle)
		{
			Vertex vPointOfRotation = new Vertex();
			vPointOfRotation.Set(0.0,0.0);
			Rotate(dAngle,vPointOfRotation);
		}


		public void Rotate(double dAngle, Vertex vPointOfRotation)
		{
			Matrix m;
			m = new Matrix();
			m.Rotate(dAngle, vPointOfRotation);
			TransForm(m);
		}
		public void Translate(double dX, double dY)
		{
			X = X + dX;
			Y = Y + dY;
		}
		public void Translate(Vector vector)
		{
			Translate(vector.X, vector.Y);
		}

		public void TransForm(Matrix matrix)
		{
			Vertex vTarget;
			vTarget = new Vertex();
			vTarget.X = matrix[0] * X + matrix[3] * Y + matrix[6];
			vTarget.Y = matrix[1] * X + matrix[4] * Y + matrix[7];
			X = vTarget.X;
			Y = vTarget.Y;
		}

		public double DistanceTo(Line l, out Vertex vShortestPointToLine, out bool bPerpendicular)
		{
			bPerpendicular = l.ProjectPerpendicular(this, out vShortestPointToLine);
			return DistanceTo(vShortestPointToLine);
		}
		#endregion

		#region ICloneable Members

		public object Clone()
		{
			return new Vertex(this);
		}

		#endregion
	}
}
