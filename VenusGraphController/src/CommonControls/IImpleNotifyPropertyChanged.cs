/*
 * Property-change interface that redeclares PropertyChanged and also exposes the handler delegate
 * itself.
 */
using System.ComponentModel;

namespace VenusGraphController.UserControllers.CommonControls
{
    public interface IImpleNotifyPropertyChanged : INotifyPropertyChanged
    {
        new event PropertyChangedEventHandler PropertyChanged;
        PropertyChangedEventHandler PropertyChangedEventHandler { get; }
    }
}
