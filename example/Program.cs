/*
 * Loads the saved scales and, when exactly six arguments are given, adds one more and saves the
 * list. It then prints every scale and opens a window with one ImageButton per colour, a disabled
 * button and a button with an image. Cargar runs first because it replaces the in-memory list, so
 * a scale added before it would be lost.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYVELIN.OtherControls;

namespace SYVELIN.Example
{
    // Loads the saved scales, adds one given as NAME MASTER IP TXPORT RXPORT MODEL, prints them all,
    // then shows one ImageButton per colour.
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            DalbebexScaleClass.Cargar();
            // Any other argument count only lists and shows; int.Parse throws FormatException on
            // non-numeric arguments.
            if (args.Length == 6)
            {
                DalbebexScaleClass.AddScale(new DalbebexScaleClass(int.Parse(args[1]), args[2], int.Parse(args[3]), int.Parse(args[4]), int.Parse(args[5])) { NameScale = args[0] });
                DalbebexScaleClass.Guardar();
            }
            foreach (DalbebexScaleClass scale in DalbebexScaleClass.LstScales)
                Console.WriteLine("{0}: master {1}, {2}, tx {3}, rx {4}, model {5}",
                    scale.NameScale, scale.MasterAddress, scale.IpAddress, scale.TxPort, scale.RxPort, scale.Model);

            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(8) };
            foreach (ImageButton.Colores colour in Enum.GetValues(typeof(ImageButton.Colores)))
                panel.Controls.Add(new ImageButton { ColorButton = colour, Text = colour.ToString(), Size = new Size(120, 34) });
            // No ColorButton is set, so this one keeps the default colour.
            panel.Controls.Add(new ImageButton { Text = "Disabled", Enabled = false, Size = new Size(120, 34) });

            // The 15x15 ellipse fits inside the 16x16 bitmap.
            var image = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(image))
                g.FillEllipse(Brushes.SeaGreen, 0, 0, 15, 15);
            panel.Controls.Add(new ImageButton { Text = "Image", Image = image, ImageAlign = ContentAlignment.MiddleLeft, Size = new Size(120, 34) });

            var form = new Form { Text = "SYVELIN", ClientSize = new Size(400, 170) };
            form.Controls.Add(panel);
            // Blocks until the form is closed.
            Application.Run(form);
        }
    }
}
