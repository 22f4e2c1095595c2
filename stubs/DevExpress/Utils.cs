// Stand-in for the DevExpress WinForms suite (DevExpress.Utils, LookAndFeel, Skins, Data): a small
// replacement on plain Windows Forms, written from the callers in this project. Only members the
// project's files use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum FormatType { None, Numeric, DateTime, Custom }

    /// <summary>Format of a displayed value: FormatString applied to IFormattable values.</summary>
    public partial class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }

        public string Format(object value)
        {
            if (value == null) return "";
            if (string.IsNullOrEmpty(FormatString) || FormatType == FormatType.None) return value.ToString();
            if (FormatString.Contains("{0")) return string.Format(FormatString, value);
            var f = value as IFormattable;
            return f != null ? f.ToString(FormatString, null) : value.ToString();
        }
    }

    public partial class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
    }

    public partial class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
    }

    /// <summary>Colours and font of a cell, row, label or header.</summary>
    public partial class AppearanceObject
    {
        private Color _backColor = Color.Empty;
        private Color _foreColor = Color.Empty;
        private Font _font;

        public AppearanceObject() { Options = new AppearanceOptions(); TextOptions = new TextOptions(); }

        public AppearanceOptions Options { get; private set; }
        public TextOptions TextOptions { get; private set; }
        public Color BackColor { get { return _backColor; } set { _backColor = value; Options.UseBackColor = true; } }
        public Color ForeColor { get { return _foreColor; } set { _foreColor = value; Options.UseForeColor = true; } }
        public Font Font { get { return _font ?? Control.DefaultFont; } set { _font = value; Options.UseFont = true; } }
        internal bool HasFont { get { return _font != null; } }
    }

    public partial class ToolTipItem
    {
        public string Text { get; set; }
    }

    public partial class SuperToolTip
    {
        public SuperToolTip() { Items = new List<ToolTipItem>(); }
        public List<ToolTipItem> Items { get; private set; }

        /// <summary>All item texts, one a line (what a plain tooltip shows).</summary>
        public override string ToString()
        {
            var texts = new List<string>();
            foreach (var item in Items) texts.Add(item.Text);
            return string.Join(Environment.NewLine, texts);
        }
    }

    [Serializable]
    public partial class ImageCollectionStreamer
    {
    }

    /// <summary>The images of an ImageCollection; naming an index beyond the end adds blank images up to it.</summary>
    public partial class ImageCollectionImages : List<Image>
    {
        private readonly ImageCollection _owner;
        private readonly Dictionary<string, int> _keys = new Dictionary<string, int>();

        internal ImageCollectionImages(ImageCollection owner) { _owner = owner; }

        public new Image this[int index]
        {
            get { Fill(index); return base[index]; }
            set { Fill(index); base[index] = value; }
        }

        public Image this[string key]
        {
            get { int i; return _keys.TryGetValue(key, out i) ? this[i] : null; }
        }

        public void SetKeyName(int index, string name)
        {
            Fill(index);
            _keys[name] = index;
        }

        private void Fill(int index)
        {
            while (Count <= index) Add(new Bitmap(_owner.ImageSize.Width, _owner.ImageSize.Height));
        }
    }

    /// <summary>A list of images (filled from resources or by index); blank placeholders where none was loaded.</summary>
    public partial class ImageCollection : Component, ISupportInitialize
    {
        private ImageList _imageList;

        public ImageCollection() { ImageSize = new Size(16, 16); Images = new ImageCollectionImages(this); }
        public ImageCollection(IContainer container) : this() { if (container != null) container.Add(this); }

        public Size ImageSize { get; set; }
        public ImageCollectionImages Images { get; private set; }
        public ImageCollectionStreamer ImageStream { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>The images as a Windows Forms ImageList for the plain controls.</summary>
        public ImageList ToImageList()
        {
            if (_imageList == null || _imageList.Images.Count != Images.Count)
            {
                _imageList = new ImageList { ImageSize = ImageSize, ColorDepth = ColorDepth.Depth32Bit };
                foreach (var image in Images) _imageList.Images.Add(image);
            }
            return _imageList;
        }

        internal static Image GetImage(object images, int index)
        {
            if (index < 0) return null;
            var collection = images as ImageCollection;
            if (collection != null) return collection.Images[index];
            var list = images as ImageList;
            return list != null && index < list.Images.Count ? list.Images[index] : null;
        }

        internal static ImageList AsImageList(object images)
        {
            var collection = images as ImageCollection;
            return collection != null ? collection.ToImageList() : images as ImageList;
        }
    }

    public partial class HandledEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }
}

namespace DevExpress.Utils.Drawing
{
    public enum ProgressAnimationMode { Default, Cycle, PingPong }
}

namespace DevExpress.Utils.Menu
{
    /// <summary>A context menu entry; Click fires when the user picks it.</summary>
    public partial class DXMenuItem
    {
        public DXMenuItem() { }
        public DXMenuItem(string caption) { Caption = caption; }
        public DXMenuItem(string caption, EventHandler click) { Caption = caption; if (click != null) Click += click; }

        public string Caption { get; set; }
        public bool Enabled { get; set; } = true;
        public bool BeginGroup { get; set; }
        public object Tag { get; set; }
        public Image Image { get; set; }
        public event EventHandler Click;

        internal ToolStripItem ToToolStripItem()
        {
            var item = new ToolStripMenuItem(Caption, Image) { Enabled = Enabled, Tag = Tag };
            item.Click += (s, e) => { if (Click != null) Click(this, EventArgs.Empty); };
            return item;
        }
    }

    public partial class DXMenuItemCollection : List<DXMenuItem>
    {
    }

    public partial class DXPopupMenu : DXMenuItem
    {
        public DXPopupMenu() { Items = new DXMenuItemCollection(); }
        public DXMenuItemCollection Items { get; private set; }

        internal void Show(Control owner, Point location)
        {
            var menu = new ContextMenuStrip();
            foreach (var item in Items)
            {
                if (item.BeginGroup && menu.Items.Count > 0) menu.Items.Add(new ToolStripSeparator());
                menu.Items.Add(item.ToToolStripItem());
            }
            menu.Show(owner, location);
        }
    }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>Skin settings; the stand-in draws plain Windows Forms, so they are only kept.</summary>
    public partial class UserLookAndFeel
    {
        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
    }
}

namespace DevExpress.Skins
{
    /// <summary>Skin registry: remembers the registered skin assemblies; drawing stays plain.</summary>
    public partial class SkinManager
    {
        private static readonly SkinManager _default = new SkinManager();
        private readonly List<Assembly> _assemblies = new List<Assembly>();

        public static SkinManager Default { get { return _default; } }
        public static bool FormSkinsEnabled { get; private set; }

        public void RegisterAssembly(Assembly assembly)
        {
            if (!_assemblies.Contains(assembly)) _assemblies.Add(assembly);
        }

        public static void EnableFormSkins() { FormSkinsEnabled = true; }
    }
}

namespace DevExpress.UserSkins.Dorrinex
{
    /// <summary>
    /// Stand-in for the product's own skin library ("Dorrinex" skin). Only its assembly is registered
    /// with SkinManager; beside the plain stand-in it changes nothing.
    /// </summary>
    public partial class StandardSkin
    {
    }
}

namespace DevExpress.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
    public enum ColumnSortOrder { None, Ascending, Descending }
}
