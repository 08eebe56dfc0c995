/*
 * One page of the member carousel, showing a member's job texture in a uGUI RawImage. LoadImage
 * only stores an iterator; Update advances it one step per frame, and UnloadImage and OnDestroy
 * pass the last loaded texture to AssetLoad.Unloader.
 */
using UnityEngine;
using System.Collections;
using Model;
using AssetLoad;

namespace GuildEngine
{
	public class GuildMemberScrollParts : MonoBehaviour
	{
		public int TextureId { get { return this._textureId; } }
		private int _textureId;

		[SerializeField]
		private UnityEngine.UI.RawImage jobTexture;
		[SerializeField]
		private Texture2D _texture;

		private User _user;
		public User User { get { return this._user; } }

		public void Setup(User user)
		{
			this._user = user;
			this._textureId = this._user.job_texture_id;
		}

		IEnumerator load;
		public void LoadImage()
		{
			load = LoadJobTexture(_textureId);
		}

		void Update()
		{
			// The iterator is stepped by hand rather than through StartCoroutine, so yielded
			// values are ignored and each MoveNext takes one frame; it is dropped once finished.
			if(load!=null) if (!load.MoveNext()) load = null;
		}

		public void UnloadImage()
		{
			AssetLoad.Unloader.Texture(_texture);
		}

		public void Active(bool value)
		{
			this.jobTexture.enabled = value;
		}

		IEnumerator LoadJobTexture(int textureId)
		{
			PartnerParts asset = new PartnerParts(textureId);
			IEnumerator load = asset.LoadBundle();
			// The bundle loader is stepped the same way, one step per frame, before the "stand_ll"
			// texture is read from it.
			while (load.MoveNext()) 
			{
				yield return null;
			}
			
			Texture2D tex = asset.LoadTexture("stand_ll");
			_texture = tex;
			this.jobTexture.texture = tex;
			this.jobTexture.SetNativeSize();
		}

		void OnDestroy()
		{
			UnloadImage();
		}
	}
}
