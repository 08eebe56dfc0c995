/*
 * Opens the soul (job) list for the slot chosen on the deck view. It gives the job sort the weapon
 * in the same slot, re-sorts the jobs, and shows the list with or without the remove tile. It then
 * sets the header and ends at once. Back clears the job slot.
 */
using Nordatro;
using Model;

namespace Formation.Task
{
    public class ActionJob : FormationActionTask
    {
        protected override string info
        {
            get
            {
                return "Job";
            }
        }

        protected override void OnExecute()
        {
            base.OnExecute();

            var formationData = FormationManager.Data;
            var formationFsm = FormationManager.State;

            var uDeck = formationData.GetSortUserDeck(formationFsm.DeckIndex);
            // JobPosition is 1-based; for example, position 2 reads user_weapons[1]. A deck must
            // exist at DeckIndex.
            var uWeapon = uDeck.user_weapons[formationFsm.JobPosition - 1];

            // The weapon is set before UpdateSortUserJob, so the job order is computed with it.
            FormationManager.Data.JobSort.SetWeapon(uWeapon.TryGetWeapon());
            FormationManager.Data.UpdateSortUserJob();

            var deckNumber = FormationManager.State.DeckIndex;
            var jobPosition = FormationManager.State.JobPosition;
            // Removal is offered everywhere except slot 1 of deck index 0; for example, deck 0
            // slot 2 gives true.
            var isRemove = !(deckNumber == 0 && jobPosition == 1);

            FormationManager.Front.JobList.SetActive(true);
            FormationManager.Front.JobList.Setup(isRemove);

            FormationManager.Front.Menu.SetPath("ソウル一覧");

            EndAction();
        }

        protected override void OnBack()
        {
            // Clears the job slot so none stays selected after leaving the list.
            FormationManager.State.JobPosition = 0;
        }

        protected override void OnUpdate() { }
    }
}
