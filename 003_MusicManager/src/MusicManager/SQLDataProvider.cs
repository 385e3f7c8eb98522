/*
 * Exports a MEF service that supplies pages of SongViewModel objects for data virtualization from
 * the imported Database context. It registers with the Cinch mediator on construction, so the
 * Application_Exit message closes and disposes the database connection. Count and FetchRange each
 * run a count query on every call, and OnCountChanged raises PropertyChanged for Count so bound
 * views read it again.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using MEFedMVVM.ViewModelLocator;
using MusicManager.ViewModels;
using DataVirtualization;
using System.Collections.Generic;
using Cinch;
using System.ComponentModel.Composition;
using System.ComponentModel;

namespace MusicManager
{
    [ExportService(ServiceType.Both, typeof(IDataProvider))]
    public class SQLDataProvider : IDataProvider, IItemsProvider<SongViewModel>, INotifyPropertyChanged, IPartImportsSatisfiedNotification
    {
        public SQLDataProvider()
        {
            Mediator.Instance.Register(this);
        }
        public void OnImportsSatisfied()
        {
        }
        [Import]
        public MusicDBDataContext Database
        {
            get;
            set;
        }

        [MediatorMessageSink("Application_Exit")]
        public void MediatorReceiver(string message)
        {
            Database.Connection.Close();
            Database.Connection.Dispose();
        }

        public int Count
        {
            get
            {
                return (from song in Database.Songs select song).Count();
            }
        }

        public IList<SongViewModel> FetchRange(int startIndex, int pageCount, out int overallCount)
        {
            // retrieves the total number of rows
            overallCount = (from song in Database.Songs select song).Count();

            // Each song returned for this range is wrapped in a new SongViewModel, and ToList runs
            // the query before returning.
            return (from song in Database.GetSongs(startIndex, startIndex + pageCount, "Title DESC")
                    select new SongViewModel(song)).ToList();
        }

        public void OnCountChanged()
        {
            FirePropertyChanged("Count");
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void FirePropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
    }
}
