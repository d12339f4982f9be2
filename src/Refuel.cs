using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Farmageddon
{
    /// <summary>
    /// The refuel meter: its bar, centred on the frame, fills from the bottom up as mPercent
    /// goes from 0 to 1.
    /// </summary>
    class Refuel : Sprite
    {
        public float mPercent;
        Texture2D mBar;

        public Refuel(Texture2D Texture, Texture2D Bar)
            : base(Texture)
        {
            mBar = Bar;
        }

        public override void Draw(SpriteBatch Batch)
        {
            base.Draw(Batch);
            int height = (int)(mBar.Height * MathHelper.Clamp(mPercent, 0, 1));
            Rectangle bar = new Rectangle((int)Pos.X - mBar.Width / 2, (int)Pos.Y + mBar.Height / 2 - height,
                                          mBar.Width, height);
            Batch.Draw(mBar, bar, DrawColor);
        }
    }
}
