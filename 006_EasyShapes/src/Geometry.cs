/*
 * Static floating-point geometry helpers: tolerance comparison, four-value min and max, point and
 * polyline distances, and a side test that classifies two points against a line.
 */
using System;

namespace Easy.Shapes{
	public class Geometry
	{
		public static bool equals (double a, double b, double limit) {
			// Strict less-than, so a difference exactly equal to the limit counts as unequal.
			return Math.Abs(a-b)<limit;
		}
		public static bool equals(double a, double b) {
			return equals(a, b, 1.0e-5);
		}
		public static double Min(double a, double b, double c, double d) {
			return Math.Min(Math.Min(a, b), Math.Min (c, d));
		}
		public static double Max(double a, double b, double c, double d) {
			return Math.Max(Math.Max(a, b), Math.Max(c, d));
		}
		public static double length(double[] v) {
			return Math.Sqrt(v[0]*v[0]+v[1]*v[1]+v[2]*v[2]);
		}
		public static double length(double[] p0, double[] p1) {
			double[] v = createVector(p0, p1);
			return length(v);
		}
		public static double[] createVector(double[] p0, double[] p1) {
			return new double[] {p1[0]-p0[0], p1[1]-p0[1], p1[2]-p0[2]};
		}
		public static double length(int x0, int y0, int x1, int y1) {
			return length((double) x0, y0, x1, y1);
		}
		public static double length(double x0, double y0, double x1, double y1) {
			double dx = x1-x0;
			double dy = y1-y0;
			return Math.Sqrt(dx*dx+dy*dy);
		}
		public static double length(int[] x, int[] y, bool isClosed) {
			double r = 0;
			int n = x.Length;
			for (int i=0; i<n-1; i++) 
				r += length(x[i], y[i], x[i+1], y[i+1]);
			// Adds the closing segment from the last point back to the first when the polyline is
			// closed.
			if (isClosed && n>1) r+= length(x[n-1],y[n-1], x[0], y[0]);
			return r;
		}
		public static int sameSide(double x0, double y0, double x1, double y1, double px0, double py0, double px1, double py1) {
			int r = 0;
			double dx = x1-x0;
			double dy = y1-y0;
			double dpx0 = px0-x0;
			double dpy0 = py0-y0;
			double dpx1 = px1-x1;
			double dpy1 = py1-y1;
			// Cross products of the line direction with each point's offset; for line (0,0)-(2,0)
			// with points (1,1) and (1,-1), z1 is 2 and z2 is -2, giving -1 for opposite sides.
			double z1 = dx*dpy0-dy*dpx0;
			double z2 = dx*dpy1-dy*dpx1;
			if (z1!=0&&z2!=0) {
				r = z1<0 != z2<0 ? -1 : 1;
			} else {
				// When a cross product is zero, axis-aligned collinear points give 0 if either
				// lies within the segment's range, else 1; any other case keeps 0.
				if (dx==0.0 && dpx0==0 && dpx1==0) { // Both points are on the same vertical
					r =  (isBetween(y0, y1, py0) || isBetween(y0, y1, py1)) ? 0 : 1;
				} else if (dy==0.0 && dpy0==0 && dpy1==0) { // Both points are on the same horizontal
					r =  (isBetween(x0, x1,px0) || isBetween(x0, x1, px1)) ? 0 : 1;
				}
			}
			return r;
		}
		public static bool isBetween(double a, double b, double c) {
			return b>a ? c>=a && c<=b : c>=b && c<=a;
		}
	}
}
