/*
 * 編成デッキの表示
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro.UI
{
	/// <summary>
	/// Shows one deck: its mature value, a sprite for its sequence number, a frame chosen by
	/// deck_type, and one status slot per entry in statuses.
	/// </summary>
	public class PartySelect : MonoBehaviour
	{
		[SerializeField]GameObject	flameFast	= null;
		[SerializeField]GameObject	flameSecond	= null;
		[SerializeField]Image		numberLabel	= null;
		[SerializeField]Text		karmaText	= null;
		
		[Space(10f)]
		[SerializeField]PartnerFace[]		faces	= null;
		public PartnerFace[] Faces	{ get{ return faces; } }
		[SerializeField]PartnerStatus[]		statuses= null;
		public PartnerStatus[] Statuses	{ get{ return statuses; } }
		
		public Model.UserDeck	UserDeck	{get; private set;}
		
		[Space(10f)][SerializeField]DeckLongTap[]	weaponLongTaps	= null;
		[SerializeField]DeckLongTap[]	partnerLongTaps	= null;
		[Space(10f)][SerializeField]Sprite[]	deckSequences	= null;
		
		/// <summary>
		/// Fills each status slot from user_weapons by index; slots past the weapon count get null,
		/// which blanks them. deckSequences is indexed by sequence minus one, so sequence 1 uses
		/// the first sprite. Each long-tap target gets the weapon or the job at the same index plus
		/// the scroll view for dragging.
		/// </summary>
		public void Setup(Model.UserDeck userDeck, UIScrollView scrollview)
		{
			UserDeck = userDeck;
			karmaText.text = userDeck.mature.ToString();
			numberLabel.sprite = deckSequences[userDeck.sequence - 1];
			numberLabel.SetNativeSize();
			
			// deck_type 1 selects the first frame; any other value selects the second.
			bool isFirstFlame = userDeck.deck_type == 1;
			flameFast.SetActive(isFirstFlame);
			flameSecond.SetActive(!isFirstFlame);
			
			for(int i = 0; i < statuses.Length; i++)
			{
				if(i < userDeck.user_weapons.Length)
				{
					statuses[i].Setup(userDeck.user_weapons[i], isFirstFlame);
					weaponLongTaps[i].GetComponent<DeckLongTap>().Weapon= userDeck.user_weapons[i];
					partnerLongTaps[i].GetComponent<DeckLongTap>().Job	= userDeck.user_jobs[i];
					weaponLongTaps[i].GetComponent<UIDragScrollView>().scrollView = scrollview;
					partnerLongTaps[i].GetComponent<UIDragScrollView>().scrollView = scrollview;
				}
				else
				{
					statuses[i].Setup(null, isFirstFlame);
				}
			}
		}
		
		/// <summary>
		/// Releases only the face textures; status slots keep their contents.
		/// </summary>
		public void Clear()
		{
			foreach(var face in faces)	{ face.Clear(); }
		}
	}
}
