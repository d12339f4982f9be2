/*
 * Shows a modal message over the current screens and reports acceptance through an event. As a
 * popup it lets the screens beneath keep drawing, and its own Draw dims them and draws a box sized
 * to the text. Input is read only from ControllingPlayer, or from any player when that is null.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Farmageddon
{
    /// <summary>
    /// A popup that darkens the screens under it and shows a message in a box. Select raises
    /// Accepted; select and cancel both close it.
    /// </summary>
    class MessageBoxScreen : GameScreen
    {
        protected string message;

        public event EventHandler<PlayerIndexEventArgs> Accepted;

        public MessageBoxScreen(string message, bool includeUsageText = true)
        {
            // Appended only when includeUsageText is true, adding two lines to the box.
            const string usageText = "\nA button, Space, Enter = ok" +
                                     "\nB button, Esc = cancel";

            this.message = includeUsageText ? message + usageText : message;

            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // Accepted is raised before the box starts closing; cancel raises nothing.
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));
                ExitScreen();
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                ExitScreen();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.SmallFont;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            // Two thirds of TransitionAlpha, so the dimming fades with the box and never reaches
            // full black.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            // The message is centred, with a 32 by 16 pixel border of box around it.
            Vector2 textSize = font.MeasureString(message);
            Vector2 textPosition = (new Vector2(viewport.Width, viewport.Height) - textSize) / 2;
            Rectangle box = new Rectangle((int)textPosition.X - 32, (int)textPosition.Y - 16,
                                          (int)textSize.X + 64, (int)textSize.Y + 32);
            // Loaded each Draw; the content manager returns its cached copy after the first load.
            Texture2D blank = ScreenManager.Game.Content.Load<Texture2D>("textures/UI/blank");

            spriteBatch.Begin();
            spriteBatch.Draw(blank, box, new Color(40, 40, 80) * TransitionAlpha);
            spriteBatch.DrawString(font, message, textPosition, Color.White * TransitionAlpha);
            spriteBatch.End();
        }
    }
}
