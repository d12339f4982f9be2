namespace Farmageddon
{
	
	using System;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Audio;
	using Microsoft.Xna.Framework.Content;
	using Microsoft.Xna.Framework.GamerServices;
	using Microsoft.Xna.Framework.Graphics;
	using Microsoft.Xna.Framework.Input;
	
	/// <summary>
	/// 
	///  The background screen sits behind all the other menu screens.
	///  It draws a background image that remains fixed in place regardless
	///  of whatever transitions the screens on top of it may be doing.
	/// 
	/// </summary>
	internal class BackgroundScreen : GameScreen
	{
		#region Fields
		
		ContentManager content;

		protected Texture2D backgroundTexture;

		string texture;
		
		#endregion
		
		#region Initialization

		/// <summary>
		/// Constructor.
		/// </summary>
		public BackgroundScreen(string tex = null)
		{
			// When no name is given, texture stays null and LoadContent falls back to farm_bg2.
			if (tex != null)
				texture = tex;

		    TransitionOnTime = TimeSpan.FromSeconds(0.5);
			TransitionOffTime = TimeSpan.FromSeconds(0.5);
		}

		/// <summary>
		/// Load graphics content for the screen.
		/// </summary>
		public override void LoadContent()
		{
			// This screen has its own ContentManager, so UnloadContent frees only this screen's
			// assets. It is created once and reused if the screen loads again.
			if (content == null)
				content = new ContentManager(ScreenManager.Game.Services, "Content");

			if (texture == null)
				backgroundTexture = content.Load<Texture2D>("textures/UI/farm_bg2");
			else
				backgroundTexture = content.Load<Texture2D>("textures/UI/" + texture);
		}


		/// <summary>
		/// Unload graphics content for the screen.
		/// </summary>
		public override void UnloadContent()
		{
			// Assumes LoadContent has already run, since content is null before that.
			content.Unload();
		}

		#endregion
		
		#region Update and Draw

		/// <summary>
		/// Updates the background screen. Unlike most screens, this should not
		/// transition off even if it has been covered by another screen: it is
		/// supposed to be covered, after all! This overload forces the
		/// coveredByOtherScreen parameter to false in order to stop the base
		/// Update method wanting to transition off.
		/// </summary>
		public override void Update(GameTime gameTime, bool otherScreenHasFocus,
						   bool coveredByOtherScreen)
		{
			base.Update(gameTime, otherScreenHasFocus, false);
		}


		/// <summary>
		/// Draws the background screen.
		/// </summary>
		public override void Draw(GameTime gameTime)
		{
			SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
			Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
			// The texture is stretched to the whole viewport whatever its aspect ratio.
			Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

			spriteBatch.Begin();

			// The same value on all three channels, with full alpha, darkens the image instead of
			// making it see-through.
			spriteBatch.Draw(backgroundTexture, fullscreen, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));

			spriteBatch.End();
		}
		#endregion
	}
}
