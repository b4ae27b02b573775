using System;
using System.Collections.Generic;

#region Wrappers

///Line :
//Line: A line is defined by two vertices in the format: Vertex start, Vertex end
// IsConnected(Vertex v) - Determines if this lines start or end are the same as the supplied vertex.
// GetMiddle() - Returns a vertex at the middle of the line.
//ComputePointOnLine(double dLengthPercentage) - Returns a Vertex object based on the supplied percentage along the length of the line.
// IsPointOnLine(Vertex v, double dPrecision) - Evaluates if the supplied vertex is on the line bassed on the supplied precision.
//DistanceTo(Vertex v, bool bLineInfinitive) - Calculates the distance from this line to the supplied vertex. bLineInfinitive will treat the line as an infinitie extent all the way through the point in question.
//ProjectPerpendicularInfinite(Vertex v) - Returns a vertex object, calculated by the perpendicular point from the vertex to the line infinitive.
//GetIntersection(Line lOther, out Vertex vIntersection) - Returns true if line crosses the other line.
//GetIntersectionInfinite(Line lOther, out Vertex vIntersection) - Returns true if the line crosses the other lien to infintiy even if the lines are not long enough to cross each other.
//GetPerpendicular(Vertex v, out Vertex vPerpendicular) - Returns true if the vertex, v, has a perpendicular path to this line.

#endregion
namespace Easy.Shapes
{
	#region History
	//Module Name	Change Request		# Comments
	//*--------------------------------------------------------------------------------
	//handleinput	a15d5s030816		030816 Added Methods:
	//								OnWhichSideOfTheHorizontalLine()
	//								OnWhichSideOfTheVerticalLine()
	//*--------------------------------------------------------------------------------
	#endregion
	/// <summary>
	/// Summary description for Line.
	/// </summary>
	[Serializable]
	public class Line
	{
		#region Constructors
		public Line()
		{
		}
		/// <summary>
		/// Line constructor using start and end vertices
		/// </summary>
		/// <example>
		/// Line l = new Line(new Vertex(1.1, 3), new Vertex(2.2, 0));
		/// </example>
		/// <param name="vStart"></param>
		/// <param name="vEnd"></param>
		public Line(Vertex vStart, Vertex vEnd)
		{
			_vStart = (Vertex) vStart.Clone();
			_vEnd = (Vertex) vEnd.Clone();
		}
		#endregion
		#region private Fields
		private Vertex _vStart = new Vertex();
		private Vertex _vEnd = new Vertex();
		#endregion
		#region Public Properties
		public Vertex Start
		{
			get {return _vStart;}
			set {_vStart = (Vertex) value.Clone();}
		}
		public Vertex End
		{
			get	{return _vEnd;}
			set {_vEnd = (Vertex) value.Clone();}
		}
		#endregion
		
		#region Public Methods
		/// <summary>
		/// Sets this object values equal to the passed LIne object
		/// </summary>
		/// <param name="line"></param>
		public void Set(Line line)
		{
			this.Start.X = line.Start.X;
			this.Start.Y = line.Start.Y;
			this.End.X = line.End.X;
			this.End.Y = line.End.Y;
		}
		/// <summary>
		/// Determines whether the supplied vertex is the same as the start or end of this line
		/// </summary>
		/// <param name="v"></param>
		/// <returns></returns>
		public bool IsConnected(Vertex v)
		{
			if (!(v.Equals(this.Start, 0.0001) || v.Equals(this.End, 0.0001))) return false;
			else return true;
		}
		/// <summary>
		/// Returns a vertex on the supplied line, at the middle of the line, calculate by averageing X and averaging Y
		/// </summary>
		/// <returns></returns>
		public Vertex GetMiddle()
		{
			Vertex vMiddle = new Vertex();
			vMiddle.X = (_vStart.X + _vEnd.X)/2;
			vMiddle.Y = (_vStart.Y + _vEnd.Y)/2;
			return vMiddle;
		}
		/// <summary>
		/// Sets the line from a start vertex along a direction.
		/// </summary>
		/// <param name="vStart"></param>
		/// <param name="vDirection"></param>
		public void Set(Vertex vStart, Vector vDirection)
		{
			Vertex vecEnd = (Vertex) vStart.Clone();
			vecEnd.Translate(vDirection);
			Set(vStart, vecEnd);
		}
		public void Set(Vertex vStart, Vertex vEnd)
		{
			this.Start = (Vertex) vStart.Clone();
			this.End = (Vertex) vEnd.Clone();
		}
		/// <summary>
		/// Returns the Vertex corresponding to the supplied percentage of the length along the line.
		/// </summary>
		/// <example>
		/// Line l = new Line(new Vertex(0,0), new Vertex(50,0));
		/// 
		/// Vertex v = l.computePointOnLine(0.5);
		/// v.x = 25;
		/// v.y = 0;
		/// </example>
		/// <param name="dLengthPercentage"></param>
		/// <returns></returns>
		public Vertex computePointOnLine(double dLengthPercentage)
		{
			Vertex v = new Vertex();
			v.X = _vStart.X + (dLengthPercentage *(_vEnd.X - _vStart.X));
			v.Y = _vStart.Y + (dLengthPercentage *(_vEnd.Y - _vStart.Y));
			return v;
		}

