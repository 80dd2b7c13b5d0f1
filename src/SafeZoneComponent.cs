using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using TriviaGame;

namespace TriviaGame
{
    public class SafeZoneComponent : DrawableGameComponent
    {
        private SpriteBatch spriteBatch;
        private Texture2D safeZoneTexture;
        private Texture2D failZoneTexture;

        // Sets the components variables. Since the value is being passed to the base DrawableGameComponent, the
        // updates will occur automatically. DrawOrder is manually set to
        // Int.MaxValue so that safe zones can be drawn on top of everything.
        public SafeZoneComponent(Game game)
            : base(game)
        {
            // Components draw in ascending DrawOrder, so the maximum value puts this overlay after
            // every other drawable component.
            DrawOrder = Int32.MaxValue;
        }
        #region Content
        // Loads textures and contents for instance
        protected override void LoadContent()
        {
            // creates new sprite batch
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // sets height and width to device properties
            int width = GraphicsDevice.Viewport.Width;
            // Both textures are sized to the viewport at load time and are not rebuilt if the
            // viewport later changes size.
            int height = GraphicsDevice.Viewport.Height;

            // creates texture2d for safezone and failzone
            safeZoneTexture = new Texture2D(GraphicsDevice, width, height, false, SurfaceFormat.Color);
            failZoneTexture = new Texture2D(GraphicsDevice, width, height, false, SurfaceFormat.Color);

            // creates color array based on pixel quantity
            Color[] safeColors = new Color[width * height];
            Color[] failColors = new Color[width * height];

            // creates retangle for title safe
            Rectangle safeRectangle = SafeZone.GetTitleSafeArea(GraphicsDevice, 0.8f);
            Rectangle failRectangle = SafeZone.GetTitleSafeArea(GraphicsDevice, 0.9f);

            // iterates through width
            for (int x = 0; x < width; x++)
            {
                // iterates through height
                for (int y = 0; y < height; y++)
                {
                    // sets current location
                    int currentColor = (y * width) + x;

                    // sets currently displayed zone based on inclusion in retangle
                    safeColors[currentColor] = safeRectangle.Contains(x, y) ? Color.Transparent : (failRectangle.Contains(x, y) ? new Color(0, 0, 0, 255) : Color.Transparent);
                    // Opaque black for every pixel outside failRectangle, so the two textures
                    // together shade every pixel outside safeRectangle.
                    failColors[currentColor] = failRectangle.Contains(x, y) ? Color.Transparent : new Color(0, 0, 0, 255);
                }
            }

            // sends data appropriately
            safeZoneTexture.SetData(safeColors);
            failZoneTexture.SetData(failColors);

            // calls inherited methods to load content
            // this would work even if there is no content to load
            base.LoadContent();
        }
        #endregion
        #region Draw

        // Called whenever the game loop is active
        public override void Draw(GameTime gameTime)
        {
            // sends draws according to batch rules
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            // sends textures to batch for drawing
            spriteBatch.Draw(safeZoneTexture, Vector2.Zero, new Color(255, 255, 255));
            // A white tint leaves the texture colours unchanged.
            spriteBatch.Draw(failZoneTexture, Vector2.Zero, new Color(255, 255, 255));
            //terminates batch
            spriteBatch.End();
            // calls inherited method
            // this would work even if there is nothing to draw or load
            base.Draw(gameTime);
        }
        #endregion
    }
}
