/*
 * Classifies an EventTop by an exact, case-sensitive comparison of frame_type with four fixed
 * values. For any other value, every method returns false.
 */
using Model;

public static class EventTopExtensions
{
    public static bool IsRuleFlame(this EventTop data) { return data.frame_type == "Rule"; }
    public static bool IsRewardFlame(this EventTop data) { return data.frame_type == "Reward"; }
    public static bool IsRewardComplatedFlame(this EventTop data) { return data.frame_type == "RewardCompleted"; }
    public static bool IsScoreFlame(this EventTop data) { return data.frame_type == "Score"; }
}