		public bool IsPointOnLine(Vertex v, double dPrecision)
		{
			Vertex vPerpendicular;
			bool bIsPerpendicular;
			if (v.DistanceTo(this,out vPerpendicular, out bIsPerpendicular) < dPrecision)
				return true;
			else return false;
		}

		/// <summary>
		/// Returns the distance from the given point to this line.
		/// Perpendicular from this line will be used.
		/// Can treat as an infinite line and calculate the perpendicular to that.
		/// </summary>
		public double DistanceTo(Vertex v, bool bLineInfinitive)
		{	
			Vertex vPerpendicular;
			if(bLineInfinitive)
			{
				vPerpendicular = ProjectPerpendicularInfinite(v);
			}
			else
			{
				this.ProjectPerpendicular(v,out vPerpendicular);
			}

			return v.DistanceTo(vPerpendicular);

		}
		/// <summary>
		/// Returns the vertex a perpendicular from this line to the supplied vertex.
		/// Treat each line as an infinite line.
		/// </summary>
		/// <param name="vertex"></param>
		/// <returns></returns>
		public Vertex ProjectPerpendicularInfinite(Vertex vertex)
		{
			Vector vDirection = new Vector(this);
			Vector vMeasure = new Vector(this.Start,vertex);
			return  this.Start + vDirection.Project(vMeasure);
		}
		/// <summary>
		/// Returns the vertex which would be perpendicular to the supplied vertex
		/// </summary>
		/// <param name="v"></param>
		/// <param name="vShortestPointToLine"></param>
		/// <returns></returns>
		public bool ProjectPerpendicular(Vertex v, out Vertex vShortestPointToLine)
		{
			double dMagnitudeSquared;
			double t;

			// Vectors
			Vector vDirection = new Vector(this);
			Vector vMeasure = new Vector(this.Start,v);
			
			// Calculate the shortes distance from vertex to this line
			dMagnitudeSquared = vDirection.Squared();
			t = vMeasure.DotProduct(vDirection)/dMagnitudeSquared;
			if (t <0.0f) 
			{
				// On the otherside of the line, where point 1 is.
				vShortestPointToLine = this.Start;
				return false;
			}
			else if (t > 1.0f)
			{
				// On the otherside of the line where point 2 is.
				vShortestPointToLine = this.End;
				return false;
			}
			else // Perpendicular is on the line.
			{
				// shortest is the vertex where perpendicular meets the line.
				vShortestPointToLine = this.Start + (vDirection* t);
				return true;
			}
			
		}


		public void Invert()
		{
			Vertex vTemp = (Vertex) Start.Clone();
			Start = (Vertex) End.Clone();
			End = vTemp;
		}
		
