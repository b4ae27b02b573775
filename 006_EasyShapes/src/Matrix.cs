using System;

namespace Easy.Shapes
{
	/// <summary>
	/// 3x3 matrix used for 2D-Transformations
	/// </summary>
	public class Matrix
	{
		private double[] _elements;
		
		/// <summary>
		/// Constructor: create an identity matrix
		/// </summary>
		public Matrix()
		{
			_elements = new double[9];
			Reset();
		}
		
		/// <summary>
		/// Set as identity matrix
		/// </summary>
		public void Reset()
		{
			_elements[0] = 1;
			_elements[1] = 0;
			_elements[2] = 0;
			_elements[3] = 0;
			_elements[4] = 1;
			_elements[5] = 0;
			_elements[6] = 0;
			_elements[7] = 0;
			_elements[8] = 1;
		}

		/// <summary>
		/// Indexer for all 9 elements
		/// </summary>
		public double this[int iIndex]
		{
			get
			{
				System.Diagnostics.Debug.Assert((0 <= iIndex) && (iIndex < 9));
				return _elements[iIndex];
			}

			set
			{
				System.Diagnostics.Debug.Assert((0 <= iIndex) && (iIndex < 9));
				_elements[iIndex] = value;
			}
		}


		/// <summary>
		/// Indexer for column and row position
		/// </summary>
		public double this[int iColumn, int iRow]
		{
			get
			{
				System.Diagnostics.Debug.Assert((0 <= iColumn) && (iColumn < 3));
				System.Diagnostics.Debug.Assert((0 <= iRow) && (iRow < 3));
				return _elements[(iColumn)+((iRow)*3)];
			}

			set
			{
				System.Diagnostics.Debug.Assert((0 <= iColumn) && (iColumn < 3));
				System.Diagnostics.Debug.Assert((0 <= iRow) && (iRow < 3));
				_elements[(iColumn)+((iRow)*3)] = value;
			}
		}

		/// <summary>
		/// Rotate the matrix arround a point by amount of angle
		/// </summary>
		/// <param name="angle"></param>
		/// <param name="pointOfRotation"></param>
		public void Rotate(double angle, Vertex pointOfRotation)
		{
			Translate(-pointOfRotation.X, -pointOfRotation.Y);    // move to origin
			Rotate(angle);                                        // rotate about the origin
			Translate(pointOfRotation.X, pointOfRotation.Y);      // move back to original origin    
		}

		/// <summary>
		/// Implements a global rotation about the origin
		/// <param name="dAngle">angle of rotation (in radians)</param>
		/// </summary>
		public void Rotate(double dAngle)
		{
			double[] rotation;
			rotation = new double[9];
			double dCos;
			double dSin;

			dCos = Math.Cos(dAngle);
			dSin = Math.Sin(dAngle);

			rotation[0] = dCos;
			rotation[1] = dSin;
			rotation[2] = 0;
			rotation[3] = -dSin;
			rotation[4] = dCos;
			rotation[5] = 0;
			rotation[6] = 0;
			rotation[7] = 0;
			rotation[8] = 1;
			MultiplyBy(rotation);
		}

		/// <summary>
		/// Implements a global translation
		/// <param name="dX">X offset</param>
		/// <param name="dY">Y offset</param>
		/// </summary>
		public void Translate(double dX, double dY)
		{
			for (int i = 0; i < 3; i++)
			{
				_elements[i * 3] += dX * _elements[i * 3 + 2];
				_elements[i * 3 + 1] += dY * _elements[i * 3 + 2];
			}
		}
		
		/// <summary>
		/// Multiplies the current matrix by another matrix
		/// </summary>
		/// <param name="matrix">multiplier</param>
		public void MultiplyBy(Matrix matrix)
		{
			MultiplyBy(matrix._elements);
		}

		private void MultiplyBy(double[] elements)
		{
			double[] orig = new double[9];
			_elements.CopyTo(orig, 0);
			for (int i = 0; i < 3; i++)
			{
				for (int j = 0; j < 3; j++)
				{
					_elements[3 * i + j] = 0;
					for (int k = 0; k < 3; k++)
					{
						_elements[3 * i + j] += orig[3 * i + k] * elements[3 * k + j];
					}
				}
			}
		}

		/// <summary>
		/// Copies 9 elements to a array
		/// </summary>
		/// <param name="array">The Target array</param>
		/// <param name="index">the index at which we start copying</param>
		public void CopyTo(double[] array, int index)
		{
			System.Array.Copy(_elements, 0, array, Math.Max(index, 0), _elements.Length);
		}
	}
}
