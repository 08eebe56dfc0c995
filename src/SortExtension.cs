/*
 * Extension helpers that step cyclic sort settings to their next value and map a job view to its
 * label key.
 */
using Nordatro.Sort;

public static class SortExtension
{
	public static MateriaCondition Next(this MateriaCondition condition)
	{
		switch (condition)
		{
		case MateriaCondition.All: condition = MateriaCondition.Yes; break;
		case MateriaCondition.Yes: condition = MateriaCondition.No; break;
		case MateriaCondition.No: condition = MateriaCondition.All; break;
		// Any unlisted condition falls back to All, which restarts the cycle.
		default: condition = MateriaCondition.All; break;
		}
		return condition;
	}

	/// <summary>
	/// Steps to the next enum value; stepping from the value just before Last yields None instead
	/// of Last, so Last itself is never returned.
	/// </summary>
	public static JobView Next(this JobView view)
	{
		view++;
		if (view == JobView.Last)
			view = JobView.None;
		return view;
	}

	public static Switch Next(this Switch value)
	{
		switch (value)
		{
		case Switch.None: value = Switch.On; break;
		case Switch.On: value = Switch.Off; break;
		case Switch.Off: value = Switch.None; break;
		// Any unlisted value resets to None.
		default: value = Switch.None; break;
		}
		return value;
	}

	/// <summary>
	/// Returns a label key per view; None and any view without a case fall through to the party
	/// key.
	/// </summary>
	public static string Label(this JobView view)
	{
		switch (view)
		{
		case JobView.Level: return "btnlabel_soul_display_level";
		case JobView.Class: return "btnlabel_soul_display_class";
		case JobView.Element: return "btnlabel_soul_display_element";
		case JobView.Type1: return "btnlabel_soul_display_weapontype1";
		case JobView.Type2: return "btnlabel_soul_display_weapontype2";
		case JobView.Skill: return "btnlabel_soul_display_skill";
		case JobView.Name: return "btnlabel_soul_display_name";
		}
		return "btnlabel_soul_display_party";
	}
}
