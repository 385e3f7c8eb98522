using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cinch;
using MEFedMVVM.ViewModelLocator;

namespace MusicManager.Views
{
    /// <summary>
    /// Interaction logic for SongsView.xaml
    /// </summary>
    [ViewnameToViewLookupKeyMetadata("SongsView", typeof(SongsView))]
    public partial class SongsView : UserControl
    {
        /// <summary>
        /// The metadata attribute registers this view under the key "SongsView" for lookup by name.
        /// </summary>
        public SongsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands the drop to the view model's DropCommand.
        /// </summary>
        private void ListView_Drop(object sender, DragEventArgs e)
        {
            var viewModel = (SongsViewModel)DataContext;
            viewModel.DropCommand.Execute(new EventToCommandArgs(sender, viewModel.DropCommand, null, e));
        }

        /// <summary>
        /// Delete removes the selected song through the view model's RemoveCommand.
        /// </summary>
        private void ListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Delete || listView.SelectedItem == null)
                return;
            var viewModel = (SongsViewModel)DataContext;
            viewModel.RemoveCommand.Execute(new EventToCommandArgs(sender, viewModel.RemoveCommand, listView.SelectedItem, e));
        }
    }        
}
