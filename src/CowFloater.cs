using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Farmageddon
{
    /// <summary>
    /// An abducted cow rising to the UFO in the cow's colour. On arrival it stops (CanUpdate
    /// turns false) and the UFO gains one Ammo and a cow of its colour.
    /// </summary>
    class CowFloater : FreeFloater
    {
        const float RISE_SPEED = 6f;
        UFO mUFO;

        public CowFloater(Texture2D Texture, UFO ufo, Color color)
            : base(Texture)
        {
            mUFO = ufo;
            DrawColor = color;
            Speed = RISE_SPEED;
        }

        public override void Update(GamePadState Pad, Dictionary<string, List<Sprite>> SpriteList)
        {
            if (!CanUpdate)
                return;

            vDirection = mUFO.Pos - Pos;
            if (vDirection.Length() <= Speed)
            {
                CanUpdate = false;
                mUFO.Ammo++;
                if (DrawColor == Color.HotPink) mUFO.PinkCows++;
                else if (DrawColor == Color.Brown) mUFO.BrownCows++;
                else if (DrawColor == Color.Gold) mUFO.GoldCows++;
                return;
            }
            vDirection.Normalize();
            base.Update(Pad, SpriteList);
        }

        public override void Draw(SpriteBatch Batch)
        {
            if (CanUpdate)
                base.Draw(Batch);
        }
    }
}
