using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Farmageddon
{
    /// <summary>
    /// A sprite that stands on its Planet at the angle PlanetPos (radians from straight up) and
    /// turns with it. It is drawn unscaled about the planet's centre, so RelOrigin.Y sets its
    /// distance from that centre.
    /// </summary>
    class PlanetSprite : Sprite
    {
        public Planet Planet;
        public float PlanetPos;

        float startPos;

        /// <summary>
        /// The home angle that HClampToStartPos measures from; setting it puts the sprite there.
        /// </summary>
        public float StartPos
        {
            get { return startPos; }
            set { startPos = PlanetPos = value; }
        }

        public PlanetSprite(Texture2D Texture, Planet Parent)
            : base(Texture)
        {
            Planet = Parent;
        }

        public float DegreeToRadian(float degree)
        {
            return degree * (float)(Math.PI / 180);
        }

        public void SetRotation(float degrees)
        {
            PlanetPos = DegreeToRadian(degrees);
        }

        /// <summary>
        /// How far PlanetPos lies beyond StartPos plus or minus tolerance (radians): positive past
        /// the upper bound, negative below the lower one, 0 within.
        /// </summary>
        public float HClampToStartPos(float tolerance)
        {
            if (PlanetPos > StartPos + tolerance)
                return PlanetPos - (StartPos + tolerance);
            if (PlanetPos < StartPos - tolerance)
                return PlanetPos - (StartPos - tolerance);
            return 0;
        }

        public override Rectangle Bounds()
        {
            return new Rectangle((int)Planet.Pos.X, (int)Planet.Pos.Y, Graphic.Width, Graphic.Height);
        }

        public override Vector2 GetWorldCoordinate()
        {
            Vector2 centre = new Vector2(Graphic.Width / 2f, Graphic.Height / 2f) - RelOrigin;
            return Planet.Pos + Vector2.Transform(centre, Matrix.CreateRotationZ(Rotation));
        }

        /// <summary>
        /// vDirection is in the sprite's own frame: X along the surface, Y towards the centre.
        /// </summary>
        public override void Update(GamePadState Pad, Dictionary<string, List<Sprite>> SpriteList)
        {
            float distance = RelOrigin.Y - Graphic.Height / 2f;

            PlanetPos += vDirection.X * Speed / distance;
            RelOrigin.Y -= vDirection.Y * Speed;
            Rotation = PlanetPos + Planet.Rotation;
        }
    }
}
