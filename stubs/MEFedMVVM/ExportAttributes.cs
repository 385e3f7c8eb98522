// Stand-in for MEFedMVVM (not served by any registry): only what MusicManager calls.
using System;
using System.ComponentModel.Composition;

namespace MEFedMVVM.ViewModelLocator
{
    /// <summary>
    /// When a service is to be used: at run time, at design time or both.
    /// </summary>
    public enum ServiceType
    {
        Both,
        Runtime,
        DesignTime
    }

    /// <summary>
    /// Exports a view model under a name, for views to find through ViewModelLocator.ViewModel.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ExportViewModelAttribute : ExportAttribute
    {
        public ExportViewModelAttribute(string name)
            : base(name, typeof(object))
        {
        }
    }

    /// <summary>
    /// Exports a service under its contract type; ServiceType is kept as export metadata.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ExportServiceAttribute : ExportAttribute
    {
        public ExportServiceAttribute(ServiceType serviceType, Type contractType)
            : base(contractType)
        {
            ServiceType = serviceType;
        }

        public ServiceType ServiceType { get; private set; }
    }
}
