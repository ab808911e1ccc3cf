// Stand-in for MonoTouch.Dialog: a DialogViewController shows the sections of its Root, each
// element giving its row through GetCell and taking the tap through Selected.
using System;
using System.Collections;
using System.Collections.Generic;
using MonoTouch.Foundation;
using MonoTouch.UIKit;

namespace MonoTouch.Dialog
{
    public class Element
    {
        public string Caption;

        public Element(string caption)
        {
            Caption = caption;
        }

        public virtual UITableViewCell GetCell(UITableView tv)
        {
            UITableViewCell cell = new UITableViewCell();
            cell.TextLabel.Text = Caption;
            return cell;
        }

        public virtual void Selected(DialogViewController dvc, UITableView tableView, NSIndexPath path) { }
    }

    public class StringElement : Element
    {
        readonly NSAction _tapped;

        public StringElement(string caption) : base(caption) { }

        public StringElement(string caption, NSAction tapped) : base(caption)
        {
            _tapped = tapped;
        }

        public override void Selected(DialogViewController dvc, UITableView tableView, NSIndexPath indexPath)
        {
            if (_tapped != null)
                _tapped();
        }
    }

    public class StyledStringElement : StringElement
    {
        public UIColor BackgroundColor;
        public UIColor TextColor;
        public UIImage Image;

        public StyledStringElement(string caption) : base(caption) { }

        /// <summary>
        /// TextColor and BackgroundColor are kept but never applied to the cell, unlike
        /// MonoTouch.Dialog, which sets them.
        /// </summary>
        public override UITableViewCell GetCell(UITableView tv)
        {
            UITableViewCell cell = base.GetCell(tv);
            if (Image != null)
                cell.ImageView.Image = Image;
            return cell;
        }
    }

    public class StyledMultilineElement : StyledStringElement
    {
        /// <summary>
        /// Nothing differs from a single-line element here; in MonoTouch.Dialog the text wraps and
        /// the row grows to fit.
        /// </summary>
        public StyledMultilineElement(string caption) : base(caption) { }
    }

    public class Section : IEnumerable<Element>
    {
        readonly List<Element> _elements = new List<Element>();

        public void Add(Element element)
        {
            _elements.Add(element);
        }

        public IEnumerator<Element> GetEnumerator() { return _elements.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class RootElement : Element, IEnumerable<Section>
    {
        readonly List<Section> _sections = new List<Section>();

        public RootElement(string caption) : base(caption) { }

        public void Add(Section section)
        {
            _sections.Add(section);
        }

        public IEnumerator<Section> GetEnumerator() { return _sections.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class DialogViewController : UIViewController
    {
        readonly UITableView _tableView = new UITableView();

        public DialogViewController(RootElement root) : this(UITableViewStyle.Plain, root) { }

        /// <summary>
        /// The style is ignored here, while MonoTouch.Dialog builds its table with it.
        /// </summary>
        public DialogViewController(UITableViewStyle style, RootElement root)
        {
            Root = root;
        }

        public RootElement Root { get; set; }
        public UITableView TableView { get { return _tableView; } }

        /// <summary>
        /// The view is the table; loading it again shows the current Root.
        /// </summary>
        public override void LoadView()
        {
            View = _tableView;
        }

        /// <summary>
        /// The table shows the current Root whenever it is printed, so there is nothing to redo.
        /// </summary>
        public void ReloadData() { }
    }
}
