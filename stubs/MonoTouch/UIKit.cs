// Stand-in for MonoTouch.UIKit (the iOS user interface framework): views, controllers,
// navigation, tabs, tables and images hold their state and draw nothing; Anfitrion prints them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using MonoTouch.Foundation;

namespace MonoTouch.UIKit
{
    public enum UITableViewStyle { Plain, Grouped }
    public enum UITableViewCellAccessory { None, DisclosureIndicator }
    public enum UIBarButtonSystemItem { Action }
    public enum UIInterfaceOrientation { Portrait, PortraitUpsideDown }

    public class UIApplication : NSObject
    {
        public static readonly UIApplication SharedApplication = new UIApplication();

        public UIWindow KeyWindow { get; internal set; }

        /// <summary>
        /// Creates the class registered under delegateClassName, calls its FinishedLaunching and
        /// then takes commands from standard input until it ends (see Anfitrion).
        /// </summary>
        public static void Main(string[] args, string principalClassName, string delegateClassName)
        {
            Anfitrion.Iniciar(delegateClassName);
        }
    }

    public class UIApplicationDelegate : NSObject
    {
        public virtual bool FinishedLaunching(UIApplication app, NSDictionary options)
        {
            return false;
        }
    }

    public class UIScreen : NSObject
    {
        public static readonly UIScreen MainScreen = new UIScreen();

        /// <summary>
        /// The size is fixed at 320 by 480 points; UIKit reports the device's own screen.
        /// </summary>
        public RectangleF Bounds { get { return new RectangleF(0, 0, 320, 480); } }
    }

    public class UIColor : NSObject
    {
        /// <summary>
        /// Colors hold no components here, so these three differ only as separate objects.
        /// </summary>
        public static readonly UIColor Black = new UIColor();
        public static readonly UIColor White = new UIColor();
        public static readonly UIColor GroupTableViewBackgroundColor = new UIColor();
    }

    /// <summary>
    /// An image remembers the file it came from, or else how many bytes it was made of.
    /// </summary>
    public class UIImage : NSObject
    {
        string _archivo;
        uint _bytes;

        /// <summary>
        /// A relative name is looked up in the app's folder; a missing file gives null.
        /// </summary>
        public static UIImage FromFile(string filename)
        {
            string ruta = Path.Combine(AppContext.BaseDirectory, filename);
            return File.Exists(ruta) ? new UIImage { _archivo = filename, _bytes = (uint)new FileInfo(ruta).Length } : null;
        }

        public static UIImage LoadFromData(NSData data)
        {
            // Any non-empty data gives an image without being decoded; UIKit returns null when the
            // bytes are not an image it can read.
            return data.Length > 0 ? new UIImage { _bytes = data.Length } : null;
        }

        public override string ToString()
        {
            return _archivo != null ? Path.GetFileName(_archivo) : _bytes + " bytes";
        }
    }

    public class UIView : NSObject
    {
        readonly List<UIView> _subvistas = new List<UIView>();

        public UIView() { }
        public UIView(IntPtr handle) : base(handle) { }

        public RectangleF Frame { get; set; }
        public RectangleF Bounds { get { return new RectangleF(PointF.Empty, Frame.Size); } }
        public UIView[] Subviews { get { return _subvistas.ToArray(); } }

        public void AddSubview(UIView view)
        {
            // The view is simply appended; UIKit first removes it from any earlier superview, so
            // adding it twice does not list it twice.
            _subvistas.Add(view);
        }
    }

    public class UIImageView : UIView
    {
        public UIImageView() { }
        public UIImageView(UIImage image) { Image = image; }
        public UIImage Image { get; set; }
    }

    public class UILabel : UIView
    {
        public string Text { get; set; }
    }

    public class UITextView : UIView
    {
        public string Text { get; set; }
        public bool Editable { get; set; }
    }

    public class UIButton : UIView
    {
        public event EventHandler TouchUpInside;

        /// <summary>
        /// The title the nib gives the button for its normal state.
        /// </summary>
        internal string Titulo { get; set; }

        internal void Pulsar()
        {
            if (TouchUpInside != null)
                TouchUpInside(this, EventArgs.Empty);
        }
    }

    public class UIWindow : UIView
    {
        public UIWindow(RectangleF frame) { Frame = frame; }

        public UIViewController RootViewController { get; set; }

        public void MakeKeyAndVisible()
        {
            UIApplication.SharedApplication.KeyWindow = this;
        }
    }

    public class UITableView : UIView
    {
        public float RowHeight { get; set; }

        /// <summary>
        /// Rows never scroll out of sight here, so no cell is ever queued for reuse.
        /// </summary>
        public UITableViewCell DequeueReusableCell(string identifier)
        {
            return null;
        }
    }

    public class UITableViewCell : UIView
    {
        UILabel _textLabel;
        UIImageView _imageView;

        public UITableViewCell() { }
        public UITableViewCell(IntPtr handle) : base(handle) { }

        public UITableViewCellAccessory Accessory { get; set; }

