/*
 * Builds two viewport-sized overlay textures once in LoadContent, and Draw draws both at the
 * top-left corner. One overlay is opaque black only in the band between the 80% and 90% title-safe
 * rectangles. The other is opaque black everywhere outside the 90% rectangle. The two dark regions
 * don't overlap. LoadContent must run before Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TriviaGame
{
    class DrawSafeZone
    {
        Texture2D safeZoneTexture;
        Texture2D failZoneTexture;

        public void LoadContent(GraphicsDevice device)
        {
            int width = device.Viewport.Width;
            int height = device.Viewport.Height;

            // Sizing to the viewport lets the textures cover it exactly when drawn at
            // Vector2.Zero.
            safeZoneTexture = new Texture2D(device, width, height, false, SurfaceFormat.Color);
            failZoneTexture = new Texture2D(device, width, height, false, SurfaceFormat.Color);

            Color[] safeZoneColor = new Color[width * height];
            Color[] failZoneColor = new Color[width * height];

            //these are just saying how large the regions are
            Rectangle titleSafeArea80 = SafeZone.GetTitleSafeArea(device, 0.8f);
            Rectangle titleSafeArea90 = SafeZone.GetTitleSafeArea(device, 0.9f);

            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    // Row-major index, matching the layout SetData expects for a width-by-height
                    // texture.
                    int index = y * width + x;
                    //safeZone is the fill, alpha and stuff for where the safe zone is
                    safeZoneColor[index] = titleSafeArea80.Contains(x, y) ? Color.Transparent :
                        (titleSafeArea90.Contains(x, y)  ? new Color(0, 0, 0, 255) : Color.Transparent);

                    // A pixel is dark only outside the 90% rectangle, so inside it this texture
                    // shows nothing.
                    failZoneColor[index] = titleSafeArea90.Contains(x, y) ? Color.Transparent : new Color(0, 0, 0, 255);


                }
            }

            safeZoneTexture.SetData<Color>(safeZoneColor);
            failZoneTexture.SetData<Color>(failZoneColor);


        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(safeZoneTexture, Vector2.Zero, Color.White);
            // White tint leaves each texture's own colours and alpha unchanged.
            spriteBatch.Draw(failZoneTexture, Vector2.Zero, Color.White);
            
        }
    }
}
