/*
 * Loads the saved school details into an editable SchoolModel and writes them back on request. The
 * constructor runs InitVars, then CreateCommands. InitVars takes the stored
 * Settings.Default.School, or a new model when none is stored. SaveCommand copies School back into
 * the same settings entry and saves the settings. Reset does nothing.
 */
using Helper.Properties;
using System.Windows.Input;
using System.Xml.Serialization;
using Dalsalio;
using Helper;
using Helper.Models;

namespace Dalsalio.ViewModels
{
    public class SchoolSetupVM : ViewModelBase
    {
        private SchoolModel school;


        public SchoolSetupVM()
        {
            InitVars();
            CreateCommands();
        }

        protected override void InitVars()
        {
            Title = "SCHOOL SETUP";

            // The null check means the view always has a model to bind to, even before any school
            // has been saved.
            School = Settings.Default.School ?? new SchoolModel();
        }

        protected override void CreateCommands()
        {
            SaveCommand = new RelayCommand((o) =>
            {
                // School is only ever assigned in InitVars, so the instance edited through the
                // view is the one stored here.
                Settings.Default.School = School;
                Settings.Default.Save();
            },
            (o) =>
            {
                // Saving is always allowed, and nothing is checked before the write.
                return true;
            }
            );
        }


        #region Properties

        /// <summary>
        /// Gets the school
        /// </summary>
        public SchoolModel School
        {
            get { return school; }
            private set
            {
                // A notification is raised only when a different instance is assigned, so
                // reassigning the same model does nothing.
                if (school != value)
                {
                    school = value;
                    NotifyPropertyChanged("School");
                }
            }
        }

        /// <summary>
        /// Save command
        /// </summary>
        public ICommand SaveCommand { get; private set; }

        #endregion


        public override void Reset()
        {
        }
    }
}
