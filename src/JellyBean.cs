/*
 * Animates a jelly bean sprite that falls and fades: setJellyBean places it, each Update moves it
 * down and lowers its alpha, and Draw scales its position by Game1.scale within the safe
 * rectangle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace TriviaGame
{
    class JellyBean
    {
        const float jellyBeanSpeed = 16;

        public Texture2D jellyBeanTex;

        public Vector2 jellyBeanPosition;


        private byte jellyBeanAlpha = 255;

        private Color jellyBeanColor;

        public void setJellyBean(Texture2D tex, Vector2 pos){
            jellyBeanTex = tex;
            jellyBeanPosition = pos;
            jellyBeanColor = new Color(Color.White, jellyBeanAlpha);
        }

        public void Update()
        {
            // Moves 16 units per call while under 318, so a bean starting at Y=0 stops at 320.
            if (jellyBeanPosition.Y < 318)
            {
                jellyBeanPosition.Y += jellyBeanSpeed;
            }

            // 255 is a multiple of 15, so alpha reaches exactly 0 after 17 fades and the byte
            // never wraps.
            if ((jellyBeanPosition.Y > 80) && (jellyBeanAlpha > 0))
            {
                jellyBeanAlpha -= 15;
                jellyBeanColor = new Color(Color.White, jellyBeanAlpha);
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Rectangle safe)
        {
            spriteBatch.Draw(jellyBeanTex, new Vector2(safe.X + (Game1.scale * jellyBeanPosition.X), safe.Y + (Game1.scale * jellyBeanPosition.Y)), jellyBeanColor);
        }
    }
}
