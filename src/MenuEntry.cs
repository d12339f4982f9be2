using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Farmageddon
{
    /// <summary>
    /// One line of a MenuScreen. The selected entry is drawn in yellow and grows a little as it
    /// is selected; choosing it raises Selected.
    /// </summary>
    class MenuEntry
    {
        public string Text;
        public Vector2 Position;

        /// <summary>
        /// 0 when not selected, rising to 1 over a quarter of a second while selected.
        /// </summary>
        float selectionFade;

        public event EventHandler<PlayerIndexEventArgs> Selected;

        public MenuEntry(string text)
        {
            Text = text;
        }

        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }

        public virtual void Update(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            if (isSelected)
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
            else
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
        }

        /// <summary>
        /// Must be called between Begin and End of the screen manager's SpriteBatch.
        /// </summary>
        public virtual void Draw(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            Color color = (isSelected ? Color.Yellow : Color.White) * screen.TransitionAlpha;
            SpriteFont font = screen.ScreenManager.Font;
            Vector2 origin = new Vector2(0, font.LineSpacing / 2);

            screen.ScreenManager.SpriteBatch.DrawString(font, Text, Position + origin, color, 0,
                origin, 1 + selectionFade * 0.1f, SpriteEffects.None, 0);
        }

        public virtual int GetHeight(MenuScreen screen)
        {
            return screen.ScreenManager.Font.LineSpacing;
        }

        public virtual int GetWidth(MenuScreen screen)
        {
            return (int)screen.ScreenManager.Font.MeasureString(Text).X;
        }
    }
}
