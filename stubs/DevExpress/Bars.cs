// Stand-in for the DevExpress WinForms suite (DevExpress.XtraBars): the bar manager turns each bar's
// item links into a Windows Forms ToolStrip (in the matching BarDockControl, or docked on the form);
// buttons, check items, edit items (the repository item's edit after its caption) and static texts raise
// their events when used. PopupMenu shows the items as a context menu. Only members the project uses.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarButtonStyle { Default, DropDown, Check, CheckDropDown }

    public partial class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; private set; }
        public BarItemLink Link { get; private set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public partial class BarItemLink
    {
        internal BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
        public bool BeginGroup { get; set; }
    }

    public partial class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        /// <summary>
        /// The userDefine argument is ignored here. In DevExpress it names which link settings,
        /// such as paint style or caption, override those of the item.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, bool beginGroup) : this(item, beginGroup) { }
        public BarItem Item { get; private set; }
        public bool BeginGroup { get; private set; }
    }

    [Flags]
    public enum BarLinkUserDefines { None = 0, PaintStyle = 1, Caption = 2, Width = 4 }

    public partial class LinksInfo : List<LinkPersistInfo>
    {
    }

    public partial class BarItemImageOptions
    {
        private readonly BarItem _owner;
        private int _imageIndex = -1;
        private Image _image;

        internal BarItemImageOptions(BarItem owner) { _owner = owner; }

        public int ImageIndex { get { return _imageIndex; } set { _imageIndex = value; _owner.Apply(); } }
        public Image Image { get { return _image; } set { _image = value; _owner.Apply(); } }
    }

    /// <summary>An entry of a bar; shown as one ToolStrip item.</summary>
    public partial class BarItem : Component
    {
        private string _caption;
        private bool _enabled = true;
        private BarItemVisibility _visibility;
        private SuperToolTip _superTip;
        private string _hint;

        public BarItem() { ImageOptions = new BarItemImageOptions(this); }

        public string Caption { get { return _caption; } set { _caption = value; Apply(); } }
        public bool Enabled { get { return _enabled; } set { _enabled = value; Apply(); } }
        public BarItemVisibility Visibility { get { return _visibility; } set { _visibility = value; Apply(); } }
        public SuperToolTip SuperTip { get { return _superTip; } set { _superTip = value; Apply(); } }
        public string Hint { get { return _hint; } set { _hint = value; Apply(); } }
        public int Id { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public BarItemImageOptions ImageOptions { get; private set; }
        public int ImageIndex { get { return ImageOptions.ImageIndex; } set { ImageOptions.ImageIndex = value; } }
        public BarItemPaintStyle PaintStyle { get; set; }
        public string AccessibleDescription { get; set; }
        public string AccessibleName { get; set; }
        public BarManager Manager { get; internal set; }
        public StringAlignment TextAlignment { get; set; }

        public event ItemClickEventHandler ItemClick;

        /// <summary>The ToolStrip item showing this bar item (made when the bar is built).</summary>
        internal ToolStripItem ToolItem { get; private set; }

        internal ToolStripItem CreateToolItem(bool inMenu)
        {
            var item = CreateToolItemCore(inMenu);
            ToolItem = item;
            Apply();
            return item;
        }

        protected virtual ToolStripItem CreateToolItemCore(bool inMenu)
        {
            var item = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            item.Click += (s, e) => PerformClick();
            return item;
        }

        public void PerformClick()
        {
            OnClick();
            if (ItemClick != null) ItemClick(this, new ItemClickEventArgs(this, new BarItemLink(this)));
            if (Manager != null) Manager.RaiseItemClick(this);
        }

        protected virtual void OnClick() { }

        /// <summary>Puts caption, state and image on the ToolStrip item.</summary>
        internal protected virtual void Apply()
        {
            if (ToolItem == null) return;
            ToolItem.Text = _caption;
            ToolItem.Enabled = _enabled;
            ToolItem.Visible = _visibility == BarItemVisibility.Always || _visibility == BarItemVisibility.OnlyInRuntime;
            ToolItem.ToolTipText = _superTip != null ? _superTip.ToString() : _hint;
            var image = ImageOptions.Image ?? (Manager == null ? null : ImageCollection.GetImage(Manager.Images, ImageOptions.ImageIndex));
            if (image != null) ToolItem.Image = image;
            ToolItem.DisplayStyle = PaintStyle == BarItemPaintStyle.Caption || image == null ? ToolStripItemDisplayStyle.Text
                : PaintStyle == BarItemPaintStyle.Standard ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
        }

        /// <summary>Shows a two-state item's state on its button or menu entry.</summary>
        internal void ShowChecked(bool value)
        {
            var button = ToolItem as ToolStripButton;
            if (button != null) button.Checked = value;
            var menuItem = ToolItem as ToolStripMenuItem;
            if (menuItem != null) menuItem.Checked = value;
        }
    }

    public partial class BarButtonItem : BarItem
    {
        private bool _down;

        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) { Caption = caption; if (manager != null) manager.Items.Add(this); }

        public BarButtonStyle ButtonStyle { get; set; }

        public bool Down { get { return _down; } set { _down = value; Apply(); } }


        protected override void OnClick()
        {
            if (ButtonStyle == BarButtonStyle.Check || ButtonStyle == BarButtonStyle.CheckDropDown)
            {
                Down = !Down;
            }
        }

        internal protected override void Apply()
        {
            base.Apply();
            ShowChecked(_down);
        }
    }

    public partial class BarLargeButtonItem : BarButtonItem
    {
    }

    /// <summary>A two-state item; a click toggles Checked before ItemClick runs.</summary>
    public partial class BarCheckItem : BarItem
    {
        private bool _checked;

        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value) return;
                _checked = value;
                Apply();
                if (CheckedChanged != null) CheckedChanged(this, new ItemClickEventArgs(this, new BarItemLink(this)));
            }
        }

        public bool BindableChecked { get { return Checked; } set { Checked = value; } }

        public event ItemClickEventHandler CheckedChanged;

        protected override void OnClick() { Checked = !Checked; }

        internal protected override void Apply()
        {
            base.Apply();
            ShowChecked(_checked);
        }
    }

    /// <summary>A text in the bar.</summary>
    public partial class BarStaticItem : BarItem
    {
        public bool AutoSize { get; set; } = true;
        public int Width { get; set; }

        protected override ToolStripItem CreateToolItemCore(bool inMenu) { return new ToolStripLabel(); }
    }

    /// <summary>
    /// An edit in the bar: the repository item's own edit (button edit, combo box; a text edit for a spin
    /// edit, whose value may be a word such as "Nie"), after its caption unless PaintStyle is Standard.
    /// </summary>
    public partial class BarEditItem : BarItem
    {
        private object _editValue;
        private ToolStripLabel _captionItem;

        public RepositoryItem Edit { get; set; }
        public int EditWidth { get; set; } = 100;

        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get { return _editValue; }
            set
            {
                if (Equals(_editValue, value)) return;
                _editValue = value;
                if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty);
            }
        }

        protected override ToolStripItem CreateToolItemCore(bool inMenu)
        {
            var edit = Edit == null || Edit is RepositoryItemSpinEdit ? new TextEdit() : Edit.CreateEditor();
            if (Edit != null) edit.UseProperties(Edit);
            edit.Size = new Size(EditWidth, edit.PreferredSize.Height);
            edit.EditValue = EditValue;
            EditValueChanged += (s, e) => edit.EditValue = EditValue;
            // Typed text reaches the item when the edit is left (not while its page is taken off the form
            // and disposed) or Enter is pressed; a choice at once.
            EventHandler post = (s, e) => { if (edit.FindForm() != null) EditValue = edit.EditValue; };
            if (edit.Inner is TextBox)
            {
                edit.Leave += post;
                edit.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) post(s, e); };
            }
            else edit.EditValueChanged += post;
            var host = new ToolStripControlHost(edit);
            // Mono's ToolStripControlHost disposes its control from the finalizer thread, which fails.
            GC.SuppressFinalize(host);
            return host;
        }

        /// <summary>The caption before the edit (none with PaintStyle Standard).</summary>
        internal ToolStripItem CreateCaptionItem()
        {
            if (PaintStyle == BarItemPaintStyle.Standard || string.IsNullOrEmpty(Caption)) return null;
            return _captionItem = new ToolStripLabel(Caption);
        }

        /// <summary>
        /// Unlike BarItem.Apply, this does not set text or image, so caption changes made after the
        /// bar is built don't show in this stub, while DevExpress updates the shown caption.
        /// </summary>
        internal protected override void Apply()
        {
            if (ToolItem == null) return;
            bool visible = Visibility == BarItemVisibility.Always || Visibility == BarItemVisibility.OnlyInRuntime;
            ToolItem.Enabled = Enabled;
            ToolItem.Visible = visible;
            ToolItem.ToolTipText = SuperTip != null ? SuperTip.ToString() : Hint;
            if (_captionItem != null) { _captionItem.Enabled = Enabled; _captionItem.Visible = visible; }
        }
    }

    public partial class BarItems : OwnedCollection<BarItem>
    {
        private readonly BarManager _manager;
        internal BarItems(BarManager manager) { _manager = manager; }

        internal override void Attach(BarItem item) { item.Manager = _manager; }
    }

    public partial class BarOptions
    {
        /// <summary>
        /// These options are only stored and change nothing in this stub, while in DevExpress they
        /// govern closing, renaming, customizing and the layout of the bar.
        /// </summary>
        public bool AllowDelete { get; set; }
        public bool AllowQuickCustomization { get; set; } = true;
        public bool AllowRename { get; set; }
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; } = true;
        public bool MultiLine { get; set; }
        public bool UseWholeRow { get; set; }
    }

    /// <summary>A tool bar: its item links become a ToolStrip.</summary>
    public partial class Bar
    {
        private bool _visible = true;

        public Bar() { LinksPersistInfo = new LinksInfo(); OptionsBar = new BarOptions(); }
        public Bar(BarManager manager) : this() { if (manager != null) manager.Bars.Add(this); }

        public string BarName { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// DockCol is stored but ignored. Each bar becomes its own strip, so bars of one row stack,
        /// where DevExpress places them side by side in the row.
        /// </summary>
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public LinksInfo LinksPersistInfo { get; private set; }
        public BarOptions OptionsBar { get; private set; }
        public BarManager Manager { get; internal set; }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; if (ToolStrip != null) ToolStrip.Visible = value; }
        }

        internal ToolStrip ToolStrip { get; private set; }

        internal ToolStrip Build()
        {
            var strip = DockStyle == BarDockStyle.Bottom ? new StatusStrip() : new ToolStrip();
            strip.GripStyle = ToolStripGripStyle.Hidden;
            strip.Visible = _visible;
            strip.ImageList = Manager == null ? null : ImageCollection.AsImageList(Manager.Images);
            foreach (var link in LinksPersistInfo)
            {
                if (link.Item.Manager == null) link.Item.Manager = Manager;
                if (link.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                var caption = link.Item is BarEditItem ? ((BarEditItem)link.Item).CreateCaptionItem() : null;
                if (caption != null) strip.Items.Add(caption);
                strip.Items.Add(link.Item.CreateToolItem(false));
            }
            ToolStrip = strip;
            return strip;
        }
    }

    public partial class Bars : OwnedCollection<Bar>
    {
        private readonly BarManager _manager;
        internal Bars(BarManager manager) { _manager = manager; }

        public Bar this[string barName] { get { return this.FirstOrDefault(b => b.BarName == barName); } }

        internal override void Attach(Bar item) { item.Manager = _manager; }
    }

    /// <summary>The dock area of a form's bars; the top one holds the tool strips.</summary>
    public partial class BarDockControl : Panel
    {
        public BarDockControl() { AutoSize = true; AutoSizeMode = AutoSizeMode.GrowAndShrink; }
        public BarManager Manager { get; set; }
    }

    public partial class BarDockControls : List<BarDockControl>
    {
    }

    /// <summary>Holds the bars and items of a form; on EndInit it builds one ToolStrip per bar.</summary>
    public partial class BarManager : Component, ISupportInitialize
    {
        private bool _built;

        public BarManager() { Bars = new Bars(this); Items = new BarItems(this); DockControls = new BarDockControls(); RepositoryItems = new RepositoryItemCollection(); }
        public BarManager(IContainer container) : this() { if (container != null) container.Add(this); }

        public Bars Bars { get; private set; }
        public BarItems Items { get; private set; }
        public BarDockControls DockControls { get; private set; }
        public RepositoryItemCollection RepositoryItems { get; private set; }
        public Control Form { get; set; }
        public object Images { get; set; }
        public Bar MainMenu { get; set; }
        public int MaxItemId { get; set; }
        /// <summary>
        /// These flags are only stored in this stub; in DevExpress they switch customization and
        /// the toolbars context menu on or off.
        /// </summary>
        public bool AllowCustomization { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public bool AllowShowToolbarsPopup { get; set; } = true;

        public event ItemClickEventHandler ItemClick;

        internal void RaiseItemClick(BarItem item)
        {
            if (ItemClick != null) ItemClick(this, new ItemClickEventArgs(item, new BarItemLink(item)));
        }

        public void BeginInit() { }

        public void EndInit()
        {
            if (_built || Form == null) return;
            _built = true;
            foreach (var bar in Bars.OrderByDescending(b => b.DockRow))
            {
                var strip = bar.Build();
                var dock = bar.DockStyle == BarDockStyle.Bottom ? DockStyle.Bottom : DockStyle.Top;
                var host = DockControls.FirstOrDefault(d => d.Dock == dock);
                if (host != null)
                {
                    strip.Dock = DockStyle.Top;
                    host.Controls.Add(strip);
                }
                else
                {
                    strip.Dock = dock;
                    Form.Controls.Add(strip);
                }
            }
        }
    }

    /// <summary>A context menu of bar items (placed by the designer; nothing shows it).</summary>
    public partial class PopupMenu : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }

        public PopupMenu() { LinksPersistInfo = new LinksInfo(); }
        public PopupMenu(IContainer container) : this() { if (container != null) container.Add(this); }
        public PopupMenu(BarManager manager) : this() { Manager = manager; }

        public BarManager Manager { get; set; }
        public LinksInfo LinksPersistInfo { get; private set; }
        public string Name { get; set; }


    }
}

namespace DevExpress.XtraBars.Alerter
{
    /// <summary>Pop-up notices; the project only places one on its forms.</summary>
    public partial class AlertControl : Component
    {
        public AlertControl() { }
        public AlertControl(IContainer container) : this() { if (container != null) container.Add(this); }
    }
}
