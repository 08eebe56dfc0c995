/*
 * Builds a multi-line log text from a finish-battle request, one "name : value" line per field in
 * a fixed order, with each of the four array fields joined by commas; every label begins with a
 * line break, so the text starts with an empty line.
 */
using System;
using Model;

public static class FinishBattleRequestExtensions
{
	public static string ToLog(this ApiCall.FinishBattleRequest req)
	{
		var logSb = new System.Text.StringBuilder();
		logSb.Append("\n result : ");
		logSb.Append(req.result);
		logSb.Append("\n clear_time : ");
		logSb.Append(req.clear_time);
		logSb.Append("\n blaze_drive_finish : ");
		logSb.Append(req.blaze_drive_finish);
		logSb.Append("\n no_knock_down : ");
		logSb.Append(req.no_knock_down);
		logSb.Append("\n no_guard : ");
		logSb.Append(req.no_guard);
		logSb.Append("\n all_guard : ");
		logSb.Append(req.all_guard);
		logSb.Append("\n break_finish : ");
		logSb.Append(req.break_finish);
		logSb.Append("\n weapon_hps : ");
		// Array.ConvertAll throws ArgumentNullException when given a null array, so all four
		// arrays must be set; an empty array leaves its label with nothing after it.
		logSb.Append(string.Join(",", Array.ConvertAll(req.weapon_hps, v => v.ToString())));
		logSb.Append("\n weapon_lps : ");
		logSb.Append(string.Join(",", Array.ConvertAll(req.weapon_lps, v => v.ToString())));
		logSb.Append("\n given_damages : ");
		logSb.Append(string.Join(",", Array.ConvertAll(req.given_damages, v => v.ToString())));
		logSb.Append("\n quest_wave_enemy_ids : ");
		logSb.Append(string.Join(",", Array.ConvertAll(req.quest_wave_enemy_ids, v => v.ToString())));
		return logSb.ToString();
	}
}
