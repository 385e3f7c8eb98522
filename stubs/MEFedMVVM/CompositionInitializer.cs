// Stand-in for MEFedMVVM (not served by any registry): only what MusicManager calls.
using MEFedMVVM.ViewModelLocator;
using System.ComponentModel.Composition.Hosting;

namespace System.ComponentModel.Composition.Hosting
{
    public static class CompositionHost
    {
        internal static volatile CompositionContainer Container;

        /// <summary>
        /// Keeps the container that CompositionInitializer fills imports from.
        /// </summary>
        public static void Initialize(CompositionContainer container)
        {
            Container = container;
        }
    }
}

namespace System.ComponentModel.Composition
{
    public static class CompositionInitializer
    {
        /// <summary>
        /// Fills the imports of an object that MEF did not create, from CompositionHost's
        /// container, or the locator's before CompositionHost has one.
        /// </summary>
        public static void SatisfyImports(object attributedPart)
        {
            CompositionContainer container = CompositionHost.Container ?? LocatorBootstrapper.EnsureLocatorBootstrapper();
            container.SatisfyImportsOnce(attributedPart);
        }
    }
}
