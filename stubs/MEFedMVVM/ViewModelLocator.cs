// Stand-in for MEFedMVVM (not served by any registry): only what MusicManager calls.
using System.Windows;

namespace MEFedMVVM.ViewModelLocator
{
    /// <summary>
    /// ViewModel, set on a view, makes the view model exported under that name its DataContext.
    /// </summary>
    public static class ViewModelLocator
    {
        public static readonly DependencyProperty ViewModelProperty =
            DependencyProperty.RegisterAttached("ViewModel", typeof(string), typeof(ViewModelLocator),
                new PropertyMetadata(null, OnViewModelChanged));

        public static string GetViewModel(DependencyObject view)
        {
            return (string)view.GetValue(ViewModelProperty);
        }

        public static void SetViewModel(DependencyObject view, string name)
        {
            view.SetValue(ViewModelProperty, name);
        }

        private static void OnViewModelChanged(DependencyObject view, DependencyPropertyChangedEventArgs e)
        {
            var element = view as FrameworkElement;
            if (element != null && e.NewValue != null)
                element.DataContext = LocatorBootstrapper.EnsureLocatorBootstrapper().GetExportedValue<object>((string)e.NewValue);
        }
    }
}
