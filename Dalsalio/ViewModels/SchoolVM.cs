/*
 * Holds the school section's menu: a fixed list of two page view models, class and subject setup
 * followed by school setup, built once during construction. MenuItems exposes the list for the
 * view to show; CreateCommands and Reset do nothing.
 */
using System.Collections.ObjectModel;

using Helper;
using Dalsalio.ViewModels;

namespace Dalsalio.ViewModels
{
    public class SchoolVM : ViewModelBase
    {

        private ObservableCollection<ViewModelBase> menuItems;

        public SchoolVM()
        {
            InitVars();
            CreateCommands();
        }

        protected override void CreateCommands()
        {
        }

        protected override void InitVars()
        {
            Title = "SCHOOL";

            menuItems = new ObservableCollection<ViewModelBase>();

            menuItems.Add(new ClassSubjectSetupVM());
            menuItems.Add(new SchoolSetupVM());
        }

        public ObservableCollection<ViewModelBase> MenuItems
        {
            get
            {
                return menuItems;
            }
        }

        public override void Reset()
        {
        }
    }
}
