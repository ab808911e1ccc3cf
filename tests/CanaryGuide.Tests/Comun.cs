using Xunit;

// The apps' singletons (GestionDatos, GestionGuide) and the store are shared: one collection,
// nothing in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CanaryGuide.Tests
{
    [CollectionDefinition("Canary")]
    public class Canary { }
}
