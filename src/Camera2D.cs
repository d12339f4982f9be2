/*
 * Holds a 2D camera's position, zoom and rotation and builds a view matrix from them. With
 * TweenZoom or TweenPan set, Zoom and Pos read and write separate target values instead. Each
 * Update call then moves the live values a hundredth of the remaining gap toward those targets, so
 * Update must run every frame for the easing to happen.
 */
namespace Farmageddon
{
	
	using Farmageddon;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Audio;
	using Microsoft.Xna.Framework.Content;
	using Microsoft.Xna.Framework.GamerServices;
	using Microsoft.Xna.Framework.Graphics;
	using Microsoft.Xna.Framework.Input;
	
	public class Camera2D
	{
		public bool TweenZoom = false;
		public bool TweenPan = false;
		
		protected float _zoom; // Camera Zoom
		public Matrix _transform; // Matrix Transform
		public Vector2 _pos; // Camera Position
		protected float _rotation; // Camera Rotation
		
		protected float _Tzoom;
		public Vector2 _Tpos;		
		
		
		public Camera2D()
		{
			_zoom = 1.0f;
			_rotation = 0.0f;
			_pos = Vector2.Zero;
		}
		
		// Sets and gets zoom

		public float Zoom
		{
			get 
			{ 
				if (TweenZoom)
					return _Tzoom;
				else
					return _zoom;
			}
			set 
			{ 
				// Both branches clamp to the range 0.0001 to 1, so the camera never magnifies past
				// 1 or reaches zero scale.
				if (TweenZoom)
				{
					_Tzoom = value;
					if (_Tzoom < 0.0001f) 
					{
						_Tzoom = 0.0001f;
					} 
					if (_Tzoom > 1f)
					{
						_Tzoom = 1f;
					}
				}
				else
				{
					_zoom = value;
					if (_zoom < 0.0001f) 
					{
						_zoom = 0.0001f;
					} 
					if (_zoom > 1f)
					{
						_zoom = 1f;
					}
				}
			}
		}

		public float Rotation
		{
			get {return _rotation;}
			set {_rotation = value;}
		}
		
		/// <summary>
		/// Move always shifts the live _pos, even under TweenPan, and Update then eases it back
		/// toward _Tpos.
		/// </summary>
		public void Move(Vector2 amount)
		{
			_pos += amount;
		}
		public Vector2 Pos
		{
			get {
				if (TweenPan)
					return _Tpos;
				else
					return _pos;
			}
			set {
				if (TweenPan)
				{
					_Tpos = value;
				}
				else
					_pos = value;
			}
		}
		
		
		public Matrix get_transformation(GraphicsDevice graphicsDevice)
		{
			// Moves Pos to the origin, rotates and scales around it, then shifts it to the
			// viewport centre. Both read the eased values, _pos and _zoom.
			_transform =
				Matrix.CreateTranslation(new Vector3(-_pos.X, -_pos.Y, 0)) *
					Matrix.CreateRotationZ(Rotation) *
					Matrix.CreateScale(new Vector3(_zoom, _zoom, 1)) *
					Matrix.CreateTranslation(new Vector3(graphicsDevice.Viewport.Width * 0.5f, graphicsDevice.Viewport.Height * 0.5f, 0));
			
			return _transform;
		}
		
		public void Update()
		{
			if (TweenZoom)
			{
				// For example, _zoom 0.5 with _Tzoom 1 gives 0.505 after one call; the gap shrinks
				// by 1% per call and never fully closes.
				_zoom += (_Tzoom - _zoom) / 100;
			}
			if (TweenPan)
			{
				_pos += (_Tpos - _pos) / 100;
			}
		}
	}
}
