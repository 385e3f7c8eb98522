using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Linq;
using System;
using MEFedMVVM.ViewModelLocator;

namespace MusicManager
{
  /// <summary>
  /// Supplies MEFedMVVM with a catalog built from the assemblies in the application folder.
  /// </summary>
  public class DefaultRuntimeComposer : IComposer
  {
    public ComposablePartCatalog InitializeContainer()
    {
      return this.GetCatalog();
    }

    public static void StartComposition()
    {
      CompositionContainer compositionContainer = LocatorBootstrapper.EnsureLocatorBootstrapper();
      // CompositionHost uses the same container as the locator.
      CompositionHost.Initialize(compositionContainer);
    }

    private AggregateCatalog GetCatalog()
    {
      var catalog = new AggregateCatalog();
      var folder = AppDomain.CurrentDomain.BaseDirectory;

      // We need to process dll's/exe's separately as Mono is not able to match "foo.*.dll" filter.
      // "foo.*" and "foo.*" will find all dll's and exe's but not "foo.dll".  Therefore we do two
      // passes and merge both catalogs together.
      catalog.Catalogs.Add(
        MEFedMVVMCatalog.CreateCatalog(
        new DirectoryCatalog(folder)));

      // DirectoryCatalog(folder) defaults to "*.dll", so this pass adds the exports of
      // executables.
      catalog.Catalogs.Add(
        MEFedMVVMCatalog.CreateCatalog(
        new DirectoryCatalog(folder, "*.exe")));

      return catalog;
    }

    public IEnumerable<ExportProvider> GetCustomExportProviders()
    {
      return Enumerable.Empty<ExportProvider>();
    }
  }
}
