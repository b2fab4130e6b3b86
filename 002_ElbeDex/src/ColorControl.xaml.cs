/*
 * Lets the user pick a color in two steps: a point on the background image chooses a base color,
 * and a position on the bar chooses a shade of it between white and black. The image's pixels are
 * copied once into RGBArray. Each click or drag on colorbg refills the bar with a
 * white-to-color-to-black gradient, moves the Circle marker and starts BarCapture. That timer runs
 * GetColor, which renders the bar to ColorBitmap and reads R, G and B from the pixel beside the
 * triangle. Dragging the triangle later reads more pixels from that same ColorBitmap, so it
 * reflects the bar as it was last captured.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Drawing;
using App.Properties;
using System.Windows.Threading;

namespace ElbeDex
{
    /// <summary>
    /// ColorControl.xaml 的互動邏輯
    /// </summary>
    public partial class ColorControl : UserControl
    {
        /// <summary>
        /// Last pointer position relative to BarGroup, set by BarGroup_MouseMove and reused by
        /// Grid_MouseLeftButtonUp.
        /// </summary>
        System.Windows.Point MouseXY;
        Bitmap BackgroundBitmap = new Bitmap(global::App.Properties.Resources.ColorDialog_BG);
        /// <summary>
        /// Snapshot of the rendered bar; a 1x1 placeholder until the first GetColor, then replaced
        /// on each capture.
        /// </summary>
        Bitmap ColorBitmap = new Bitmap(1,1);
        /// <summary>
        /// One byte row per image row, three bytes per pixel in R, G, B order; for example pixel
        /// (4, 2) sits at RGBArray[2][12..14].
        /// </summary>
        byte[][] RGBArray = new byte[global::App.Properties.Resources.ColorDialog_BG.Height][];
        /// <summary>
        /// With G and B defaulting to 0, the current color starts as (255, 0, 0).
        /// </summary>
        byte R = 255;
        public byte Red
        {
            get { return R; }
        }
        byte G;
        public byte Green
        {
            get { return G; }
        }
        byte B;
        public byte Blue
        {
            get { return B; }
        }
        /// <summary>
        /// Set while the left button is held on the triangle or the bar's grid; only
        /// BarGroup_MouseMove reads it.
        /// </summary>
        bool Dragging = false;
        DispatcherTimer BarCapture = new DispatcherTimer();

        public ColorControl()
        {
            InitializeComponent();
            // A zero interval makes the tick fire on a later dispatcher pass, so the capture runs
            // after the handler that set the bar's Fill has returned.
            BarCapture.Interval = new TimeSpan(0, 0, 0, 0, 0);
            BarCapture.Tick += BarCapture_Tick;
            int x = global::App.Properties.Resources.ColorDialog_BG.Width;
            int y = global::App.Properties.Resources.ColorDialog_BG.Height;
            //建立索引陣列
            for (int i = 0; RGBArray.Length > i; i++)
            {
                // Each row holds width * 3 bytes, one triple per pixel.
                byte[] rgb = new byte[x * 3];
                RGBArray[i] = rgb;
            }
            //讀取點陣圖並代入陣列
            for (int i = 0; x > i; i++)
            {
                for (int j = 0; y > j; j++)
                {
                    // GetPixel is slow per call, so the whole image is read once here and later
                    // picks only index the array.
                    System.Drawing.Color c = BackgroundBitmap.GetPixel(i, j);
                    RGBArray[j][(3 * i)] = c.R;
                    RGBArray[j][(1 + 3 * i)] = c.G;
                    RGBArray[j][(2 + 3 * i)] = c.B;
                }
            }
        }

        /// <summary>
        /// Stopping first makes each Start produce exactly one capture instead of a repeating one.
        /// </summary>
        void BarCapture_Tick(object sender, EventArgs e)
        {
            BarCapture.Stop();
            GetColor();
        }
        /// <summary>
        /// Write-only; needs at least three bytes (R, G, B). It shows that color in the middle of
        /// the bar and schedules a capture. When BarCapture fires, GetColor overwrites R, G and B
        /// with the bar pixel beside the triangle, so Red, Green and Blue keep the given values
        /// only until then.
        /// </summary>
        public byte[] RGB
        {
            set
            {
                R = value[0];
                G = value[1];
                B = value[2];
                //漸進色設定
                System.Windows.Media.GradientStopCollection gsc = new System.Windows.Media.GradientStopCollection();
                

               
                // The stops put white over the first 1%, the chosen color in a narrow band from
                // 0.495 to 0.505, and black over the last 1%, with interpolated shades in between.
                gsc.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, 255, 255, 255), 0));
                gsc.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, 255, 255, 255), 1.0 / 100));
                gsc.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, R, G, B), 50.0 / 100 - 1.0 / 200));
                gsc.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, R, G, B), 50.0 / 100));
                gsc.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, R, G, B), 50.0 / 100 + 1.0 / 200));
                gsc.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, 0, 0, 0), 99.0 / 100));
                gsc.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, 0, 0, 0), 1));

                System.Windows.Media.LinearGradientBrush lgb = new System.Windows.Media.LinearGradientBrush();
                lgb.GradientStops = gsc;

                bar.Fill = lgb;
                BarCapture.Start();
            }
        }

        /// <summary>
        /// Renders bar through BitmapFunction and samples its middle column at a row worked out
        /// from the triangle's top margin, its height and a fixed offset of 7, so the result
        /// follows wherever the triangle was left.
        /// </summary>
        void GetColor()
        {
            BitmapSource BitSrc_ = BitmapFunction.ConvertToBitmapSource(bar);
            // The previous snapshot is disposed before it is replaced.
            ColorBitmap.Dispose();
            ColorBitmap = BitmapFunction.GetBitmap(BitSrc_);

            System.Drawing.Color c =
            ColorBitmap.GetPixel(ColorBitmap.Width / 2, (int)(triangle.Margin.Top - triangle.Height / 2.0 + 7));
            R = c.R;
            G = c.G;
            B = c.B;
        }

        private void colorbg_MouseMove(object sender, MouseEventArgs e)
        {

            // Only a held left button picks a color; hovering alone changes nothing.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                System.Windows.Point P = System.Windows.Input.Mouse.GetPosition(colorbg);
                // Clamps the point into the image so the RGBArray lookup stays in range, e.g. X =
                // -3 becomes 0. The lookup treats colorbg's units as image pixels one to one.
                if (P.X < 0)
                {
                    P.X = 0;
                }
                if (P.Y < 0)
                {
                    P.Y = 0;
                }
                if (P.X >= colorbg.Width - 1)
                {
                    P.X = colorbg.Width - 1;
                }
                if (P.Y >= colorbg.Height - 1)
                {
                    P.Y = colorbg.Height - 1;
                }
                
                //漸進色設定
                System.Windows.Media.GradientStopCollection gsc = new System.Windows.Media.GradientStopCollection();
                gsc.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, 255, 255, 255), 0));
                gsc.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, 255, 255, 255), 1.0 / 100));
                // The picked pixel fills all three middle stops, using the same stop layout as the
                // RGB setter.
                gsc.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, RGBArray[(int)P.Y][(3 * (int)P.X)], RGBArray[(int)P.Y][(1 + 3 * (int)P.X)], RGBArray[(int)P.Y][(2 + 3 * (int)P.X)]), 50.0 / 100 - 1.0 / 200));
                gsc.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, RGBArray[(int)P.Y][(3 * (int)P.X)], RGBArray[(int)P.Y][(1 + 3 * (int)P.X)], RGBArray[(int)P.Y][(2 + 3 * (int)P.X)]), 50.0 / 100));
                gsc.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, RGBArray[(int)P.Y][(3 * (int)P.X)], RGBArray[(int)P.Y][(1 + 3 * (int)P.X)], RGBArray[(int)P.Y][(2 + 3 * (int)P.X)]), 50.0 / 100 + 1.0 / 200));
                gsc.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, 0, 0, 0), 99.0 / 100));
                gsc.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, 0, 0, 0), 1));

                System.Windows.Media.LinearGradientBrush lgb = new System.Windows.Media.LinearGradientBrush();
                lgb.GradientStops = gsc;

                bar.Fill = lgb;
                // Places the Circle marker's top-left corner 2 units up and to the left of the
                // picked point.
                this.Circle.Margin = new Thickness(P.X - 2, P.Y - 2, 0, 0);
                // The deferred capture updates R, G and B once the new fill is in place.
                BarCapture.Start();
            }
        }
        /// <summary>
        /// Performs the same pick as colorbg_MouseMove for a single click, so no drag is needed.
        /// </summary>
        private void colorbg_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Point P = System.Windows.Input.Mouse.GetPosition(colorbg);
            if (P.X < 0)
            {
                P.X = 0;
            }
            if (P.Y < 0)
            {
                P.Y = 0;
            }
            // Here only points at or past the edge are pulled back to Width - 1 or Height - 1.
            if (P.X >= colorbg.Width)
            {
                P.X = colorbg.Width - 1;
            }
            if (P.Y >= colorbg.Height)
            {
                P.Y = colorbg.Height - 1;
            }
            
            //漸進色設定
            System.Windows.Media.GradientStopCollection gsc = new System.Windows.Media.GradientStopCollection();
            gsc.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, 255, 255, 255), 0));
            gsc.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, 255, 255, 255), 1.0 / 100));
            gsc.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, RGBArray[(int)P.Y][(3 * (int)P.X)], RGBArray[(int)P.Y][(1 + 3 * (int)P.X)], RGBArray[(int)P.Y][(2 + 3 * (int)P.X)]), 50.0 / 100 - 1.0 / 200));
            gsc.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, RGBArray[(int)P.Y][(3 * (int)P.X)], RGBArray[(int)P.Y][(1 + 3 * (int)P.X)], RGBArray[(int)P.Y][(2 + 3 * (int)P.X)]), 50.0 / 100));
            gsc.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, RGBArray[(int)P.Y][(3 * (int)P.X)], RGBArray[(int)P.Y][(1 + 3 * (int)P.X)], RGBArray[(int)P.Y][(2 + 3 * (int)P.X)]), 50.0 / 100 + 1.0 / 200));
            gsc.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, 0, 0, 0), 99.0 / 100));
            gsc.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, 0, 0, 0), 1));

            System.Windows.Media.LinearGradientBrush lgb = new System.Windows.Media.LinearGradientBrush();
            lgb.GradientStops = gsc;

            bar.Fill = lgb;
            this.Circle.Margin = new Thickness(P.X - 2, P.Y - 2, 0, 0);
            BarCapture.Start();
        }
        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            
        }
        private void Grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Ends any drag started on the grid or the triangle.
            Dragging = false;
            // Uses the last position recorded by BarGroup_MouseMove, not the position of this
            // event, and only where it lies on the bar (5~225).
            if (MouseXY.Y >= 5 && MouseXY.Y <= 225)
            {
                // The triangle's top sits 6 above the pointer and the sampled row is Y - 5, so Y =
                // 105 moves the triangle to 99 and reads row 100.
                triangle.Margin = new Thickness(triangle.Margin.Left, MouseXY.Y - 6, 0, 0);
                System.Drawing.Color c = ColorBitmap.GetPixel(ColorBitmap.Width / 2, (int)MouseXY.Y - 5);
                R = c.R;
                G = c.G;
                B = c.B;
            }
        }
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Starts a drag from the bar's grid; button up or leaving the grid clears it.
            Dragging = true;
        }
        private void Grid_MouseLeave(object sender, MouseEventArgs e)
        {
            Dragging = false;
        }
        private void BarGroup_MouseMove(object sender, MouseEventArgs e)
        {
            // The position is recorded on every move, pressed or not, so Grid_MouseLeftButtonUp
            // can use it.
            MouseXY = System.Windows.Input.Mouse.GetPosition(BarGroup);
            //數值範圍在5~225
            if (MouseXY.Y >= 5 && MouseXY.Y <= 225)
            {
                // Dragging keeps the drag going once it has started on the triangle or on the bar's
                // grid.
                if (Dragging == true || e.LeftButton == MouseButtonState.Pressed)
                {
                    triangle.Margin = new Thickness(triangle.Margin.Left, MouseXY.Y - 6, 0, 0);
                    // Samples the last captured snapshot rather than rendering the bar again.
                    System.Drawing.Color c = ColorBitmap.GetPixel(ColorBitmap.Width / 2, (int)MouseXY.Y - 5);
                    R = c.R;
                    G = c.G;
                    B = c.B;
                }
            }
        }

        private void triangle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Pressing the triangle starts a drag that BarGroup_MouseMove follows.
            Dragging = true;
        }

        private void triangle_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the triangle ends the drag, even while the button is still held.
            Dragging = false;
        }

        private void triangle_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Dragging = false;
        }
    }
}
