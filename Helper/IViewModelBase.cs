/*
 * Contract for view models: change notification, a settable Title and a Reset operation.
 */
using System.ComponentModel;

namespace Helper
{
    public interface IViewModelBase : INotifyPropertyChanged
    {
        string Title { get; set; }

        void Reset();
    }
}
