/*
 * Animates a water ripple over a picture using two height layers in rippleBuffers, picked by
 * phase. AddRipple raises heights in the current layer. Each StepRipple writes the next state into
 * the other layer and then swaps phase. RenderFrame shifts source pixels by the height slopes, and
 * OnPaint draws that frame. isAnimating is set by AddRipple and cleared by StepRipple once the
 * water is calm. Only interior cells are ever written, so the border stays as it was.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SolnoVo
{
    /// <summary>
    /// The water ripple of the picture: rings spread from where it is clicked and die out.
    /// </summary>
    public partial class ImageViewer
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.timer.Tick += new System.EventHandler(this.OnTimerTick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
        }

        /// <summary>
        /// Drops a ring of the given depth at (x, y) of the ripple buffer.
        /// </summary>
        public void AddRipple(int x, int y, int depth)
        {
            // Covers a disc of radius 3 (dx² + dy² ≤ 9), which is 29 cells. Edge cells are
            // skipped, and sums are clamped to the short range, so repeated drops saturate instead
            // of wrapping.
            for (int dx = -3; dx <= 3; dx++)
                for (int dy = -3; dy <= 3; dy++)
                    if (dx * dx + dy * dy <= 9 && x + dx > 0 && x + dx < bufferWidth - 1 && y + dy > 0 && y + dy < bufferHeight - 1)
                        rippleBuffers[x + dx, y + dy, phase] = (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, rippleBuffers[x + dx, y + dy, phase] + depth));
            isAnimating = true;
        }

        /// <summary>
        /// Moves the waves one step on; the animation stops when the water is calm.
        /// </summary>
        public void StepRipple()
        {
            // The other layer still holds the state from one step before the current one, and each
            // cell of it is replaced in place.
            int next = 1 - phase;
            bool moving = false;
            for (int x = 1; x < bufferWidth - 1; x++)
            {
                for (int y = 1; y < bufferHeight - 1; y++)
                {
                    // Half the sum of the four neighbours minus the cell's older height gives the
                    // wave's next height.
                    int height = ((rippleBuffers[x - 1, y, phase] + rippleBuffers[x + 1, y, phase]
                        + rippleBuffers[x, y - 1, phase] + rippleBuffers[x, y + 1, phase]) >> 1) - rippleBuffers[x, y, next];
                    // Damps by 1/16. For example, 160 becomes 150, and -17 becomes -15 because >>
                    // rounds toward negative infinity.
                    height -= height >> 4;
                    // Snapping -1, 0 and 1 to zero lets the waves reach rest, so moving can end
                    // false.
                    if (height > -2 && height < 2)
                        height = 0;
                    rippleBuffers[x, y, next] = (short)height;
                    moving |= height != 0;
                }
            }
            phase = next;
            isAnimating = moving;
        }

        /// <summary>
        /// Gets whether the water is still moving.
        /// </summary>
        public bool IsAnimating
        {
            get { return isAnimating; }
        }

        /// <summary>
        /// Draws the source picture as the water refracts it now.
        /// </summary>
        public Bitmap RenderFrame()
        {
            byte[] output = new byte[pixelData.Length];
            for (int y = 0; y < imageHeight; y++)
            {
                // Maps the pixel to its buffer cell and clamps it to 1..size-2 so that all four
                // neighbours exist. With scaleShift 1, y=10 maps to 5.
                int by = Math.Max(1, Math.Min(bufferHeight - 2, y >> scaleShift));
                for (int x = 0; x < imageWidth; x++)
                {
                    int bx = Math.Max(1, Math.Min(bufferWidth - 2, x >> scaleShift));
                    // The offset is the height slope divided by 8. For example, a left height of
                    // 80 and a right height of 16 give 64 >> 3 = 8 pixels.
                    int xOffset = (rippleBuffers[bx - 1, by, phase] - rippleBuffers[bx + 1, by, phase]) >> 3;
                    int yOffset = (rippleBuffers[bx, by - 1, phase] - rippleBuffers[bx, by + 1, phase]) >> 3;
                    int sx = Math.Max(0, Math.Min(imageWidth - 1, x + xOffset));
                    int sy = Math.Max(0, Math.Min(imageHeight - 1, y + yOffset));
                    // Copies one 4-byte pixel from the clamped source position.
                    Buffer.BlockCopy(pixelData, (sy * imageWidth + sx) * 4, output, (y * imageWidth + x) * 4, 4);
                }
            }
            Bitmap frame = new Bitmap(imageWidth, imageHeight, PixelFormat.Format32bppArgb);
            BitmapData data = frame.LockBits(new Rectangle(0, 0, imageWidth, imageHeight), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            // A 32bpp row is exactly imageWidth*4 bytes, so one copy fills the locked bits.
            Marshal.Copy(output, 0, data.Scan0, output.Length);
            frame.UnlockBits(data);
            return frame;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (sourceImage == null)
                return;
            // The frame is stretched to the client area and disposed after it is drawn.
            using (Bitmap frame = RenderFrame())
                e.Graphics.DrawImage(frame, base.ClientRectangle);
        }
    }
}
