/*
 * A Windows Forms text box that filters keystrokes according to the chosen TextBoxType. It
 * rewrites numeric entries into currency, percentage or plain number form when focus leaves, and
 * shows a prompt text while the box is empty. Every read and write of the visible text goes
 * through ControlHelper.SynchronizeContext. The box hooks itself to validators and a tooltip
 * created in InitializeComponent. On focus, OnEnter clears the prompt. Each key press is then
 * accepted or swallowed by KeyPressHandled. On leave, the value is reformatted first and the
 * prompt is restored after, so a blank numeric box ends up showing a formatted zero, not the
 * prompt.
 */
using Qualetec.Windows.Validator;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace Qualetec.Windows.Controls.Editor
{
    /// <summary>
    /// Keeps the stock TextBox editing behaviour; the overrides below only filter keys, reformat on
    /// focus changes, apply title casing and drive the validators.
    /// </summary>
    public class QualetecTextBox : TextBox, IValidationControl
    {
        private bool _requiredField;
        private string _validationMessage;

        private TextBoxType _textBoxType;
        private string prefillText;
        /// <summary>
        /// The bound fields start at the full int range; they reach rangeValidator when MinValue is
        /// set or when SetupMinMaxValidator runs from the MaxValue setter.
        /// </summary>
        private int _minValue = Int32.MinValue;
        private int _maxValue = Int32.MaxValue;
        /// <summary>
        /// Snapshot of the last accepted text and caret, refreshed by StoreAsValidText on every
        /// TextChanged and written back by GoToLastValidText.
        /// </summary>
        string _lastValidText = string.Empty;
        int _lastValidSelectionStart = 0;
        int _lastValidSelectionLength = 0;
        private ContextMenu contextMenu;
        /// <summary>
        /// Guards SetTileCase against re-entry: it assigns Text, which raises OnTextChanged again,
        /// and this flag keeps that nested call from casing a second time.
        /// </summary>
        private bool _beginTileCasing = false;

        /// <summary>
        /// Used for Currency: an optional plus or minus sign followed by digits with a required
        /// fractional part; the pattern has no start or end anchors.
        /// </summary>
        private const string _currencyPattern = @"(\" + "+" + @"|-)?([0-9]+(\.[0-9]+))";
        private const string _percentagePattern = @"%{0,1}";
        /// <summary>
        /// Anchored integer pattern: an optional leading digit or minus, then digits or commas,
        /// then an optional dot and digits, so "-1,234.5" matches as -, 1,234, ., 5.
        /// </summary>
        private const string _integerPattern = @"^(\d|-)?(\d|,)*\.?\d*$"; 
        /// <summary>
        /// Email shape: dot-separated word or hyphen parts, an @, then either domain labels ending
        /// in a 2 to 6 letter suffix or four dotted groups of 1 to 3 digits, and an optional
        /// 4-digit port.
        /// </summary>
        private const string _emailPattern = @"^[\w-]+(\.[\w-]+)*@([a-z0-9-]+(\.[a-z0-9-]+)*?\.[a-z]{2,6}|(\d{1,3}\.){3}\d{1,3})(:\d{4})?$";
        private const string _urlPattern = @"(http(s)?://)?([\w-]+\.)+[\w-]+[.com]+(/[/?%&=]*)?";

        /// <summary>
        /// The validators are created in InitializeComponent with ControlToValidate null; each one
        /// is attached to this box only when the matching property or TextBoxType is set.
        /// </summary>
        private RequiredFieldValidator fieldValidator;
        private RegularExpressionValidator textTypeValidator;
        private RangeValidator rangeValidator;
        private EmailValidator emailValidator;
        private QualetecToolTip qualetecToolTip;

        /// <summary>
        /// InitializeComponent has to run here because the tooltip and range properties read from
        /// objects it creates.
        /// </summary>
        public QualetecTextBox()
            : base()
        {
            InitializeComponent();
        }

        #region Props
        /// <summary>
        /// The getter reads base.Text inside the callback and returns whatever the callback stored
        /// in the captured local; if the callback has not run when SynchronizeContext returns, the
        /// empty string is returned.
        /// </summary>
        public override string Text
        {
            get
            {
                string text = string.Empty;
                ControlHelper.SynchronizeContext(d =>
                    {
                        text = base.Text;
                    },
                null);
                return text;
            }
            // Assignments go through SetText, so a Currency box given "12.5" shows 12.5 in the
            // current culture's currency format, and a non-numeric string makes Convert.ToDecimal
            // throw.
            set
            {
                SetText(value);
            }

        }

        public TextBoxType TextBoxType
        {
            get
            {
                return _textBoxType;
            }
            // Setting the type calls SetupTextBoxType at once, which replaces any current text
            // with a formatted zero for Currency, Percentage and Integer.
            set
            {
                _textBoxType = value;
                SetupTextBoxType();
            }
        }

        public string PreFillText
        {
            get
            {
                return prefillText;
            }
            // The prompt is written through the Text setter, so for numeric types it must convert
            // to a decimal. It is also the exact string SetTextPreFillOnEnter compares against.
            set
            {
                prefillText = value;
                Text = value;
            }
        }

        public bool RequiredField
        {
            get
            {
                return _requiredField;
            }
            // SetupValidator attaches or detaches the required check, and Invalidate repaints the
            // control.
            set
            {
                _requiredField = value;
                SetupValidator();
                Invalidate();
            }
        }

        public bool AcceptReturn
        {
            get
            {
                return AcceptsReturn;
            }
            set
            {
                AcceptsReturn = value;
            }
        }

        public string ValidationMessage
        {
            get
            {
                return _validationMessage;
            }
            // Re-running SetupValidator copies the message into fieldValidator only while
            // RequiredField is true; both setters call it, so they can be set in either order.
            set
            {
                _validationMessage = value;
                SetupValidator();
            }
        }

        /// <summary>
        /// Hidden from the property grid and left out of designer-generated code, so it can only be
        /// set at run time.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ValidationContainerName { get; set; }

        /// <summary>
        /// The getter reads the bound back from rangeValidator, while MaxValue reads its field; the
        /// setter stores the value in both but does not rebuild the validator's error message.
        /// </summary>
        public int MinValue
        {
            get
            {
                return rangeValidator.MinValue;
            }
            set
            {
                rangeValidator.MinValue = _minValue = value;
            }
        }

        public int MaxValue
        {
            get
            {
                return _maxValue;
            }
            // After storing the bound, SetupMinMaxValidator attaches the range check only for
            // numeric types, so TextBoxType has to be set before MaxValue for the range to take
            // effect.
            set
            {
                rangeValidator.MaxValue = _maxValue = value;
                SetupMinMaxValidator();
            }
        }

        /// <summary>
        /// The tooltip properties pass straight through to qualetecToolTip, which
        /// InitializeComponent binds to this box.
        /// </summary>
        public bool DisplayToolTip
        {
            get
            {
                return qualetecToolTip.DisplayToolTip;
            }
            set
            {
                qualetecToolTip.DisplayToolTip = value;
            }
        }

        public string ToolTipText
        {
            get
            {
                return qualetecToolTip.ToolTipText;
            }
            set
            {
                qualetecToolTip.ToolTipText = value;
            }
        }

        public string ToolTipTitle
        {
            get
            {
                return qualetecToolTip.Title;
            }
            set
            {
                qualetecToolTip.Title = value;
            }
        }

        /// <summary>
        /// Read by SetTileCase on every text change; when true, each edit is rewritten in title
        /// case.
        /// </summary>
        public bool TileCase { get; set; }
        #endregion

        #region Overriden Methods
        /// <summary>
        /// The menu is built when the handle is created, so it follows the ShortcutsEnabled value
        /// at that moment.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            CreateContextMenu();
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Setting Handled before calling the base makes Windows Forms drop a rejected character,
        /// and handlers attached to KeyPress see the decision.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            e.Handled = KeyPressHandled(e.KeyChar);
            base.OnKeyPress(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
        }
        /// <summary>
        /// Order matters: reformatting runs first, so a blank Currency box becomes a formatted zero
        /// and the prompt check that follows no longer sees blank text.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            SetTextValueOnLeave();
            SetTextPreFillOnLeave();
            base.OnLeave(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            SetTextPreFillOnEnter();
            base.OnEnter(e);
        }

        /// <summary>
        /// While the prompt is being swapped in or out, both title casing and the public
        /// TextChanged event are skipped. The snapshot is still refreshed. If title casing alters
        /// the text, the nested call raises TextChanged for the cased text before this outer call
        /// raises it again.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            if (!promptTextChanged)
            {
                if (!_beginTileCasing)
                    SetTileCase();

                base.OnTextChanged(e);
            }
            StoreAsValidText();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            HighLightProcedure();
        }

        /// <summary>
        /// For Currency a click selects the whole formatted amount, so the next keystrokes replace
        /// it rather than mixing digits into the symbol.
        /// </summary>
        private void HighLightProcedure()
        {
            if (this.TextBoxType == TextBoxType.Currency)
                Select(0, Text.Length);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Currency converts to decimal and formats with "C". Percentage divides by 100 before
        /// formatting with "P", so "15" becomes 0.15 and is shown as fifteen percent. Every other
        /// type writes the string unchanged. The final string is handed to SynchronizeContext as
        /// its state argument.
        /// </summary>
        private void SetText(string value)
        {
            string textValue = "";
            switch (_textBoxType)
            {
                case TextBoxType.Currency:
                    textValue = Convert.ToDecimal(value).ToString("C");
                    break;
                case TextBoxType.Percentage:
                    textValue = (Convert.ToDecimal(value) / 100).ToString("P");
                    break;
                default:
                    textValue = value;
                    break;
            }
            ControlHelper.SynchronizeContext(text =>
            {
                base.Text = text as string;
            }, textValue);
        }

        /// <summary>
        /// The validator is attached once; turning RequiredField off only clears NeedToValidate and
        /// keeps the attachment.
        /// </summary>
        private void SetupValidator()
        {
            if (_requiredField)
            {
                if (fieldValidator.ControlToValidate == null)
                    fieldValidator.ControlToValidate = this;

                fieldValidator.ErrorMessage = ValidationMessage;
                fieldValidator.NeedToValidate = true;
            }
            else
                fieldValidator.NeedToValidate = false;
        }

        /// <summary>
        /// For any non-numeric type the range validator is left untouched. With bounds 1 and 10 the
        /// message reads "The value must be from 1 and 10".
        /// </summary>
        private void SetupMinMaxValidator()
        {
            if (TextBoxType == TextBoxType.Currency ||
                TextBoxType == TextBoxType.Integer ||
                TextBoxType == TextBoxType.Percentage)
            {
                if (rangeValidator.ControlToValidate == null)
                    rangeValidator.ControlToValidate = this;

                rangeValidator.MinValue = _minValue;

                rangeValidator.MaxValue = _maxValue;
                rangeValidator.ErrorMessage = string.Format("The value must be from {0} and {1}", rangeValidator.MinValue, rangeValidator.MaxValue);
            }
        }

        /// <summary>
        /// Currency, Percentage, Integer and Url share textTypeValidator, so each assignment
        /// replaces the previous expression and message; Email uses its own emailValidator. Only
        /// Currency changes the alignment, and Phone and other types configure nothing.
        /// </summary>
        private void SetupTextBoxType()
        {
            switch (_textBoxType)
            {
                case TextBoxType.Currency:
                    textTypeValidator.ValidationExpression = _currencyPattern;
                    textTypeValidator.ControlToValidate = this;
                    textTypeValidator.ErrorMessage = "The information that has been entered is not a valid currency";
                    SetText("0");
                    TextAlign = HorizontalAlignment.Right;
                    break;
                case TextBoxType.Percentage:
                    textTypeValidator.ValidationExpression = _percentagePattern;
                    textTypeValidator.ControlToValidate = this;
                    textTypeValidator.ErrorMessage = "The information that has been entered is not a valid percentage";
                    SetText("0");
                    break;
                case TextBoxType.Integer:
                    textTypeValidator.ValidationExpression = _integerPattern;
                    textTypeValidator.ControlToValidate = this;
                    textTypeValidator.ErrorMessage = "The information that has been entered is not valid";
                    SetText("0");
                    break;
                case TextBoxType.Email:
                    emailValidator.ValidationExpression = _emailPattern;
                    emailValidator.ControlToValidate = this;
                    emailValidator.ErrorMessage = "The email that has been entered is not valid";
                    break;
                case TextBoxType.Url:
                    textTypeValidator.ValidationExpression = _urlPattern;
                    textTypeValidator.ControlToValidate = this;
                    textTypeValidator.ErrorMessage = "The url that has been entered is not valid";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Numeric types rewrite their text here, while Email and Url only run their validator and
        /// leave the text as typed.
        /// </summary>
        private void SetTextValueOnLeave()
        {
            switch (_textBoxType)
            {
                case TextBoxType.Currency:
                    SetTextCurrencyValueOnLeave();
                    break;
                case TextBoxType.Integer:
                    SetTextIntegerValueOnLeave();
                    break;
                case TextBoxType.Percentage:
                    SetTextPercentageValueOnLeave();
                    break;
                case TextBoxType.Email:
                    emailValidator.Validate();
                    break;
                case TextBoxType.Url:
                    textTypeValidator.Validate();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// For Integer boxes, text that fails IsValid is rolled back to the snapshot, and blank or
        /// valid text becomes the new snapshot.
        /// </summary>
        private void HandleOnKeyUp()
        {
            if (_textBoxType == TextBoxType.Integer)
            {
                if (!string.IsNullOrWhiteSpace(Text) && !IsValid(Text))
                    GoToLastValidText();
                else
                    StoreAsValidText();
            }
        }

        /// <summary>
        /// Writing base.Text raises OnTextChanged, which re-stores the snapshot; the caret is set
        /// afterwards because assigning text moves it.
        /// </summary>
        private void GoToLastValidText()
        {
            base.Text = _lastValidText;
            SelectionStart = _lastValidSelectionStart;
            SelectionLength = _lastValidSelectionLength;
        }

        private void StoreAsValidText()
        {
            _lastValidText = Text;
            _lastValidSelectionStart = SelectionStart;
            _lastValidSelectionLength = SelectionLength;
        }

        /// <summary>
        /// Text that parses as currency in the current culture is reformatted as is. Otherwise the
        /// text is split on runs of characters other than digits and dots, and the first piece
        /// that is neither blank nor a lone dot is formatted. For example, "USD 12.5" splits into
        /// "" and "12.5", which is shown as 12.50 in currency format. Blank text or text with no
        /// digits becomes a formatted zero.
        /// </summary>
        private void SetTextCurrencyValueOnLeave()
        {
            if (_textBoxType == TextBoxType.Currency)
            {
                if (!string.IsNullOrWhiteSpace(Text))
                {
                    decimal parsed;
                    if (decimal.TryParse(Text, NumberStyles.Currency, CultureInfo.CurrentCulture, out parsed))
                        base.Text = parsed.ToString("C");
                    else
                    {
                        string s = Regex.Split(Text, @"[^0-9\.]+")
                                        .Where(c => c != "." && c.Trim() != "")
                                        .FirstOrDefault();
                        if (!string.IsNullOrWhiteSpace(s))
                            base.Text = Convert.ToDecimal(s).ToString("C");
                        else
                            base.Text = Convert.ToDecimal(0).ToString("C");
                    }
                }
                else
                    base.Text = Convert.ToDecimal(0).ToString("C");
            }
        }

        /// <summary>
        /// Text that parses is kept exactly as typed, with no reformatting; blank or unparsable
        /// text becomes "0", which SetText writes unchanged for Integer.
        /// </summary>
        private void SetTextIntegerValueOnLeave()
        {
            if (_textBoxType == TextBoxType.Integer)
            {
                if (!string.IsNullOrWhiteSpace(Text))
                {
                    if (!IsValid(Text))
                    {
                        SetText("0");
                    }
                }
                else
                    SetText("0");
            }
        }

        private void SetTextPhoneValueOnLeave()
        {
            if (_textBoxType == TextBoxType.Phone)
            {
                if (!string.IsNullOrWhiteSpace(Text))
                {
                    bool invalid = false;
                    foreach (char c in Text)
                    {
                        if (!Char.IsDigit(c))
                            invalid = true;
                    }
                }
            }
        }

        /// <summary>
        /// Only text made entirely of digits and dots is divided by 100 and formatted, so "15"
        /// becomes fifteen percent. Text that already holds a percent sign or a space, such as the
        /// formatted result itself, is left alone on later leaves, and blank text becomes a
        /// formatted zero.
        /// </summary>
        private void SetTextPercentageValueOnLeave()
        {
            if (!string.IsNullOrWhiteSpace(Text))
            {
                bool invalid = false;
                foreach (char character in Text)
                {
                    if (!char.IsDigit(character) && !(Equals(character, '.')))
                        invalid = true;
                }

                decimal parsedPercent;
                if (!invalid && decimal.TryParse(Text, out parsedPercent))
                {
                    string newText = (parsedPercent / 100).ToString("p");
                    base.Text = newText;
                }
            }
            else
                base.Text = Convert.ToDecimal(0).ToString("p");
        }

        /// <summary>
        /// A true result swallows the character; Email, Url and other unlisted types accept every
        /// key.
        /// </summary>
        private bool KeyPressHandled(char character)
        {
            bool handled = false;
            switch (_textBoxType)
            {
                case TextBoxType.Currency:
                    handled = CurrencyHandled(character);
                    break;
                case TextBoxType.Integer:
                    handled = IntegerHandled(character);
                    break;
                case TextBoxType.Percentage:
                    handled = PercentageHandled(character);
                    break;
                case TextBoxType.Phone:
                    handled = PhoneHandled(character);
                    break;
                default:
                    break;
            }
            return handled;
        }

        /// <summary>
        /// Control characters such as backspace and copy or paste shortcuts always pass, and so do
        /// digits; a dot is accepted only while the text holds none.
        /// </summary>
        private bool CurrencyHandled(char character)
        {
            bool handled = false;
            if (Text.Contains("."))
            {
                if (!char.IsControl(character) && !char.IsDigit(character))
                    handled = true;
            }
            else
            {
                if (!char.IsControl(character) && !char.IsDigit(character) && !(Equals(character, '.')))
                    handled = true;
            }
            return handled;
        }

        /// <summary>
        /// Picks which special character may be typed once. Any other key is checked against '\0',
        /// so only digits and control characters pass.
        /// </summary>
        private bool IntegerHandled(char character)
        {
            bool handled = false;
            if (Equals(character, '.'))
                handled = ValidateDigitValue(character, '.');
            else if (Equals(character, '-'))
                handled = ValidateDigitValue(character, '-');
            else
                handled = ValidateDigitValue(character, '\0');
            return handled;
        }

        /// <summary>
        /// Contains here is the LINQ Enumerable.Contains over the string's characters. With text
        /// "12", typing '.' is allowed; with text "1.2", a second '.' is swallowed.
        /// </summary>
        private bool ValidateDigitValue(char character, char specialChar)
        {
            bool handled = false;
            if (Text.Contains(specialChar))
            {
                if (!char.IsControl(character) && !char.IsDigit(character))
                    handled = true;
            }
            else
            {
                if (!char.IsControl(character) && !char.IsDigit(character) && !(Equals(character, specialChar)))
                    handled = true;
            }

            return handled;
        }

        /// <summary>
        /// At most one of '%' or '.' can be typed in total: once either is in the text, only digits
        /// and control characters pass.
        /// </summary>
        private bool PercentageHandled(char character)
        {
            bool handled = false;
            if (Text.Contains("%") || Text.Contains("."))
            {
                if (!char.IsControl(character) && !char.IsDigit(character))
                    handled = true;
            }
            else
            {
                if (!char.IsControl(character) && !char.IsDigit(character) && !(Equals(character, '%') || Equals(character, '.')))
                    handled = true;
            }
            return handled;
        }

        /// <summary>
        /// Digits and control characters pass, and a single space is allowed while the text has
        /// none.
        /// </summary>
        private bool PhoneHandled(char character)
        {
            bool handled = false;
            handled = ValidateDigitValue(character, ' ');
            return handled;
        }

        /// <summary>
        /// True while the prompt is being put in or cleared, so OnTextChanged skips title casing
        /// and the TextChanged event; the finally blocks reset it even if the assignment throws.
        /// </summary>
        private bool promptTextChanged = false;
        /// <summary>
        /// The prompt is cleared only when the text still equals it exactly, so text the user has
        /// typed is never wiped on focus.
        /// </summary>
        private void SetTextPreFillOnEnter()
        {
            if (!string.IsNullOrWhiteSpace(prefillText) && Text.Equals(prefillText))
            {
                try
                {
                    promptTextChanged = true;
                    Text = string.Empty;
                }
                finally
                {
                    promptTextChanged = false;
                }
            }
        }

        /// <summary>
        /// Writes base.Text directly, so the prompt bypasses SetText's numeric conversion and is
        /// shown verbatim.
        /// </summary>
        private void SetTextPreFillOnLeave()
        {
            if (string.IsNullOrWhiteSpace(Text)
                && !string.IsNullOrWhiteSpace(prefillText))
            {
                try
                {
                    promptTextChanged = true;
                    base.Text = prefillText;
                }
                finally
                {
                    promptTextChanged = false;
                }
            }
        }

        /// <summary>
        /// Integer: blank passes, otherwise the box's current text must parse as a decimal. Phone:
        /// only digits and whitespace pass, so "555 1234" is valid and "555-1234" is not. Every
        /// other type returns true.
        /// </summary>
        private bool IsValid(string text)
        {
            bool valid = true;
            decimal vNumber = default(decimal);
            if (_textBoxType == TextBoxType.Integer)
            {
                if (!string.IsNullOrWhiteSpace(text))
                    valid = decimal.TryParse(Text, out vNumber);
            }
            else
                if (_textBoxType == TextBoxType.Phone)
                {
                    if (!string.IsNullOrWhiteSpace(text))
                    {
                        char[] t = text.ToCharArray();
                        for (int i = 0; i < t.Length; i++)
                        {
                            if (!char.IsWhiteSpace(t[i]))
                                if (!char.IsDigit(t[i]))
                                {
                                    valid = false;
                                    break;
                                }
                        }
                    }
                }

            return valid;
        }

        #region ContextMenu

        /// <summary>
        /// Item order matters: contextMenu_Popup addresses Undo, Cut and Copy by index 0, 2 and 3,
        /// with separators at 1 and 5.
        /// </summary>
        private void CreateContextMenu()
        {
            if (ShortcutsEnabled)
            {
                contextMenu = new System.Windows.Forms.ContextMenu();
                contextMenu.MenuItems.Add(new MenuItem("Undo", (s, ea) => Undo()));
                contextMenu.MenuItems.Add("-");
                contextMenu.MenuItems.Add(new MenuItem("Cut", (s, ea) => Cut()));
                contextMenu.MenuItems.Add(new MenuItem("Copy", (s, ea) => Copy()));
                contextMenu.MenuItems.Add(new MenuItem("Paste", (s, ea) => Paste()));
                contextMenu.MenuItems.Add("-");
                contextMenu.MenuItems.Add(new MenuItem("Select All", (s, ea) => SelectAll()));
                ContextMenu = contextMenu;
                AddContextMenuHandler();
            }
        }

        private void AddContextMenuHandler()
        {
            contextMenu.Popup += new EventHandler(contextMenu_Popup);
        }

        /// <summary>
        /// The null check is needed because the menu exists only if ShortcutsEnabled was true when
        /// the handle was created.
        /// </summary>
        private void RemoveContextMenuHandler()
        {
            if (contextMenu != null)
                contextMenu.Popup -= new EventHandler(contextMenu_Popup);
        }

        /// <summary>
        /// Undo follows CanUndo and Cut and Copy need a selection, while Paste and Select All stay
        /// enabled.
        /// </summary>
        private void contextMenu_Popup(object sender, EventArgs e)
        {
            contextMenu.MenuItems[0].Enabled = CanUndo;
            contextMenu.MenuItems[2].Enabled = SelectionLength > 0;
            contextMenu.MenuItems[3].Enabled = SelectionLength > 0;
        }
        #endregion

        /// <summary>
        /// Uses the current thread culture's ToTitleCase, so "john smith" becomes "John Smith" and
        /// words in all capitals stay unchanged. The caret is saved and restored because assigning
        /// Text moves it.
        /// </summary>
        private void SetTileCase()
        {
            if (TileCase)
            {
                try
                {
                    _beginTileCasing = true;
                    var culture = Thread.CurrentThread.CurrentCulture;
                    var textInfo = culture.TextInfo;
                    var selectionStart = SelectionStart;
                    Text = textInfo.ToTitleCase(Text);
                    SelectionStart = selectionStart;
                }
                finally
                {
                    _beginTileCasing = false;
                }
            }
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Unhooks the menu's Popup handler, disposes the container that owns the tooltip, and
        /// disposes the required-field validator.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveContextMenuHandler();
                if (components != null)
                    components.Dispose();

                if (fieldValidator != null)
                    fieldValidator.Dispose();

                fieldValidator = null;

            }

            base.Dispose(disposing);
        }
        #endregion

        #region Temporary generated code
        /// <summary>
        /// Container passed to the QualetecToolTip constructor and disposed in Dispose.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Called from the constructor. It creates every validator detached with a 5000 message
        /// interval, sets the range validator to Integer type with both bounds at 0, and binds the
        /// tooltip to this box with display off.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.fieldValidator = new Qualetec.Windows.Validator.RequiredFieldValidator();
            this.textTypeValidator = new Qualetec.Windows.Validator.RegularExpressionValidator();
            this.rangeValidator = new Qualetec.Windows.Validator.RangeValidator();
            this.emailValidator = new Qualetec.Windows.Validator.EmailValidator();
            this.qualetecToolTip = new Qualetec.Windows.Controls.QualetecToolTip(this.components);
            this.SuspendLayout();
            // 
            // fieldValidator
            // 
            this.fieldValidator.ControlToValidate = null;
            this.fieldValidator.ErrorMessage = null;
            this.fieldValidator.InitialValue = null;
            this.fieldValidator.MessageInterval = 5000;
            this.fieldValidator.RequiredFieldColor = System.Drawing.SystemColors.Info;
            // 
            // textTypeValidator
            // 
            this.textTypeValidator.ControlToValidate = null;
            this.textTypeValidator.ErrorMessage = "";
            this.textTypeValidator.MessageInterval = 5000;
            this.textTypeValidator.ValidationExpression = null;
            // 
            // rangeValidator
            // 
            this.rangeValidator.ControlToValidate = null;
            this.rangeValidator.ErrorMessage = "";
            this.rangeValidator.MaxValue = 0;
            this.rangeValidator.MessageInterval = 5000;
            this.rangeValidator.MinValue = 0;
            this.rangeValidator.Type = Qualetec.Windows.Validator.ValidationDataType.Integer;
            // 
            // emailValidator
            // 
            this.emailValidator.ControlToValidate = null;
            this.emailValidator.ErrorMessage = null;
            this.emailValidator.MessageInterval = 5000;
            this.emailValidator.ValidationExpression = null;
            // 
            // qualetecToolTip
            // 
            this.qualetecToolTip.Control = this;
            this.qualetecToolTip.DisplayToolTip = false;
            this.qualetecToolTip.Title = "";
            this.qualetecToolTip.ToolTipText = null;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
