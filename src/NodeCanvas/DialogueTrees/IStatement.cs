using UnityEngine;

namespace NodeCanvas.DialogueTrees{

	///Used in DialogueTree to collect a Statement
	public interface IStatement {
		/// <summary>
		/// All get-only, so a statement can't be changed through this interface.
		/// </summary>
		string text {get;}
		AudioClip audio {get;}
		string meta {get;}
	}
}