        public UILabel TextLabel
        {
            get
            {
                if (_textLabel == null)
                    AddSubview(_textLabel = new UILabel());
                return _textLabel;
            }
        }

        public UIImageView ImageView
        {
            get
            {
                if (_imageView == null)
                    AddSubview(_imageView = new UIImageView());
                return _imageView;
            }
        }
    }

    public class UIBarButtonItem : NSObject
    {
        /// <summary>
        /// The system item is ignored, so the button keeps no icon or style.
        /// </summary>
        public UIBarButtonItem(UIBarButtonSystemItem systemItem) { }

        public event EventHandler Clicked;

        internal void Pulsar()
        {
            if (Clicked != null)
                Clicked(this, EventArgs.Empty);
        }
    }

    public class UINavigationItem : NSObject
    {
        public UIBarButtonItem RightBarButtonItem { get; set; }
    }

    public class UITabBarItem : NSObject
    {
        public string Title { get; set; }
        public UIImage Image { get; set; }
    }

    public class UINavigationBar : UIView
    {
        public UIColor TintColor { get; set; }
    }

    public class UIViewController : NSObject
    {
        readonly string _nibName;
        UIView _view;
        UINavigationItem _navigationItem;
        UITabBarItem _tabBarItem;

        public UIViewController() { }

        public UIViewController(string nibName, NSBundle bundle)
        {
            // The bundle argument is ignored; Nib.Cargar always reads from the app's folder.
            _nibName = nibName;
        }

        /// <summary>
        /// Loaded when first asked for: from the nib named at construction, whose outlets are
        /// connected, or else by LoadView; ViewDidLoad follows.
        /// </summary>
        [Outlet]
        public UIView View
        {
            get
            {
                if (_view == null)
                {
                    // With no nib name this goes straight to LoadView, whereas UIKit first looks
                    // for a nib named after the controller's class.
                    if (_nibName != null)
                        Nib.Cargar(_nibName, this);
                    else
                        LoadView();
                    ViewDidLoad();
                }
                return _view;
            }
            set { _view = value; }
        }

        public UIViewController ParentViewController { get; internal set; }
        public UIViewController ModalViewController { get; internal set; }

        public UINavigationController NavigationController
        {
            get
            {
                for (UIViewController c = ParentViewController; c != null; c = c.ParentViewController)
                    if (c is UINavigationController)
                        return (UINavigationController)c;
                return null;
            }
        }

        public UINavigationItem NavigationItem
        {
            get { return _navigationItem ?? (_navigationItem = new UINavigationItem()); }
        }

        public UITabBarItem TabBarItem
        {
            get { return _tabBarItem ?? (_tabBarItem = new UITabBarItem()); }
        }

        public virtual void LoadView()
        {
            View = new UIView();
        }

        public virtual void ViewDidLoad() { }
        public virtual void ViewDidUnload() { }
        public virtual void DidReceiveMemoryWarning() { }

        public virtual bool ShouldAutorotateToInterfaceOrientation(UIInterfaceOrientation toInterfaceOrientation)
        {
            return toInterfaceOrientation == UIInterfaceOrientation.Portrait;
        }

        /// <summary>
        /// The modal belongs to the root of this controller's chain of parents; while one is shown,
        /// presenting another is ignored, as iOS does.
        /// </summary>
        public void PresentModalViewController(UIViewController modalViewController, bool animated)
        {
            UIViewController raiz = Raiz();
            if (raiz.ModalViewController == null)
                raiz.ModalViewController = modalViewController;
        }

        public void DismissModalViewControllerAnimated(bool animated)
        {
            Raiz().ModalViewController = null;
        }

        UIViewController Raiz()
        {
            UIViewController c = this;
            while (c.ParentViewController != null)
                c = c.ParentViewController;
            return c;
        }
    }

    public class UINavigationController : UIViewController
    {
        readonly List<UIViewController> _pila = new List<UIViewController>();
        readonly UINavigationBar _navigationBar = new UINavigationBar();

        public UINavigationController(UIViewController rootViewController)
        {
            PushViewController(rootViewController, false);
        }

        public UINavigationBar NavigationBar { get { return _navigationBar; } }
        public UIViewController TopViewController { get { return _pila[_pila.Count - 1]; } }
        public UIViewController[] ViewControllers { get { return _pila.ToArray(); } }

        public void PushViewController(UIViewController viewController, bool animated)
        {
            viewController.ParentViewController = this;
            _pila.Add(viewController);
        }

        /// <summary>
        /// The root controller stays; popping it gives null.
        /// </summary>
        public UIViewController PopViewControllerAnimated(bool animated)
        {
            if (_pila.Count < 2)
                return null;
            UIViewController c = TopViewController;
            _pila.Remove(c);
            c.ParentViewController = null;
            return c;
        }
    }

    public class UITabBarController : UIViewController
    {
        UIViewController[] _viewControllers = new UIViewController[0];

        public UIViewController[] ViewControllers
        {
            get { return _viewControllers; }
            set
            {
                _viewControllers = value;
                foreach (UIViewController c in value)
                    c.ParentViewController = this;
            }
        }

        public int SelectedIndex { get; set; }
    }
}
