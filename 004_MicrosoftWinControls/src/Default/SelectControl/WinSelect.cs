/*
 * WinSelect is a picker control made of a borderless text box and a drop-down button. It opens a
 * popup form to choose a value: either a list form that FilterForm creates on first use and that
 * follows typing, or a form the caller assigns to SelectForm. Text and Value are kept in the text
 * box's Text and Tag, and when Data and Binder are set they are also read from and written to
 * properties of the bound object. Keys, clicks and text changes lead to ShowPopupForm, which gets
 * and places the form through GetPopupForm. A choice comes back through SetData, which updates the
 * text and value and raises ValueChanged and AfterSelect. The IsFocused, IsSaving and m_isInputing
 * flags are shared by the handlers, and several steps are run later through UIAssistor calls that
 * name a method and a delay.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Microsoft.WinControls.Common;
using System.Drawing.Drawing2D;
using Microsoft.Common;
using Microsoft.WinControls.ComModel;
using Microsoft.WinControls.Default.DataGrid;
using Microsoft.WinControls.Default.DropDownIcon;
using Microsoft.WinControls.InputPrompt;

namespace Microsoft.WinControls.Default.SelectControl
{
    /// <summary>
    /// BeforeShowDialog and AfterShowDialog use this signature; for BeforeShowDialog, returning
    /// true makes ShowPopupForm return before the form is shown.
    /// </summary>
    public delegate bool SelectControlShowDialogHandler(Form _parent, WinSelect _sender, Form _dialog);
    /// <summary>
    /// ValueChanged receives the bound Data object, the current Text and Value, and the tag that
    /// was passed to SetData.
    /// </summary>
    public delegate void SelectControlDataChangedHandler(WinSelect _sender, object _data, String _Text, object _value, object _tag);

    public partial class WinSelect : UserControl
    {
        /// <summary>
        /// Corner radius that OnPaint uses for both the rounded fill and the border.
        /// </summary>
        private int m_radius;
        #region extend event
        /// <summary>
        /// These are plain delegate fields, not events; each one is invoked only when it is
        /// non-null.
        /// </summary>
        public KeyEventHandler AfterKeyDown;
        public KeyEventHandler AfterKeyUp;
        /// <summary>
        /// This field hides the inherited TextChanged event; it is raised from TextChangedCallback
        /// with the inner text box as sender.
        /// </summary>
        public EventHandler TextChanged;
        /// <summary>
        /// Raised only from SetData, and only when _isTriggerValueChanged is true and isChanged is
        /// true.
        /// </summary>
        public SelectControlDataChangedHandler ValueChanged;
        public EventHandler LostFocused;
        public SelectControlShowDialogHandler BeforeShowDialog;
        public SelectControlShowDialogHandler AfterShowDialog;
        /// <summary>
        /// Raised at the end of every SetData call with its tag, and from filter_afterConfirm with
        /// the data the popup confirmed.
        /// </summary>
        public WinSelectAfterSelected AfterSelect;
        /// <summary>
        /// Fallback action for Enter and for a button click when neither one opens a popup.
        /// </summary>
        public EventHandler ButtonClick;
        /// <summary>
        /// Copied onto the popup as its InitFaceHandler in ShowPopupForm when the popup implements
        /// SelectDialogInterface.
        /// </summary>
        public InitFaceHandler InitPopupFormHandler;
        #endregion

        #region property
        /// <summary>
        /// Called by CallSearchHandler with this control, the popup form and the current text, only
        /// in Dynamic mode while the filter form is visible.
        /// </summary>
        public SearchHandler SearchHandler { get; set; }

        #region Basic Properity
        public int Radius 
        {
            get { return m_radius; }
            // The setter only stores the value; it does not request a repaint.
            set
            {
                m_radius = value;
            }
        }

        public Color BorderColor { get; set; } = Color.Silver;

        [Description("Custom")]
        public Color FocusForeColor { get; set; } = Color.White;

        [Description("Custom")]
        public Color FocusBackColor { get; set; } = Color.FromArgb(108, 139, 211);

        /// <summary>
        /// Color.Empty is passed to DrawArcBorder unchanged whenever the control itself has focus.
        /// </summary>
        [Description("Custom")]
        public Color FocusBorderColor { get; set; } = Color.Empty;

        public Color DisableForeColor { get; set; } = SystemColors.GrayText;

        public Color DisabledBackColor { get; set; } = Color.FromArgb(210, 210, 210);

        public Color DisabledBorderColor { get; set; } = Color.Silver;
        #endregion

        /// <summary>
        /// Forwards to the button's style, then redoes layout and colors; styles whose names begin
        /// with "sys" also trigger the height and font limits in OnSizeChanged.
        /// </summary>
        [Description("set control falt style")]
        public SelectButtonStyle SelectButtonStyle
        {
            get { return this.button.ButtonStyle; }
            set
            {
                this.button.ButtonStyle = value;
                RefreshFace();
            }
        }

        #region display and style
        /// <summary>
        /// The enum's default value makes GetPopupForm use SelectForm; any other value uses
        /// FilterForm. Dynamic opens the filter while typing, and Static opens it on Enter or a
        /// button click.
        /// </summary>
        public SearchDialogPresentMode SearchMode { get; set; } = SearchDialogPresentMode.Dynamic;

        /// <summary>
        /// WinSelectLeftTopAndWidth always places the popup at the control without a border; any
        /// other value does that only for the "textChanged" and "manual-call" actions.
        /// </summary>
        public DialogPresentPosition DialogPresentPosition { get; set; } = DialogPresentPosition.ScreenCetner;

        /// <summary>
        /// Chooses between FrmDropDownListOne and FrmDropDownListMutil only when FilterForm first
        /// creates its form, so the choice stays until ClearForms drops that form. GetPopupForm
        /// also copies it to the dialog.
        /// </summary>
        [DefaultValue(SelectMode.One)]
        public SelectMode SelectMode { get; set; }

        /// <summary>
        /// Defaults to true, so the text box starts read-only and drawn in DisableForeColor.
        /// </summary>
        private bool m_readonly = true;
        public bool ReadOnly
        {
            get { return m_readonly; }
            set
            {
                m_readonly = value;
                RefreshFace();
            }
        }

        /// <summary>
        /// When true, Enter and button clicks in Static mode skip the filter form and fall through
        /// to ButtonClick.
        /// </summary>
        public bool IsManualPopupFrom { get; set; }
        #endregion

        /// <summary>
        /// DisplayMember, ValueMemeber, TailMemeber and ListName name properties on Data that Text
        /// and Value read and write. Content serialization makes the designer write out the
        /// config's own members.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BindConfig Binder { get; set; } = new BindConfig();
        public SaveReturnConfig ReturnConfig { get; set; } = new SaveReturnConfig();
        /// <summary>
        /// Set in textBox_enter only when IsFocused is false, which means focus came from outside
        /// the control and not from its own button.
        /// </summary>
        public string EnterText { get; set; } = "";
        public object EnterValue { get; set; } = "";
        /// <summary>
        /// Baseline for Escape to restore and for SetData's change test; the Text setter stores the
        /// old text here before it overwrites.
        /// </summary>
        [Browsable(false)]
        public string PreviousText { get; set; } = "";
        [Browsable(false)]
        public object PreviousValue { get; set; }

        [Browsable(false)]
        [Description("set control text")]
        public string Text
        {
            get 
            {
                // When bound, every read rebuilds the text from Data and writes it into the text
                // box, so reading Text has a side effect. With ListName set, the list property is
                // read and GetValueString builds the text; otherwise DisplayMember is read and
                // TailMemeber is added in parentheses.
                if (Data != null && Binder != null && !string.IsNullOrEmpty(Binder.DisplayMember))
                {
                    string txt = "";
                    if (Data != null && !string.IsNullOrEmpty(Binder.ListName))
                    {
                        object list = Microsoft.Common.Entity.GetComplexProperty(Data, Binder.ListName);
                        if (list != null)
                        {
                            txt = Microsoft.Common.Entity.GetValueString(list, Binder.DisplayMember, Binder.TailMemeber, false);
                        }
                    }
                    else
                    {
                        txt = Microsoft.Common.Entity.GetProperty<string>(Data, Binder.DisplayMember, null);

                        if (Binder != null && !string.IsNullOrEmpty(Binder.TailMemeber))
                        {
                            string tailTxt = Microsoft.Common.Entity.GetProperty<string>(Data, Binder.TailMemeber, null);
                            // For example, a display value "Beijing" and a tail value "BJ" give
                            // "Beijing(BJ)".
                            txt = txt + "(" + tailTxt + ")";
                        }
                    }

                    this.TextBox.Text = txt;
                }

                return this.TextBox.Text;
            }
            set
            {
                PreviousText = this.TextBox.Text;
                // Writes back to Data only for direct binding; with ListName set, the text comes
                // from the list and is not written back.
                if (Data != null && Binder != null && string.IsNullOrEmpty(Binder.ListName)
                    && !string.IsNullOrEmpty(Binder.DisplayMember))
                {
                    Microsoft.Common.Entity.SetProperty(Data, Binder.DisplayMember, value);
                }

                this.TextBox.Text = value;
            }
        }

        [Description("set control value")]
        [Browsable(false)]
        public object Value
        {
            get 
            {
                object obj = null;
                // Same pattern as the Text getter but stored in TextBox.Tag. In the list case
                // GetValueString is used, so the value it gives is a string.
                if (Data != null && Binder != null && !string.IsNullOrEmpty(Binder.ValueMemeber))
                {
                    if (!string.IsNullOrEmpty(Binder.ListName))
                    {
                        object list = Microsoft.Common.Entity.GetComplexProperty(Data, Binder.ListName);
                        if (list != null)
                        {
                            obj = Microsoft.Common.Entity.GetValueString(list, Binder.ValueMemeber, null, false);
                        }
                    }
                    else
                    {
                        obj = Microsoft.Common.Entity.GetProperty(Data, Binder.ValueMemeber);

                    }
                    this.TextBox.Tag = obj;
                }

                return this.TextBox.Tag;
            }
            set
            {
                // PreviousValue gets the incoming value, so right after a set it equals Value.
                PreviousValue = value;
                if (Data != null && Binder != null && string.IsNullOrEmpty(Binder.ListName)
                    && !string.IsNullOrEmpty(Binder.ValueMemeber))
                {
                    Microsoft.Common.Entity.SetProperty(Data, Binder.ValueMemeber,value);
                }

                this.TextBox.Tag = value;
            }
        }

        [Description("data")]
        [Browsable(false)]
        public object Data { get; set; }

        public object tag { get; set; }

        public string Prompt
        {
            get
            {
                return TextBox.InputPrompt;
            }
            set
            {
                TextBox.InputPrompt = value;
            }
        }

        /// <summary>
        /// Handed to FrmDropDownListOne in ShowPopupForm.
        /// </summary>
        public String NoFoundPrompt { get; set; }

        [Browsable(false)]
        public object Config { get; set; }

        /// <summary>
        /// Created by the FilterForm getter on first access and set back to null by ClearForms.
        /// </summary>
        private Form m_filterFrom = null;
        private Form m_selectForm = null;

        [Description("select form")]
        [Browsable(false)]
        public Form SelectForm
        {
            get
            {
                return m_selectForm;
            }

            set
            {
                m_selectForm = value;
            }
        }

        [Description("the search result form")]
        [Browsable(false)]
        private Form FilterForm
        {
            get
            {
                // The form is created once on first access and made TopMost, so it stays above
                // other windows while it is shown modelessly.
                if (m_filterFrom == null)
                {
                    if (this.SelectMode == SelectMode.One)
                    {
                        m_filterFrom = new FrmDropDownListOne();
                    }
                    else
                    {
                        m_filterFrom = new FrmDropDownListMutil();
                    }

                    m_filterFrom.TopMost = true;
                }

                // Checked on every access: in Dynamic mode the list must not hide when it loses
                // activation, because focus stays in the text box while the user types.
                // ShowPopupForm sets this flag to true for the other modes.
                if (SearchMode == SearchDialogPresentMode.Dynamic && m_filterFrom is SelectDialogBase)
                {
                    (m_filterFrom as SelectDialogBase).IsHideWhenDeactivate = false;
                }

                return m_filterFrom;
            }
        }

        /// <summary>
        /// The form ShowPopupForm last requested; it is null when GetPopupForm found no form and
        /// after ClearForms.
        /// </summary>
        private Form m_popupForm;
        [Browsable(false)]
        public Form PopupForm { get { return m_popupForm; } }

        #region feature property
        private bool m_isSelectTextWhenEnter = true;
        public bool IsSelectTextWhenEnter 
        {
            get
            {
                return this.m_isSelectTextWhenEnter;
            }
            set
            {
                // Pushed to the text box as well; textBox_enter reads the stored copy to decide
                // whether to schedule SelectAll.
                this.TextBox.IsSelectTextWhenEnter = value;
                this.m_isSelectTextWhenEnter = value;
            }
        }

        public bool IsClearTextWhenEnter { get; set; }

        private bool m_isSendTabWhenEnter = true;
        /// <summary>
        /// Copied to the text box only in OnLoad.
        /// </summary>
        public bool IsSendTabWhenEnter { get { return this.m_isSendTabWhenEnter; } set { this.m_isSendTabWhenEnter = value; } }

        /// <summary>
        /// When true, Escape sets the text to empty and the value to "", instead of restoring
        /// PreviousText and PreviousValue.
        /// </summary>
        public bool IsClearTextWhenEsc { get; set; }

        /// <summary>
        /// Delay passed to AsyncNotRepeatCall before CallSearchHandler runs.
        /// </summary>
        public int DelaySearchSpan { get; set; } = 250;
        #endregion


        #region status property
        /// <summary>
        /// Cleared by RefreshFace, InitLayout and parent-form resizes, and set back to true by a
        /// delayed call at the end of OnPaint.
        /// </summary>
        private bool m_isInited = false;
        internal bool IsInited { get { return m_isInited; } set { m_isInited = value; } }

        [Browsable(false)]
        internal bool IsFocused { get; set; }

        private bool m_isSaving = false;
        /// <summary>
        /// True while SetData handles a "dialog" action, and cleared by a delayed call. While it is
        /// set, key-up and text-change handling is skipped, so text written by a selection does not
        /// reopen the search.
        /// </summary>
        [Browsable(false)]
        internal bool IsSaving { get { return m_isSaving; } set { m_isSaving = value; } }
        [Browsable(false)]
        internal bool IsSaved { get; set; }
        #endregion
        #endregion

        #region construction
        public WinSelect()
        {
            // Must run first because it creates TextBox, button, the timer and the tooltip that
            // the lines below use.
            InitializeComponent();

            //双缓存
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer,true);

            #region textbox event handler
            TextBox.IsShowInputPrompt = true;
            TextBox.IsShowInputPromptWhenFocused = true;

            // Handlers are wired through the children's Custom* delegate properties rather than
            // their events.
            TextBox.CustomMouseDown = textBox_mouseDown;
            TextBox.CustomEnter = textBox_enter;
            TextBox.CustomLeave = textBox_leave;
            TextBox.CustomKeyDown = textBox_keyDown;
            TextBox.CustomKeyUp = textBox_keyUp;
            TextBox.CustomTextChanged = textBox_textChanged;
            #endregion

            #region button envet handler
            button.ButtonStyle = SelectButtonStyle.None;
            button.CustomMouseEnter = button_mouseEnter;
            button.CustomMouseLeave = button_mouseLeave;
            button.CustomEnter = button_enter;
            button.CustomLeave = button_leave;
            button.CustomClick = button_click;
            // The button's key-up goes to the text-box handler, so Enter and Escape work the same
            // when the button has focus.
            button.CustomKeyUp = textBox_keyUp;
            #endregion
        }
        #endregion

        #region overwrite event
        protected override void Dispose(bool disposing)
        {
            try
            {
                // The filter list is a separate top-level form, so it is closed here. Any
                // exception during disposal is swallowed by the empty catch.
                if (this.FilterForm != null)
                {
                    this.FilterForm.Close();
                }

                if (disposing && (components != null))
                {
                    components.Dispose();
                }

                base.Dispose(disposing);
            }
            catch
            { }
        }

        #region child element event envet handler
        /// <summary>
        /// Attached to every ancestor form by BindFromEvent; a resize hides the popup because its
        /// screen position no longer matches the control.
        /// </summary>
        private void win_sizeChanged(object sender, EventArgs e)
        {
            m_isInited = false;
            HidePopupForm();
        }

        /// <summary>
        /// Attached to MouseDown on every ancestor control, so a click elsewhere in the window
        /// hides the popup.
        /// </summary>
        private void win_click(object sender, EventArgs e)
        {
            HidePopupForm();
        }

        private void winSelect_load(object sender, EventArgs e)
        {
            if (FilterForm != null)
            {
                FilterForm.Location = UIAssistor.GetPopupFormPosition(this, FilterForm);
            }

            RefreshFace();
            // Run later, so the ancestor chain is walked as it stands after loading.
            UIAssistor.AsyncCall(this, "BindFromEvent", null, 500);
        }

        private void winSelect_leave(object sender, EventArgs e)
        {
            // Runs later from SetLostStatus; if focus came back to the text box or button in the
            // meantime, nothing is hidden or raised.
            if (IsFocused) { return; }

            if (PopupForm != null)
            {
                PopupForm.Visible = false;
            }

            if (LostFocused != null)
                LostFocused(this, e);
        }

        private void textBox_mouseDown(object sender, MouseEventArgs e)
        {
            HidePopupForm();
        }

        private void textBox_enter(object sender, EventArgs e)
        {
            // EnterText and EnterValue record the values from the time focus entered from outside,
            // while PreviousText and PreviousValue below are updated on every entry.
            if (!IsFocused)
            {
                EnterText = this.Text;
                EnterValue = this.Value;
            }

            IsSaved = false;
            PreviousText = this.Text;
            PreviousValue = this.Value;

            // A Dynamic list is kept visible, since it is meant to stay open while the user types.
            if (PopupForm != null && SearchMode != SearchDialogPresentMode.Dynamic)
            {
                PopupForm.Visible = false;
            }

            SetFocus();
            if (IsSelectTextWhenEnter)
            {
                UIAssistor.AsyncCall(TextBox, "SelectAll", null, 100);
            }
        }

        private void textBox_leave(object sender, EventArgs e)
        {
            SetLostStatus(e);
        }

        private void textBox_keyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                case Keys.Up:
                case Keys.Down:
                    {
                        // Enter, Up and Down are sent to a visible filter list for moving through
                        // or confirming items, and are marked handled so the text box ignores
                        // them.
                        if (FilterForm != null && FilterForm.Visible && FilterForm is SelectDialogInterface)
                        {
                            SelectDialogInterface item = FilterForm as SelectDialogInterface;
                            item.ProcessKey(e.KeyCode);
                        }

                        e.Handled = true;
                        break;
                    }
                case Keys.Right:
                    {
                        break;
                    }
            }

            if (AfterKeyDown != null)
            {
                AfterKeyDown(this, e);
            }
        }

        private void textBox_keyUp(object sender, KeyEventArgs e)
        {
            // Skipped while a selection is being saved, so the key-up of the Enter that confirmed
            // it does not act a second time.
            if (IsSaving) { return; }

            // Raised before the built-in handling, with the child control that got the key as
            // sender.
            if (AfterKeyUp != null)
            {
                AfterKeyUp(sender, e);
            }

            switch (e.KeyCode)
            {
                case Keys.Enter:
                    {
                        // In Static mode with non-blank text, Enter opens the filter as a
                        // "textChanged" action; in any other case, including Dynamic mode, it
                        // raises ButtonClick.
                        if (SearchMode == SearchDialogPresentMode.Static 
                            && this.TextBox.Text.Trim()!=""
                            && ! IsManualPopupFrom)
                        {
                            ShowPopupForm("textChanged");
                        }
                        else if (ButtonClick != null)
                        {
                            ButtonClick(this, e);
                        }
                        break;
                    }
                case Keys.Escape:
                    {
                        // The first Escape only hides an open popup; a second Escape restores or
                        // clears the text and value.
                        if (PopupForm != null && PopupForm.Visible)
                        {
                            PopupForm.Visible = false;
                            return;
                        }

                        Text = IsClearTextWhenEsc ? "" : this.PreviousText;
                        Value = IsClearTextWhenEsc ? "" : this.PreviousValue;

                        break;
                    }
            }
        }

        private void textBox_textChanged(object sender, EventArgs e)
        {
            // The actual work happens later in TextChangedCallback, with a delay of 100, instead
            // of inside the text box's event.
            UIAssistor.AsyncNotRepeatCall(this, this, "TextChangedCallback", new object[] { sender, e }
                , 100);
        }

        private void button_mouseEnter(object sender, EventArgs e)
        {
            button.BackColor = System.Drawing.SystemColors.ButtonFace;
        }

        private void button_mouseLeave(object sender, EventArgs e)
        {
            // Restores the color that RefreshFace_Status gave the button, which follows the text
            // box background.
            button.BackColor = this.TextBox.BackColor;
        }

        private void button_enter(object sender, EventArgs e)
        {
            SetFocus();
        }

        private void button_leave(object sender, EventArgs e)
        {
            SetLostStatus(e);
        }

        private void button_click(object sender, EventArgs e)
        {
            SetFocus();

            // The default SearchMode opens SelectForm as a "click" action, so it is centered
            // unless DialogPresentPosition forces placement at the control. Static mode with text
            // opens the filter, and any other case raises ButtonClick.
            if (SearchMode == default(SearchDialogPresentMode))
            {
                ShowPopupForm("click");
            }
            else if (SearchMode == SearchDialogPresentMode.Static
                && this.TextBox.Text.Trim() != ""
                && !IsManualPopupFrom)
            {
                ShowPopupForm("textChanged");
            }
            else if (ButtonClick != null)
            {
                ButtonClick(this, e);
            }
        }

        private void frmPopup_visibleChanged(object sender, EventArgs e)
        {
            if (!m_popupForm.Visible)
            {
                m_popupForm = null;
            }
        }

        private void frmPopup_closed(object sender, EventArgs e)
        {
            IsFocused = false;
            popupFormColse_timer.Start();
        }

        private void frmPopupCloseTimer_Tick(object sender, EventArgs e)
        {
            // Works as a one-shot: the timer stops on its first tick, and focus moves to the
            // parent only if the filter list is not showing.
            popupFormColse_timer.Stop();
            if (this.Parent != null)
            {
                if (!this.FilterForm.Visible)
                {
                    this.Parent.Focus();
                }
            }
        }
        #endregion
        #endregion

        #region public method
        public void RefreshFace()
        {
            // Marks the control as not initialized, then redoes the button, the layout and the
            // colors in that order; many overrides and property setters call this.
            m_isInited = false;
            button.Refresh();
            RefreshFace_Size();
            RefreshFace_Status();
        }

        public void RefreshData()
        {
            // Copies only DisplayMember into the text box, with no tail and no list handling, and
            // does not change PreviousText.
            if (Data == null || string.IsNullOrEmpty(Binder.DisplayMember))
            {
                return;
            }

            object val = Microsoft.Common.Entity.GetProperty(Data, Binder.DisplayMember);
            if (val != null)
            {
                TextBox.Text = val.ToString();
            }

            TextBox.Focus();
        }

        public void SetData(string _text, object _value, bool _isTriggerValueChanged = false)
        {
            // A null action skips all the "dialog" handling in the main overload.
            this.SetData(null, _text, _value, null, _isTriggerValueChanged);
        }

        public void SetData(string _text, object _value, object _tag, bool _isTriggerValueChanged = false)
        {
            this.SetData(null, _text, _value, _tag, _isTriggerValueChanged);
        }

        public void SetData(string _action, string _ntext, object _nvalue, object _tag
            , bool _isTriggerValueChanged = false, bool _isFinishedSync = false)
        {
            // A "dialog" selection raises IsSaving so that the text change caused by the lines
            // below does not reopen the search.
            if (_action == "dialog")
            {
                m_isSaving = true;
            }

            string oText = PreviousText == null ? "" : PreviousText;
            if (_ntext == null)
            {
                _ntext = "";
            }

            // If _isFinishedSync is true, isChanged is always true. Otherwise it is true when the
            // new text differs from PreviousText. For example, with PreviousText "A", new text "A"
            // and no finished sync, isChanged is false, so ValueChanged is skipped but AfterSelect
            // still fires.
            bool isChanged = !(_ntext.Equals(oText) && !_isFinishedSync);

            // The text and value are skipped only for a "dialog" action whose values are already
            // in sync.
            if (_action != "dialog" || !_isFinishedSync)
            {
                this.Text = _ntext;
                this.Value = _nvalue;
            }

            // This is the control's own Tag, separate from TextBox.Tag, which holds Value.
            this.Tag = _tag;

            // A popup centered on its parent is left open; any other popup closes once the data is
            // set.
            if (PopupForm != null && PopupForm.StartPosition != FormStartPosition.CenterParent)
            {
                PopupForm.Visible = false;
            }

            if (_isTriggerValueChanged)
            {
                if (isChanged && ValueChanged != null)
                {
                    ValueChanged(this, Data, this.Text, this.Value, _tag);

                    //为什么要在此处设置textbox.text因为ValueChanged有可能要将this.Text置为空
                    //影响到PreviousText的设置 应互文本框中的Text
                    if (!_isFinishedSync)
                    {
                        this.PreviousText = this.Text;
                    }
                    else
                    {
                        this.PreviousText = this.TextBox.Text;
                    }
                }
            }

            // After a dialog selection, Escape restores the selected values rather than the text
            // from before the selection.
            if (_action == "dialog")
            {
                this.PreviousText = _ntext;
                this.PreviousValue = _nvalue;
            }

            // Cleared after a delay of 200, longer than the delay of 100 used for text-change
            // callbacks, so the text change caused by this call is still skipped.
            UIAssistor.AsyncSetObjectValue(this, "IsSaving", false, 200);

            if (AfterSelect != null)
            {
                AfterSelect(this, _tag);
            }
        }

        public void SetData(object _data)
        {
            // Assigning Text and Value to themselves makes the getters read from the new Data and
            // the setters record the previous values and write them back. List-bound
            // configurations use RefreshContent instead.
            Data = _data;
            if (string.IsNullOrEmpty(Binder.ListName))
            {
                if (!string.IsNullOrEmpty(Binder.DisplayMember))
                {
                    this.Text = this.Text;
                }

                if (!string.IsNullOrEmpty(Binder.ValueMemeber))
                {
                    this.Value = this.Value;
                }
            }
        }

        public void RefreshContent()
        {
            // The list-bound counterpart of SetData(object): the self-assignments read the text
            // and value again from the list, and the setters do not write back because ListName is
            // set.
            if (Data == null || string.IsNullOrEmpty(Binder.ListName))
            {
                return;
            }

            if (!string.IsNullOrEmpty(Binder.DisplayMember))
            {
                this.Text = this.Text;
            }

            if (!string.IsNullOrEmpty(Binder.ValueMemeber))
            {
                this.Value = this.Value;
            }
        }

        //获取焦点的公共方法
        public void SetFocus(bool _isOnlyTag = false)
        {
            IsFocused = true;
            // With _isOnlyTag set to true, only the flag changes, so a pending winSelect_leave
            // sees the control as focused without moving keyboard focus.
            if (!_isOnlyTag)
            {
                TextBox.Focus();
            }
        }

        public void AsyncSetFocus(bool _isOnlyTag = false)
        {
            // Sets focus later, with a delay of 250, through the method name SetFocus.
            UIAssistor.AsyncCall(this, "SetFocus", new object[] { _isOnlyTag }, 250);
        }

        public void SetTip(string _tip)
        {
            // Set on the control and on both children so the tip shows wherever the pointer rests.
            tip.SetToolTip(this, _tip);
            tip.SetToolTip(TextBox, _tip);
            tip.SetToolTip(button, _tip);
        }

        public void ShowPopupForm(bool _isDialog = true)
        {
            // The public overload defaults to modal use: the form is shown with ShowDialog and the
            // forms are dropped when it closes, and the "manual-call" action places it at the
            // control.
            ShowPopupForm("manual-call", _isDialog);
        }

        public void ClearForms()
        {
            // After this, the next FilterForm access creates a new list that follows the current
            // SelectMode; SelectForm must be assigned again before it can be used.
            if (this.m_filterFrom != null)
            {
                this.m_filterFrom.Close();
                this.m_filterFrom = null;
            }

            if (this.m_selectForm != null)
            {
                this.SelectForm.Close();
                this.m_selectForm = null;
            }

            m_popupForm = null;
        }
        #endregion

        #region private method events

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            RefreshFace();
            // The send-tab setting reaches the text box only here.
            TextBox.IsSendTabWhenEnter = IsSendTabWhenEnter;
        }

        protected override void OnAutoSizeChanged(EventArgs e)
        {
            base.OnAutoSizeChanged(e);

            RefreshFace();
       }

        protected override void InitLayout()
        {
            // Layout and colors are redone before the base layout, and the control is repainted
            // after it.
            m_isInited = false;
            RefreshFace();
            base.InitLayout();
            Refresh();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);

            // Uses the same color rule as OnPaint; Focused here refers to this control, not to its
            // children.
            Color tBackColor = this.Focused ? FocusBackColor : this.BackColor;
            if (!Enabled) { tBackColor = DisabledBackColor; }
            TextBox.BackColor = tBackColor;
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            RefreshFace();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            RefreshFace();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Button styles whose names begin with "sys" limit the height to 22 (a height of 30
            // becomes 22) and set the font size to 9, and this branch skips base.OnSizeChanged.
            // Layout is redone now and once more after a delay of 100.
            if (SelectButtonStyle.ToString().Substring(0, 3).ToLower() == "sys")
            {
                if (this.Height > 22) { this.Height = 22; }
                this.Font = new Font(this.Font.FontFamily, 9);
            }
            else
            {
                base.OnSizeChanged(e);
            }
            RefreshFace();
            UIAssistor.AsyncCall(this, "RefreshFace", null, 100);
            this.Refresh();
        }

        /// <summary>
        /// Set as the popup's AfterConfirm only when that property is null, and passes the
        /// confirmed data on to AfterSelect.
        /// </summary>
        private void filter_afterConfirm(object _sender, object _data)
        {
            try
            {
                if (AfterSelect != null)
                {
                    AfterSelect(this, _data);
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        #region draw
        protected override void OnPaint(PaintEventArgs _esrc)
        {
            // Drawing goes to an offscreen bitmap that is copied to the screen in one step.
            Bitmap cache = new Bitmap(Width, Height);
            Graphics g1 = Graphics.FromImage(cache);
            g1.SmoothingMode = SmoothingMode.HighQuality;
            g1.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            PaintEventArgs e1 = new PaintEventArgs(g1, new Rectangle(0, 0, this.Width, this.Height));

            // The whole area is first filled with the parent's color, so the corners outside the
            // rounded shape match the background around the control.
            SolidBrush sb = new SolidBrush(Parent.BackColor);
            g1.FillRectangle(sb, e1.ClipRectangle);

            // A focused control uses the focus colors and a disabled one uses the disabled colors;
            // the disabled colors win over focus.
            Color tBackColor = this.Focused ? FocusBackColor : this.BackColor;
            if (!Enabled) { tBackColor = DisabledBackColor; }
            ArcArgsData data = GraphicsTool.ConvertToArcArguments(AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, Radius);
            BorderTool.FillArcArea(g1,
                new Rectangle(e1.ClipRectangle.Left, e1.ClipRectangle.Top, e1.ClipRectangle.Width - 1, e1.ClipRectangle.Height - 1), tBackColor, Parent.BackColor, data, true);

            #region fill backcolor and customize the border
            //需要重画一整个环绕距形边框 否则底色无法包含边框所占用的背景区域
            BorderTool.ClipBorder(g1, e1.ClipRectangle, tBackColor, Radius);
            #endregion

            #region draw the border
            Color tBorderColor = this.Focused ? FocusBorderColor : BorderColor;
            if (!Enabled) { tBorderColor = DisabledBorderColor; }

            BorderTool.DrawArcBorder(g1, e1.ClipRectangle, tBorderColor, Radius, 1);
            #endregion

            _esrc.Graphics.DrawImage(cache, 0, 0);
            sb.Dispose();
            g1.Dispose();
            cache.Dispose();
            // Marks the control as initialized after a delay of 200, once painting is done.
            UIAssistor.AsyncSetObjectValue(this, "m_isInited", true, 200);
        }
        #endregion
        
        private void BindFromEvent()
        {
            // Follows the ParentForm chain outward, so each enclosing form's resize hides the
            // popup.
            for (Form winForm = this.ParentForm; winForm != null; winForm = winForm.ParentForm)
            {
                winForm.SizeChanged += new EventHandler(win_sizeChanged);
            }

            // Every ancestor control gets the MouseDown handler, so a click anywhere in the
            // container chain closes the popup.
            for (Control winForm = this.Parent; winForm != null; winForm = winForm.Parent)
            {
                winForm.MouseDown += new MouseEventHandler(win_click);
            }
        }

        private void RefreshFace_Size()
        {
            // Keeps at least 2 pixels on the left and 3 on the right between the children and the
            // border. Example with Padding 0, size 196x20, a text box 14 high and a button 13 wide
            // from the last layout: the text box goes to (2,3) with width 196-2-3-13-3=175, then
            // the button becomes 16x14 at (177,3).
            int left = this.Padding.Left > 1 ? this.Padding.Left : 2; //设置默认偏移量，是因为要设置内部控件与边界的最小距离
            int right = this.Padding.Right <= 2 ? 3 : this.Padding.Right;

            //textbox Location
            int x = left;
            // A negative value, which happens when the child is taller than the control, is
            // clamped to 0 so the child stays on the top edge.
            int y = (this.Bounds.Height - TextBox.Height) / 2;
            if (y < 0)
            {
                y = 0;
            }
            TextBox.Location = new Point(x, y);

            //textbox width
            TextBox.Width = this.Bounds.Width - left - right - button.Width - 3;


            //button size
            button.Width = this.Height <= 22 ? 16 : 22 ;
            button.Height = this.Height - 6;

            //button location
            x = this.Bounds.Width - right - button.Width;
            y = (this.Bounds.Height - button.Height) / 2;
            if (y < 0)
            {
                y = 0;
            }
            button.Location = new Point(x, y);
        }

        /// <summary>
        /// set control backward color, border color,forecolor,font,cursor
        /// </summary>
        protected void RefreshFace_Status()
        {
            // Later assignments win: focus colors first, then read-only, then disabled. The button
            // keeps the focus-based background set on the next line even when read-only changes
            // the text box.
            TextBox.ForeColor = this.Focused ? FocusForeColor : this.ForeColor;
            TextBox.BackColor = this.Focused ? FocusBackColor : this.BackColor;
            button.BackColor = this.TextBox.BackColor;

            TextBox.ReadOnly = this.ReadOnly;
            if (this.ReadOnly)
            {
                TextBox.ForeColor = DisableForeColor;
                TextBox.BackColor = this.BackColor;
            }
            if (!this.Enabled)
            {
                TextBox.ForeColor = DisableForeColor;
                TextBox.BackColor = DisabledBackColor;
            }
        }
      
        private void SetPopupFormLocation()
        {
            if (FilterForm == null)
            {
                return;
            }

            if (this.DialogPresentPosition == DialogPresentPosition.WinSelectLeftTopAndWidth)
            {
                FilterForm.StartPosition = FormStartPosition.Manual;
                FilterForm.FormBorderStyle = FormBorderStyle.None;
                FilterForm.Location = UIAssistor.GetPopupFormPosition(this, PopupForm);
            }
            else
            {
                FilterForm.FormBorderStyle = FormBorderStyle.Sizable;
                FilterForm.MinimizeBox = true;
                FilterForm.MaximizeBox = true;
            }
        }

        private bool m_isInputing = false;
        private void TextChangedCallback(object _sender, EventArgs _e)
        {
            // Skipped if the text box lost focus or a save started before this delayed call ran.
            if (!TextBox.Focused) { return; }
            if (IsSaving) { return; }

            // HidePopupForm checks this flag, so focus and visibility changes made here do not
            // close the popup in the middle of input.
            m_isInputing = true;

            if (FilterForm != null)
            {
                switch (SearchMode)
                {
                    case SearchDialogPresentMode.Dynamic:
                        {
                            // In Dynamic mode, emptying the text hides the list, typed text opens
                            // it if it is hidden, and the search runs after DelaySearchSpan.
                            if (string.IsNullOrEmpty(TextBox.Text))
                            {
                                FilterForm.Visible = false;
                            }
                            else
                            {
                                if (!FilterForm.Visible)
                                {
                                    ShowPopupForm("textChanged");
                                }
                            }

                            if (FilterForm.Visible && this.SearchHandler != null)
                            {                                
                                    UIAssistor.AsyncNotRepeatCall(this, this, "CallSearchHandler", null, DelaySearchSpan);                                
                            }
                            break;
                        }
                    case SearchDialogPresentMode.Static:
                        {
                            // In Static mode, typing hides the list until Enter or the button
                            // opens it again.
                            FilterForm.Visible = false;
                            break;
                        }
                }
            }

            TextBox.Focus();

            // Raised after the popup update, with the text box as sender.
            if (TextChanged != null)
                TextChanged(TextBox, _e);

            //textBox.text 和 FilterForm 都有一定的延时时限 所以要在重新获取Focus  不然光标会消失
            TextBox.Focus();
            m_isInputing = false;
        }

        private void CallSearchHandler()
        {
            this.SearchHandler(this, PopupForm, TextBox.Text);
        }

        private void ShowPopupForm(string _action, bool _isDialog = false)
        {
            // m_popupForm is replaced even when no form is found, so PopupForm becomes null in
            // that case.
            Form form = m_popupForm = this.GetPopupForm(_action);

            if (form == null)
            {
                return;
            }

            if (form is FrmDropDownListOne)
            {
                (form as FrmDropDownListOne).NoFoundPrompt = this.NoFoundPrompt;
            }

            if (this.InitPopupFormHandler != null)
            {
                if (form is SelectDialogInterface)
                {
                    (form as SelectDialogInterface).InitFaceHandler = this.InitPopupFormHandler;
                }
            }

            // The form is fully set up before BeforeShowDialog, so the handler can inspect or
            // change it and cancel by returning true.
            if (BeforeShowDialog != null && BeforeShowDialog(this.ParentForm, this, form))
            {
                return;
            }

            if (!_isDialog)
            {
                // Shown without blocking; AfterConfirm is wired only when it is unset, so a
                // handler that is already assigned is kept.
                form.Visible = true;
                form.BringToFront();

                if (form is SelectDialogInterface)
                {
                    if ((form as SelectDialogInterface).AfterConfirm == null)
                    {
                        (form as SelectDialogInterface).AfterConfirm = this.filter_afterConfirm;
                    }
                }
            }
            else
            {
                // Blocks until the user closes the form; the IsDialog and IsHideWhenDeactivate
                // settings below are applied only after it returns.
                form.ShowDialog();
            }

            if (form is SelectDialogInterface)
            {
                (form as SelectDialogInterface).IsDialog = _isDialog;
                //如果是searchmode.dynamic是不能断开deactive事件的 不然它就得不到消失
                if (SearchMode != SearchDialogPresentMode.Dynamic)
                {
                    (form as SelectDialogInterface).IsHideWhenDeactivate = true;
                }
            }          

            if (AfterShowDialog != null)
            {
                AfterShowDialog(this.ParentForm, this, form);
            }

            if (_isDialog)
            {
                // Modal forms are closed and dropped after each use, so the next show creates or
                // needs a new one.
                ClearForms();
            }
        }

        private Form GetPopupForm(string _action)
        {
            Form result = null;

            // The enum's default value selects the caller's SelectForm; any other value selects
            // the lazily created filter list.
            if (SearchMode != default(SearchDialogPresentMode))
            {
                if (FilterForm != null)
                {
                    result = FilterForm;
                }
            }
            else
            {
                result = SelectForm;
            }

            if (result == null) { return null; }

            result.MaximizeBox = false;
            result.MinimizeBox = false;

            // For example, the "click" action with ScreenCetner gives a centered, resizable
            // window, while "textChanged" or "manual-call" gives a borderless form placed by
            // GetPopupPosition at the control.
            bool isShowInPosition = (_action == "textChanged" || _action == "manual-call") || DialogPresentPosition == DialogPresentPosition.WinSelectLeftTopAndWidth;
            if (isShowInPosition)
            {                
                result.StartPosition = FormStartPosition.Manual;
                result.Location = UIAssistor.GetPopupFormPosition(this, result);
                result.FormBorderStyle = FormBorderStyle.None;
            }
            else
            {
                result.StartPosition = FormStartPosition.CenterScreen;
                result.FormBorderStyle = FormBorderStyle.Sizable;
            }

            if (result is SelectDialogInterface)
            {
                SelectDialogInterface fm = result as SelectDialogInterface;
                // Gives the dialog a reference back to this control and the current selection mode
                // every time it is shown.
                fm.EditControl = this;
                fm.SelectMode = SelectMode;
            }

            return result;
        }

        /// <summary>
        /// 隐藏输入的重影对话框
        /// </summary>
        public void HidePopupForm()
        {
            // Skipped while TextChangedCallback is running, so showing or focusing during input
            // does not hide the list.
            if (PopupForm != null && !m_isInputing)
            {
                PopupForm.Visible = false;
            }
        }

        #endregion

        #region etc features
        protected bool GetEnabled()
        {
            // Walks from this control up through its parents and returns false as soon as any of
            // them is disabled.
            for (Control win = this; win != null; win = win.Parent)
            {
                if (!win.Enabled)
                {
                    return false;
                }
            }

            return true;
        }

        private void SetLostStatus(EventArgs e)
        {
            // The focus check is delayed by 100 so that focus moving to the sibling child can set
            // IsFocused again before winSelect_leave runs.
            IsFocused = false;
            UIAssistor.AsyncCall(this, "winSelect_leave", new object[] { this, e }, 100);
        }
        #endregion


    }
}
