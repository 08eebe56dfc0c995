/*
 * Guild node-canvas action whose execute, update and stop hooks are all empty, so running it
 * changes no scene state.
 */
using Nordatro;

namespace GuildEngine
{
    [LegacyNodeCanvas.Category("Guild")]
    public class GuildInviteWaitingListAction : LegacyNodeCanvas.ActionTask
    {
        protected override void OnExecute()
        {
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
        }
    }
}
