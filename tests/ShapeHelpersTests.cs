/*
 * Checks ImageButton's shape helpers: the rounded-rectangle path, including its radius clamp and
 * the zero-radius case, and the mapping from ContentAlignment to a StringFormat.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using SYVELIN.OtherControls;
using Xunit;

namespace SYVELIN.Tests
{
    public class ShapeHelpersTests
    {
        [Fact]
        public void GetPathRoundsCornersClampedToTheHeight()
        {
            // The first arc starts halfway down its box: radius 8 gives a 16 box on 100x30,
            // clamped to 10 on 100x10.
            Assert.Equal(8, ImageButton.GetPath(new Rectangle(0, 0, 100, 30), 8).PathPoints[0].Y, 3);
            // A height of 10 clamps the corner box to 10, so the arc starts at Y 5.
            Assert.Equal(5, ImageButton.GetPath(new Rectangle(0, 0, 100, 10), 8).PathPoints[0].Y, 3);
            // The rounded path still fills the whole rectangle, offset included.
            Assert.Equal(new RectangleF(10, 20, 100, 30), ImageButton.GetPath(new Rectangle(10, 20, 100, 30), 8).GetBounds());
        }

        [Fact]
        public void GetPathWithNoRadiusIsAPlainRectangle()
        {
            var path = ImageButton.GetPath(new Rectangle(2, 3, 40, 20), 0);
            // Radius zero gives just the four corners, clockwise from the top-left.
            Assert.Equal(new[] { new PointF(2, 3), new PointF(42, 3), new PointF(42, 23), new PointF(2, 23) }, path.PathPoints);
        }

        [Fact]
        public void ConvertContentAlignmentMapsRowsAndColumns()
        {
            foreach (ContentAlignment alignment in Enum.GetValues(typeof(ContentAlignment)))
            {
                string name = alignment.ToString();
                var format = ImageButton.ConvertContentAlignment(alignment);
                // The name suffix sets Alignment and the prefix sets LineAlignment, so MiddleRight
                // maps to Far and Center.
                Assert.Equal(name.EndsWith("Left") ? StringAlignment.Near : name.EndsWith("Center") ? StringAlignment.Center : StringAlignment.Far, format.Alignment);
                Assert.Equal(name.StartsWith("Top") ? StringAlignment.Near : name.StartsWith("Middle") ? StringAlignment.Center : StringAlignment.Far, format.LineAlignment);
            }
        }
    }
}
