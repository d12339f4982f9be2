/*
 * A beam particle that scales with its distance to Target and accelerates toward it each update.
 * It stops updating and drawing for good once it shrinks or rises above the target.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using System.Collections.Generic;

namespace Farmageddon
{
    class TractorBeamTrail : FreeFloater
    {
        public Sprite Target;
        bool dead;
        public TractorBeamTrail(Texture2D Texture)
            : base(Texture)
        {
        }
        public override void Update(GamePadState Pad, Dictionary<string, List<Sprite>> SpriteList)
        {
            if (!dead)
            {
                if (Target != null)
                {
                    // Scale is distance × 0.004, so 100 pixels gives 0.4, and the trail dies once
                    // within 12.5 pixels. vDirection gains 1% of the offset on each update.
                    Scale = ((Target.Pos - Pos).Length() / 50) * 0.2f;
                    vDirection += (Target.Pos - Pos) / 100;
                }
                if (Scale <= 0.05f || (Target != null && Pos.Y < Target.Pos.Y))
                {
                    dead = true;
                    
                }
                base.Update(Pad, SpriteList);
            }
        }
        public override void Draw(SpriteBatch Batch)
        {
            if (!dead)
            {
                base.Draw(Batch);
            }
        }
    }
}
