/*
 * Unit tests for angle, date, culture and process helpers, list utilities, the StopWatch and
 * CSVReader, and the geometry types in Easy.Shapes. Each test builds small inputs by hand, calls
 * the code and checks results whose numbers can be worked out on paper. Floating-point values are
 * compared to a number of decimal places or with Equals and a tolerance. The Square and ReadRow
 * helpers keep the shape and reader tests short. Tests that change the thread culture or the
 * current files set up and restore what they touch themselves.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using Easy.General;
using Easy.Shapes;
using Easy.Utilities;
using Xunit;

namespace Tests
{
    public class MathematicsAndGeneralTests
    {
        [Fact]
        public void AngleConversionRoundTrips()
        {
            // The third argument of Assert.Equal is the number of decimal places compared, so
            // rounding error below that is ignored.
            Assert.Equal(180, Mathematics.General.GetDegrees(Math.PI), 9);
            Assert.Equal(Math.PI / 2, Mathematics.General.GetRadian(90), 9);
            Assert.Equal(45, MathEasy.GetDegrees(MathEasy.GetRadian(45)), 9);
        }

        [Fact]
        public void DateStringsArePaddedAndDelimited()
        {
            // Month and day are padded to two digits and joined by the given delimiter.
            Assert.Equal("2024-03-07", General.GetDateString(new DateTime(2024, 3, 7), "-"));
            Assert.Equal(General.GetDateString(DateTime.Now, "/"), General.GetCurrentDate("/"));
        }

        [Fact]
        public void SetCultureUsesPointAndSpace()
        {
            // Both cultures are saved and restored because the thread's culture outlives this test
            // and would affect what runs after it.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture, uiCulture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                General.SetCulture();
                // Under de-DE this number would read 1.234,5; after SetCulture it uses a point for
                // decimals and a space between groups of thousands.
                Assert.Equal("1 234.5", 1234.5.ToString("N1"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
            }
        }

        [Fact]
        public void StartProgramWaitsForExitCodeAndRefusesMissingFile()
        {
            string sScript = Path.Combine(Path.GetTempPath(), "easy_exit3.sh");
            File.WriteAllText(sScript, "#!/bin/sh\nexit 3\n");
            // chmod must finish before the script is started, or the script could not be run
            // directly.
            System.Diagnostics.Process.Start("chmod", "+x " + sScript).WaitForExit();
            int iExitCode;
            // With wait set to true the script's exit code 3 comes back; without waiting the code
            // is -1 and the call still succeeds.
            Assert.True(General.StartProgram(sScript, "", true, out iExitCode));
            Assert.Equal(3, iExitCode);
            Assert.True(General.StartProgram(sScript, "", false, out iExitCode));
            Assert.Equal(-1, iExitCode);
            // The two-argument form returns false for a file that does not exist.
            Assert.False(General.StartProgram(sScript + ".missing", ""));
        }

        [Fact]
        public void ListHelpers()
        {
            Assert.Equal(new List<string> { "a", "b" }, Lists.GetList(new[] { "a", "b" }));

            List<int> liValues = new List<int>();
            // GetValues picks the values at the given indexes, 0 and 2 here giving 10 and 30, and
            // returns 2 as the count.
            Assert.Equal(2, Lists.GetValues(new List<int> { 10, 20, 30 }, new List<int> { 0, 2 }, ref liValues));
            Assert.Equal(new List<int> { 10, 30 }, liValues);

            List<int> liDoubles = new List<int>();
            // Three entries repeat an earlier value, the 1s at indexes 2 and 3 and the 2 at index
            // 4, which matches the expected 3.
            Assert.Equal(3, Lists.GetDoubles(new List<int> { 1, 2, 1, 1, 2 }, ref liDoubles));
            List<int> li = new List<int> { 1, 2, 1, 1, 2, 3 };
            // The first occurrences stay, in their original order.
            Lists.RemoveDoubles(0, li);
            Assert.Equal(new List<int> { 1, 2, 3 }, li);

            List<int> liConverted;
            Lists.ConvertList(new List<string> { "4", "5" }, out liConverted);
            Assert.Equal(new List<int> { 4, 5 }, liConverted);
            // a value that is not a number is left out
            Lists.ConvertList(new List<string> { "4", "x", "5" }, out liConverted);
            Assert.Equal(new List<int> { 4, 5 }, liConverted);
        }
    }

    public class UtilitiesTests
    {
        [Fact]
        public void StopWatchAccumulatesAndResets()
        {
            StopWatch sw = new StopWatch();
            sw.Start();
            Thread.Sleep(30);
            sw.Stop();
            TimeSpan tsFirst = sw.TimeSpan;
            // Sleep may wake slightly off, so 25 ms leaves some room below the 30 ms slept.
            Assert.True(tsFirst.TotalMilliseconds >= 25);
            sw.Stop(); // stopping twice adds nothing
            Assert.Equal(tsFirst, sw.TimeSpan);
            sw.Start();
            Thread.Sleep(30);
            sw.Stop();
            // A second Start adds to the earlier time instead of starting over.
            Assert.True(sw.TimeSpan > tsFirst);
            sw.Reset();
            Assert.Equal(TimeSpan.Zero, sw.TimeSpan);
            // a reset while running counts from the reset on
            sw.Start();
            Thread.Sleep(300);
            sw.Reset();
            sw.Stop();
            // Had the count run on from the earlier Start, about 300 ms would show here; less than
            // 200 shows it began again at the reset.
            Assert.True(sw.TimeSpan.TotalMilliseconds < 200);
        }

        [Fact]
        public void CsvReaderReadsFileWithHeaders()
        {
            string sPath = Path.Combine(Path.GetTempPath(), "easy_reader.csv");
            // No delimiter is set, so these rows rely on the reader splitting on semicolons by
            // default.
            File.WriteAllText(sPath, "name;age\nann;31\nbob;42\n");
            CSVReader reader = new CSVReader(sPath);
            Assert.True(reader.ReadAllData());
            // The header line is row 0 and the trailing newline adds no empty row, giving 3 rows
            // of 2 columns; GetCell takes the row first, so (2, 1) is bob's age.
            Assert.Equal(3, reader.RowCount);
            Assert.Equal(2, reader.ColumnCount);
            Assert.Equal("42", reader.GetCell(2, 1));
            List<string> ls;
            // A column is found by its header name and includes that header as its first value.
            Assert.True(reader.GetColumn("age", out ls));
            Assert.Equal(new List<string> { "age", "31", "42" }, ls);
            Assert.True(reader.GetRow(1, out ls));
            Assert.Equal(new List<string> { "ann", "31" }, ls);
            // Row 3 and column 5 lie past the data: GetRow returns false and GetCell an empty
            // string.
            Assert.False(reader.GetRow(3, out ls));
            Assert.False(reader.GetColumn("missing", out ls));
            Assert.Equal("", reader.GetCell(1, 5));
            Assert.False(new CSVReader(sPath + ".missing").ReadAllData());
            // a file that another stream holds open for writing is still read
            using (new FileStream(sPath, FileMode.Open, FileAccess.ReadWrite, FileShare.Read))
                Assert.True(reader.ReadAllData());
            // Reading again replaces the earlier rows instead of adding to them, so the count
            // stays 3.
            Assert.Equal(3, reader.RowCount);
        }

        [Fact]
        public void CsvReaderParsesQuotedFieldsAndShortRows()
        {
            CSVReader reader = new CSVReader();
            reader.Delimiter = ",";
            // The quoted field keeps its comma, the doubled quotes inside the last field become
            // single quotes, and the second row holds just x.
            reader.SetContent("a,\"b,c\",\"say \"\"hi\"\"\"\nx");
            Assert.Equal(new[] { "a", "b,c", "say \"hi\"" }, ReadRow(reader, 0));
            // ColumnCount is that of the widest row, and the missing cells of the short row read
            // as empty strings.
            Assert.Equal(3, reader.ColumnCount);
            List<string> lsColumn;
            reader.GetColumn(2, out lsColumn);
            Assert.Equal(new List<string> { "say \"hi\"", "" }, lsColumn);
            // SetContent replaces everything read before, leaving one row.
            reader.SetContent("d,e");
            Assert.Equal(1, reader.RowCount);
            Assert.Equal(new[] { "d", "e" }, ReadRow(reader, 0));
        }

        /// <summary>
        /// Returns the row as an array for comparison; the bool from GetRow is not checked here.
        /// </summary>
        static string[] ReadRow(CSVReader reader, int iRow)
        {
            List<string> ls;
            reader.GetRow(iRow, out ls);
            return ls.ToArray();
        }
    }

    public class ShapesTests
    {
        /// <summary>
        /// The vertex given to SetToRectangle is the centre, so Square(10, 5, 5) spans 0 to 10 on
        /// both axes, which the bounds, inside and nearest-point checks below rely on.
        /// </summary>
        static Polyline Square(double dSide, double dX = 0, double dY = 0)
        {
            Polyline pl = new Polyline();
            pl.SetToRectangle(new Vertex(dX, dY), dSide, dSide);
            return pl;
        }

        [Fact]
        public void VertexVectorAndMatrix()
        {
            Vertex v = new Vertex(1, 0);
            Assert.Equal(5, new Vertex(0, 0).DistanceTo(new Vertex(3, 4)), 9);
            // Rotating (1, 0) by 90 degrees about the origin gives (0, 1), so positive angles turn
            // counterclockwise.
            v.RotateDegrees(90);
            Assert.True(v.Equals(new Vertex(0, 1), 1e-9));
            // About (1, 1), a half turn sends (0, 1) to (2 * 1 - 0, 2 * 1 - 1) = (2, 1).
            v.RotateDegrees(180, new Vertex(1, 1));
            Assert.True(v.Equals(new Vertex(2, 1), 1e-9));
            v.Translate(new Vector(-2, 1));
            Assert.True(v.Equals(new Vertex(0, 2), 1e-9));

            Vector a = new Vector(3, 4);
            Assert.Equal(5, a.GetLength(), 9);
            // (3, 4) dotted with (1, 2) is 3 + 8 = 11, and a vector is perpendicular to its
            // normal, so that product is 0.
            Assert.Equal(11, a.DotProduct(new Vector(1, 2)), 9);
            Assert.Equal(0, a.DotProduct(a.GetNormal()), 9);
            // Project keeps the part of the argument that lies along the receiver: (2, 2)
            // projected on the x axis is (2, 0).
            Vector p = new Vector(1, 0).Project(new Vector(2, 2));
            Assert.Equal(2, p.X, 9);
            Assert.Equal(0, p.Y, 9);
            Assert.Equal(90, Mathematics.General.GetDegrees(new Vector(1, 0).GetAngle(new Vector(0, 1))), 6);

            Matrix m = new Matrix();
            m.Translate(5, 0);
            Vertex w = new Vertex(1, 1);
            // A matrix that translates by 5 along x moves (1, 1) to (6, 1).
            w.TransForm(m);
            Assert.True(w.Equals(new Vertex(6, 1), 1e-9));
        }

        [Fact]
        public void LineIntersectionPerpendicularAndSides()
        {
            Line l1 = new Line(new Vertex(0, 0), new Vertex(10, 10));
            Line l2 = new Line(new Vertex(0, 10), new Vertex(10, 0));
            Vertex vCross;
            // The two diagonals of the 10 by 10 square cross at (5, 5).
            Assert.True(l1.GetIntersection(l2, out vCross));
            Assert.True(vCross.Equals(new Vertex(5, 5), 1e-9));

            Line lShort = new Line(new Vertex(0, 10), new Vertex(2, 8));
            // lShort stops at (2, 8), short of (5, 5), so the segments miss while the infinite
            // lines still meet there.
            Assert.False(l1.GetIntersection(lShort, out vCross));
            Assert.True(l1.GetIntersectionInfinite(lShort, out vCross));
            Assert.True(vCross.Equals(new Vertex(5, 5), 1e-9));

            Line lHorizontal = new Line(new Vertex(0, 0), new Vertex(10, 0));
            Vertex vFoot;
            Assert.True(lHorizontal.ProjectPerpendicular(new Vertex(4, 3), out vFoot));
            Assert.True(vFoot.Equals(new Vertex(4, 0), 1e-9));
            // The foot of (14, 3) would be (14, 0), past the end at (10, 0), so the projection
            // fails.
            Assert.False(lHorizontal.ProjectPerpendicular(new Vertex(14, 3), out vFoot));
            Assert.Equal(3, lHorizontal.DistanceTo(new Vertex(4, 3), true), 9);
            // With false the distance is taken to the segment, here to its end (10, 0): offsets of
            // 4 and 3 give 5.
            Assert.Equal(5, lHorizontal.DistanceTo(new Vertex(14, 3), false), 9);
            Assert.True(lHorizontal.IsPointOnLine(new Vertex(7, 0), 1e-6));
            Assert.False(lHorizontal.IsPointOnLine(new Vertex(7, 1), 1e-6));
            Assert.Equal(Side.Above, lHorizontal.OnWhichSideOfTheHorizontalLine(new Vertex(3, 2)));
            Assert.Equal(Side.Underneeth, lHorizontal.OnWhichSideOfTheHorizontalLine(new Vertex(3, -2)));
            Assert.True(lHorizontal.GetMiddle().Equals(new Vertex(5, 0), 1e-9));

            // Offset moves both ends the same distance sideways; only the size of the shift is
            // checked, not its direction.
            lHorizontal.Offset(2);
            Assert.Equal(2, Math.Abs(lHorizontal.Start.Y), 9);
            Assert.Equal(lHorizontal.Start.Y, lHorizontal.End.Y, 9);
        }

        [Fact]
        public void LineIntersectionOfCollinearLines()
        {
            Vertex vCross;
            // Collinear segments that do not overlap have no intersection, overlapping ones report
            // a point in the shared part with y from 2 to 4, and the parallel lines at x = 1 and x
            // = 2 have none.
            Assert.False(new Line(new Vertex(0, 0), new Vertex(1, 0)).GetIntersection(new Line(new Vertex(3, 0), new Vertex(5, 0)), out vCross));
            Assert.True(new Line(new Vertex(1, 0), new Vertex(1, 4)).GetIntersection(new Line(new Vertex(1, 2), new Vertex(1, 6)), out vCross));
            Assert.Equal(1, vCross.X, 6);
            Assert.InRange(vCross.Y, 2, 4);
            Assert.False(new Line(new Vertex(1, 0), new Vertex(1, 4)).GetIntersection(new Line(new Vertex(2, 2), new Vertex(2, 6)), out vCross));
        }

        [Fact]
        public void PolylineMeasures()
        {
            Polyline pl = Square(10, 5, 5);
            Assert.True(pl.IsClosed());
            // Areas are compared as absolute values because their sign follows the winding order.
            Assert.Equal(100, Math.Abs(pl.GetArea()), 6);
            Assert.Equal(40, pl.GetLength(), 6);
            Assert.True(pl.GetCOG().Equals(new Vertex(5, 5), 1e-6));
            Bounds b = pl.GetBounds();
            Assert.Equal(10, b.GetWidth(), 9);
            Assert.Equal(10, b.GetHeight(), 9);
            Assert.True(b.GetCenter().Equals(new Vertex(5, 5), 1e-9));

            Polyline open = new Polyline(new Vertex(0, 0), new Vertex(4, 0));
            open.Add(new Vertex(4, 3));
            Assert.False(open.IsClosed());
            open.Close();
            Assert.True(open.IsClosed());
            // The right triangle with legs 4 and 3 has area 4 * 3 / 2 = 6 once Close joins the
            // last vertex to the first.
            Assert.Equal(6, Math.Abs(open.GetArea()), 6);

            Polyline circle = new Polyline();
            circle.SetToCircle(new Vertex(0, 0), 2);
            // Every vertex lies at distance 1 from the centre although 2 is passed, unlike
            // Circle.Set below, where 2 gives a point at distance 2.
            Assert.All(circle, v => Assert.Equal(1, v.DistanceTo(new Vertex(0, 0)), 6));
        }

        [Fact]
        public void PolylineInsideTests()
        {
            Polyline pl = Square(10, 5, 5);
            Assert.True(pl.IsInside(new Vertex(5, 5)));
            Assert.False(pl.IsInside(new Vertex(15, 5)));
            Assert.True(pl.IsInside(Square(2, 5, 5)));
            // Square(4, 10, 5) spans x from 8 to 12 and so crosses the right edge at x = 10.
            Assert.False(pl.IsInside(Square(4, 10, 5)));
            // a vertex on the edge counts when the lines from it run inside
            Polyline plTouching = new Polyline(new List<Vertex> { new Vertex(5, 2), new Vertex(0, 5), new Vertex(5, 8), new Vertex(5, 2) });
            Assert.True(pl.IsInside(plTouching));
            // The check relies on the indexer giving the vertex stored in the polyline, so Set
            // moves it; (-5, 8) lies left of x = 0, outside the square.
            plTouching[2].Set(-5, 8);
            Assert.False(pl.IsInside(plTouching));
            // a closed polyline that starts on the edge
            Assert.True(pl.IsInside(new Polyline(new List<Vertex> { new Vertex(0, 0), new Vertex(5, 2), new Vertex(2, 5), new Vertex(0, 0) })));
        }

        [Fact]
        public void PolylineOffsetOutAndIn()
        {
            Polyline plOut = Square(10, 5, 5);
            // A positive distance grows the square to 10 + 2 * 1 = 12 per side, area 144; -1
            // shrinks it to 8 per side, area 64.
            Assert.True(plOut.Offset(1));
            Assert.Equal(144, Math.Abs(plOut.GetArea()), 3);
            Polyline plIn = Square(10, 5, 5);
            Assert.True(plIn.Offset(-1));
            Assert.Equal(64, Math.Abs(plIn.GetArea()), 3);
        }

        [Fact]
        public void PolylineTransforms()
        {
            Polyline pl = Square(2, 0, 0);
            pl.Translate(3, 4);
            Assert.True(pl.GetCOG().Equals(new Vertex(3, 4), 1e-6));
            // Scaling by 2 about the centre turns the 2 by 2 square into a 4 by 4 one of area 16,
            // and rotating keeps that area.
            pl.Scale(new Vertex(3, 4), 2);
            Assert.Equal(16, Math.Abs(pl.GetArea()), 6);
            pl.RotateDegrees(45, new Vertex(3, 4));
            Assert.Equal(16, Math.Abs(pl.GetArea()), 6);
            // Turned by 45 degrees, the 4 by 4 square is 4 * sqrt(2), about 5.66, wide along the
            // axes.
            Assert.True(pl.GetBounds().GetWidth() > 5.6);
            Bounds bSmallest = pl.GetSmallestBoundingBox(8);
            // The smallest bounding box fits the turned square itself, so its area is 16.
            Assert.Equal(16, bSmallest.GetArea(), 6);

            bool bClockwise = pl.IsClockwise;
            pl.Reverse();
            Assert.NotEqual(bClockwise, pl.IsClockwise);
            pl.OrderClockwise();
            Assert.True(pl.IsClockwise);
        }

        [Fact]
        public void PolylineHullSimplifyResampleNearest()
        {
            Polyline pl = new Polyline(new List<Vertex> { new Vertex(0, 0), new Vertex(10, 0), new Vertex(10, 10), new Vertex(5, 2), new Vertex(0, 10), new Vertex(0, 0) });
            Polyline plHull;
            // The hull drops the dent at (5, 2), leaving the 10 by 10 square of area 100.
            pl.ConvexHullMelkman(out plHull);
            Assert.Equal(100, Math.Abs(plHull.GetArea()), 6);
            Assert.DoesNotContain(plHull, v => v.Equals(new Vertex(5, 2), 1e-9));

            Polyline plAlmostSquare = new Polyline(new List<Vertex> { new Vertex(0, 0), new Vertex(5, 0.01), new Vertex(10, 0), new Vertex(10, 10), new Vertex(5, 10.01), new Vertex(0, 10), new Vertex(0, 0) });
            // The middle vertices lie only 0.01 off the straight edges, well within the tolerance
            // 0.1, so Simplify removes them.
            plAlmostSquare.Simplify(0.1);
            Assert.DoesNotContain(plAlmostSquare, v => v.Equals(new Vertex(5, 0.01), 1e-9) || v.Equals(new Vertex(5, 10.01), 1e-9));

            Polyline plStraight = new Polyline(new Vertex(0, 0), new Vertex(10, 0));
            List<Vertex> lv = new List<Vertex>();
            // Six evenly spaced points on a length of 10 are 2 apart: 0, 2, 4, 6, 8, 10.
            plStraight.GetVertices(6, ref lv);
            Assert.True(lv[1].Equals(new Vertex(2, 0), 1e-6));
            Assert.True(lv[4].Equals(new Vertex(8, 0), 1e-6));
            Assert.True(lv[lv.Count - 1].Equals(new Vertex(10, 0), 1e-6));

            Vertex vNearest = new Vertex();
            // With false the nearest point may lie anywhere on an edge, giving (5, 10); with true
            // only vertices count, so (1, 12) goes to the corner (0, 10) rather than to (1, 10) on
            // the edge.
            Square(10, 5, 5).GetNearest(false, new Vertex(5, 12), ref vNearest);
            Assert.True(vNearest.Equals(new Vertex(5, 10), 1e-6));
            Square(10, 5, 5).GetNearest(true, new Vertex(1, 12), ref vNearest);
            Assert.True(vNearest.Equals(new Vertex(0, 10), 1e-6));
        }

        [Fact]
        public void PolylineScaleAboutAPoint()
        {
            Polyline pl = new Polyline(new List<Vertex> { new Vertex(1, 1), new Vertex(3, 1), new Vertex(3, 2), new Vertex(1, 2) });
            // Points move away from the given centre by the factor: (3, 2) becomes (1 + 2 * 2, 1 +
            // 2 * 1) = (5, 3) while (1, 1) stays put; with 0.5 about (4, 3), (2, 2) becomes (4 -
            // 1, 3 - 0.5).
            pl.Scale(new Vertex(1, 1), 2);
            Assert.True(pl[0].Equals(new Vertex(1, 1), 1e-9));
            Assert.True(pl[2].Equals(new Vertex(5, 3), 1e-9));
            Polyline plShrink = new Polyline(new List<Vertex> { new Vertex(2, 2), new Vertex(6, 2), new Vertex(6, 4), new Vertex(2, 4) });
            plShrink.Scale(new Vertex(4, 3), 0.5);
            Assert.True(plShrink[0].Equals(new Vertex(3, 2.5), 1e-9));
            Assert.True(plShrink[2].Equals(new Vertex(5, 3.5), 1e-9));
        }

        [Fact]
        public void PolylineSimplifyMergesNearlyStraightRuns()
        {
            Polyline plOriginal = new Polyline(new List<Vertex> { new Vertex(0, 0), new Vertex(1, 0.1), new Vertex(2, -0.1), new Vertex(3, 0.05), new Vertex(4, 0), new Vertex(4.1, 1), new Vertex(3.9, 2), new Vertex(4, 3) });
            // The clone keeps the original vertices, so each simplified vertex can be checked
            // against the original segments.
            Polyline pl = (Polyline)plOriginal.Clone();
            pl.Simplify(0.3);
            Assert.InRange(pl.Count, 3, 4);
            LineList ll = new LineList();
            plOriginal.GetLines(ref ll);
            int iClosest;
            foreach (Vertex v in pl)
            {
                Assert.True(ll.GetClosestIndex(v, out iClosest));
                Assert.True(ll[iClosest].DistanceTo(v, false) <= 0.3);
            }
        }

        [Fact]
        public void PolylineResampleAndNearestOnSegments()
        {
            List<Vertex> lv = new List<Vertex>();
            new Polyline(new Vertex(0, 0), new Vertex(10, 0)).GetVertices(4, ref lv);
            Assert.Equal(4, lv.Count);
            Polyline plBent = new Polyline(new Vertex(0, 0), new Vertex(7, 0));
            plBent.Add(new Vertex(7, 3.3));
            lv.Clear();
            // The bent line is 7 + 3.3 = 10.3 long, and the five samples still end exactly on its
            // last vertex.
            plBent.GetVertices(5, ref lv);
            Assert.Equal(5, lv.Count);
            Assert.True(lv[4].Equals(new Vertex(7, 3.3), 1e-6));

            Vertex vNearest = new Vertex();
            Square(10, 5, 5).GetNearest(false, new Vertex(20, 5), ref vNearest);
            Assert.True(vNearest.Equals(new Vertex(10, 5), 1e-6));
            // (13, -4) lies beyond both the right and the bottom edge, so the nearest point is the
            // corner (10, 0).
            Square(10, 5, 5).GetNearest(false, new Vertex(13, -4), ref vNearest);
            Assert.True(vNearest.Equals(new Vertex(10, 0), 1e-6));
        }

        [Fact]
        public void PolylinesAdaptersAndBoundingBox()
        {
            Polylines pls = new Polylines();
            // No polygon exists yet, so there is nothing to add the point to.
            Assert.False(pls.AddPointToLastPolygon(new Vertex(1, 1)));
            pls.AddPolygon();
            pls.AddPointToLastPolygon(new Vertex(1, 1));
            pls.AddPointToLastPolygon(new Vertex(4, -2));
            pls.AddPolygon(new List<Vertex> { new Vertex(-3, 0), new Vertex(0, 7) });
            Assert.Equal(2, pls.GetNumberOfPoints());
            Vertex vLast = new Vertex();
            Assert.True(pls.GetLastPointAdded(ref vLast));
            Assert.True(vLast.Equals(new Vertex(0, 7), 1e-9));
            Assert.True(pls.RemoveLastAddedPoint());
            Vertex vLowerLeft = new Vertex(), vUpperRight = new Vertex();
            pls.AddPointToLastPolygon(new Vertex(0, 5));
            // The bounds cover every polygon; (0, 7) was removed, so the top is 5 from (0, 5), and
            // the other limits come from (-3, 0) and (4, -2).
            pls.GetBoundingBox(ref vLowerLeft, ref vUpperRight);
            Assert.True(vLowerLeft.Equals(new Vertex(-3, -2), 1e-9));
            Assert.True(vUpperRight.Equals(new Vertex(4, 5), 1e-9));
        }

        [Fact]
        public void PolylinesInnerAndOuter()
        {
            Polylines pls = new Polylines();
            pls.Add(Square(10, 5, 5));
            pls.Add(Square(2, 5, 5));
            pls.Add(Square(2, 30, 30));
            // The small square at (5, 5) lies inside the big one and is filtered out, leaving the
            // big square and the distant one.
            Assert.Equal(2, pls.GetFilteredOutInnerPolygons().Count);

            Polylines plsOverlap = new Polylines();
            plsOverlap.Add(Square(10, 5, 5));
            plsOverlap.Add(Square(10, 10, 10));
            Polyline plOuter = plsOverlap.GetOuterPolyline();
            // The squares overlap in a 5 by 5 area, so their outline encloses 100 + 100 - 25 =
            // 175.
            Assert.Equal(175, Math.Abs(plOuter.GetArea()), 3);
        }

        [Fact]
        public void SimplifyThroughPoints()
        {
            // the bulge at (5, -0.5) is within the tolerance: dropped, or the line is placed outside it
            Polyline pl = new Polyline(new List<Vertex> { new Vertex(0, 0), new Vertex(5, -0.5), new Vertex(10, 0), new Vertex(10, 10), new Vertex(0, 10), new Vertex(0, 0) });
            new PolylineManipulator().SimplifyThroughPoints(1, false, ref pl);
            // Five vertices make the square with its closing vertex repeated, and a bounds centre
            // at y = 5 shows that the bottom edge ends up at y = 0.
            Assert.Equal(5, pl.Count);
            Assert.Equal(0, pl.GetBounds().GetCenter().Y - 5, 9);

            Polyline plOutside = new Polyline(new List<Vertex> { new Vertex(0, 0), new Vertex(5, -0.5), new Vertex(10, 0), new Vertex(10, 10), new Vertex(0, 10), new Vertex(0, 0) });
            // With true the bottom edge moves out to y = -0.5, so every original vertex lies on it
            // or inside.
            new PolylineManipulator().SimplifyThroughPoints(1, true, ref plOutside);
            Assert.DoesNotContain(plOutside, v => v.Equals(new Vertex(5, -0.5), 1e-9));
            Assert.All(plOutside, v => Assert.True(v.Y >= -0.5 - 1e-9));
            Assert.Contains(plOutside, v => Math.Abs(v.Y + 0.5) < 1e-9);

            // a segment with no original vertex outside it stays where it is
            Polyline plBump = new Polyline(new List<Vertex> { new Vertex(0, 0), new Vertex(4, -0.3), new Vertex(7, -0.2), new Vertex(10, 0), new Vertex(10, 10), new Vertex(0, 10), new Vertex(0, 0) });
            new PolylineManipulator().SimplifyThroughPoints(0.5, true, ref plBump);
            // The bottom edge moves out to y = -0.3, the lowest original vertex, giving 10 * 10.3
            // = 103.
            Assert.Equal(103, Math.Abs(plBump.GetArea()), 6);
            Assert.Contains(plBump, v => v.Equals(new Vertex(10, 10), 1e-9));

            // the last segment is kept and pushed out too
            Polyline plOpen = new Polyline(new List<Vertex> { new Vertex(0, 0), new Vertex(5, -0.5), new Vertex(10, 0), new Vertex(10, 10), new Vertex(5, 10.5), new Vertex(0, 10) });
            new PolylineManipulator().SimplifyThroughPoints(1, true, ref plOpen);
            Assert.Contains(plOpen, v => v.Equals(new Vertex(0, 10.5), 1e-9));
            // Both the bottom and the top edge move out by 0.5, giving 10 * 11 = 110.
            Assert.Equal(110, Math.Abs(plOpen.GetArea()), 6);

            // a closing vertex given twice leaves a part whose ends meet: it ends and keeps the far corners
            Polyline plTwice = new Polyline(new List<Vertex> { new Vertex(0, 0), new Vertex(10, 0), new Vertex(10, 10), new Vertex(0, 10), new Vertex(0, 0), new Vertex(0, 0) });
            // The call runs on a task with a five-second limit, so a loop that never ends fails
            // the test instead of hanging the run.
            Assert.True(System.Threading.Tasks.Task.Run(() => new PolylineManipulator().SimplifyThroughPoints(1, false, ref plTwice)).Wait(5000));
            Assert.Equal(100, Math.Abs(plTwice.GetArea()), 6);
        }

        [Fact]
        public void ListsAndHelpers()
        {
            LineList ll = new LineList();
            Square(10, 5, 5).GetLines(ref ll);
            Assert.Equal(4, ll.Count);
            // A line from the centre up to y = 20 crosses the top edge, while one from (2, 2) to
            // (3, 3) stays inside and touches no edge.
            Assert.True(ll.IsIntersecting(new Line(new Vertex(5, 5), new Vertex(5, 20))));
            Assert.False(ll.IsIntersecting(new Line(new Vertex(2, 2), new Vertex(3, 3))));
            int iClosest;
            Assert.True(ll.GetClosestIndex(new Vertex(5, 11), out iClosest));
            Assert.True(ll[iClosest].IsPointOnLine(new Vertex(5, 10), 1e-6));

            List<Vertex> lv = new List<Vertex> { new Vertex(2, 0), new Vertex(1, 0), new Vertex(2, 0) };
            // The search starts at index 1, so the match at index 0 is skipped and 2 is returned.
            Assert.Equal(2, VertexList.IndexOf(lv, new Vertex(2, 0), 1, 1e-6));
            List<int> liDoubles = new List<int>();
            // One vertex repeats an earlier one within the tolerance.
            Assert.Equal(1, VertexList.GetDoubles(1e-6, lv, ref liDoubles));
            // Ordering puts the smallest x first.
            VertexList.OrderVertices(ref lv);
            Assert.Equal(1, lv[0].X);

            List<Vector> lvec = new List<Vector> { new Vector(3, 0), new Vector(1, 0) };
            VectorList.OrderVectors(ref lvec);
            Assert.Equal(1, lvec[0].X);

            Circle c = new Circle();
            c.Set(new Vertex(1, 1), 2);
            // Here the second argument is the radius: angle 0 gives the point 2 to the right of
            // (1, 1).
            Assert.True(c.GetPointAtAngle(0).Equals(new Vertex(3, 1), 1e-6));
            List<Vertex> lvCircle;
            c.GetPoints(8, out lvCircle);
            // GetPoints returns one point more than asked for, the last repeating the first to
            // close the ring.
            Assert.Equal(9, lvCircle.Count);
            Assert.True(lvCircle[8].Equals(lvCircle[0], 1e-6));
            c.GetPoints(6, out lvCircle);
            Assert.Equal(7, lvCircle.Count);

            IntersectionInfo info = new IntersectionInfo(true);
            // One entry is added to each of the three lists; RemoveTangent finds the tangent
            // within the tolerance and removes it.
            info.lvTangents.Add(new Vertex(1, 1));
            info.liTangentLinesPart.Add(0);
            info.liTangentLinesContainer.Add(0);
            info.RemoveTangent(new Vertex(1, 1), 1e-6);
            Assert.Empty(info.lvTangents);
        }
    }
}
