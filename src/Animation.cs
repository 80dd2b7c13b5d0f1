/*
 * Holds a horizontal sprite strip and its per-frame duration. Each frame is treated as a square
 * whose side is the texture's height.
 */
using Microsoft.Xna.Framework.Graphics;

namespace TriviaGame
{
    class Animation
    {
        Texture2D texture;
        float frameTime;
        bool isLooping;
        public Texture2D Texture { get { return texture; } }
        public float FrameTime { get { return frameTime; } }
        public bool IsLooping { get { return isLooping; } }
        /// <summary>
        /// The frame count is the width divided by the height, so a 512x64 strip gives 8 frames.
        /// </summary>
        public int FrameCount { get { return Texture.Width / FrameWidth; } }
        public int FrameWidth { get { return Texture.Height; } }
        public int FrameHeight { get { return Texture.Height; } }

        public Animation(Texture2D texture, float frameTime, bool isLooping)
        {
            this.texture = texture;
            this.frameTime = frameTime;
            this.isLooping = isLooping;
        }
    }
}
