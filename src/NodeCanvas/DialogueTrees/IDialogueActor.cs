using UnityEngine;

namespace NodeCanvas.DialogueTrees{

	///Interface used for anything that can be used as a dialogue Actor to play dialogues
	public interface IDialogueActor {
		/// <summary>
		/// name and transform match UnityEngine.Component members, so a MonoBehaviour already has
		/// them.
		/// </summary>
		string name {get;}
		Texture2D portrait {get;}
		Sprite portraitSprite {get;}
		Color dialogueColor {get;}
		Vector3 dialoguePosition {get;}
		Transform transform {get;}
		string speech {get; set;}
	}
}
