/*
 * A view model titled CLASSES & SUBJECTS: its constructor runs ViewModelBase's two setup steps,
 * only the first of which does anything, and Reset does nothing.
 */
using Helper;

namespace Dalsalio.ViewModels
{
    public class ClassSubjectSetupVM : ViewModelBase
    {
        public ClassSubjectSetupVM()
        {
            InitVars();
            CreateCommands();
        }

        protected override void InitVars()
        {
            Title = "CLASSES & SUBJECTS";
        }

        protected override void CreateCommands()
        {
        }

        public override void Reset()
        {
        }
    }
}
