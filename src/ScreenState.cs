namespace Farmageddon
{
	using System;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;
	using Microsoft.Xna.Framework.Input;
	using Microsoft.Xna.Framework.Content;
	using Microsoft.Xna.Framework.Storage;
	using Microsoft.Xna.Framework.GamerServices;
	
	#region ScreenState Flags

	/// <summary>
	/// All the states that a screen can have
	/// </summary>
	public enum ScreenState
	{
		/// <summary>
		/// TransitionOn and TransitionOff are the in-between states around Active and Hidden.
		/// </summary>
		TransitionOn,
		Active,
		TransitionOff,
		Hidden
	}
	#endregion
}
