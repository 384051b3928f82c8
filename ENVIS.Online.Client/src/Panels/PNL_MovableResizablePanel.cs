/*
 * Handles one left-button drag at a time: the press decides from the corner square whether the
 * drag resizes or moves, each later move applies the pointer's offset from the press point, and
 * the release ends the drag.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Client.Panels
{
    /// <summary>
    /// A panel of the topology canvas (PNL_Topology) that the user moves with the left mouse button and
    /// resizes from its lower right corner while Editable; FinImage, when set, is drawn stretched over it.
    /// </summary>
    public class PNL_MovableResizablePanel : Panel
    {
        /// <summary>
        /// Side of the corner square that starts a resize: on a 100x50 panel, a press at x ≥ 92 and
        /// y ≥ 42 resizes.
        /// </summary>
        private const int Grip = 8;
        private Point downAt;
        private Size downSize;
        private bool moving;
        private bool resizing;
        private Image finImage;

        public PNL_MovableResizablePanel()
        {
            // Double buffering stops the panel flickering while it repaints during a drag.
            DoubleBuffered = true;
        }

        public bool Editable { get; set; }

        public Image FinImage
        {
            get { return finImage; }
            set { finImage = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (finImage != null)
                e.Graphics.DrawImage(finImage, ClientRectangle);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!Editable || e.Button != MouseButtons.Left)
                return;
            downAt = e.Location;
            downSize = Size;
            resizing = e.X >= Width - Grip && e.Y >= Height - Grip;
            moving = !resizing;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!Editable)
            {
                Cursor = Cursors.Default;
                return;
            }
            // Shows the resize arrow over the corner or during a resize, and the move arrow
            // elsewhere, even when no button is held.
            Cursor = (e.X >= Width - Grip && e.Y >= Height - Grip) || resizing ? Cursors.SizeNWSE : Cursors.SizeAll;
            if (resizing)
                Size = new Size(System.Math.Max(MinimumSize.Width, downSize.Width + e.X - downAt.X), System.Math.Max(MinimumSize.Height, downSize.Height + e.Y - downAt.Y));
            else if (moving)
                Location = new Point(Left + e.X - downAt.X, Top + e.Y - downAt.Y);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // A release of any button ends either drag.
            moving = false;
            resizing = false;
            base.OnMouseUp(e);
        }
    }
}
