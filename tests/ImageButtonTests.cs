/*
 * Renders ImageButton to a bitmap and checks pixels to confirm the face colour, the flat disabled
 * look, the flip while pressed and the image placement. It also checks that CanSelect follows
 * Selectable. Every sampled point lies on a 100x30 button, with (50,15) at its centre.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SYVELIN.OtherControls;
using Xunit;

namespace SYVELIN.Tests
{
    public class ImageButtonTests
    {
        static ImageButton Button(ImageButton.Colores colour)
        {
            return new ImageButton { Size = new Size(100, 30), ColorButton = colour };
        }

        /// <summary>
        /// DrawToBitmap paints the control without showing a window, so pixels can be read in a
        /// test.
        /// </summary>
        static Color Pixel(ImageButton button, int x, int y)
        {
            using (var bitmap = new Bitmap(button.Width, button.Height))
            {
                button.DrawToBitmap(bitmap, new Rectangle(0, 0, button.Width, button.Height));
                return bitmap.GetPixel(x, y);
            }
        }

        /// <summary>
        /// The mouse handlers are protected, so they are found on Control by reflection; Invoke
        /// still dispatches to ImageButton's override. The event is a left click at the centre.
        /// </summary>
        static void Mouse(ImageButton button, string handler)
        {
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(button, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 50, 15, 0) });
        }

        [Fact]
        public void FaceIsPaintedInTheChosenColour()
        {
            // The centre lies on the inner gradient, between RED's color3 (203,38,32) and color4 (151,41,40).
            var centre = Pixel(Button(ImageButton.Colores.RED), 50, 15);
            // Each channel must lie between the two gradient ends, whichever end is larger.
            Assert.InRange(centre.R, 151, 203);
            Assert.InRange(centre.G, 38, 41);
            Assert.InRange(centre.B, 32, 40);
        }

        [Fact]
        public void EveryColourPaintsItsOwnFace()
        {
            var faces = Enum.GetValues(typeof(ImageButton.Colores)).Cast<ImageButton.Colores>()
                .Select(c => Pixel(Button(c), 50, 15)).ToList();
            // Distinct pixels at the centre mean no two colours share a face.
            Assert.Equal(faces.Count, faces.Distinct().Count());
        }

        [Fact]
        public void DisabledFaceIsFlatAndForeColorComesBackOnEnable()
        {
            var button = Button(ImageButton.Colores.GRAY);
            button.ForeColor = Color.Red;
            var enabledFace = Pixel(button, 50, 15);

            button.Enabled = false;
            // The same colour at the centre and near the top (y 6) shows that the gradient is
            // gone.
            Assert.Equal(Color.FromArgb(196, 195, 195), Pixel(button, 50, 15));
            Assert.Equal(Color.FromArgb(196, 195, 195), Pixel(button, 50, 6));
            // Disabling turns the text grey, and the earlier Red must come back on enable.
            Assert.Equal(Color.Gray, button.ForeColor);

            button.Enabled = true;
            Assert.Equal(Color.Red, button.ForeColor);
            Assert.Equal(enabledFace, Pixel(button, 50, 15));
        }

        [Fact]
        public void PressingTurnsTheFaceUpsideDownUntilReleased()
        {
            var button = Button(ImageButton.Colores.BLUE);
            // Rows 6 and 23 lie six pixels inside the top and bottom edges of the 30-pixel height,
            // so swapping them tests for a vertical flip.
            Color top = Pixel(button, 50, 6), bottom = Pixel(button, 50, 23);
            Assert.NotEqual(top, bottom);

            Mouse(button, "OnMouseDown");
            // While the button is pressed, the top row takes the bottom colour and the bottom row
            // takes the top colour.
            Assert.Equal(new[] { bottom, top }, new[] { Pixel(button, 50, 6), Pixel(button, 50, 23) });

            Mouse(button, "OnMouseUp");
            Assert.Equal(new[] { top, bottom }, new[] { Pixel(button, 50, 6), Pixel(button, 50, 23) });
        }

        [Fact]
        public void ImageIsLaidOutOverTheFace()
        {
            var image = new Bitmap(16, 16);
            using (var g = Graphics.FromImage(image))
                g.Clear(Color.Red);
            var button = Button(ImageButton.Colores.GRAY);
            button.Image = image;
            button.ImageAlign = ContentAlignment.MiddleLeft;

            // With MiddleLeft, x 12 falls inside the 16-pixel red image.
            Assert.Equal(Color.FromArgb(255, 0, 0), Pixel(button, 12, 15));
            // The centre is clear of the image and keeps the GRAY face.
            Assert.Equal(Color.FromArgb(229, 228, 228), Pixel(button, 50, 15));
        }

        [Fact]
        public void CanSelectFollowsSelectable()
        {
            var button = new ImageButton();
            // The default Selectable value must already match CanSelect before either is set.
            Assert.Equal(button.Selectable, button.CanSelect);

            button.Selectable = false;
            Assert.False(button.CanSelect);
            button.Selectable = true;
            Assert.True(button.CanSelect);
        }
    }
}
