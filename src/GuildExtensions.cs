/*
 * Reads a guild's join_type, where 1 is automatic and 2 is manual. Any other value matches neither
 * method.
 */
using Model;
using Nordatro;

public static class GuildExtensions
{
    public static bool IsAutoJoin(this Model.Guild guild)
    {
        return guild.join_type == 1;
    }

    public static bool IsManualJoin(this Model.Guild guild)
    {
        return guild.join_type == 2;
    }
}
