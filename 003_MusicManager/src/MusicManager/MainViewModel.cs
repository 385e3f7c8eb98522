/*
 * Exported under the "MainViewModel" key so MEFedMVVM can locate it for a view, and exposes the
 * items for the main menu.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Threading;
using Cinch;
using MEFedMVVM.ViewModelLocator;
using System.Windows.Controls;
using System.ComponentModel.Composition;

namespace MusicManager
{
    [ExportViewModel("MainViewModel")]
    public class MainViewModel : ViewModelBase
    {

        #region Constructor


        public MainViewModel()
        {

        }
        #endregion 

        #region Public Properties

        public ObservableCollection<MenuItem> MainMenuItems
        {
            get
            {
                // A new collection is built on every read, so changes made to a returned
                // collection are lost on the next read; each read yields one "Test" item.
                return new ObservableCollection<MenuItem>()
                {
                    new MenuItem() {Header = "Test"}
                };
            }
        }
      
        #endregion    
    }
}
