/*
 * Advances and draws the current frame of an Animation. PlayAnimation resets the frame and timer
 * only when a different animation is passed. Each Draw call adds the elapsed game time, steps
 * through frames and draws the current square frame. The frame is scaled by Game1.scale and offset
 * by the corner of the safe rectangle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace TriviaGame
{
    struct AnimationPlayer
    {
        Animation animation;
        int frameIndex;
        float time;

        public Animation Animation { get { return animation; } }
        public int FrameIndex { get { return frameIndex; } }
        public Vector2 Origin
        {
            get
            {
                // Bottom-centre of a frame, so a 64-pixel-tall frame pivots at (32, 64).
                return new Vector2(Animation.FrameWidth / 2f, Animation.FrameHeight);
            }
        }

        public void PlayAnimation(Animation animation)
        {
            // Comparison is by reference, so passing the animation already playing keeps its frame
            // and time instead of restarting.
            if (Animation == animation)
            {
                return;
            }

            this.animation = animation;
            this.frameIndex = 0;
            this.time = 0.0f;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 position, SpriteEffects spriteEffects, Rectangle safe)
        {
            // PlayAnimation must be called before the first Draw.
            if (Animation == null)
            {
                throw new NotSupportedException("No animation is currently playing.");
            }

            time += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Loops so that a long frame can skip several frames. With a frame time of 0.1 and
            // 0.25 seconds elapsed, it advances two frames and keeps 0.05.
            while (time > Animation.FrameTime)
            {
                time -= Animation.FrameTime;

                if (Animation.IsLooping)
                {
                    frameIndex = (frameIndex + 1) % Animation.FrameCount;
                }
                else
                {
                    // A non-looping animation stops and holds on its last frame.
                    frameIndex = Math.Min(frameIndex + 1, Animation.FrameCount - 1);
                }
            }

            Rectangle sourceRect = new Rectangle(FrameIndex * Animation.Texture.Height, 0,
                Animation.Texture.Height, Animation.Texture.Height);

            Rectangle safeRect = new Rectangle((int)(safe.X + position.X * Game1.scale), (int)(safe.Y + position.Y * Game1.scale),
                (int) (Animation.Texture.Height * Game1.scale), (int) (Animation.Texture.Height*Game1.scale));

            spriteBatch.Draw(Animation.Texture, safeRect, sourceRect, Color.White, 0.0f, Origin, spriteEffects, 0.0f);
            

        }
    }
}
