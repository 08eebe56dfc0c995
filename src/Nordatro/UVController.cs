/*
 * Crops and pans a RawImage texture by writing its uvRect from a stored position and zoom.
 * Position components are fractions of the free UV range, and scale divides the visible size, so a
 * larger scale zooms in. Setters store values and recompute; Awake fills missing references and
 * applies the stored values once.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro
{
	public class UVController : MonoBehaviour
	{
		[SerializeField]RectTransform	_transform	= null;
		[SerializeField]RawImage		_image		= null;
		
		[SerializeField]Vector2	uiPosition	= Vector2.zero;
		[SerializeField]float   uiScale 	= 1f;
		
		public Vector2 Position => uiPosition;
		public float   Scale	=> uiScale;
		
		void Awake()
		{
			if(_transform == null){ _transform = GetComponent<RectTransform>(); }
			if(_image == null)	{ _image = GetComponent<RawImage>(); }
			Reposition();
		}
		
		public void Reposition()
		{
			FixUvRect(uiPosition, uiScale);
		}
		
		public void SetPosition(float x)
		{
			SetPosition(x, uiPosition.y);
		}
		
		public void SetPosition(float x, float y)
		{
			SetUvRect(new Vector3(x, y, uiScale));
		}
		
		public void SetScale(float scale)
		{
			SetUvRect(new Vector3(uiPosition.x, uiPosition.y, scale));
		}
		
		public void SetUvRect(Vector3 value)
		{
			uiPosition.x	= value.x;
			uiPosition.y	= value.y;
			uiScale			= value.z;
			
			FixUvRect(uiPosition, uiScale);
		}
		
		void FixUvRect(Vector2 position, float scale)
		{
			// Nothing is written until a texture is assigned; call Reposition afterwards.
			if(_transform == null || _image == null || _image.texture == null){ return; }
			
			// Example: a 400x300 rect over a 200x600 texture gives xSize 2 and ySize 0.5; with
			// scale 1 and position (0.5, 0.5), x is -0.5 and y is 0.25.
			float	xSize = _transform.rect.width  / _image.texture.width;
			float	ySize = _transform.rect.height / _image.texture.height;
			if(1 < ySize){
				// Example: rect height 1200 over texture height 600 gives ySize 2, bias 0.25, so
				// ySize becomes 0.5 and xSize is quartered.
				float bias = _image.texture.height / _transform.rect.height;
				bias /= ySize;
				xSize *= bias;
				ySize *= bias;
			}
			
			xSize /= scale;
			ySize /= scale;
			
			float	x	= (1f - xSize) * position.x;
			float	y	= (1f - ySize) * position.y;
			
			Rect uv  = _image.uvRect;
			uv.width  = xSize;
			uv.height = ySize;
			uv.x      = x;
			uv.y      = y;
			_image.uvRect = uv;
		}
	}
}
