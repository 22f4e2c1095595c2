// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Repository and .Controls): the
// settings objects of the edits ("repository items"), editor buttons and the edit events. Used by the
// edits, the grid columns and the bar edit items. Only members the project uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of an edit; a change is applied to the edit that owns them.</summary>
    public partial class RepositoryItem : Component, ISupportInitialize
    {
        /// <summary>
        /// Imitates DevExpress repository items: each settings object keeps the edits that use it
        /// and, when a property with a Changed call is set outside BeginInit/EndInit, asks each of
        /// them to reapply its properties. A cell edit goes through EditCell, which raises
        /// EditValueChanging, stores the possibly altered value unless cancelled, then raises
        /// EditValueChanged.
        /// </summary>
        private bool _readOnly;

        public RepositoryItem() { Appearance = new AppearanceObject(); LookAndFeel = new UserLookAndFeel(); AutoHeight = true; }

        /// <summary>The edits using these settings.</summary>
        internal List<BaseEdit> OwnerEdits { get; } = new List<BaseEdit>();

        public string Name { get; set; }
        public AppearanceObject Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }
        public bool AutoHeight { get; set; }
        public bool AllowFocused { get; set; } = true;
        public object Tag { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public bool ReadOnly { get { return _readOnly; } set { _readOnly = value; Changed(); } }
        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;

        internal void RaiseEditValueChanging(object sender, ChangingEventArgs e)
        {
            if (EditValueChanging != null) EditValueChanging(sender, e);
        }

        /// <summary>A cell edit through these settings: Changing (may cancel or alter the value), store, Changed.</summary>
        internal void EditCell(object sender, object oldValue, object newValue, Action<object> store)
        {
            var changing = new ChangingEventArgs(oldValue, newValue);
            RaiseEditValueChanging(sender, changing);
            if (changing.Cancel) return;
            store(changing.NewValue);
            RaiseEditValueChanged(sender);
        }

        protected void Changed()
        {
            if (_initializing) return;
            foreach (var edit in OwnerEdits) edit.ApplyProperties();
        }

        internal void RaiseEditValueChanged(object sender)
        {
            if (EditValueChanged != null) EditValueChanged(sender, EventArgs.Empty);
        }

        private bool _initializing;
        public void BeginInit() { _initializing = true; }
        public void EndInit() { _initializing = false; Changed(); }

        /// <summary>An edit for a grid cell or bar item using these settings.</summary>
        internal virtual BaseEdit CreateEditor() { return new TextEdit(); }
    }

    public partial class RepositoryItemTextEdit : RepositoryItem
    {
        private char _passwordChar;
        private TextEditStyles _textEditStyle;

        public RepositoryItemTextEdit() { Mask = new MaskProperties(); }

        public MaskProperties Mask { get; private set; }
        public char PasswordChar { get { return _passwordChar; } set { _passwordChar = value; Changed(); } }
        /// <summary>
        /// Unlike the library, where UseSystemPasswordChar is its own flag that shows the system
        /// password character, here it is read from PasswordChar: setting true stores '*', false
        /// stores '\0', and any nonzero PasswordChar reads as true.
        /// </summary>
        public bool UseSystemPasswordChar { get { return _passwordChar != '\0'; } set { PasswordChar = value ? '*' : '\0'; } }
        public TextEditStyles TextEditStyle { get { return _textEditStyle; } set { _textEditStyle = value; Changed(); } }

        /// <summary>Up/Down key in the edit; a handler may set Handled to keep the text.</summary>
        public event SpinEventHandler Spin;

        internal void RaiseSpin(object sender, SpinEventArgs e)
        {
            if (Spin != null) Spin(sender, e);
        }
    }

    public partial class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public RepositoryItemButtonEdit()
        {
            Buttons = new EditorButtonCollection();
            Buttons.Changed += (s, e) => Changed();
        }

        public EditorButtonCollection Buttons { get; private set; }

        public event ButtonPressedEventHandler ButtonClick;

        internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (ButtonClick != null) ButtonClick(sender, e);
        }

        internal override BaseEdit CreateEditor() { return new ButtonEdit(); }
    }

    public partial class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        private bool _wordWrap = true;
        public bool WordWrap { get { return _wordWrap; } set { _wordWrap = value; Changed(); } }
        public ScrollBars ScrollBars { get; set; }
        internal override BaseEdit CreateEditor() { return new MemoEdit(); }
    }

    /// <summary>The entries of a combo box; a change refills it.</summary>
    public partial class ComboBoxItemCollection : Collection<object>
    {
        internal event EventHandler Changed;

        public void AddRange(ICollection items)
        {
            foreach (var item in items) Items.Add(item);
            OnChanged();
        }

        public void AddRange(object[] items) { AddRange((ICollection)items); }

        /// <summary>
        /// These do nothing in this stub, so each insert, remove or clear still raises Changed at
        /// once, unlike the library, which holds change notifications until EndUpdate.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }

        protected override void InsertItem(int index, object item) { base.InsertItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void SetItem(int index, object item) { base.SetItem(index, item); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }

        private void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
    }

    public partial class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox()
        {
            Items = new ComboBoxItemCollection();
            Items.Changed += (s, e) => Changed();
        }

        public ComboBoxItemCollection Items { get; private set; }

        public event EventHandler SelectedIndexChanged;
        public event ClosedEventHandler Closed;

        internal void RaiseSelectedIndexChanged(object sender)
        {
            if (SelectedIndexChanged != null) SelectedIndexChanged(sender, EventArgs.Empty);
        }

        internal void RaiseClosed(object sender, ClosedEventArgs e)
        {
            if (Closed != null) Closed(sender, e);
        }

        internal override BaseEdit CreateEditor() { return new ComboBoxEdit(); }
    }

    public partial class RepositoryItemLookUpEdit : RepositoryItemButtonEdit
    {
        private object _dataSource;
        private string _displayMember;
        private string _valueMember;

        public RepositoryItemLookUpEdit() { Columns = new LookUpColumnInfoCollection(); }

        public LookUpColumnInfoCollection Columns { get; private set; }
        public object DataSource { get { return _dataSource; } set { _dataSource = value; Changed(); } }
        public string DisplayMember { get { return _displayMember; } set { _displayMember = value; Changed(); } }
        public string ValueMember { get { return _valueMember; } set { _valueMember = value; Changed(); } }
        public bool ShowHeader { get; set; }

        internal override BaseEdit CreateEditor() { return new LookUpEdit(); }
    }

    public partial class RepositoryItemCheckEdit : RepositoryItem
    {
        private string _caption = "";
        public string Caption { get { return _caption; } set { _caption = value ?? ""; Changed(); } }
        public bool AllowGrayed { get; set; }
        internal override BaseEdit CreateEditor() { return new CheckEdit(); }
    }

    public partial class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemDateEdit() { VistaTimeProperties = new RepositoryItemTimeEdit(); }
        public RepositoryItemTimeEdit VistaTimeProperties { get; private set; }
        internal override BaseEdit CreateEditor() { return new DateEdit(); }
    }

    public partial class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {        internal override BaseEdit CreateEditor() { return new TimeEdit(); }
    }

    public partial class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        private decimal _minValue;
        private decimal _maxValue;
        private decimal _increment = 1;
        private bool _isFloatValue = true;

        public decimal MinValue { get { return _minValue; } set { _minValue = value; Changed(); } }
        public decimal MaxValue { get { return _maxValue; } set { _maxValue = value; Changed(); } }
        public decimal Increment { get { return _increment; } set { _increment = value; Changed(); } }
        public bool IsFloatValue { get { return _isFloatValue; } set { _isFloatValue = value; Changed(); } }

        internal override BaseEdit CreateEditor() { return new SpinEdit(); }
    }

    public partial class RepositoryItemMarqueeProgressBar : RepositoryItem
    {
        public ProgressAnimationMode ProgressAnimationMode { get; set; }
        public bool UseParentBackground { get; set; }
        internal override BaseEdit CreateEditor() { return new MarqueeProgressBarControl(); }
    }

    public partial class RepositoryItemProgressBar : RepositoryItem
    {
        /// <summary>
        /// With no CreateEditor override, a grid cell or bar item using these settings gets the
        /// base TextEdit here, where the library uses a progress bar control.
        /// </summary>
        private int _minimum;
        private int _maximum = 100;

        public int Minimum { get { return _minimum; } set { _minimum = value; Changed(); } }
        public int Maximum { get { return _maximum; } set { _maximum = value; Changed(); } }
    }

    /// <summary>The repository items a grid or bar manager holds for its columns and items.</summary>
    public partial class RepositoryItemCollection : List<RepositoryItem>
    {
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, Simple, Regular, RegEx, Numeric, DateTime, DateTimeAdvancingCaret, Custom }

    public partial class MaskProperties
    {
        public string EditMask { get; set; }
        public MaskType MaskType { get; set; }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical, User1, User2, User3, User4, User5, User6, User7, User8, User9 }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, SpinUp, SpinDown, SpinRight, SpinLeft, Minus, Plus, OK, Delete, Undo, Redo, Search, Clear, DropDown }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum EditValueChangedFiringMode { Default, Buffered }

    /// <summary>A button beside a ButtonEdit.</summary>
    public partial class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; Visible = true; Enabled = true; }
        public EditorButton(ButtonPredefines kind, string caption) : this(kind) { Caption = caption; }

        public ButtonPredefines Kind { get; set; }
        public string Caption { get; set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }
        public object Tag { get; set; }
        public Image Image { get; set; }
        public string ToolTip { get; set; }
        public int Index { get; internal set; }

        internal string DisplayText
        {
            get
            {
                // Buttons get a text label here, the Caption if set or else a mark picked by Kind,
                // where the library draws predefined glyph images.
                if (!string.IsNullOrEmpty(Caption)) return Caption;
                switch (Kind)
                {
                    case ButtonPredefines.Combo: case ButtonPredefines.DropDown: case ButtonPredefines.Down: return "v";
                    case ButtonPredefines.Close: case ButtonPredefines.Delete: case ButtonPredefines.Clear: return "x";
                    case ButtonPredefines.Plus: return "+";
                    case ButtonPredefines.Minus: return "-";
                    default: return "...";
                }
            }
        }
    }

    public partial class EditorButtonCollection : Collection<EditorButton>
    {
        internal event EventHandler Changed;

        public void AddRange(EditorButton[] buttons)
        {
            foreach (var button in buttons) Add(button);
        }

        protected override void InsertItem(int index, EditorButton item)
        {
            base.InsertItem(index, item);
            for (int i = 0; i < Count; i++) this[i].Index = i;
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            if (Changed != null) Changed(this, EventArgs.Empty);
        }
    }

    public partial class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; private set; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public partial class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; private set; }
        public object NewValue { get; set; }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public partial class ClosedEventArgs : EventArgs
    {
        public ClosedEventArgs(PopupCloseMode closeMode) { CloseMode = closeMode; }
        public PopupCloseMode CloseMode { get; private set; }
    }

    public delegate void ClosedEventHandler(object sender, ClosedEventArgs e);

    public partial class SpinEventArgs : System.ComponentModel.HandledEventArgs
    {
        public SpinEventArgs(bool isSpinUp) { IsSpinUp = isSpinUp; }
        public bool IsSpinUp { get; set; }
    }

    public delegate void SpinEventHandler(object sender, SpinEventArgs e);

    public partial class LookUpColumnInfo
    {
        public LookUpColumnInfo() { }
        public LookUpColumnInfo(string fieldName) { FieldName = fieldName; }
        public LookUpColumnInfo(string fieldName, string caption) { FieldName = fieldName; Caption = caption; }
        public LookUpColumnInfo(string fieldName, string caption, int width) : this(fieldName, caption) { Width = width; }
        public LookUpColumnInfo(string fieldName, int width, string caption) : this(fieldName, caption) { Width = width; }
        /// <summary>
        /// formatType, formatString and alignment are ignored in this stub, unlike the library,
        /// which keeps them on the column.
        /// </summary>
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, HorzAlignment alignment)
            : this(fieldName, caption, width) { Visible = visible; }

        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; } = true;
    }

    public partial class LookUpColumnInfoCollection : List<LookUpColumnInfo>
    {
    }
}
