/*
 * Draws a flat Button with its own painted face: a rounded shape filled with two stacked gradients
 * in one of eight colour schemes, turned 180 degrees while the mouse is held, and a single solid
 * fill when disabled. The ColorButton setter loads four colour fields and an outline pen that
 * OnPaint reads. The mouse handlers set or clear the press flag and repaint. When an image is set,
 * a hidden helper Button copies this button's image and layout settings and paints onto the same
 * Graphics. The text is then drawn on top with a StringFormat built from TextAlign.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using SYVELIN;

namespace SYVELIN.OtherControls {
  public class ImageButton : Button {
    private System.ComponentModel.IContainer components;
    private bool led = false;
    private ESTADO_LED estadoLed = ESTADO_LED.INTER;
    private Colores colorButton;
    /// <summary>
    /// True from a mouse down until the next mouse up or mouse leave; OnPaint reads it to decide
    /// whether to turn the face upside down.
    /// </summary>
    private bool press;
    /// <summary>
    /// Outline pen drawn around the face. The ColorButton setter rebuilds it and Dispose releases
    /// it.
    /// </summary>
    private Pen pLinea;
    /// <summary>
    /// Holds the ForeColor saved when the control is disabled, so it can be put back when the
    /// control is enabled again.
    /// </summary>
    private Color fuenteInter = Color.Gray;
    /// <summary>
    /// Made on the first paint that has an image, then reused. Its parent is an invisible
    /// TransparentControl.
    /// </summary>
    private Button imageButton;
    /// <summary>
    /// These stay Empty until ColorButton is set. The constructor sets it to GRAY, so they are
    /// filled before the first paint.
    /// </summary>
    private Color color1 = Color.Empty;
    private Color color2 = Color.Empty;
    private Color color3 = Color.Empty;
    private Color color4 = Color.Empty;
    private bool selectable = true;

    public enum Colores {
      BLACK, GREEN, RED,
      BLUE, PURPLE, ORANGE,
      GRAY, GREEN_YELOW
    }

    /// <summary>
    /// Paints neither background nor foreground. It is not added to any form here; it only gives
    /// the helper button a parent.
    /// </summary>
    private class TransparentControl : Control {
      protected override void OnPaintBackground(PaintEventArgs pevent) { }

      protected override void OnPaint(PaintEventArgs e) { }
    }

    /// <summary>
    /// Releases the component container, the helper button's parent and the outline pen before the
    /// base Button cleanup.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if(disposing && (components != null))
        components.Dispose();
      // Disposing the hidden parent also disposes the helper button inside it.
      if(disposing && (imageButton != null))
        imageButton.Parent.Dispose();
      if(disposing && (pLinea != null))
        pLinea.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
    }

    /// <summary>
    /// This setter is the only place where the four colours and the outline pen are assigned.
    /// </summary>
    public Colores ColorButton {
      get { return colorButton; }
      // color1 and color2 fill the outer gradient and color3 and color4 the inner one. color4 also
      // colours the outline and the disabled fill.
      set {
        colorButton = value;
        switch(colorButton) {
          case Colores.BLACK:
            color1 = Color.FromArgb(32, 27, 24);
            color2 = Color.FromArgb(112, 110, 109);
            color3 = Color.FromArgb(133, 132, 131);
            color4 = Color.FromArgb(28, 23, 20);
            break;
          case Colores.BLUE:
            color1 = Color.FromArgb(39, 88, 136);
            color2 = Color.FromArgb(93, 129, 170);
            color3 = Color.FromArgb(95, 131, 172);
            color4 = Color.FromArgb(37, 86, 135);
            break;
          case Colores.GREEN:
            color1 = Color.FromArgb(37, 88, 70);
            color2 = Color.FromArgb(87, 130, 112);
            color3 = Color.FromArgb(89, 131, 113);
            color4 = Color.FromArgb(35, 86, 68);
            break;
          case Colores.RED:
            color1 = Color.FromArgb(151, 41, 40);
            color2 = Color.FromArgb(203, 38, 32);
            color3 = Color.FromArgb(203, 38, 32);
            color4 = Color.FromArgb(151, 41, 40);
            break;
          case Colores.PURPLE:
            color1 = Color.FromArgb(149, 47, 182);
            color2 = Color.FromArgb(186, 144, 186);
            color3 = Color.FromArgb(186, 145, 186);
            color4 = Color.FromArgb(149, 47, 182);
            break;
          case Colores.ORANGE:
            color1 = Color.FromArgb(169, 84, 40);
            color2 = Color.FromArgb(230, 120, 23);
            color3 = Color.FromArgb(233, 122, 22);
            color4 = Color.FromArgb(166, 82, 41);
            break;
          case Colores.GRAY:
            color1 = Color.FromArgb(100, 97, 96);
            color2 = Color.FromArgb(250, 250, 249);
            color3 = Color.FromArgb(255, 255, 255);
            color4 = Color.FromArgb(196, 195, 195);
            break;
          case Colores.GREEN_YELOW:
            color1 = Color.FromArgb(107, 142, 35);
            color2 = Color.FromArgb(154, 205, 50);
            color3 = Color.FromArgb(156, 207, 52);
            color4 = Color.FromArgb(105, 140, 33);
            break;
        }
        // A new pen is made on every set, so the outline follows the current color4; the old one
        // is released.
        if(pLinea != null)
          pLinea.Dispose();
        pLinea = new Pen(color4, 1);
        this.Invalidate();
      }
    }

    public bool Selectable {
      get { return selectable; }
      // The value is applied to the control style, so CanSelect follows it both ways.
      set {
        selectable = value;
        this.SetStyle(ControlStyles.Selectable, selectable);
        this.UpdateStyles();
      }
    }

    /// <summary>
    /// A stored flag only; OnPaint does not read it.
    /// </summary>
    public bool Led {
      get { return led; }
      set { led = value; }
    }

    /// <summary>
    /// A stored value that starts as INTER; OnPaint does not read it.
    /// </summary>
    public ESTADO_LED EstadoLed {
      get { return estadoLed; }
      set { estadoLed = value; }
    }
    
    public ImageButton() {
      InitializeComponent();
      DoubleBuffered = true;
      // UserPaint with Opaque turned off and a transparent BackColor lets the parent show through
      // outside the rounded corners. Double buffering avoids flicker on the repaints that each
      // press and release causes.
      SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor
                                       | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
      SetStyle(ControlStyles.Opaque, false);
      UpdateStyles();
      // A flat style with no border and transparent check, down and hover colours stops the base
      // Button from drawing its own pressed or hover background under the custom face.
      FlatStyle = FlatStyle.Flat;
      BackColor = Color.Transparent;
      FlatAppearance.BorderSize = 0;
      FlatAppearance.CheckedBackColor = Color.Transparent;
      FlatAppearance.MouseDownBackColor = Color.Transparent;
      FlatAppearance.MouseOverBackColor = Color.Transparent;
      Cursor = Cursors.Hand;
      // With the Selectable style off, the button cannot take focus unless Selectable is set back
      // to true.
      Selectable = false;
      ColorButton = Colores.GRAY;
    }

    /// <summary>
    /// On disable, the current ForeColor is saved and the text turns gray. On enable, the saved
    /// colour returns. For example, Blue text becomes Gray when disabled and Blue again when
    /// enabled.
    /// </summary>
    protected override void OnEnabledChanged(EventArgs e) {
      base.OnEnabledChanged(e);
      if (this.Enabled)
        this.ForeColor = fuenteInter;
      else {
        fuenteInter = this.ForeColor;
        this.ForeColor = Color.Gray;
      }
    }

    protected override void OnPaint(PaintEventArgs pevent) {
      // The base paint runs first, and the custom face is drawn over whatever it leaves.
      base.OnPaint(pevent);
      try {        
        pevent.Graphics.CompositingQuality = CompositingQuality.HighQuality;
        pevent.Graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
        pevent.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        Rectangle rLinea = new Rectangle(0, 0, Width, Height);
        // A 180-degree turn about the centre mirrors both gradients, so the light and dark ends
        // swap places while the button is held.
        if(press) {
          Matrix m = new Matrix();
          // Integer division gives the centre. A 100x30 button turns about (50,15).
          m.RotateAt(180, new PointF(rLinea.Width / 2, rLinea.Height / 2));
          pevent.Graphics.Transform = m;
          m.Dispose();
        }
        if(this.Enabled) {
          int radio = 8;
          Rectangle r1 = rLinea;
          // The outer gradient rectangle starts one pixel higher and is one pixel taller than the
          // face.
          r1.Y -= 1;
          r1.Height += 1;
          // An angle of 270 runs the gradient upward, so color1 sits at the bottom and color2 at
          // the top.
          Brush b = new LinearGradientBrush(r1, color1, color2, 270);
          using(GraphicsPath p = GetPath(rLinea, radio))
            pevent.Graphics.FillPath(b, p);
          b.Dispose();
          // The inner face is inset 4 pixels on each side and made one pixel shorter, with half
          // the corner radius. For a 100x30 button this gives (4,4) 92x21 with radius 4.
          rLinea.Inflate(-4, -4); rLinea.Height -= 1;
          b = new LinearGradientBrush(rLinea, color3, color4, 270);
          using(GraphicsPath p = GetPath(rLinea, radio / 2))
            pevent.Graphics.FillPath(b, p);
          b.Dispose();
          // One pixel narrower so the right edge of the outline stays inside the control. GetPath
          // doubles radius 6 into arcs 12 pixels wide.
          Rectangle rLinea2 = new Rectangle(0, 0, Width - 1, Height);
          GraphicsPath path = GetPath(rLinea2, radio - 2);
          pevent.Graphics.DrawPath(pLinea, path);
          path.Dispose();
        } else {
          int radio = 8;
          // A disabled button gets one flat fill in color4 with no gradients and no outline.
          Brush b = new SolidBrush(color4);
          using(GraphicsPath p = GetPath(rLinea, radio))
            pevent.Graphics.FillPath(b, p);
          b.Dispose();
        }
        // The transform is reset so the image and text are drawn upright even while pressed.
        if(press)
          pevent.Graphics.ResetTransform();
        if(Image != null)
          DrawForegroundFromButton(pevent);
      } catch { }
      if(!string.IsNullOrEmpty(this.Text)) {
        var brush = new SolidBrush(ForeColor);
        var format = ConvertContentAlignment(TextAlign);
        // The text area is inset 4 pixels left and 5 pixels top. A 100x30 button gives (4,5)
        // 92x22.
        Rectangle rectText = new Rectangle(4, 5, this.Width - 8, this.Height - 8);
        // DisplayFormatControl makes control characters show as glyphs instead of being hidden.
        format.FormatFlags |= StringFormatFlags.DisplayFormatControl;
        format.Trimming = StringTrimming.None;
        pevent.Graphics.TextRenderingHint =
            TextRenderingHint.ClearTypeGridFit;
        pevent.Graphics.CompositingQuality = CompositingQuality.HighQuality;
        pevent.Graphics.InterpolationMode =
                InterpolationMode.HighQualityBicubic;
        pevent.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
        pevent.Graphics.DrawString(this.Text, this.Font, brush, rectText, format);
        brush.Dispose();
        format.Dispose();
      }
    }

    protected override void OnMouseDown(MouseEventArgs mevent) {
      // Any mouse button sets press, not only the left one.
      press = true;
      this.Invalidate();
      base.OnMouseDown(mevent);
    }

    protected override void OnMouseUp(MouseEventArgs mevent) {
      // Repaints only when the state actually changes.
      if(press) {
        press = false;
        this.Invalidate();
      }            
      base.OnMouseUp(mevent);
    }

    protected override void OnMouseLeave(EventArgs e) {
      // Leaving while the button is held drops the pressed look; coming back in does not restore
      // it.
      if(press) {
        press = false;
        this.Invalidate();
      }
      base.OnMouseLeave(e);
    }

    /// <summary>
    /// The helper's properties are copied on every paint, so changes to this button take effect at
    /// once. Text is not copied, so the helper draws only the image and this control draws the text
    /// itself. InvokePaint hands the helper this control's PaintEventArgs, and because Size is
    /// copied, the image lands at the same place.
    /// </summary>
    private void DrawForegroundFromButton(PaintEventArgs pevent) {
      if(imageButton == null) {
        imageButton = new Button();
        imageButton.Parent = new TransparentControl();
        imageButton.BackColor = Color.Transparent;
        imageButton.FlatAppearance.BorderSize = 0;
        imageButton.FlatStyle = FlatStyle.Flat;
      }
      imageButton.Enabled = this.Enabled;
      imageButton.ForeColor = this.ForeColor;
      imageButton.Font = this.Font;
      imageButton.RightToLeft = this.RightToLeft;
      imageButton.Image = this.Image;
      imageButton.ImageAlign = this.ImageAlign;
      imageButton.ImageIndex = this.ImageIndex;
      imageButton.ImageKey = this.ImageKey;
      imageButton.ImageList = this.ImageList;
      imageButton.Padding = this.Padding;
      imageButton.Size = this.Size;
      imageButton.TextAlign = this.TextAlign;
      imageButton.TextImageRelation = this.TextImageRelation;
      imageButton.UseCompatibleTextRendering = this.UseCompatibleTextRendering;
      imageButton.UseMnemonic = this.UseMnemonic;
      InvokePaint(imageButton, pevent);
    }

    /// <summary>
    /// Builds a rounded rectangle. The radius is doubled into an arc diameter, which is capped at
    /// the height and then the width. Four quarter arcs run clockwise from the top-left corner. For
    /// a 100x30 rectangle, radius 8 gives arcs 16 pixels wide, and radius 20 gives 40, capped to
    /// 30. A zero or negative radius gives a plain rectangle.
    /// </summary>
    public static GraphicsPath GetPath(Rectangle rec, int radio) {
      int x = rec.X,
          y = rec.Y,
          width = rec.Width,
          height = rec.Height;
      radio <<= 1;
      GraphicsPath path = new GraphicsPath();
      if(radio > 0) {
        if(radio > height)
          radio = height;

        if(radio > width)
          radio = width;

        path.AddArc(x, y, radio, radio, 180, 90);
        path.AddArc(x + width - radio, y, radio, radio, 270, 90);
        path.AddArc(x + width - radio, y + height - radio, radio, radio, 0, 90);
        path.AddArc(x, y + height - radio, radio, radio, 90, 90);
        path.CloseFigure();
      } else
        path.AddRectangle(rec);

      return path;
    }

    /// <summary>
    /// Rounds only the top two corners. After the top arcs, the right side, bottom edge and left
    /// side are straight lines, and GDI+ joins each segment to the next.
    /// </summary>
    public static GraphicsPath GetPathTop(Rectangle rec, int radio) {
      int x = rec.X,
          y = rec.Y,
          width = rec.Width,
          height = rec.Height;
      radio <<= 1;
      GraphicsPath path = new GraphicsPath();
      if(radio > 0) {
        if(radio > height)
          radio = height;

        if(radio > width)
          radio = width;

        path.AddArc(x, y, radio, radio, 180, 90);
        path.AddArc(x + width - radio, y, radio, radio, 270, 90);
        path.AddLine(x + width, y + radio, x + width, y + height - radio);
        path.AddLine(x + width, y + height, x, y + height);
        path.AddLine(x, y + height - radio, x, y + radio);
        path.CloseFigure();
      } else
        path.AddRectangle(rec);

      return path;
    }

    /// <summary>
    /// Makes a band across the top with rounded corners. The diameter is capped as in GetPath, but
    /// the closing line sits at y plus the uncapped radius. For a 100x30 rectangle with radius 8,
    /// the arcs are 16 wide and the band is 8 pixels tall.
    /// </summary>
    public static GraphicsPath GetPathPrueba(Rectangle rec, int radio) {
      int x = rec.X,
          y = rec.Y,
          width = rec.Width,
          height = rec.Height;
      int diametro = radio << 1;
      GraphicsPath path = new GraphicsPath();
      if(radio > 0) {
        if(diametro > height)
          diametro = height;

        if(diametro > width)
          diametro = width;

        path.AddArc(x, y, diametro, diametro, 180, 90);
        path.AddArc(x + width - diametro, y, diametro, diametro, 270, 90);
        path.AddLine(x + width, y + radio, x, y + radio);
        path.CloseFigure();
      } else
        path.AddRectangle(rec);
      return path;
    }

    /// <summary>
    /// Alignment is horizontal and LineAlignment vertical. TopLeft and any value not listed fall to
    /// Near and Near. The caller owns the returned format and must dispose it, as OnPaint does.
    /// </summary>
    public static StringFormat ConvertContentAlignment(ContentAlignment alineacion) {
      StringFormat format = new StringFormat();
      switch(alineacion) {
        case ContentAlignment.MiddleCenter:
          format.Alignment = StringAlignment.Center;
          format.LineAlignment = StringAlignment.Center;
          break;
        case ContentAlignment.MiddleLeft:
          format.Alignment = StringAlignment.Near;
          format.LineAlignment = StringAlignment.Center;
          break;
        case ContentAlignment.TopCenter:
          format.Alignment = StringAlignment.Center;
          format.LineAlignment = StringAlignment.Near;
          break;
        case ContentAlignment.TopRight:
          format.Alignment = StringAlignment.Far;
          format.LineAlignment = StringAlignment.Near;
          break;
        case ContentAlignment.BottomCenter:
          format.Alignment = StringAlignment.Center;
          format.LineAlignment = StringAlignment.Far;
          break;
        case ContentAlignment.BottomLeft:
          format.Alignment = StringAlignment.Near;
          format.LineAlignment = StringAlignment.Far;
          break;
        case ContentAlignment.BottomRight:
          format.Alignment = StringAlignment.Far;
          format.LineAlignment = StringAlignment.Far;
          break;
        case ContentAlignment.MiddleRight:
          format.Alignment = StringAlignment.Far;
          format.LineAlignment = StringAlignment.Center;
          break;
        default:
          format.Alignment = StringAlignment.Near;
          format.LineAlignment = StringAlignment.Near;
          break;
      }
      return format;
    }

    public enum ESTADO_LED {
      ACTIVADO, INACTIVO, INTER
    }
  }
}
