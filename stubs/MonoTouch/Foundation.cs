// Stand-in for MonoTouch.Foundation (the iOS Foundation framework): objects with handles, the
// attributes that register classes and outlets, data, index paths and the bundle that loads nibs.
using System;
using System.Collections.Generic;
using System.Threading;

namespace MonoTouch.Foundation
{
    public delegate void NSAction();

    [AttributeUsage(AttributeTargets.Class)]
    public class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public string Name { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class OutletAttribute : Attribute { }

    /// <summary>
    /// Every object gets a handle, by which ObjCRuntime.Runtime.GetNSObject finds it again while
    /// it is alive.
    /// </summary>
    public class NSObject : IDisposable
    {
        static long _ultimoHandle;
        static readonly Dictionary<IntPtr, WeakReference<NSObject>> _objetos = new Dictionary<IntPtr, WeakReference<NSObject>>();

        public NSObject() : this(NuevoHandle()) { }

        public NSObject(IntPtr handle)
        {
            Handle = handle;
            lock (_objetos)
                _objetos[handle] = new WeakReference<NSObject>(this);
        }

        public IntPtr Handle { get; private set; }

        internal static IntPtr NuevoHandle()
        {
            return new IntPtr(Interlocked.Increment(ref _ultimoHandle));
        }

        internal static NSObject Buscar(IntPtr handle)
        {
            NSObject o;
            lock (_objetos)
                return _objetos.TryGetValue(handle, out WeakReference<NSObject> r) && r.TryGetTarget(out o) ? o : null;
        }

        public void Dispose()
        {
            lock (_objetos)
                _objetos.Remove(Handle);
        }
    }

    public class NSDictionary : NSObject { }

    public class NSData : NSObject
    {
        byte[] _bytes;

        public static NSData FromArray(byte[] bytes)
        {
            return new NSData { _bytes = bytes };
        }

        public uint Length { get { return (uint)_bytes.Length; } }
    }

    public class NSArray : NSObject
    {
        readonly List<NSObject> _objetos;

        internal NSArray(List<NSObject> objetos) { _objetos = objetos; }

        public IntPtr ValueAt(uint idx)
        {
            return _objetos[(int)idx].Handle;
        }
    }

    public class NSIndexPath : NSObject
    {
        public static NSIndexPath FromRowSection(int row, int section)
        {
            return new NSIndexPath { Row = row, Section = section };
        }

        public int Row { get; private set; }
        public int Section { get; private set; }
    }

    /// <summary>
    /// The application's bundle is the folder the program runs from.
    /// </summary>
    public class NSBundle : NSObject
    {
        public static readonly NSBundle MainBundle = new NSBundle();

        /// <summary>
        /// Loads nibName.xib with owner as its File's Owner and returns its top-level objects.
        /// </summary>
        public NSArray LoadNib(string nibName, NSObject owner, NSDictionary options)
        {
            return new NSArray(Nib.Cargar(nibName, owner));
        }
    }
}

namespace MonoTouch.ObjCRuntime
{
    using MonoTouch.Foundation;

    public static class Runtime
    {
        public static NSObject GetNSObject(IntPtr ptr)
        {
            return NSObject.Buscar(ptr);
        }
    }
}
