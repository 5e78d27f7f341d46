/*
 * Shows a Bitmap on a panel and animates short-valued buffers over it in response to clicks.
 * Setting SourceImage locks the bitmap as 32bpp ARGB, copies its pixels into pixelData and
 * allocates buffers at the image size shifted right by scaleShift. A left click is scaled into
 * buffer coordinates and passed to AddRipple. While isAnimating is set, each timer tick
 * invalidates the panel and calls StepRipple. The bitmap stays locked until a new image is set or
 * the control is disposed.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SolnoVo
{
    public partial class ImageViewer : System.Windows.Forms.Panel
    {
        System.Windows.Forms.Timer timer;
        private System.ComponentModel.IContainer components;

        private System.Drawing.Bitmap sourceImage;

        /// <summary>
        /// Indexed as [x, y, layer]: bufferWidth by bufferHeight cells, with two layers per cell.
        /// </summary>
        private short[,,] rippleBuffers;
        private int bufferWidth;
        private int bufferHeight;

        int phase = 0;

        private bool isAnimating;
        private int imageHeight;

        private int imageWidth;

        // bitmap data
        private byte[] pixelData;
        private BitmapData bitmapData;

        /// <summary>
        /// Right shift applied to the image size to get the buffer size. With 1, a 640x480 image
        /// gives 320x240 buffers.
        /// </summary>
        private int scaleShift;

        public ImageViewer()
        {
            phase = 0;
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // The timer ticks every 50 ms, about 20 times a second, but each tick does nothing
            // while isAnimating is false.
            timer.Enabled = true;
            timer.Interval = 50;
            // Together these styles route all drawing through the paint handler into an off-screen
            // buffer, which avoids flicker from the repeated Invalidate calls.
            base.SetStyle(ControlStyles.UserPaint, true);
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            base.SetStyle(ControlStyles.DoubleBuffer, true);
            this.BackColor = Color.White;
            isAnimating = false;
            scaleShift = 1;
        }

        public ImageViewer(Bitmap bmp)
            : this()
        {
            SourceImage = bmp;
        }

        protected override void Dispose(bool disposing)
        {
            // The bitmap has been locked since it was assigned, so it is unlocked here before the
            // control goes away.
            if (sourceImage != null)
            {
                sourceImage.UnlockBits(bitmapData);
            }

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void OnTimerTick(object sender, System.EventArgs e)
        {
            if (isAnimating == true)
            {
                // Invalidate only queues a repaint, so StepRipple finishes before that paint
                // happens.
                base.Invalidate();
                StepRipple();
            }
        }

        private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            switch (e.Button)
            {
                case System.Windows.Forms.MouseButtons.Left:
                    // Client coordinates are scaled to buffer coordinates. For example, x=100 on a
                    // 400-pixel-wide panel with bufferWidth 320 gives 80. Buttons other than the
                    // left one are ignored.
                    int x = (int)((double)e.X / base.ClientRectangle.Width * bufferWidth);
                    int y = (int)((double)e.Y / base.ClientRectangle.Height * bufferHeight);

                    AddRipple(x, y, 200);
                    break;
            }
        }

        public Bitmap SourceImage
        {
            get
            {
                return sourceImage;
            }
            set
            {
                // The previous bitmap is unlocked before it is replaced. A null value throws on
                // the next lines.
                if (sourceImage != null)
                    sourceImage.UnlockBits(bitmapData);
                sourceImage = value;

                imageHeight = sourceImage.Height;
                imageWidth = sourceImage.Width;
                // The shift rounds down, so a 641-pixel-wide image with shift 1 gives 320.
                bufferWidth = (imageWidth >> scaleShift);
                bufferHeight = (imageHeight >> scaleShift);

                // Reallocating the buffers clears any animation state left from the previous
                // image.
                rippleBuffers = new short[bufferWidth, bufferHeight, 2];

                bitmapData = sourceImage.LockBits(
                    new Rectangle(0, 0, imageWidth, imageHeight),
                    ImageLockMode.ReadWrite,
                    PixelFormat.Format32bppArgb);

                // read in the array
                pixelData = new byte[imageWidth * imageHeight * 4];
                IntPtr ptr = bitmapData.Scan0;

                // Copies 4 bytes per pixel, width times height pixels. Format32bppArgb lays out
                // each pixel in memory as B, G, R, A.
                Marshal.Copy(ptr, pixelData, 0, imageWidth * imageHeight * 4);
            }
        }

        public int ScaleShift
        {
            get { return scaleShift; }
            // The new value only takes effect when an image is next assigned, because the buffer
            // sizes are computed in the SourceImage setter.
            set { scaleShift = value; }
        }
    }
}
