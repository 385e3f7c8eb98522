/*
 * Holds the status bar's text and progress values for binding, exported both as the ISupportStatus
 * service and as the StatusbarViewModel view model, so other parts can report status through the
 * interface. Each setter raises a change notification so the bound view updates.
 */
using MusicManager.Interfaces;
using MEFedMVVM.ViewModelLocator;
using System.ComponentModel.Composition;

namespace MusicManager.ViewModels
{
    [Export(typeof(ISupportStatus))]
    [ExportViewModel("StatusbarViewModel")]
    public class StatusbarViewModel : Cinch.ViewModelBase, ISupportStatus
    {
        string _statusText;
        public string StatusText
        {
            get
            {
                return _statusText;
            }
            set
            {
                // Notifies on every assignment, even when the text is unchanged, so repeated
                // messages still refresh the view.
                _statusText = value;
                this.NotifyPropertyChanged("StatusText");
            }
        }

        private double _MaximumProgress;
        public double MaximumProgress
        {
            get
            {
                return _MaximumProgress;
            }
            set
            {
                // Sets the upper bound that CurrentProgress is shown against; no clamping is done
                // here.
                _MaximumProgress = value;
                this.NotifyPropertyChanged("MaximumProgress");
            }
        }

        private double _CurrentProgress;
        public double CurrentProgress
        {
            get
            {
                return _CurrentProgress;

            }
            set
            {
                _CurrentProgress = value;
                this.NotifyPropertyChanged("CurrentProgress");
            }
        }
    }
}
