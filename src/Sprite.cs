using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Farmageddon
{
    /// <summary>
    /// The plain drawable base of every game object: a texture drawn at Pos, scaled, turned by
    /// Rotation about RelOrigin (texture pixels, the centre unless set) at depth Z.
    /// </summary>
    class Sprite
    {
        public Texture2D Graphic;
        public Vector2 Pos;
        public Vector2 vDirection;
        public float Speed = 1f;
        public float Rotation;
        public float Scale = 1f;
        public Vector2 RelOrigin;
        public float Z;
        public Color DrawColor = Color.White;

        /// <summary>
        /// Starts false; the sprites that read it turn it on once they are ready to be seen.
        /// </summary>
        public bool ShouldDraw;
        public int drawCounter;
        public bool Moved;
        public bool CanUpdate = true;

        /// <summary>
        /// The area that BoundToClamp keeps Pos inside.
        /// </summary>
        public Rectangle Clamp;

        /// <summary>
        /// Named textures beside Graphic, such as a farmer's "IDLE" and "DEAD" frames.
        /// </summary>
        public Dictionary<string, Texture2D> Frames = new Dictionary<string, Texture2D>();

        public Sprite() { }

        public Sprite(Texture2D Texture)
        {
            Graphic = Texture;
            RelOrigin = new Vector2(Texture.Width / 2f, Texture.Height / 2f);
        }

        public void AddFrames(KeyValuePair<string, Texture2D>[] frames)
        {
            foreach (KeyValuePair<string, Texture2D> frame in frames)
                Frames[frame.Key] = frame.Value;
        }

        public virtual Rectangle Bounds()
        {
            return new Rectangle((int)Pos.X, (int)Pos.Y, (int)(Graphic.Width * Scale), (int)(Graphic.Height * Scale));
        }

        /// <summary>
        /// Where the centre of the sprite is in the world.
        /// </summary>
        public virtual Vector2 GetWorldCoordinate()
        {
            return Pos;
        }

        public virtual void SetPosition(Vector2 newPos)
        {
            Pos = newPos;
        }

        /// <summary>
        /// Keeps Pos inside Clamp; with stopAtEdge the speed towards the edge it met is dropped.
        /// </summary>
        public void BoundToClamp(bool stopAtEdge)
        {
            Vector2 clamped = Vector2.Clamp(Pos, new Vector2(Clamp.Left, Clamp.Top), new Vector2(Clamp.Right, Clamp.Bottom));

            if (stopAtEdge)
            {
                if (clamped.X != Pos.X) vDirection.X = 0;
                if (clamped.Y != Pos.Y) vDirection.Y = 0;
            }
            Pos = clamped;
        }

        public virtual void Update(GamePadState Pad, Dictionary<string, List<Sprite>> SpriteList) { }

        public virtual void Draw(SpriteBatch Batch)
        {
            Batch.Draw(Graphic, Bounds(), null, DrawColor, Rotation, RelOrigin, SpriteEffects.None, Z);
        }
    }
}