		/// <summary>
		/// Offsets the edge either to the left, if dOffset is negative or to the right
		/// if dOffset is positive.
		/// </summary>
		/// <param name="dOffset"></param>
		public void Offset(double dOffset)
		{
			Vector vec = new Vector();
			vec.Set(Start,End);
			vec = vec.GetNormal();
			vec.SetLength(dOffset);
			Start.X += vec.X;
			Start.Y += vec.Y;
			End.X += vec.X;
			End.Y += vec.Y;

		}

		/// <summary>
		/// Returns true if this line crosses the supplied other line.
		/// If this line and other line are parrallel they do not cross.
		/// </summary>
		/// <param name="lOther"></param>
		/// <returns></returns>
		public bool GetIntersection(Line lOther, out Vertex vIntersection)
		{
			double dLocalDistanceTolerance = .00001;  //This is inches in model space that 2 line can pass and not be considered the same line
		
			double dInfinity=1.0e10;
			double x, y;
			double dDistance;
			double dDistanceOther;

			// Get intersection between the lines 
			//	calculating determinants
			vIntersection = new Vertex();

			double dSlope = Geometry.equals(this.Start.X, this.End.X, dLocalDistanceTolerance) ? dInfinity : (this.Start.Y - this.End.Y) / (this.Start.X - this.End.X);
			double dSlopeOther = Geometry.equals(lOther.Start.X, lOther.End.X, dLocalDistanceTolerance) ? dInfinity : (lOther.Start.Y - lOther.End.Y) / (lOther.Start.X-lOther.End.X);
			double dIntercept = this.Start.Y - dSlope*this.Start.X;
			double dInterceptOther = lOther.Start.Y - dSlopeOther*lOther.Start.X;

			if (Geometry.equals(dSlope, dSlopeOther)) 	// parallel
			{   
				if (Geometry.equals(dSlope, dInfinity) ? !Geometry.equals(this.Start.X, lOther.Start.X) : !Geometry.equals(dIntercept, dInterceptOther)) 
				{	// paralel but not collinear
					return false;
				}
				if (Geometry.equals(this.Start.X, this.End.X)) 
				{	
					// two vertical collinear lines
					if (!(Math.Min(this.Start.Y,this.End.Y)<Math.Max(lOther.Start.Y,lOther.End.Y) 
						&& Math.Max(this.Start.Y,this.End.Y)>Math.Min(lOther.Start.Y,lOther.End.Y)))
						return false;
					double dT = this.Start.Y+this.End.Y+lOther.Start.Y+lOther.End.Y
						-Geometry.Min(this.Start.Y, this.End.Y, lOther.Start.Y, lOther.End.Y)
						-Geometry.Max(this.Start.Y,this.End.Y,lOther.Start.Y,lOther.End.Y);
					y=dT/2.0;
					x = (y - dIntercept)/dSlope;
				} 
				else 
				{	
					// two collinear lines
					if (!(Math.Min(this.Start.X,this.End.X)<Math.Max(lOther.Start.X,lOther.End.X) 
						&& Math.Max(this.Start.X,this.End.X)>Math.Min(lOther.Start.X,lOther.End.X)))
						return false;
					double dT =this.Start.X+this.End.X+lOther.Start.X+lOther.End.X
						-Geometry.Min(this.Start.X, this.End.X, lOther.Start.X, lOther.End.X)
						-Geometry.Max(this.Start.X,this.End.X,lOther.Start.X,lOther.End.X);
					x=dT/2.0;
					y= dSlope*x+dIntercept;
				}
				vIntersection.X=x; vIntersection.Y=y;
				return true;
			} 
			if (Geometry.equals(dSlope, dInfinity)) 
			{  //edge 0 is vertical but edge 1 is not
				x = this.Start.X;
				y = dSlopeOther*x+dInterceptOther;
			} 
			else if (Geometry.equals(dSlopeOther, dInfinity)) 
			{   //edge 1 is vertical but edge 0 is not
				x = lOther.Start.X;
				y = dSlope*x+dIntercept;
			} 
			else 
			{  //neither edge is vertical
				x = -(dIntercept-dInterceptOther)/(dSlope-dSlopeOther);
				y = dSlope*x+dIntercept;
			}
			vIntersection.X=x;
			vIntersection.Y=y;
			if (Geometry.equals(this.Start.X, this.End.X)) 
			{
				if (this.Start.Y<this.End.Y)
					dDistance = y<this.Start.Y?Geometry.length(x, y, this.Start.X, this.Start.Y)
						:y>this.End.Y?Geometry.length(x, y, this.End.X, this.End.Y)
						: 0.0;
				else
					dDistance = y<this.End.Y?Geometry.length(x, y, this.End.X, this.End.Y)
						:y>this.Start.Y?Geometry.length(x, y, this.Start.X, this.Start.Y)
						: 0.0;
			} 
			else 
			{
				if (this.Start.X<this.End.X)
					dDistance = x<this.Start.X?Geometry.length(x, y, this.Start.X, this.Start.Y)
						:x>this.End.X?Geometry.length(x, y, this.End.X, this.End.Y)
						: 0.0;
				else
					dDistance = x<this.End.X?Geometry.length(x, y, this.End.X, this.End.Y)
						:x>this.Start.X?Geometry.length(x, y, this.Start.X, this.Start.Y)
						: 0.0;
			}

			if ( Geometry.equals(lOther.Start.X, lOther.End.X)) 
			{
				if (lOther.Start.Y < lOther.End.Y)
					dDistanceOther = y<lOther.Start.Y?Geometry.length(x, y, lOther.Start.X, lOther.Start.Y)
						:y>lOther.End.Y?Geometry.length(x, y, lOther.End.X, lOther.End.Y)
						:0.0;
				else
					dDistanceOther =y<lOther.End.Y?Geometry.length(x, y, lOther.End.X, lOther.End.Y)
						:y>lOther.Start.Y?Geometry.length(x, y, lOther.Start.X, lOther.Start.Y)
						:0.0;
			} 
			else 
			{
				if (lOther.Start.X < lOther.End.X)
					dDistanceOther = x<lOther.Start.X?Geometry.length(x, y, lOther.Start.X, lOther.Start.Y)
						:x>lOther.End.X?Geometry.length(x, y, lOther.End.X, lOther.End.Y)
						:0.0;
				else
					dDistanceOther =x<lOther.End.X?Geometry.length(x, y, lOther.End.X, lOther.End.Y)
						:x>lOther.Start.X?Geometry.length(x, y, lOther.Start.X, lOther.Start.Y)
						:0.0;
			}

			if (Geometry.equals(dDistance, 0.0) && Geometry.equals(dDistanceOther, 0.0)) 
			{
				return true;			
			} 
			else 
			{
				return false;
			}
		}


