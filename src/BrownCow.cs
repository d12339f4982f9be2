/*
 * A Cow that differs only in setting CowColor to brown after the base Cow constructor has run.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Farmageddon
{
    internal class BrownCow : Cow
    {
        public BrownCow(Texture2D Texture, Planet Parent, ContentManager content)
            : base(Texture, Parent, content)
        {
            CowColor = Color.Brown;
        }
    }
}
