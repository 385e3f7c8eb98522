using System.Windows;
using System.Windows.Controls;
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
    }        
}
