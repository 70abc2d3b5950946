using System.ComponentModel;

namespace Helper
{
    /// <summary>
    /// Base of the models: raises PropertyChanged for the setters that call NotifyPropertyChanged.
    /// </summary>
    public abstract class ModelBase : IModelBase
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public abstract void Reset();
    }
}
