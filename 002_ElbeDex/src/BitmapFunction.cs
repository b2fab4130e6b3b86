/*
 * Captures a WPF element as an image and converts WPF bitmaps into System.Drawing bitmaps.
 * ConvertToBitmapSource yields a premultiplied BGRA bitmap at 96 DPI, which GetBitmap can then
 * copy into a 32bpp premultiplied ARGB GDI+ bitmap.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using System.Windows.Interop;

namespace ElbeDex
{
    static class BitmapFunction
    {
        //捉圖
        internal static BitmapSource ConvertToBitmapSource(UIElement element)
        {
            // Width and height are truncated to whole pixels, so a render size of 120.7 by 40.2
            // gives a 120 by 40 bitmap; at 96 DPI one pixel equals one device-independent unit.
            RenderTargetBitmap result = new RenderTargetBitmap(
                (int)element.RenderSize.Width, (int)element.RenderSize.Height,
                96, 96, PixelFormats.Pbgra32);

            VisualBrush visualBrush = new VisualBrush(element);
            DrawingVisual drawingVisual = new DrawingVisual();
            DrawingContext drawingContext = drawingVisual.RenderOpen();

            drawingContext.DrawRectangle(
                visualBrush,
                null,
                new Rect(
                    new Point(0, 0),
                    new Point(
                        element.RenderSize.Width,
                        element.RenderSize.Height)));
            // The context must be closed before Render, or the rectangle is not committed to the
            // visual.
            drawingContext.Close();
            result.Render(drawingVisual);

            return result;
        }

        internal static System.Drawing.Bitmap GetBitmap(BitmapSource source)
        {
            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(
                source.PixelWidth,
                source.PixelHeight,
                System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            System.Drawing.Imaging.BitmapData data = bmp.LockBits(
                new System.Drawing.Rectangle(System.Drawing.Point.Empty, bmp.Size),
                System.Drawing.Imaging.ImageLockMode.WriteOnly,
                System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            // Int32Rect.Empty copies the whole source, and the buffer size is rows times stride;
            // the byte layout lines up when the source is Pbgra32, as ConvertToBitmapSource
            // produces.
            source.CopyPixels(
                System.Windows.Int32Rect.Empty,
                data.Scan0,
                data.Height * data.Stride,
                data.Stride);
            bmp.UnlockBits(data);

            return bmp;
        }

    }
}
