/*
 * Defines planet-bound shots that expire after 100 live updates and carry the Damage that Farmer
 * subtracts from its Health on contact. SetFromWorldCoords turns a screen position into the angle
 * and pivot radius held in PlanetPos and RelOrigin. ProjectileCow is a zero-depth variant.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Farmageddon
{
    class Projectile : PlanetSprite
    {
        public int Damage;
        public bool dead;
        public bool left;
        protected int lifespan = 100;

        public Projectile(Texture2D Texture, Planet Parent) : base(Texture, Parent)
        {
            Damage = 5;
        }

        public override void Update(GamePadState Pad, Dictionary<string, List<Sprite>> SpriteList)
        {
            if (!dead)
            {
                base.Update(Pad, SpriteList);
                // Because the decrement happens before the test, the shot is marked dead on its
                // 100th live update.
                if (--lifespan <= 0)
                {
                    dead = true;
                }
            }
            // Facing is refreshed even after death and mirrors the sprite when it moves left.
            left = vDirection.X < 0;
        }

        public void SetFromWorldCoords(Vector2 WorldPos)
        {
            Vector2 Rel = WorldPos - Planet.Pos;

            double x = Rel.X;
            double y = -Rel.Y;
            double mag = Rel.Length();

            // The angle is measured from straight up. A point directly above the planet's centre
            // gives 0, and a point directly to its right gives π/2. A point at the centre makes
            // mag 0 and the angle NaN.
            double Angle = Math.PI / 2 - Math.Acos(x / mag);
            //Use this value, it decaps the value angle from the current plannets angle

            PlanetPos = (float)(Angle - Planet.Rotation);
            // Subtracting Planet.Rotation above stores the angle relative to the turning planet.
            // Here the pivot goes mag pixels below the texture centre, keeping the shot at its
            // original distance from the planet's centre.
            RelOrigin = new Vector2(Graphic.Width / 2, Graphic.Height / 2 + (float)mag);

        }

        public override void Draw(SpriteBatch Batch)
        {


            SpriteEffects Mirror = left ? SpriteEffects.FlipHorizontally : SpriteEffects.None;
            if (!dead)
                Batch.Draw(Graphic, Bounds(), null, Color.White, Rotation, RelOrigin, Mirror, 0);
        }
    }

    class ProjectileCow : Projectile
    {
        public ProjectileCow(Texture2D Texture, Planet Parent) : base(Texture, Parent)
        {
            Z = 0f;
            Damage = 5;
        }

        public override void Update(GamePadState Pad, Dictionary<string, List<Sprite>> SpriteList)
        {
            base.Update(Pad, SpriteList);
        }

        public override void Draw(SpriteBatch Batch)
        {
            if (!dead){ base.Draw(Batch); }
        }
    }
}