		public List<Vertex> GetVertices()
		{
			List<Vertex> lv = new List<Vertex>();
			lv.Add(this.Start);
			lv.Add(this.End);
			return lv;
		}
		/// <summary>
		/// Checks if inter(segment AB, segment CD) is not void.
		/// A is _vStart, B is _vEnd, C is lOther.Start and D is lOther.End
		/// </summary>
		/// <param name="lOther"></param>
		/// <returns></returns>
		public bool IsIntersecting(Line lOther)
		{
			int iS1 = Geometry.sameSide(this._vStart.X, this._vStart.Y, this._vEnd.X, this._vEnd.Y, lOther.Start.X, lOther.Start.Y, lOther.End.X, lOther.End.Y);
			int iS2 = Geometry.sameSide(lOther.Start.X, lOther.Start.Y, lOther.End.X, lOther.End.Y, this._vStart.X, this._vStart.Y, this._vEnd.X, this._vEnd.Y);
			return (iS1 <= 0 && iS2 <= 0);
		}
		/// <summary>
		/// Gets the intersection between two infinite lines
		/// </summary>
		/// <param name="lOther"></param>
		/// <param name="vIntersection"></param>
		/// <returns></returns>
		public bool GetIntersectionInfinite(Line lOther, out Vertex vIntersection)
		{
			double dStartsDY = this._vStart.Y - lOther.Start.Y;
			double dOtherDX = lOther.End.X - lOther.Start.X;
			double dStartsDX = this._vStart.X - lOther.Start.X;
			double dOtherDY = lOther.End.Y - lOther.Start.Y;
			double dThisDX = this._vEnd.X - this._vStart.X;
			double dThisDY = this._vEnd.Y - this._vStart.Y;
			double dNumerator = dStartsDY * dOtherDX - dStartsDX * dOtherDY;
			double dDenominator = dThisDX * dOtherDY - dThisDY * dOtherDX;
			vIntersection = new Vertex();
			if (dDenominator == 0)
			{
				return false;
			} 
			else 
			{
				double dRatio = dNumerator / dDenominator;
				vIntersection.Set(this._vStart.X + dRatio * dThisDX, this._vStart.Y + dRatio * dThisDY);
				return true;
			}
		}

