using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Farmageddon
{
    /// <summary>
    /// A full-screen picture ("textures/" + name) shown while a level waits to start. It stays
    /// drawn under the waiting gameplay screen, and for its first duration updates it keeps that
    /// screen paused and itself open, so a button still held from the menu does not skip it.
    /// </summary>
    class GameSplash : GameScreen
    {
        string mTexture;
        Texture2D mGraphic;
        int mDuration;
        int counter;
        GameplayScreen mGameplay;

        public GameSplash(string texture, int duration, GameplayScreen gameplay)
        {
            mTexture = texture;
            mDuration = duration;
            mGameplay = gameplay;
            TransitionOffTime = System.TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            mGraphic = ScreenManager.Game.Content.Load<Texture2D>("textures/" + mTexture);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            if (counter++ < mDuration)
            {
                mGameplay.pause = true;
                IsExiting = false;
            }
            base.Update(gameTime, otherScreenHasFocus, false);
        }

        public override void Draw(GameTime gameTime)
        {
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            ScreenManager.SpriteBatch.Begin();
            ScreenManager.SpriteBatch.Draw(mGraphic, new Rectangle(0, 0, viewport.Width, viewport.Height), Color.White * TransitionAlpha);
            ScreenManager.SpriteBatch.End();
        }
    }
}
