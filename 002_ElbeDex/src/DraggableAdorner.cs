using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace ElbeDex
{
    /// <summary>
    /// Drag of a profile item: the item is the drag data, and a picture of it follows the cursor
    /// on the owner's adorner layer until removeAdornerLayer.
    /// </summary>
    public static class DraggableAdorner
    {
        static AdornerLayer Layer;
        static Picture Adorner;

        [StructLayout(LayoutKind.Sequential)]
        struct POINT { public int X, Y; }

        [DllImport("user32.dll")]
        static extern bool GetCursorPos(out POINT Point);

        /// <summary>
        /// Drags Source (blocking until it is dropped) with its Width x Height picture drawn
        /// OffsetX, OffsetY up and left of the cursor over Owner.
        /// </summary>
        public static void Drag_MouseDown(FrameworkElement Source, MouseEventArgs e, UIElement Owner, double OffsetX, double OffsetY, double Width, double Height)
        {
            removeAdornerLayer();
            Layer = AdornerLayer.GetAdornerLayer(Owner);
            if (Layer != null)
            {
                Adorner = new Picture(Owner, Source, new Size(Width, Height), new Vector(OffsetX, OffsetY));
                Adorner.Move(e.GetPosition(Owner));
                Layer.Add(Adorner);
            }
            DragDrop.DoDragDrop(Source, Source, DragDropEffects.Move);
        }

        /// <summary>
        /// Moves the picture to the cursor while the drag runs.
        /// </summary>
        public static void Drag_GiveFeedbackEvent(object sender, GiveFeedbackEventArgs e)
        {
            POINT Point;
            if (Adorner != null && GetCursorPos(out Point)) Adorner.Move(Adorner.AdornedElement.PointFromScreen(new Point(Point.X, Point.Y)));
        }

        public static void removeAdornerLayer()
        {
            if (Layer != null && Adorner != null) Layer.Remove(Adorner);
            Adorner = null;
        }

        class Picture : Adorner
        {
            Brush Image;
            Size Area;
            Vector Offset;
            Point Position;

            public Picture(UIElement Owner, UIElement Source, Size Area, Vector Offset) : base(Owner)
            {
                Image = new VisualBrush(Source) { Opacity = 0.7 };
                this.Area = Area;
                this.Offset = Offset;
                IsHitTestVisible = false;
            }

            public void Move(Point Cursor)
            {
                Position = Cursor - Offset;
                InvalidateVisual();
            }

            protected override void OnRender(DrawingContext Context)
            {
                Context.DrawRectangle(Image, null, new Rect(Position, Area));
            }
        }
    }
}
