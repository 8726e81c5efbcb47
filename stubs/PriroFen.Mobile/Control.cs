// Replacement of the maker's control library (PriroFen.Mobile.Control): the list picker that MainPage.xaml places.
using System.Collections;
using System.Windows;

namespace PriroFen.Mobile.Control
{
    public class CubeListPicker : FrameworkElement
    {
        public object Header { get; set; }
        public string DisplayMemberPath { get; set; }
        public IEnumerable ItemsSource { get; set; }
        public object SelectedItem { get; set; }
    }
}
