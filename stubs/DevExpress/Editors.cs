// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): forms, buttons, labels and edit
// controls on plain Windows Forms. Each edit hosts a Windows Forms control (TextBox, ComboBox,
// CheckBox, DateTimePicker, ...) and keeps EditValue in step with it. Only members the project uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Windows Forms controls shaped like the suite's forms, buttons, labels, panels and edits.
    /// Each edit wraps an inner control made by CreateInner, and its settings live in a
    /// RepositoryItem that ApplyProperties pushes into that control. A new EditValue reaches the
    /// screen through ShowValue inside Sync. A change the user makes comes back through
    /// SetValueFromInner, which raises the changing and changed events. The LookAndFeel objects are
    /// only created, never read, so skins change nothing here.
    /// </summary>
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum ImageLocation { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }
    public enum PopupCloseMode { Normal, Cancel, Immediate, ButtonClick, CloseUpKey }
    public enum SplitCollapsePanel { None, Panel1, Panel2 }
    public enum SplitFixedPanel { None, Panel1, Panel2 }

    public partial class XtraForm : Form
    {
        /// <summary>
        /// LookAndFeel is a holder that nothing here reads, so a chosen skin has no effect. In
        /// DevExpress, the form paints with that skin.
        /// </summary>
        public XtraForm() { LookAndFeel = new UserLookAndFeel(); }
        public UserLookAndFeel LookAndFeel { get; private set; }
    }

    public partial class XtraUserControl : UserControl
    {
        public XtraUserControl() { LookAndFeel = new UserLookAndFeel(); }
        public UserLookAndFeel LookAndFeel { get; private set; }
    }

    public partial class XtraScrollableControl : ScrollableControl
    {
        public XtraScrollableControl() { AutoScroll = true; LookAndFeel = new UserLookAndFeel(); }
        public UserLookAndFeel LookAndFeel { get; private set; }
    }

    public partial class SimpleButtonImageOptions
    {
        private readonly SimpleButton _owner;
        private int _imageIndex = -1;
        private object _imageList;

        internal SimpleButtonImageOptions(SimpleButton owner) { _owner = owner; }

        public int ImageIndex { get { return _imageIndex; } set { _imageIndex = value; _owner.ApplyImage(); } }
        public object ImageList { get { return _imageList; } set { _imageList = value; _owner.ApplyImage(); } }
        public ImageLocation Location { get; set; }
        public Image Image { get { return _owner.Image; } set { _owner.Image = value; } }
    }

    /// <summary>A push button; images come from an ImageCollection by index.</summary>
    public partial class SimpleButton : Button
    {
        private readonly ToolTip _toolTip = new ToolTip();
        private string _toolTipText;
        private SuperToolTip _superTip;

        public SimpleButton() { ImageOptions = new SimpleButtonImageOptions(this); LookAndFeel = new UserLookAndFeel(); Appearance = new AppearanceObject(); }

        public SimpleButtonImageOptions ImageOptions { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public new int ImageIndex { get { return ImageOptions.ImageIndex; } set { ImageOptions.ImageIndex = value; } }
        public new object ImageList { get { return ImageOptions.ImageList; } set { ImageOptions.ImageList = value; } }
        public ImageLocation ImageLocation { get { return ImageOptions.Location; } set { ImageOptions.Location = value; } }
        public string ToolTip { get { return _toolTipText; } set { _toolTipText = value; _toolTip.SetToolTip(this, value); } }
        /// <summary>
        /// A SuperToolTip shows here as a plain tooltip holding its ToString text. DevExpress draws
        /// the title, contents and images in a rich tip.
        /// </summary>
        public SuperToolTip SuperTip { get { return _superTip; } set { _superTip = value; _toolTip.SetToolTip(this, value == null ? null : value.ToString()); } }

        internal void ApplyImage()
        {
            var image = ImageCollection.GetImage(ImageOptions.ImageList, ImageOptions.ImageIndex);
            if (image != null)
            {
                Image = image;
                // Location is stored but never read, so the image always sits left of the text. In
                // DevExpress, ImageOptions.Location places the image.
                ImageAlign = ContentAlignment.MiddleLeft;
                TextImageRelation = TextImageRelation.ImageBeforeText;
            }
        }
    }

    /// <summary>A text label.</summary>
    public partial class LabelControl : Label
    {
        private LabelAutoSizeMode _autoSizeMode = LabelAutoSizeMode.Default;

        public LabelControl() { Appearance = new AppearanceObject(); LookAndFeel = new UserLookAndFeel(); AutoSize = true; }

        public AppearanceObject Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return _autoSizeMode; }
            // Vertical turns AutoSize off, so the label neither wraps its text nor grows. In
            // DevExpress, Vertical keeps the width and grows the height to fit the wrapped text.
            set { _autoSizeMode = value; AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal; }
        }
    }

    /// <summary>A panel with the border styles of the suite.</summary>
    public partial class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles _borderStyle = BorderStyles.Default;

        public PanelControl() { base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle; Appearance = new AppearanceObject(); LookAndFeel = new UserLookAndFeel(); }

        public AppearanceObject Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }

        public new BorderStyles BorderStyle
        {
            get { return _borderStyle; }
            // Every style except NoBorder draws the same single line here. DevExpress draws each
            // BorderStyles value its own way.
            set { _borderStyle = value; base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A panel with a caption (a group box).</summary>
    public partial class GroupControl : GroupBox, ISupportInitialize
    {
        public GroupControl() { LookAndFeel = new UserLookAndFeel(); }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Two panels with a splitter; Horizontal (default) puts them side by side.</summary>
    public partial class SplitContainerControl : SplitContainer, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        private bool _horizontal = true;
        private SplitCollapsePanel _collapsePanel;
        private bool _collapsed;

        public SplitContainerControl() { Orientation = Orientation.Vertical; LookAndFeel = new UserLookAndFeel(); }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public bool Horizontal
        {
            get { return _horizontal; }
            set { _horizontal = value; Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        }

        public int SplitterPosition
        {
            get { return SplitterDistance; }
            set { if (value > 0) SplitterDistance = value; }
        }

        public new SplitFixedPanel FixedPanel
        {
            get { return (SplitFixedPanel)(int)base.FixedPanel; }
            set { base.FixedPanel = (FixedPanel)(int)value; }
        }

        /// <summary>The panel that Collapsed hides; a Collapsed set before it takes effect here.</summary>
        public SplitCollapsePanel CollapsePanel { get { return _collapsePanel; } set { _collapsePanel = value; Collapsed = _collapsed; } }

        /// <summary>Collapses or shows the panel named by CollapsePanel.</summary>
        public void SetPanelCollapsed(bool collapsed) { Collapsed = collapsed; }

        public bool Collapsed
        {
            get { return _collapsed; }
            set
            {
                _collapsed = value;
                if (_collapsePanel == SplitCollapsePanel.Panel1) Panel1Collapsed = value;
                else if (_collapsePanel == SplitCollapsePanel.Panel2) Panel2Collapsed = value;
            }
        }
    }

    /// <summary>
    /// Base of every edit: hosts a Windows Forms control (Inner) and keeps EditValue in step with it.
    /// </summary>
    public partial class BaseEdit : Control, ISupportInitialize
    {
        private object _editValue;
        private string _errorText;
        private ErrorProvider _errorProvider;
        private bool _syncing;
        private SuperToolTip _superTip;
        private ToolTip _toolTip;
        private RepositoryItem _properties;

        public BaseEdit()
        {
            Inner = CreateInner();
            Inner.Dock = DockStyle.Fill;
            Controls.Add(Inner);
            Inner.TextChanged += (s, e) => { if (!_syncing) OnInnerChanged(); };
            Inner.KeyDown += (s, e) => OnKeyDown(e);
            Inner.KeyUp += (s, e) => OnKeyUp(e);
            Inner.KeyPress += (s, e) => OnKeyPress(e);
            Inner.Click += (s, e) => OnClick(e);
            Inner.DoubleClick += (s, e) => OnDoubleClick(e);
            Inner.MouseUp += (s, e) => OnMouseUp(e);
            Inner.MouseDown += (s, e) => OnMouseDown(e);
            Inner.Enter += (s, e) => OnEnter(e);
            Inner.Leave += (s, e) => OnLeave(e);
            LookAndFeel = new UserLookAndFeel();
        }

        /// <summary>The hosted Windows Forms control.</summary>
        protected internal Control Inner { get; private set; }

        protected virtual Control CreateInner() { return new TextBox(); }

        /// <summary>The edit's settings; each edit class narrows the type.</summary>
        public RepositoryItem Properties
        {
            get
            {
                if (_properties == null)
                {
                    _properties = CreateRepositoryItem();
                    _properties.OwnerEdits.Add(this);
                }
                return _properties;
            }
        }

        internal RepositoryItem PropertiesBase { get { return Properties; } }

        /// <summary>Takes shared settings (a repository item of a grid row or column) as its own.</summary>
        internal void UseProperties(RepositoryItem item)
        {
            if (_properties != null) _properties.OwnerEdits.Remove(this);
            _properties = item;
            item.OwnerEdits.Add(this);
            ApplyProperties();
        }

        protected virtual RepositoryItem CreateRepositoryItem() { return new RepositoryItem(); }

        /// <summary>Settings changed: the edit applies them to the hosted control.</summary>
        protected internal virtual void ApplyProperties()
        {
            // ReadOnly disables and greys out check boxes, combos, date pickers and spinners here.
            // In DevExpress, a read-only editor stays enabled and focusable and only refuses
            // edits.
            Inner.Enabled = !Properties.ReadOnly || !(Inner is CheckBox || Inner is ComboBox || Inner is DateTimePicker || Inner is NumericUpDown);
        }

        public UserLookAndFeel LookAndFeel { get; private set; }
        public object MenuManager { get; set; }
        public bool IsModified { get; set; }

        public AppearanceObject Appearance { get { return Properties.Appearance; } }

        public SuperToolTip SuperTip
        {
            get { return _superTip; }
            set
            {
                _superTip = value;
                if (_toolTip == null) _toolTip = new ToolTip();
                _toolTip.SetToolTip(Inner, value == null ? null : value.ToString());
            }
        }

        public string ToolTip
        {
            get { return _toolTip == null ? null : _toolTip.GetToolTip(Inner); }
            set { if (_toolTip == null) _toolTip = new ToolTip(); _toolTip.SetToolTip(Inner, value); }
        }

        public virtual object EditValue
        {
            get { return _editValue; }
            set
            {
                if (Equals(_editValue, value)) return;
                var changing = new ChangingEventArgs(_editValue, value);
                if (EditValueChanging != null) EditValueChanging(this, changing);
                Properties.RaiseEditValueChanging(this, changing);
                if (changing.Cancel) { ShowValue(); return; }
                _editValue = changing.NewValue;
                ShowValue();
                OnEditValueChanged();
            }
        }

        public override string Text
        {
            get { return Inner.Text; }
            set { Inner.Text = value; }
        }

        public string ErrorText
        {
            get { return _errorText; }
            set
            {
                _errorText = value;
                if (_errorProvider == null) _errorProvider = new ErrorProvider();
                _errorProvider.SetError(this, value ?? "");
            }
        }

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;

        /// <summary>Shows EditValue in the hosted control.</summary>
        protected virtual void ShowValue()
        {
            Sync(() => Inner.Text = _editValue == null ? "" : Convert.ToString(_editValue));
        }

        /// <summary>The user changed the hosted control: read its value into EditValue.</summary>
        protected virtual void OnInnerChanged()
        {
            SetValueFromInner(Inner.Text);
        }

        protected void SetValueFromInner(object value)
        {
            if (Equals(_editValue, value)) return;
            var changing = new ChangingEventArgs(_editValue, value);
            if (EditValueChanging != null) EditValueChanging(this, changing);
            Properties.RaiseEditValueChanging(this, changing);
            if (changing.Cancel) { ShowValue(); return; }
            _editValue = changing.NewValue;
            if (!Equals(changing.NewValue, value)) ShowValue();
            IsModified = true;
            OnEditValueChanged();
        }

        protected void Sync(Action action)
        {
            _syncing = true;
            try { action(); }
            finally { _syncing = false; }
        }

        protected virtual void OnEditValueChanged()
        {
            OnTextChanged(EventArgs.Empty);
            if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty);
            Properties.RaiseEditValueChanged(this);
        }

        /// <summary>Clears the error, then runs the Validating/Validated handlers; false when one cancels.</summary>
        public bool DoValidate()
        {
            ErrorText = null;
            var e = new CancelEventArgs();
            OnValidating(e);
            if (e.Cancel) return false;
            OnValidated(EventArgs.Empty);
            return true;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Inner.Focus();
        }

        protected override Size DefaultSize { get { return new Size(100, 20); } }

        public virtual void BeginInit() { }
        public virtual void EndInit() { ApplyProperties(); ShowValue(); }
    }

    /// <summary>A one-line text edit on a TextBox.</summary>
    public partial class TextEdit : BaseEdit
    {
        public TextEdit()
        {
            Inner.KeyDown += (s, e) =>
            {
                // Only the Up and Down keys raise Spin here. In DevExpress, turning the mouse
                // wheel over the edit raises it too.
                if (e.KeyCode != Keys.Up && e.KeyCode != Keys.Down) return;
                var args = new SpinEventArgs(e.KeyCode == Keys.Up);
                Properties.RaiseSpin(this, args);
                e.Handled = args.Handled;
            };
        }

        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)PropertiesBase; } }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTextEdit(); }

        protected internal override void ApplyProperties()
        {
            base.ApplyProperties();
            var textBox = Inner as TextBox;
            if (textBox == null) return;
            textBox.ReadOnly = Properties.ReadOnly || Properties.TextEditStyle != TextEditStyles.Standard;
            textBox.PasswordChar = Properties.PasswordChar;
            textBox.TextAlign = Properties.Appearance.TextOptions.HAlignment == HorzAlignment.Far ? HorizontalAlignment.Right : HorizontalAlignment.Left;
        }

        public override object EditValue
        {
            get { return base.EditValue; }
            set { base.EditValue = value; }
        }
    }

    /// <summary>A text edit with buttons beside it; a click raises ButtonClick.</summary>
    public partial class ButtonEdit : TextEdit
    {
        private readonly List<Button> _buttonControls = new List<Button>();

        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)PropertiesBase; } }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemButtonEdit(); }

        public event ButtonPressedEventHandler ButtonClick;

        protected internal override void ApplyProperties()
        {
            base.ApplyProperties();
            foreach (var b in _buttonControls) { Controls.Remove(b); b.Dispose(); }
            _buttonControls.Clear();
            // ComboBoxEdit, DateEdit, TimeEdit and SpinEdit host no TextBox, so their
            // Properties.Buttons are never drawn. In DevExpress, these edits show their buttons.
            if (!(Inner is TextBox)) return;
            foreach (var editorButton in Properties.Buttons)
            {
                if (!editorButton.Visible) continue;
                var button = new Button { Dock = DockStyle.Right, Width = 22, Text = editorButton.DisplayText, Enabled = editorButton.Enabled, Tag = editorButton };
                button.Click += (s, e) => PerformClick((EditorButton)((Button)s).Tag);
                _buttonControls.Add(button);
                Controls.Add(button);
            }
        }

        public void PerformClick(EditorButton button)
        {
            var e = new ButtonPressedEventArgs(button);
            if (ButtonClick != null) ButtonClick(this, e);
            Properties.RaiseButtonClick(this, e);
        }
    }

    /// <summary>A multi-line text edit.</summary>
    public partial class MemoEdit : TextEdit
    {
        protected override Control CreateInner() { return new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = true }; }

        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)PropertiesBase; } }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMemoEdit(); }

        protected internal override void ApplyProperties()
        {
            base.ApplyProperties();
            var textBox = (TextBox)Inner;
            textBox.WordWrap = Properties.WordWrap;
            textBox.ScrollBars = Properties.WordWrap ? ScrollBars.Vertical : ScrollBars.Both;
        }

    }

    /// <summary>
    /// A drop-down list of Properties.Items on a ComboBox; EditValue is the chosen item. Closing the list
    /// raises Properties.Closed.
    /// </summary>
    public partial class ComboBoxEdit : ButtonEdit
    {
        protected override Control CreateInner()
        {
            var combo = new ComboBox();
            combo.SelectedIndexChanged += (s, e) =>
            {
                if (_filling) return;
                SetValueFromInner(combo.SelectedItem);
                if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
                Properties.RaiseSelectedIndexChanged(this);
            };
            // Closed always reports PopupCloseMode.Normal here, even when the list is dismissed
            // with Escape. DevExpress passes the real reason, such as Cancel.
            combo.DropDownClosed += (s, e) => Properties.RaiseClosed(this, new ClosedEventArgs(PopupCloseMode.Normal));
            return combo;
        }

        private bool _filling;
        private ComboBox Combo { get { return (ComboBox)Inner; } }

        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)PropertiesBase; } }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemComboBox(); }

        public event EventHandler SelectedIndexChanged;

        public int SelectedIndex { get { return Combo.SelectedIndex; } set { Combo.SelectedIndex = value; } }
        public object SelectedItem { get { return Combo.SelectedItem; } set { Combo.SelectedItem = value; } }

        protected internal override void ApplyProperties()
        {
            base.ApplyProperties();
            Combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            FillItems();
        }

        private void FillItems()
        {
            _filling = true;
            try
            {
                Combo.Items.Clear();
                foreach (var item in Properties.Items) Combo.Items.Add(item);
            }
            finally { _filling = false; }
            ShowValue();
        }

        protected override void ShowValue()
        {
            Sync(() =>
            {
                _filling = true;
                try
                {
                    int index = EditValue == null ? -1 : Combo.Items.IndexOf(EditValue);
                    Combo.SelectedIndex = index;
                    if (index < 0 && Combo.DropDownStyle == ComboBoxStyle.DropDown) Combo.Text = EditValue == null ? "" : EditValue.ToString();
                }
                finally { _filling = false; }
            });
        }

        protected override void OnInnerChanged()
        {
            if (Combo.DropDownStyle == ComboBoxStyle.DropDown && Combo.SelectedIndex < 0) SetValueFromInner(Combo.Text);
        }
    }

    /// <summary>A drop-down list filled from Properties.DataSource; EditValue is the ValueMember of the choice.</summary>
    public partial class LookUpEdit : BaseEdit
    {
        private bool _filling;

        protected override Control CreateInner()
        {
            var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            combo.SelectedIndexChanged += (s, e) => { if (!_filling) SetValueFromInner(combo.SelectedIndex < 0 ? null : combo.SelectedValue); };
            return combo;
        }

        private ComboBox Combo { get { return (ComboBox)Inner; } }

        public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)PropertiesBase; } }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemLookUpEdit(); }


        protected internal override void ApplyProperties()
        {
            base.ApplyProperties();
            _filling = true;
            try
            {
                Combo.DataSource = null;
                if (Properties.DataSource != null)
                {
                    var first = Properties.Columns.FirstOrDefault(c => c.Visible);
                    // Only one member is shown, in a plain list: DisplayMember, or else the first
                    // visible column. DevExpress shows every visible column in a popup grid.
                    Combo.DisplayMember = !string.IsNullOrEmpty(Properties.DisplayMember) ? Properties.DisplayMember : first != null ? first.FieldName : "";
                    Combo.ValueMember = Properties.ValueMember ?? "";
                    Combo.DataSource = Properties.DataSource;
                }
            }
            finally { _filling = false; }
            ShowValue();
        }

        protected override void ShowValue()
        {
            Sync(() =>
            {
                _filling = true;
                try
                {
                    if (Combo.DataSource == null) return;
                    if (EditValue == null) Combo.SelectedIndex = -1;
                    // Without a ValueMember the value is the row itself.
                    else if (Combo.ValueMember.Length == 0) Combo.SelectedItem = EditValue;
                    else Combo.SelectedValue = EditValue;
                }
                finally { _filling = false; }
            });
        }

        protected override void OnInnerChanged() { }
    }

    /// <summary>A check box; EditValue is the checked state.</summary>
    public partial class CheckEdit : BaseEdit
    {
        protected override Control CreateInner()
        {
            var box = new CheckBox();
            box.CheckedChanged += (s, e) =>
            {
                SetValueFromInner(box.Checked);
                if (CheckedChanged != null) CheckedChanged(this, EventArgs.Empty);
            };
            return box;
        }

        private CheckBox Box { get { return (CheckBox)Inner; } }

        public CheckEdit() { EditValue = false; }

        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)PropertiesBase; } }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCheckEdit(); }

        public event EventHandler CheckedChanged;

        public bool Checked
        {
            get { return Box.Checked; }
            set { Box.Checked = value; }
        }

        public CheckState CheckState { get { return Box.CheckState; } set { Box.CheckState = value; } }

        public override string Text { get { return Properties.Caption; } set { Properties.Caption = value; } }

        protected internal override void ApplyProperties()
        {
            base.ApplyProperties();
            Box.Text = Properties.Caption;
        }

        protected override void ShowValue()
        {
            // Any EditValue other than true shows as unchecked. DevExpress maps values through
            // Properties.ValueChecked, ValueUnchecked and ValueGrayed, and can show the grayed
            // state.
            bool value = EditValue is bool && (bool)EditValue;
            if (Box.Checked != value) Box.Checked = value;
        }

        protected override void OnInnerChanged() { }
    }

    /// <summary>A date edit on a DateTimePicker.</summary>
    public partial class DateEdit : DateTimePickerEdit
    {
        protected override Control CreateInner() { return CreatePicker(DateTimePickerFormat.Short); }

        public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)PropertiesBase; } }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemDateEdit(); }

        public DateTime DateTime { get { return PickedValue; } set { EditValue = value; } }
    }

    /// <summary>A time edit on a DateTimePicker with up/down buttons; the format is Properties.Mask.EditMask.</summary>
    public partial class TimeEdit : DateTimePickerEdit
    {
        protected override Control CreateInner() { return CreatePicker(DateTimePickerFormat.Custom); }

        public new RepositoryItemTimeEdit Properties { get { return (RepositoryItemTimeEdit)PropertiesBase; } }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTimeEdit(); }

        public DateTime Time { get { return PickedValue; } set { EditValue = value; } }

        protected internal override void ApplyProperties()
        {
            base.ApplyProperties();
            if (!string.IsNullOrEmpty(Properties.Mask.EditMask)) ((DateTimePicker)Inner).CustomFormat = Properties.Mask.EditMask;
        }
    }

    /// <summary>The DateTimePicker edit under DateEdit and TimeEdit; EditValue is the picked DateTime.</summary>
    public abstract partial class DateTimePickerEdit : ButtonEdit
    {
        internal DateTimePickerEdit() { }

        internal DateTimePicker CreatePicker(DateTimePickerFormat format)
        {
            var picker = new DateTimePicker { Format = format };
            if (format == DateTimePickerFormat.Custom)
            {
                picker.CustomFormat = "HH:mm:ss";
                picker.ShowUpDown = true;
            }
            picker.ValueChanged += (s, e) => SetValueFromInner(picker.Value);
            return picker;
        }

        /// <summary>EditValue as a DateTime; MinValue when it holds none.</summary>
        internal DateTime PickedValue { get { return EditValue is DateTime ? (DateTime)EditValue : DateTime.MinValue; } }

        protected override void ShowValue()
        {
            var picker = (DateTimePicker)Inner;
            // A null or non-date EditValue leaves the picker showing its last date. In DevExpress,
            // an empty date edit shows blank text.
            if (!(EditValue is DateTime)) return;
            var value = (DateTime)EditValue;
            if (value < picker.MinDate) value = picker.MinDate;
            if (value > picker.MaxDate) value = picker.MaxDate;
            if (picker.Value != value) picker.Value = value;
        }

        protected override void OnInnerChanged() { }
    }

    /// <summary>A number edit on a NumericUpDown.</summary>
    public partial class SpinEdit : ButtonEdit
    {
        protected override Control CreateInner()
        {
            var spin = new NumericUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue };
            spin.ValueChanged += (s, e) => SetValueFromInner(spin.Value);
            return spin;
        }

        public SpinEdit() { EditValue = 0m; }

        private NumericUpDown Spin { get { return (NumericUpDown)Inner; } }

        public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)PropertiesBase; } }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemSpinEdit(); }

        public decimal Value
        {
            get { return EditValue == null ? 0m : Convert.ToDecimal(EditValue); }
            set { EditValue = value; }
        }

        protected internal override void ApplyProperties()
        {
            base.ApplyProperties();
            if (Properties.MinValue != 0 || Properties.MaxValue != 0)
            {
                Spin.Minimum = Properties.MinValue;
                Spin.Maximum = Properties.MaxValue;
            }
            Spin.Increment = Properties.Increment;
            Spin.DecimalPlaces = Properties.IsFloatValue ? 2 : 0;
            Spin.ReadOnly = Properties.ReadOnly;
        }

        protected override void ShowValue()
        {
            decimal value = Value;
            if (value < Spin.Minimum) value = Spin.Minimum;
            if (value > Spin.Maximum) value = Spin.Maximum;
            Sync(() => Spin.Value = value);
        }

        protected override void OnInnerChanged() { }
    }

    /// <summary>A progress bar that runs without end (marquee).</summary>
    public partial class MarqueeProgressBarControl : BaseEdit
    {
        /// <summary>
        /// The marquee speed is fixed at 30, and Properties is never read. In DevExpress,
        /// Properties.MarqueeAnimationSpeed sets the speed.
        /// </summary>
        protected override Control CreateInner() { return new ProgressBar { Style = ProgressBarStyle.Marquee, MarqueeAnimationSpeed = 30 }; }

        public new RepositoryItemMarqueeProgressBar Properties { get { return (RepositoryItemMarqueeProgressBar)PropertiesBase; } }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMarqueeProgressBar(); }

        protected override void ShowValue() { }

        protected override void OnInnerChanged() { }
    }

}
