/*
 * Contract for models that raise property-change notifications and offer a Reset operation.
 */
using System.ComponentModel;

namespace Helper
{
    public interface IModelBase : INotifyPropertyChanged
    {
        void Reset();
    }
}
