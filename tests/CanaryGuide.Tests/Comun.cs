using System;
using System.IO.IsolatedStorage;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GuideLibrary;
using GuideLibrary.Places;
using GuideLibrary.Weather;
using ServiciosLocales;
using Xunit;

// The apps' singletons (GestionDatos, GestionGuide) and the store are shared: one collection,
// nothing in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CanaryGuide.Tests
{
    [CollectionDefinition("Canary")]
    public class Canary : ICollectionFixture<Inicio> { }

    /// <summary>
    /// Empties the store before anything reads it and seeds it as the apps do at start; starts the
    /// local places and weather services on 127.0.0.1 and points the code at them.
    /// </summary>
    public class Inicio : IDisposable
    {
        readonly Servidor _servicios;

        public Inicio()
        {
            using (IsolatedStorageFile almacen = IsolatedStorageFile.GetUserStoreForApplication())
                foreach (string fichero in almacen.GetFileNames())
                    almacen.DeleteFile(fichero);

            int puerto = PuertoLibre();
            _servicios = new Servidor(puerto);
            Direccion = "http://127.0.0.1:" + puerto;
            GooglePlaces.Servidor = GoogleWeather.Servidor = Direccion;

            ScriptCanaryGuide.run();
        }

        public static string Direccion { get; private set; }

        /// <summary>
        /// A port on 127.0.0.1 that nothing listens on.
        /// </summary>
        public static int PuertoLibre()
        {
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            int puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            return puerto;
        }

        public void Dispose()
        {
            _servicios.Dispose();
        }

        /// <summary>
        /// Answers arrive on other threads; waits up to ten seconds for them.
        /// </summary>
        public static void Esperar(Func<bool> condicion)
        {
            for (int i = 0; i < 200 && !condicion(); i++)
                Thread.Sleep(50);
            Assert.True(condicion());
        }
    }
}
