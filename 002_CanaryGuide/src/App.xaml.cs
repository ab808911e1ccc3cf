using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using GuideLibrary;
using System.IO.IsolatedStorage;

namespace CanaryGuide
{
    public partial class App : Application
    {
        /// <summary>
        /// Launching is raised only on a fresh start, not when the app is resumed through
        /// Activated.
        /// </summary>
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            ScriptCanaryGuide.run();

        }

        /// <summary>
        /// Proporciona acceso rápido al marco de Phone Application de la aplicación.
        /// </summary>
        /// <returns>El marco de la aplicación telefónica.</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// Constructor para el objeto Application.
        /// </summary>
        public App()
        {   
            // Código que se ejecuta en la excepción no controlada
            UnhandledException += Application_UnhandledException;

            // Standard Silverlight initialization
            InitializeComponent();

            // Phone-specific initialization
            InitializePhoneApplication();

            // Show graphics profiling information while debugging.
            if (Debugger.IsAttached)
            {
                // Display the current frame rate counters.
                Application.Current.Host.Settings.EnableFrameRateCounter = true;

                // Disable the application idle detection by setting the UserIdleDetectionMode property of the
                // application's PhoneApplicationService object to Disabled.
                // Caution:- Use this under debug mode only. Application that disables user idle detection will continue to run
                // and consume battery power when the user is not using the phone.
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
           
        }

        /// <summary>
        /// Nothing is saved or restored here across deactivation.
        /// </summary>
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, System.Windows.Navigation.NavigationFailedEventArgs e)
        {
            // Breaks only under a debugger; otherwise the failed navigation is left to the
            // runtime.
            if (Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                Debugger.Break();
            }
        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // e.Handled is left false, so outside a debugger the exception still reaches the
            // runtime and the app closes.
            if (Debugger.IsAttached)
            {
                // An unhandled exception has occurred; break into the debugger
                Debugger.Break();
            }
        }

        #region Inicialización de aplicación de teléfono

        /// <summary>
        /// Set once the frame exists, so a repeated InitializePhoneApplication call never builds a
        /// second frame.
        /// </summary>
        bool phoneApplicationInitialized = false;

        // No agregue más código a este método
        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized)
                return;

            // Cree el marco pero no actualice la propiedad Content hasta que el identificador Application.RootVisual
            // no esté presente. De este modo podrá seguir siendo la pantalla de presentación mientras se inicializa la aplicación.
            RootFrame = new PhoneApplicationFrame();
            // The frame becomes RootVisual on the first completed navigation, which keeps the
            // splash screen up until the first page is ready.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Controle los errores de navegación
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // Asegúrese de no volver a inicializar esto
            phoneApplicationInitialized = true;
        }

        // No agregue más código a este método
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Establecer el elemento visual raíz para que la aplicación se presente
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // quitar este controlador porque ya no es necesario
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
