/*
 * Moves a sprite in a straight line: each update adds vDirection scaled by Speed to Pos, without
 * calling the base update.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Farmageddon
{
    class FreeFloater : Sprite
    {
        public FreeFloater(Texture2D Texture) : base(Texture) { }

        public override void Update(GamePadState Pad, Dictionary<string, List<Sprite>> SpriteList)
        {
            Pos += this.vDirection * Speed;
        }


    }
}
