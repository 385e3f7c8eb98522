/*
 * WPF user control for the status bar that implements Cinch's IWorkSpaceAware, so its host can
 * hand it workspace data through WorkSpaceContextualData.
 */
using System.Windows;
using System.Windows.Controls;
using Cinch;

namespace MusicManager.Views
{
    /// <summary>
    /// Interaction logic for StatusBarView.xaml
    /// </summary>
   
    public partial class StatusBarView : UserControl, IWorkSpaceAware
    {
        public StatusBarView()
        {
            InitializeComponent();
        }

        #region IWorkSpaceAware Members

        public WorkspaceData WorkSpaceContextualData { get; set; }

        #endregion
    }
}