		/// <summary>
		/// Translates the start and end points of the edge by the supplied parameterts
		/// </summary>
		/// <param name="vector"></param>
		public void Translate(Vector vector)
		{
			_vStart.Translate(vector);
			_vEnd.Translate(vector);
		}

		/// <summary>
		/// Returns an intersection representing the perpendicular of this line to the supplied vertex
		/// </summary>
		/// <param name="vertex"></param>
		/// <param name="vPerpendicular"></param>
		/// <returns></returns>
		public bool GetPerpendicular(Vertex vertex, out Vertex vPerpendicular)
		{
			Vector vNormal = new Vector();
			
			Line lPerpendicular = new Line();
			vNormal.Set(this.Start, this.End);
			vNormal = vNormal.GetNormal();
			Vertex vertexTarget = (Vertex) vertex.Clone();
			vertexTarget.Translate(vNormal);

			lPerpendicular.Set(vertex, vertexTarget);
			// With the perpendicular established, it is possible to equate the lines
			// and check if the edges cross or intersect
			return lPerpendicular.GetIntersectionInfinite(this, out vPerpendicular);
		}
		/// <summary>
		/// Returns which side of the horizontal line of this line the vertex falls.
		/// For polygonal truth tests and drawing.
		/// Use members: Above, Underneeth, On, Undefined 
		/// </summary>
		/// <param name="vertex"></param>
		/// <returns></returns>
		public Side OnWhichSideOfTheHorizontalLine(Vertex vertex)
		{
			double dCalculation;
			Vector vEdge = new Vector(this);
			Vector vM = new Vector(this._vStart, vertex);
			Vector vN = new Vector(vM.Y, -vM.X);
			dCalculation = vEdge.DotProduct(vN);
			if (this._vStart.X > this._vEnd.X)
			{
				dCalculation = (-dCalculation) ;
			}
			else if (this._vStart.X == this._vEnd.X)
			{
				return Side.Undefined;
			}
			if(dCalculation > 0.0f)
			{
				// On right hand side of vertex from edge end to start
				return Side.Above;
			}
			else if (dCalculation <0.0f)
			{
				// On left hand side of vertex from edge end to start
				return Side.Underneeth;
			}
			else 
				return Side.On;
		}
		/// <summary>
		/// Returns which side of the vertical line of this line the vertex falls.
		/// For polygonal truth tests and drawing.
		/// Use members: Left, Right, On, Undefined 
		/// </summary>
		/// <param name="vertex"></param>
		/// <returns></returns>
		public Side OnWhichSideOfTheVerticalLine(Vertex vertex)
		{
			// If the calculation is zero, then the vertex is on the edge itself 
			double dCalculation;
			Vector vEdge = new Vector(this);
			Vector vM = new Vector(this._vStart, vertex);
			Vector vN = new Vector(vM.Y, -vM.X);
			
			dCalculation = vEdge.DotProduct(vN);
			if (this._vStart.Y > this._vEnd.Y)
			{
				dCalculation = (-dCalculation);
			}
			else if (this._vStart.Y == this._vEnd.Y)
			{
				return Side.Undefined;
			}
			if(dCalculation > 0.0)
			{
				// On right hand side of vertex from edge end to start
				return Side.Left;
			}
			else if (dCalculation <0.0)
			{
				// On left hand side of vertex from edge end to start
				return Side.Right;
			}
			else 
				return Side.On;
		}
		public double GetLength()
		{
			return this.Start.DistanceTo(this.End);
		}
		#endregion
	}
}
