using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Farmageddon
{
    /// <summary>
    /// A message in front of everything that shows for duration updates and then goes away.
    /// </summary>
    class SplashSprite : Sprite
    {
        int mDuration;
        int counter;

        public SplashSprite(Texture2D Texture, Vector2 position, int duration)
            : base(Texture)
        {
            Pos = position;
            mDuration = duration;
            ShouldDraw = true;
        }

        public override void Update(GamePadState Pad, Dictionary<string, List<Sprite>> SpriteList)
        {
            if (++counter >= mDuration)
                ShouldDraw = false;
        }

        public override void Draw(SpriteBatch Batch)
        {
            if (ShouldDraw)
                base.Draw(Batch);
        }
    }
}
