using System;

namespace Easy.Shapes
{
	#region History
	//Module Name	Change Request		# Comments
	//*--------------------------------------------------------------------------------
	//Vector	a15d5s030816		030816 Added method:
	//								Squared()
	//*--------------------------------------------------------------------------------
	#endregion
	#region Wrappers
	
	//Vector - Default constructor.
	//Vector (double dX, double dY) - Constructor - creates a Vector from the passed values.
	//Vector (Vertex vertexA, Vertex vertexB) - Constructor - creates a Vector from vertexA to vertexB.
	//Vector (Vertex vertex) - Constructor - creates a Vector from the origin to the vertex.
	//Set (Vertex vertex) - Sets this vector to the passed values.
	//Set (Vertex vertexA, Vertex vertexB) - Sets the vector from vertexA to vertexB.
	//Set (double dX, double dY) - Sets this vector to the passed values.
	//Squared () - Returns the square of the vector.
	//GetMagnitude () - Returns the magnitude. That could be the length of the vector.
	//GetLength () - Returns the magnitude. That could be the length of the vector.
	//SetLength (double dLength) - Sets the magnitude. That could be the length of the vector.
	//GetNormal () - Returns the vector rotated 90 degrees clockwise.
	//Project (Vector vector) - Projects the supplied vector upon this vector.
	//DotProduct (Vector vector) - Evaluates the vector against another vector in dot product notation. Adds the results of multiplying each axies of each vector.
	//DotProduct (Vertex vertex) - Multiplies its own axies with the other vertex's axies and adds the results.
	//Magnitude - Add up the squares of the axies and take the square root of that.
	//Normalize - Divides each axis by the magnitude, giving a vector with a magnitude of one : Used for normals.
	//Invert - Negates the axies of the vector, inverting the direction of travel. 
	//operator * (Vector original, double multiplier) - Takes the original vector and multiplies each axies against the multiplier. 
	//operator + (Vector a, Vector b) - Takes one vector and adds a second one to it by each axies.
	#endregion
    
	/// <summary>
	/// Summary description for Vector.
	/// </summary>
	public class Vector
	{
		#region Constructors
		public Vector()
		{
		}
		public Vector(double dX, double dY)
		{
			_dX = dX;
			_dY = dY;
		}
		public Vector(Vertex vertexA, Vertex vertexB)
		{
			Set(vertexA,vertexB);
		}

		/// <summary>
		/// Returns the angle of this vector from the X axis
		/// </summary>
		/// <returns></returns>
		public double GetAngle()
		{
			return Math.Atan2(_dY,_dX);
		}

		/// <summary>
		/// Returns the absolute difference between the angles of two vectors
		/// </summary>
		/// <param name="vectorOther"></param>
		/// <returns></returns>
		public double GetAngle(Vector vectorOther)
		{
			return Math.Abs(GetAngle() - vectorOther.GetAngle());
		}


		/// <summary>
		/// Returns the smallest angle between self and other
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public double AngleWith(Vector other)
		{
			if( IsNull || other.IsNull ) throw new Exception("Zero length vector");
			
			double c = DotProduct(other) / (Math.Sqrt(Squared()) * Math.Sqrt(other.Squared()));
			if(c > 1)  
				c = 1;
			else if(c < -1) 
				c = -1;
			
			return Math.Acos(c);
		}

		/// <summary>
		/// Returns the angle parameter dAngle is clockwise from this vector
		/// </summary>
		/// <param name="vectorOther"></param>
		/// <returns></returns>
		public double GetAngleClockwise(Vector vectorOther)
		{
			if (IsNull || vectorOther.IsNull)
				return 0.0;
			double a = AngleWith(vectorOther);

			if( DotProduct(new Vector(vectorOther.Y, - vectorOther.X)) > 0)
				a = (2 * Math.PI) - a;	// "2 pi radians" is 360 degrees.

			return a;
		}


		public bool IsNull
		{
			get	{return (this.X == 0.0 && this.Y == 0.0);}
		}

		public Vector(Vertex vertex)
		{
			Set(vertex);
		}
		public Vector(Line line)
		{
			_dX = (line.End.X - line.Start.X);
			_dY = (line.End.Y - line.Start.Y);
		}
		public Vector(Vector vector)
		{
			_dX = vector.X;
			_dY = vector.Y;
		}
		public Vector(Vector vectorA, Vector vectorB)
		{
			Set(vectorA,vectorB);
		}
		#endregion
		#region Public methods
		public void Set(Vertex vertex)
		{
			_dX = vertex.X;
			_dY = vertex.Y;
		}
		public void Set(Vertex vertexA, Vertex vertexB)
		{
			_dX = vertexB.X - vertexA.X;
			_dY = vertexB.Y - vertexA.Y;
		}
		public void Set(Vector vectorA, Vector vectorB)
		{
			_dX = vectorB.X - vectorA.X;
			_dY = vectorB.Y - vectorA.Y;
		}
		public void Set(double dX, double dY)
		{
			_dX = dX;
			_dY = dY;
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
		public double Squared()
		{
			return (_dX * _dX) + (_dY * _dY);

		}

		public double GetMagnitude()
		{
			return Math.Sqrt(Squared());
		}
		/// <summary>
		/// Set this vector to the length indicated.
		/// It will scale the coordinates of the vector to be at the given length
		/// </summary>
		/// <param name="dLength"></param>
		public void SetLength(double dLength)
		{
			double dScale;

			dScale = dLength / GetMagnitude();

			_dX *= dScale;
			_dY *= dScale;

		}

		public double GetLength()
		{
			return Math.Sqrt(_dX*_dX + _dY*_dY);
		}
		/// <summary>
		/// Returns the 90 degrees clockwise from this vector
		/// </summary>
		/// <returns></returns>
		public Vector GetNormal()
		{
			Vector vector = new Vector();
			vector.X = _dY;
			vector.Y = -_dX;
			return vector;
		}

		public Vector Project(Vector vector)
		{
			double dDot;
			double dMagnitudeSquared;
			
			dMagnitudeSquared = this.Squared();
			dDot = DotProduct(vector)/dMagnitudeSquared;
			return this * dDot;
		}
		#endregion
		#region Private Fields
		private double _dX;							// X-ordinate of the vector
		private double _dY;							// Y-ordinate of the vector
		#endregion

		#region Mathematical Methods
		public float Magnitude
		{
			get	{return (float) Math.Sqrt((X*X)+(Y*Y));}
		}
		public void Normalize()
		{
			double dMagnitude = GetMagnitude();
			X /= dMagnitude;
			Y /= dMagnitude;
		}
		public double DotProduct(Vector vector)
		{
			return ((this.X*vector.X) + (this.Y*vector.Y));
		}
		public double DotProduct(Vertex vertex)
		{
			Vector v = new Vector(vertex);
			return DotProduct(v);
		}

		public void Invert()
		{
			this.X = -X;
			this.Y = -Y;
		}
		#endregion
		#region Operators
		
		public static Vector operator *(Vector original, double multiplier)
		{
			return new Vector(original.X * multiplier, original.Y * multiplier);
		}
		
		public static Vector operator +(Vector a, Vector b)
		{
			return new Vector(a.X + b.X, a.Y+b.Y);
		}
		

		#endregion 
	}
}
