/*
 * A radar dial that copies the mirrored planet's rotation on each update but always draws its
 * image unrotated, centred on its position.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Farmageddon
{
    class Radar : Planet
    {
        Planet pMirror;

        /// <summary>
        /// Uses the single-texture Planet constructor, so the radar has no quarters.
        /// </summary>
        public Radar(Texture2D Texture, Planet Mirror) : base(Texture)
        {
            pMirror = Mirror;
            RelOrigin = new Vector2(Graphic.Width / 2, Graphic.Height / 2);
        }

        public override void Update(GamePadState Pad, Dictionary<string, List<Sprite>> SpriteList)
        {
            Rotation = pMirror.Rotation;
        }

        public override void Draw(SpriteBatch Batch)
        {
            Batch.Draw(Graphic, Bounds(), null, Color.White, 0, RelOrigin, SpriteEffects.None, 0);
        }
    }
}
