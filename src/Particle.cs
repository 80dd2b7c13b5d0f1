using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TriviaGame
{
    /// <summary>
    /// Each particle moves by its type in Update and wraps between 0 and maxX/maxY, so it drifts
    /// across the screen indefinitely instead of leaving it.
    /// </summary>
    class Particle
    {
        Texture2D texture;
        Color setColor;
        float rotationSpeed;
        Vector2 position;
        float rotation;
        float scale;
        Vector2 origin;
        int particleType;
        int maxX, maxY;
        /// <summary>
        /// Added to spd every frame by types 1, 2, 3 and 5; type 5 flips its sign, so it must be
        /// nonzero there.
        /// </summary>
        public float spdIncrease = 0.25f;
        public System.Random rand;
        /// <summary>
        /// Starts at zero unless the caller sets it; types 4 and 6 never change it except on a
        /// wrap, so a zero spd leaves them still until then.
        /// </summary>
        public float spd;

        //1 is a straight line going down
        //2 is a straight line going right
        //3 is a straight line going up...etc

        public void setParticle(Texture2D tex, Vector2 pos, float rot, float size, int AI, int maxx, int maxy)
        {
            texture = tex;//this is the texture
            position = pos;//this is the particles position
            rotationSpeed = rot;//this is the speed of the rotation
            setColor = Color.White;//this is the color of this particle
            //this is the origin of a particle which is what will determine what part of a particle will be rotated
            origin = new Vector2(tex.Width / 2, tex.Height / 2);
            scale = size;//this is the scale of the particle
            particleType = AI;//sets the particle type (line down...etc)
            maxY = maxy;
            maxX = maxx;
            // A new Random per call is seeded from the clock, so particles set up in the same
            // instant share one random sequence.
            rand = new System.Random();
        }

        public void setParticle(Texture2D tex, Vector2 pos, float rot, float size, int AI, byte r, byte g, byte b, int maxx, int maxy)
        {
            texture = tex;//this is the texture
            position = pos;//this is the particles position
            rotationSpeed = rot;//this is the speed of the rotation
            setColor = new Color(r, g, b);//this is the color of this particle
            //this is the origin of a particle which is what will determine what part of a particle will be rotated
            origin = new Vector2(tex.Width / 2, tex.Height / 2);
            scale = size;//this is the scale of the particle
            particleType = AI;//sets the particle type (line down...etc)
            maxX = maxx;
            maxY = maxy;
            rand = new System.Random();
        }

        public void setParticle(Texture2D tex, Vector2 pos, float rot, float size, int AI, byte color, int maxx, int maxy)
        {
            texture = tex;//this is the texture
            position = pos;//this is the particles position
            rotationSpeed = rot;//this is the speed of the rotation
            setColor = new Color(color, color, color);//this is the color of this particle
            //this is the origin of a particle which is what will determine what part of a particle will be rotated
            origin = new Vector2(tex.Width / 2, tex.Height / 2);
            scale = size;//this is the scale of the particle
            particleType = AI;//sets the particle type (line down...etc)
            maxX = maxx;
            maxY = maxy;
            rand = new System.Random();
        }
        /// <summary>
        /// Each type is tested separately; a type outside 1 to 6 leaves the particle unmoved.
        /// </summary>
        public void Update() {
            if (particleType == 1)
            {
                position.Y += spd;
                spd += spdIncrease;
                rotation += rotationSpeed;
                if (position.Y > maxY)
                {
                    position.Y = 0.0f;
                    // Wrapping resets the speed to 4 so the acceleration starts over on each pass.
                    spd = 4.0f;
                }
            }

            if (particleType == 2)
            {
                position.X += spd;
                spd += spdIncrease;
                rotation += rotationSpeed;
                if (position.X > maxX)
                {
                    position.X = 0.0f;
                    spd = 4.0f;
                }
            }

            if (particleType == 3)
            {
                position.Y -= spd;
                spd += spdIncrease;
                rotation -= rotationSpeed;
                if (position.Y < 0.0f)
                {
                    // The upward type re-enters at maxY, the bottom edge.
                    position.Y = maxY;
                    spd = 4.0f;
                }
            }

            if (particleType == 4)
            {
                position.X -= spd;
                rotation -= rotationSpeed;
                // A fresh random value from 0 to 15 is drawn each frame, so the wrap point jitters
                // up to 15 pixels past the left edge.
                if (position.X < -rand.Next(16))
                {
                    // Re-entry lands 0 to 15 pixels past the right edge, so each particle
                    // reappears at a slightly different spot.
                    position.X = maxX + rand.Next(16);
                    spd = 4.0f;
                }
            }

            if (particleType == 5)
            {
                position.X -= spd;
                spd += spdIncrease;
                rotation -= rotationSpeed;
                if(position.X < 0.0f)
                {
                    // Both edges are checked because spd can go negative after the sign flip,
                    // which moves the particle right.
                    position.X = maxX;
                }
                if (position.X > maxX)
                {
                    position.X = 0.0f;
                }
                // Exact equality works only because speed climbs in exact float steps: starting at
                // 4 with 0.25 steps, it reaches 20 after 64 frames. Other starting values or step
                // sizes may never equal 20.
                if (System.Math.Abs(spd) == 20.0f)
                {
                    spdIncrease *= -1.0f;
                }
            }

            if (particleType == 6)
            {
                position.X -= spd;
                // Moves down-left on the diagonal; X and Y wrap independently, with Y leaving a
                // 16-pixel margin off screen.
                position.Y += spd;
                rotation -= rotationSpeed;
                if (position.X < -rand.Next(16))
                {
                    position.X = maxX;
                }
                if (position.Y > maxY + 16)
                {
                    position.Y = -16.0f;
                }
            }
        }
        //Draw the particle
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {

            spriteBatch.Draw(texture, position, null, setColor, rotation, origin, scale, SpriteEffects.None, 0f);
        }
    }
}
