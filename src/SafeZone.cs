/*
 * Computes a rectangle covering a given fraction of the viewport's width and height, centred by an
 * equal border on each side. Results are cached per fraction in a static dictionary. Later calls
 * with the same fraction return the first result even if the viewport has changed.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TriviaGame
{
    class SafeZone
    {
        private static readonly Dictionary<float, Rectangle> prevValues = new Dictionary<float, Rectangle>();
        public static Rectangle GetTitleSafeArea(GraphicsDevice device, float percent)
        {
            Rectangle area;

            // skip the computation if we have already computed this value before
            if (prevValues.TryGetValue(percent, out area))
            {
                return area;
            }

            Viewport vp = device.Viewport;
            area = new Rectangle(vp.X, device.Viewport.Y,
                            device.Viewport.Width, device.Viewport.Height);
            // For 0.8 on a 1280x720 viewport, the border is 0.1, giving X=128, Y=72, Width=1024
            // and Height=576.
            float border = (1f - percent) / 2f;

            // These assignments replace the viewport's X and Y, so the result is measured from
            // zero.
            area.X = (int)(border * area.Width);
            area.Y = (int)(border * area.Height);
            area.Width = (int)(percent * area.Width);
            area.Height = (int)(percent * area.Height);

            prevValues.Add(percent, area);

            return area;
        }
    }
}
