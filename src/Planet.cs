/*
 * Represents a spinning planet, drawn either from one texture or from four quarter textures that
 * share a pivot at the planet's centre. Update adds SpinSpeed to Rotation and copies it to every
 * quarter, and SetPosition moves the quarters along with the planet, so the pieces stay joined.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using GamerServicesDispatcher = Microsoft.Xna.Framework.GamerServices.GamerServicesDispatcher;

namespace Farmageddon
{
    class Planet : Sprite
    {
        public float SpinSpeed;
        public PlanetQuad[] Quads = new PlanetQuad[4];
        public String cur_planet = "";

        public Planet(Texture2D[] Qs)
        {
            // Only works with 4 quads
            if (Qs.Length == 4)
            {
                Sprite p = Quads[0] = new PlanetQuad(Qs[0]);
                Sprite p2 = Quads[1] = new PlanetQuad(Qs[1]);
                Sprite p3 = Quads[2] = new PlanetQuad(Qs[2]);
                Sprite p4 = Quads[3] = new PlanetQuad(Qs[3]);

                // Each quarter's origin is the corner that touches the centre: bottom-right for
                // quarter 0, bottom-left for 1, top-left for 2 and top-right for 3. Placing all
                // four at the same Pos therefore assembles the planet as top-left, top-right,
                // bottom-right and bottom-left. An array of any other length leaves all four slots
                // null.
                p.RelOrigin = new Vector2(p.Graphic.Width , p.Graphic.Height);
                p2.RelOrigin = new Vector2(0, p2.Graphic.Height);
                p3.RelOrigin = new Vector2(0, 0);
                p4.RelOrigin = new Vector2(p4.Graphic.Width , 0);
            }
        }

        public Planet(Texture2D Texture) : base(Texture) { Quads = new PlanetQuad[0]; }

        public override void SetPosition(Vector2 newPos)
        {
            base.SetPosition(newPos);
            foreach (PlanetQuad quad in Quads)
                quad.Pos = newPos;
        }

     
        public float Diameter()
        {
            // A quarter is half the planet's height, hence the factor of two; the planet's Scale
            // is used, not the quarter's.
            if(this.Graphic == null)
                return Quads[0].Graphic.Height * 2 * Scale;
            else
                return Graphic.Height * Scale;
        }

        public override void Update(GamePadState Pad, Dictionary<String, List<Sprite>> SpriteList)
        {
            Rotation += SpinSpeed;
            SyncRotation();
        }

        public void SyncRotation()
        {
            foreach (PlanetQuad quad in Quads)
                quad.Rotation = Rotation;
        }
        public override void Draw(SpriteBatch Batch)
        {
            if (Graphic == null)
            {
                foreach (PlanetQuad quad in Quads)
                    quad.Draw(Batch);
            }
            else
                base.Draw(Batch);
        }
    }
}
