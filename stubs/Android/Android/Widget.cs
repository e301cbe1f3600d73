// Stand-in of Android.Widget: the widgets the app's layouts and code use, keeping their state
// (text, checked, values) and raising their events as Android does.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
    /// <summary>
    /// Imitates the Android widgets as objects that keep their state in fields and raise their
    /// events synchronously when it changes; many appearance setters record nothing.
    /// </summary>
    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public enum LayoutRules
    {
        AlignParentTop = 10,
        AlignParentBottom = 12,
        CenterInParent = 13,
        Below = 3,
        Above = 2,
    }

    public class TextView : View
    {
        private string _text = string.Empty;
        private readonly List<ITextWatcher> _watchers = new List<ITextWatcher>();
        private IInputFilter[] _filters = new IInputFilter[0];

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
        {
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Setting the text tells the watchers, as Android's setText does.
        /// </summary>
        public virtual string Text
        {
            get => _text;
            // Input filters are not applied here, only in Type; Android's setText runs the text
            // through them.
            set
            {
                var before = _text;
                var text = value ?? string.Empty;
                foreach (var watcher in _watchers.ToList())
                    watcher.BeforeTextChanged(new Java.Lang.String(before), 0, before.Length, text.Length);
                _text = text;
                TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, before.Length, text.Length));
                foreach (var watcher in _watchers.ToList())
                    watcher.OnTextChanged(new Java.Lang.String(text), 0, before.Length, text.Length);
                var editable = new Editable(text);
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(editable));
                foreach (var watcher in _watchers.ToList())
                    watcher.AfterTextChanged(editable);
            }
        }

        public ICharSequence TextFormatted
        {
            get => new Java.Lang.String(Text);
            set => Text = value?.ToString();
        }

        public string Hint { get; set; }

        public ICharSequence HintFormatted
        {
            get => Hint == null ? null : new Java.Lang.String(Hint);
            set => Hint = value?.ToString();
        }

        public InputTypes InputType { get; set; }

        public ImeAction ImeOptions { get; set; }

        public float TextSize { get; set; }

        public GravityFlags Gravity { get; set; }

        public Typeface Typeface { get; set; }

        public MovementMethod MovementMethod { get; set; }

        public ITransformationMethod TransformationMethod { get; set; }

        public PaintFlags PaintFlags { get; set; }

        public Color CurrentTextColor { get; private set; }

        public int Length() => Text.Length;

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public event EventHandler<EditorActionEventArgs> EditorAction;

        public void SetText(string text) => Text = text;

        public void SetText(int resid) => Text = Context.GetString(resid);

        public void SetText(ICharSequence text, BufferType type) => Text = text?.ToString();

        public void SetText(string text, BufferType type) => Text = text;

        public void SetHint(int resid) => Hint = Context.GetString(resid);

        public void SetTextColor(Color color) => CurrentTextColor = color;

        /// <summary>
        /// Does nothing, so CurrentTextColor keeps its old value.
        /// </summary>
        public void SetTextColor(Android.Content.Res.ColorStateList colors)
        {
        }

        public void SetHintTextColor(Color color)
        {
        }

        public void SetHintTextColor(Android.Content.Res.ColorStateList colors)
        {
        }

        /// <summary>
        /// Stores the number as given and ignores the unit; on Android TextSize reports pixels.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;

        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = tf;

        public void SetTypeface(Typeface tf) => Typeface = tf;

        public void SetMaxLines(int maxLines)
        {
        }

        public void SetSingleLine(bool singleLine)
        {
        }

        public void SetLines(int lines)
        {
        }

        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
        }

        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom)
        {
        }

        public void SetFilters(IInputFilter[] filters) => _filters = filters ?? new IInputFilter[0];

        public IInputFilter[] GetFilters() => _filters;

        public void AddTextChangedListener(ITextWatcher watcher) => _watchers.Add(watcher);

        public void RemoveTextChangedListener(ITextWatcher watcher) => _watchers.Remove(watcher);

        public void SetOnEditorActionListener(IOnEditorActionListener listener) => EditorActionListener = listener;

        internal IOnEditorActionListener EditorActionListener { get; private set; }

        /// <summary>
        /// The keyboard's action key: the listener, then the handlers.
        /// </summary>
        public bool OnEditorAction(ImeAction actionCode)
        {
            if (EditorActionListener != null && EditorActionListener.OnEditorAction(this, actionCode, null))
                return true;
            if (EditorAction == null)
                return false;
            var args = new EditorActionEventArgs(false, actionCode, null);
            EditorAction(this, args);
            return args.Handled;
        }

        /// <summary>
        /// What the user types replaces the text, passing through the input filters.
        /// </summary>
        internal void Type(string text)
        {
            ICharSequence source = new Java.Lang.String(text);
            foreach (var filter in _filters)
            {
                var filtered = filter.FilterFormatted(source, 0, source.ToString().Length, new SpannableString(string.Empty), 0, 0);
                if (filtered != null)
                    source = filtered;
            }
            Text = source.ToString();
        }

        internal override string ScreenText => string.IsNullOrEmpty(Text) ? (Hint == null ? null : "[" + Hint + "]") : IsPassword ? new string('•', Text.Length) : Text;

        private bool IsPassword => TransformationMethod is PasswordTransformationMethod
            || (InputType & InputTypes.ClassText) == InputTypes.ClassText && (InputType & InputTypes.TextVariationPassword) != 0
            || (InputType & InputTypes.ClassNumber) == InputTypes.ClassNumber && (InputType & InputTypes.NumberVariationPassword) != 0;

        internal override void ApplyAttributes(LayoutAttributes attrs)
        {
            base.ApplyAttributes(attrs);
            var text = attrs.Get("text");
            if (text != null)
                _text = Device.Resources.ResolveText(text);
            var hint = attrs.Get("hint");
            if (hint != null)
                Hint = Device.Resources.ResolveText(hint);
            if (attrs.Get("inputType")?.Contains("Password") == true)
                TransformationMethod = PasswordTransformationMethod.Instance;
        }

        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
            Editable = 2,
        }

        public interface IOnEditorActionListener : IJavaObject
        {
            bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e);
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e)
            {
                Handled = handled;
                ActionId = actionId;
                Event = e;
            }

            public bool Handled { get; set; }

            public ImeAction ActionId { get; }

            public KeyEvent Event { get; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
            Focusable = true;
        }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Focusable = true;
        }

        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        internal override bool TakesTaps => true;

        public int SelectionStart { get; private set; }

        public int SelectionEnd { get; private set; }

        /// <summary>
        /// The index is not checked against the text; Android throws when it is out of range.
        /// </summary>
        public void SetSelection(int index)
        {
            SelectionStart = SelectionEnd = index;
        }

        public void Append(string text) => Text += text;

        public void SelectAll()
        {
            SelectionStart = 0;
            SelectionEnd = Text.Length;
        }

    }

    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context)
        {
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int Threshold { get; set; }

        public void DismissDropDown()
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        internal override bool TakesTaps => true;
    }

    public class CompoundButton : Button
    {
        private bool _checked;

        public CompoundButton(Context context) : base(context)
        {
        }

        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value)
                    return;
                _checked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(this, value));
                (Parent as RadioGroup)?.ChildChecked(this);
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public void SetChecked(bool isChecked) => Checked = isChecked;

        public virtual void Toggle() => Checked = !Checked;

        /// <summary>
        /// A tap toggles the button after its touch listener has seen the touch and before the
        /// click handlers run.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            Toggle();
            return false;
        }

        internal override string ScreenText => (Checked ? "[x] " : "[ ] ") + Text;

        internal override void ApplyAttributes(LayoutAttributes attrs)
        {
            base.ApplyAttributes(attrs);
            _checked = attrs.Get("checked") == "true";
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(CompoundButton buttonView, bool isChecked)
            {
                ButtonView = buttonView;
                IsChecked = isChecked;
            }

            public CompoundButton ButtonView { get; }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context)
        {
        }

        public Switch(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// A checked radio button stays checked when tapped again.
        /// </summary>
        public override void Toggle()
        {
            if (!Checked)
                Checked = true;
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Drawable Drawable { get; private set; }

        public void SetImageBitmap(Bitmap bm) => Drawable = bm == null ? null : new BitmapDrawable(bm);

        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;

        /// <summary>
        /// Any resource gives a transparent color drawable instead of the resource image.
        /// </summary>
        public void SetImageResource(int resId) => Drawable = new ColorDrawable(Color.Transparent);

        public void SetColorFilter(Color color)
        {
        }

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
        }

        public void SetColorFilter(ColorFilter filter)
        {
        }

        public void SetScaleType(ScaleType scaleType)
        {
        }

        public enum ScaleType
        {
            Center = 0,
            CenterCrop = 1,
            CenterInside = 2,
            FitCenter = 3,
            FitXy = 4,
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
        }

        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool Indeterminate { get; set; } = true;

        /// <summary>
        /// Not clamped to 0..Max, unlike Android.
        /// </summary>
        public int Progress { get; set; }

        public int Max { get; set; } = 100;

        public Drawable IndeterminateDrawable { get; set; }
    }

    public class RatingBar : ProgressBar
    {
        private float _rating;

        public RatingBar(Context context) : base(context)
        {
        }

        public RatingBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int NumStars { get; set; } = 5;

        public float Rating
        {
            get => _rating;
            set => SetRating(value, false);
        }

        public event EventHandler<RatingBarChangeEventArgs> RatingBarChange;

        /// <summary>
        /// The user touches a star: the rating changes and the listeners hear it came from the user.
        /// </summary>
        internal void SetRating(float rating, bool fromUser)
        {
            _rating = System.Math.Max(0, System.Math.Min(NumStars, rating));
            RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs(this, _rating, fromUser));
        }

        internal override string ScreenText => new string('★', (int)_rating) + new string('☆', NumStars - (int)_rating);

        public class RatingBarChangeEventArgs : EventArgs
        {
            public RatingBarChangeEventArgs(RatingBar ratingBar, float rating, bool fromUser)
            {
                RatingBar = ratingBar;
                Rating = rating;
                FromUser = fromUser;
            }

            public RatingBar RatingBar { get; }

            public float Rating { get; }

            public bool FromUser { get; }
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
        {
        }

        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }

            public GravityFlags Gravity { get; set; }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
        {
        }

        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Orientation Orientation { get; set; }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, float weight) : base(width, height)
            {
                Weight = weight;
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }

            public float Weight { get; set; }

            public GravityFlags Gravity { get; set; }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }

            /// <summary>
            /// Rules are not recorded.
            /// </summary>
            public void AddRule(LayoutRules verb)
            {
            }

            public void AddRule(LayoutRules verb, int subject)
            {
            }

            public void RemoveRule(LayoutRules verb)
            {
            }
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Only ScrollY is set, unclamped and with x ignored; FullScroll below returns true without
        /// scrolling.
        /// </summary>
        public void ScrollTo(int x, int y) => ScrollY = y;

        public void SmoothScrollTo(int x, int y) => ScrollY = y;

        public bool FullScroll(FocusSearchDirection direction) => true;
    }

    public enum FocusSearchDirection
    {
        Up = 33,
        Down = 130,
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context)
        {
        }

        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int CheckedRadioButtonId => Children.OfType<CompoundButton>().FirstOrDefault(b => b.Checked)?.Id ?? -1;

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        /// <summary>
        /// Android treats -1 as ClearCheck. Here -1 finds the first view without an id, which is
        /// the group itself when it has none, and checks it only if that view is a button.
        /// </summary>
        public void Check(int id)
        {
            if (FindViewById(id) is CompoundButton button)
                button.Checked = true;
        }

        /// <summary>
        /// Unchecking raises no group CheckedChange, since ChildChecked ignores unchecked buttons;
        /// Android reports -1 to the group listener.
        /// </summary>
        public void ClearCheck()
        {
            foreach (var button in Children.OfType<CompoundButton>())
                button.Checked = false;
        }

        /// <summary>
        /// One button of the group is checked at a time.
        /// </summary>
        internal void ChildChecked(CompoundButton button)
        {
            if (!button.Checked)
                return;
            foreach (var other in Children.OfType<CompoundButton>().Where(b => b != button))
                other.Checked = false;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(this, button.Id));
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(RadioGroup group, int checkedId)
            {
                Group = group;
                CheckedId = checkedId;
            }

            public RadioGroup Group { get; }

            public int CheckedId { get; }
        }
    }

    public class NumberPicker : LinearLayout
    {
        private int _value;

        public NumberPicker(Context context) : base(context)
        {
        }

        public NumberPicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Changing MinValue or MaxValue does not clamp the current value, unlike Android.
        /// </summary>
        public int MinValue { get; set; }

        public int MaxValue { get; set; }

        public bool WrapSelectorWheel { get; set; }

        public DescendantFocusability DescendantFocusability { get; set; }

        public string[] DisplayedValues { get; private set; }

        public int Value
        {
            get => _value;
            // Raises ValueChanged on every change, including changes made from code. Android's
            // setValue does not notify the listener, and it wraps the value rather than clamping
            // it when WrapSelectorWheel is set.
            set
            {
                var old = _value;
                _value = System.Math.Max(MinValue, System.Math.Min(MaxValue, value));
                if (old != _value)
                    ValueChanged?.Invoke(this, new ValueChangeEventArgs(this, old, _value));
            }
        }

        public event EventHandler<ValueChangeEventArgs> ValueChanged;

        public void SetDisplayedValues(string[] displayedValues) => DisplayedValues = displayedValues;

        internal override string ScreenText => DisplayedValues != null && _value - MinValue >= 0 && _value - MinValue < DisplayedValues.Length ? DisplayedValues[_value - MinValue] : _value.ToString();

        public class ValueChangeEventArgs : EventArgs
        {
            public ValueChangeEventArgs(NumberPicker picker, int oldVal, int newVal)
            {
                Picker = picker;
                OldVal = oldVal;
                NewVal = newVal;
            }

            public NumberPicker Picker { get; }

            public int OldVal { get; }

            public int NewVal { get; }
        }
    }

    public enum DescendantFocusability
    {
        Beforedescendants = 131072,
        Afterdescendants = 262144,
        Blocksdescendants = 393216,
    }

    public class TimePicker : FrameLayout
    {
        private int _hour;
        private int _minute;

        public TimePicker(Context context) : base(context)
        {
        }

        public TimePicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int Hour
        {
            get => _hour;
            set
            {
                _hour = value;
                TimeChanged?.Invoke(this, new TimeChangedEventArgs(_hour, _minute));
            }
        }

        public int Minute
        {
            get => _minute;
            set
            {
                _minute = value;
                TimeChanged?.Invoke(this, new TimeChangedEventArgs(_hour, _minute));
            }
        }

        public event EventHandler<TimeChangedEventArgs> TimeChanged;

        public void SetIs24HourView(Java.Lang.Boolean is24HourView)
        {
        }

        internal override string ScreenText => $"{_hour:00}:{_minute:00}";

        public class TimeChangedEventArgs : EventArgs
        {
            public TimeChangedEventArgs(int hourOfDay, int minute)
            {
                HourOfDay = hourOfDay;
                Minute = minute;
            }

            public int HourOfDay { get; }

            public int Minute { get; }
        }
    }

    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context)
        {
            DateTime = System.DateTime.Today;
        }

        public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            DateTime = System.DateTime.Today;
        }

        public System.DateTime DateTime { get; set; }

        /// <summary>
        /// MinDate and MaxDate are stored only; dates are not kept within them as on Android.
        /// </summary>
        public long MinDate { get; set; }

        public long MaxDate { get; set; }

        public int Year => DateTime.Year;

        public int Month => DateTime.Month - 1;

        public int DayOfMonth => DateTime.Day;

        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            DateTime = new System.DateTime(year, month + 1, dayOfMonth);
            _listener?.OnDateChanged(this, year, month, dayOfMonth);
        }

        private IOnDateChangedListener _listener;

        /// <summary>
        /// Sets the date (month from 0) and the listener told of the user's changes.
        /// </summary>
        public void Init(int year, int monthOfYear, int dayOfMonth, IOnDateChangedListener onDateChangedListener)
        {
            DateTime = new System.DateTime(year, System.Math.Min(12, monthOfYear + 1), dayOfMonth);
            _listener = onDateChangedListener;
        }

        public interface IOnDateChangedListener : IJavaObject
        {
            void OnDateChanged(DatePicker view, int year, int monthOfYear, int dayOfMonth);
        }

        internal override string ScreenText => DateTime.ToString("yyyy-MM-dd");
    }

    public class Toast : Java.Lang.Object
    {
        private readonly Context _context;
        private string _text;

        public Toast(Context context)
        {
            _context = context;
        }

        public ToastLength Duration { get; set; }

        public View View { get; set; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { _text = text, Duration = duration };

        public static Toast MakeText(Context context, int resId, ToastLength duration) => MakeText(context, context.GetString(resId), duration);

        /// <summary>
        /// Position is not recorded; Cancel below also does nothing.
        /// </summary>
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset)
        {
        }

        public void SetText(string text) => _text = text;

        public void Show() => Device.ShowToast(_text ?? string.Join(" ", ScreenWriter.Texts(View)));

        public void Cancel()
        {
        }
    }
}
