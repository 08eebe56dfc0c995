/*
 * Fills one login bonus entry: Setup takes a texture by name from the login bonus UI's parts and
 * shows the amount as text. MakePixelPerfect runs after the texture is assigned, so the size
 * matches the new texture.
 */
using UnityEngine;
using Nordatro;

namespace ViralCampaignEngine{
	public class Bonus : MonoBehaviour {
		
		[SerializeField]private UITexture nameSprite;
		[SerializeField]private UILabel value;
		//-----------------------------------------------------
		
		
		public void Setup(string name, int value)
		{
			nameSprite.mainTexture = (Texture)SingletonMonoBehaviour<ViralCampaignMaker>.Instance.LoginBonusUI.GetParts (name);
			this.value.text = value.ToString();
			nameSprite.MakePixelPerfect ();
		}
	}
}
