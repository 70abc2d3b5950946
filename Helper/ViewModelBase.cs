using System.ComponentModel;

namespace Helper
{
    /// <summary>
    /// Base of the view models: a Title that views bind to, and the steps each view model fills in.
    /// </summary>
    public abstract class ViewModelBase : IViewModelBase
    {
        private string title;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Title
        {
            get { return title; }
            set
            {
                if (title != value)
                {
                    title = value;
                    NotifyPropertyChanged("Title");
                }
            }
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected abstract void InitVars();

        protected abstract void CreateCommands();

        public abstract void Reset();
    }
}
