/*
 * Identifies each adventure-engine error message by a zero-based value, from Import = 0 to
 * EndSceneGallery = 16. Inserting a member renumbers every member after it.
 */
namespace Utage
{
	/// <summary>
	/// アドベンチャーゲームのエラー文
	/// </summary>
	public enum AdvErrorMsg
	{
		Import,
		NotLinkedScenarioLabel,
		RedefinitionScenarioLabel,
		NotFoundScnarioLabel,
		NotSettingSheet,
		UnknownTag,
		SoundType,
		BgLayerIsNotDefined,
		ReadLayerSaveData,
		ElseIf,
		Else,
		EndIf,
		CommnadParseNull,
		NotScenarioLabel,
		NotFoundTweenGameObject,
		UpdateSceneLabel,
		EndSceneGallery,
	};
}
