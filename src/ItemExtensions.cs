/*
 * Classifies a Model.Item by testing its type string for exact, ordinal equality with one fixed
 * value per method. The item is dereferenced without a null check, so a null item throws
 * NullReferenceException, while a null type makes every test false. An item can match at most one
 * of the six "Item::" checks, because their values all differ.
 */
using Model;
using Nordatro;

public static class ItemExtensions
{
	#region -------- type --------

	/// <summary>進化鉱石か</summary>
	public static bool IsEvolve(this Model.Item item)
	{
		return item.type == "Item::Evolve";
	}

	/// <summary>リミットブレイク材料か</summary>
	public static bool IsLimitBreak(this Model.Item item)
	{
		return item.type == "Item::LimitBreak";
	}

	/// <summary>スキルレベル上昇用アイテムか</summary>
	public static bool IsArtsLevelUp(this Model.Item item)
	{
		return item.type == "Item::ArtsLevelUp";
	}

	/// <summary>レベル上昇用アイテムか</summary>
	public static bool IsLevelUp(this Model.Item item)
	{
		return item.type == "Item::LevelUp";
	}

	/// <summary>覚醒術書の材料か</summary>
	public static bool IsPlate(this Model.Item item)
	{
		return item.type == "Item::Plate";
	}

	/// <summary>覚醒鉱石か</summary>
	public static bool IsBlueprint(this Model.Item item)
	{
		return item.type == "Item::Blueprint";
	}

	/// <summary>ドラッグか</summary>
	public static bool IsDrag(this Model.Item item)
	{
		return item.type == string.Empty;
	}

	/// <summary>材料か</summary>
	public static bool IsStuff(this Model.Item item)
	{
		return item.type == string.Empty;
	}

	/// <summary>チケットか</summary>
	public static bool IsTicket(this Model.Item item)
	{
		return item.type == string.Empty;
	}
		
	#endregion
}
