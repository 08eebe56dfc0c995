using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The texture that Asset.WeaponLoader and Asset.JobLoader share among their callers. The loader
/// fills one of the slots and calls LoadFinish; when the last holder releases it, the slots are
/// dropped and it is empty again, so the next Retain loads it anew.
/// </summary>
public class MakenTexture : IMakenTexture
{
	private int counter = 0;
	private Sprite _sprite;
	private List<SmoothMoves.TextureAtlas> atlases = new List<SmoothMoves.TextureAtlas>();

	public Texture2D thumbnail;
	public Texture2D stand;
	public Texture2D battle;
	public Texture2D circle;

	public bool complete { get; private set; }

	/// <summary>
	/// Nothing loaded yet; stays true while a load runs, until LoadFinish.
	/// </summary>
	public bool empty
	{
		get { return !complete; }
	}

	public Texture2D texture
	{
		get { return stand ?? battle ?? thumbnail ?? circle; }
	}

	/// <summary>
	/// A sprite over the whole texture, made on first use; null while there is no texture.
	/// </summary>
	public Sprite sprite
	{
		get
		{
			var tex = texture;
			if (_sprite == null && tex != null)
			{
				_sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
			}
			return _sprite;
		}
	}

	public void AddSMAtlas(IEnumerable<SmoothMoves.TextureAtlas> list)
	{
		atlases.AddRange(list);
	}

	public void LoadFinish()
	{
		complete = true;
	}

	public void Retain()
	{
		counter++;
	}

	public void Release()
	{
		counter--;
		if (counter <= 0)
		{
			counter = 0;
			thumbnail = stand = battle = circle = null;
			_sprite = null;
			atlases.Clear();
			complete = false;
		}
	}
}
