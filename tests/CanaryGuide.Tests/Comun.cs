using System.IO.IsolatedStorage;
using GuideLibrary;
using Xunit;

// The apps' singletons (GestionDatos, GestionGuide) and the store are shared: one collection,
// nothing in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CanaryGuide.Tests
{
    [CollectionDefinition("Canary")]
    public class Canary : ICollectionFixture<Inicio> { }

    /// <summary>
    /// Empties the store before anything reads it, then seeds it as the apps do at start.
    /// </summary>
    public class Inicio
    {
        public Inicio()
        {
            using (IsolatedStorageFile almacen = IsolatedStorageFile.GetUserStoreForApplication())
                foreach (string fichero in almacen.GetFileNames())
                    almacen.DeleteFile(fichero);
            ScriptCanaryGuide.run();
        }
    }
}
