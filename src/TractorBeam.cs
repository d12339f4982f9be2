using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Farmageddon
{
    /// <summary>
    /// While the right trigger is held the beam shows under the UFO and every cow whose centre
    /// lies in it leaves its farm and rises to the UFO, trailed by particles. Each upgrade
    /// makes the beam a quarter larger.
    /// </summary>
    class TractorBeam : Beam
    {
        const int TRAILS_PER_COW = 5;
        Texture2D mTrail;
        Random r = new Random();

        public TractorBeam(UFO ufo, Texture2D Texture, ContentManager content)
            : base(ufo, Texture, content)
        {
            // Hangs from the middle of its top edge.
            RelOrigin = new Vector2(Texture.Width / 2f, 0);
            DrawColor = Color.White * 0.6f;
            Z = 0.05f;
            mTrail = content.Load<Texture2D>("textures/UI/radar_blip");
        }

        public override void Upgrade()
        {
            base.Upgrade();
            Scale += 0.25f;
        }

        /// <summary>
        /// The world area that the beam covers.
        /// </summary>
        public Rectangle BeamArea()
        {
            Rectangle area = Bounds();
            area.X -= area.Width / 2;
            return area;
        }

        public override void Update(GamePadState Pad, Dictionary<string, List<Sprite>> SpriteList)
        {
            Pos = mUFO.Pos + new Vector2(0, mUFO.Graphic.Height / 2f);
            ShouldDraw = Pad.Triggers.Right > 0.5f;
            if (!ShouldDraw)
                return;

            Rectangle area = BeamArea();
            foreach (Cow cow in SpriteList["Cow"].ToArray())
            {
                Vector2 cowPos = cow.GetWorldCoordinate();
                if (!area.Contains(cowPos))
                    continue;

                cow.SetAbducted();
                cow.state = Cow.cowState.Abducted;
                cow.ShouldDraw = false;
                SpriteList["Cow"].Remove(cow);

                CowFloater floater = new CowFloater(cow.Graphic, mUFO, cow.CowColor);
                floater.Pos = cowPos;
                SpriteList["Freefloater"].Add(floater);

                for (int i = 0; i < TRAILS_PER_COW; i++)
                {
                    TractorBeamTrail trail = new TractorBeamTrail(mTrail);
                    trail.Target = mUFO;
                    trail.Pos = cowPos + new Vector2(r.Next(-40, 40), r.Next(-40, 40));
                    SpriteList["Freefloater"].Add(trail);
                }
            }
        }

        public override void Draw(SpriteBatch Batch)
        {
            if (ShouldDraw)
                base.Draw(Batch);
        }
    }
}
