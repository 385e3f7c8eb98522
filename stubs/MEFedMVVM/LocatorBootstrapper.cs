// Stand-in for MEFedMVVM (not served by any registry): only what MusicManager calls.
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Linq;
using System.Reflection;

namespace MEFedMVVM.ViewModelLocator
{
    /// <summary>
    /// Supplies the catalog and export providers that the locator's container is built from.
    /// </summary>
    public interface IComposer
    {
        ComposablePartCatalog InitializeContainer();
        IEnumerable<ExportProvider> GetCustomExportProviders();
    }

    public static class LocatorBootstrapper
    {
        private static readonly object sync = new object();
        private static IComposer composer;
        private static CompositionContainer container;

        public static void ApplyComposer(IComposer newComposer)
        {
            lock (sync)
                composer = newComposer;
        }

        /// <summary>
        /// Builds the one container on first call, from the applied composer, or from the entry
        /// assembly when none was applied yet, and returns it.
        /// </summary>
        public static CompositionContainer EnsureLocatorBootstrapper()
        {
            lock (sync)
            {
                if (container == null)
                {
                    if (composer != null)
                        container = new CompositionContainer(composer.InitializeContainer(), true, composer.GetCustomExportProviders().ToArray());
                    else
                        container = new CompositionContainer(MEFedMVVMCatalog.CreateCatalog(new AssemblyCatalog(Assembly.GetEntryAssembly())), true);
                }
                return container;
            }
        }
    }

    public static class MEFedMVVMCatalog
    {
        /// <summary>
        /// The catalog less the parts exported only for design time.
        /// </summary>
        public static ComposablePartCatalog CreateCatalog(ComposablePartCatalog catalog)
        {
            return new FilteredCatalog(catalog, part => !part.ExportDefinitions.Any() || !part.ExportDefinitions.All(IsDesignTimeOnly));
        }

        private static bool IsDesignTimeOnly(ExportDefinition export)
        {
            object serviceType;
            return export.Metadata.TryGetValue("ServiceType", out serviceType) && ServiceType.DesignTime.Equals(serviceType);
        }
    }
}
