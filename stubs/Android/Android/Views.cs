// Stand-in of Android.Views: the view tree the host shows as text, layout inflation from the
// app's layout XML, menus, windows and input events.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    /// <summary>
    /// Imitates Android.Views as an in-memory tree. Views keep their properties, parents and
    /// children as plain fields, and taps and keys reach handlers through direct calls. Drawing,
    /// layout and animation calls record values or do nothing.
    /// </summary>
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        Top = 48,
        Bottom = 80,
        Left = 3,
        Right = 5,
        CenterVertical = 16,
        CenterHorizontal = 1,
        Center = 17,
        Start = 8388611,
        End = 8388613,
    }

    [Flags]
    public enum SoftInput
    {
        StateHidden = 2,
        AdjustResize = 16,
        AdjustPan = 32,
    }

    public enum WindowFeatures
    {
        NoTitle = 1,
    }

    [Flags]
    public enum WindowManagerFlags
    {
        Fullscreen = 1024,
        KeepScreenOn = 128,
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
    }

    public enum Keycode
    {
        Back = 4,
        Enter = 66,
    }

    public class KeyEvent : Java.Lang.Object
    {
        public Keycode KeyCode { get; set; }
    }

    public class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action, float x = 0, float y = 0)
        {
            Action = action;
            X = x;
            Y = y;
        }

        public MotionEventActions Action { get; }

        public MotionEventActions ActionMasked => Action;

        public float X { get; }

        public float Y { get; }

        public float GetX() => X;

        public float GetY() => Y;
    }

    public interface IViewParent : IJavaObject
    {
    }

    public class View : Java.Lang.Object, IViewParent
    {
        private ViewStates _visibility = ViewStates.Visible;
        private bool _enabled = true;
        private readonly List<IOnClickListener> _clickListeners = new List<IOnClickListener>();

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs)
        {
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Context Context { get; private set; }

        public int Id { get; set; } = -1;

        public Java.Lang.Object Tag { get; set; }

        public IViewParent Parent { get; internal set; }

        public View RootView => Parent is View parent ? parent.RootView : this;

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public Android.Content.Res.Resources Resources => Context?.Resources ?? Android.Content.Res.Resources.Instance;

        public virtual ViewStates Visibility
        {
            get => _visibility;
            set => _visibility = value;
        }

        public virtual bool Enabled
        {
            get => _enabled;
            set => _enabled = value;
        }

        /// <summary>
        /// Defaults to true here; on Android a plain View starts not clickable until a click
        /// listener is set.
        /// </summary>
        public bool Clickable { get; set; } = true;

        public bool LongClickable { get; set; }

        public bool Focusable { get; set; }

        public bool FocusableInTouchMode { get; set; }

        public bool Selected { get; set; }

        public bool Activated { get; set; }

        public bool IsFocused { get; private set; }

        public bool HasFocus => IsFocused;

        public float Alpha { get; set; } = 1;

        public float Elevation { get; set; }

        public float TranslationX { get; set; }

        public float TranslationY { get; set; }

        public float Rotation { get; set; }

        public float ScaleX { get; set; } = 1;

        public float ScaleY { get; set; } = 1;

        public int Width { get; internal set; }

        public int Right => Width;

        public int ScrollY { get; protected set; }

        /// <summary>
        /// Calls the click handlers, with no touch before them.
        /// </summary>
        public bool CallOnClick()
        {
            if (Click == null && _clickListeners.Count == 0)
                return false;
            Click?.Invoke(this, EventArgs.Empty);
            foreach (var listener in _clickListeners.ToList())
                listener.OnClick(this);
            return true;
        }

        public int Height { get; internal set; }

        public int Bottom { get; private set; }

        /// <summary>
        /// The app never runs inside a layout designer.
        /// </summary>
        public bool IsInEditMode => false;

        public int MeasuredWidth => Width;

        public int MeasuredHeight => Height;

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        public int PaddingBottom { get; private set; }

        public Drawable Background { get; set; }

        public string ContentDescription { get; set; }

        public bool IsShown => Visibility == ViewStates.Visible && (!(Parent is View parent) || parent.IsShown);

        /// <summary>
        /// The root view of a fragment placed in a container.
        /// </summary>
        internal bool IsFragmentRoot { get; set; }

        /// <summary>
        /// Shown and not under a fragment placed later in the same container (fragments fill
        /// their container, so the one on top hides those below).
        /// </summary>
        internal bool IsOnScreen => Visibility == ViewStates.Visible && !IsCovered && (!(Parent is View parent) || parent.IsOnScreen);

        internal bool IsCovered => IsFragmentRoot && Parent is ViewGroup group
            && group.Children.SkipWhile(c => c != this).Skip(1).Any(c => c.IsFragmentRoot && c.Visibility == ViewStates.Visible);

        public bool IsAttachedToWindow => RootView is ViewGroup root && root.IsWindowRoot;

        public event EventHandler Click;

        public event EventHandler<LongClickEventArgs> LongClick;

        public event EventHandler<TouchEventArgs> Touch;

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public event EventHandler<KeyEventArgs> KeyPress;

        #region Listeners and events
        public void SetOnClickListener(IOnClickListener listener)
        {
            _clickListeners.Clear();
            if (listener != null)
                _clickListeners.Add(listener);
        }

        public void SetOnTouchListener(IOnTouchListener listener) => TouchListener = listener;

        internal IOnTouchListener TouchListener { get; private set; }

        /// <summary>
        /// A tap: the touch listener and handlers first (they may consume it), then the click.
        /// </summary>
        public virtual bool PerformClick()
        {
            // Android's performClick calls the click listener whatever the enabled state and sends
            // no touch events. This stub instead returns false for a disabled view, and first
            // feeds a down and an up event through the touch listener, the Touch handlers and
            // OnTouchEvent, any of which can stop the click.
            if (!Enabled)
                return false;
            var down = new MotionEvent(MotionEventActions.Down);
            var up = new MotionEvent(MotionEventActions.Up);
            if (TouchListener != null && (TouchListener.OnTouch(this, down) | TouchListener.OnTouch(this, up)))
                return true;
            if (Touch != null)
            {
                Touch(this, new TouchEventArgs(true, down));
                var upArgs = new TouchEventArgs(true, up);
                Touch(this, upArgs);
                if (upArgs.Handled)
                    return true;
            }
            if (OnTouchEvent(up))
                return true;
            return CallOnClick();
        }

        public bool PerformLongClick()
        {
            var args = new LongClickEventArgs(true);
            LongClick?.Invoke(this, args);
            return args.Handled;
        }

        /// <summary>
        /// Always returns false and never clicks; Android's onTouchEvent returns true for clickable
        /// views and performs the click itself.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e) => false;

        internal bool HasClickHandlers => Click != null || _clickListeners.Count > 0 || Touch != null || TouchListener != null;

        /// <summary>
        /// Buttons and text fields take a tap even with no handler; other views pass it on to
        /// their parent.
        /// </summary>
        internal virtual bool TakesTaps => HasClickHandlers;

        internal bool DispatchKey(Keycode code)
        {
            if (KeyPress == null)
                return false;
            var args = new KeyEventArgs(true, code, new KeyEvent { KeyCode = code });
            KeyPress(this, args);
            return args.Handled;
        }
        #endregion

        #region Focus
        /// <summary>
        /// Always focuses this view and returns true; Android refuses and returns false for a view
        /// that is not focusable or not visible.
        /// </summary>
        public bool RequestFocus()
        {
            var root = RootView;
            foreach (var view in root.Descendants())
            {
                if (view != this && view.IsFocused)
                    view.SetFocused(false);
            }
            SetFocused(true);
            return true;
        }

        public void ClearFocus() => SetFocused(false);

        internal void SetFocused(bool focused)
        {
            if (IsFocused == focused)
                return;
            IsFocused = focused;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true, focused));
        }

        public View FindFocus() => this.Descendants().FirstOrDefault(v => v.IsFocused);
        #endregion

        #region Tree
        /// <summary>
        /// Android returns null for -1 (no id); here -1 matches the first view without an id, which
        /// may be this view.
        /// </summary>
        public View FindViewById(int id) => this.Descendants().FirstOrDefault(v => v.Id == id);

        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        /// <summary>
        /// Android returns null for a null tag; here null matches the first view with no tag, which
        /// may be this view.
        /// </summary>
        public View FindViewWithTag(Java.Lang.Object tag) => this.Descendants().FirstOrDefault(v => Equals(v.Tag, tag));

        internal virtual IEnumerable<View> Children => Enumerable.Empty<View>();

        internal void Attach(Context context)
        {
            if (Context == null)
                Context = context;
        }
        #endregion

        #region Drawing and layout (no renderer: these record values only)
        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        /// <summary>
        /// Does nothing, so Background keeps its old value; Android loads the resource as the
        /// background.
        /// </summary>
        public void SetBackgroundResource(int resid)
        {
        }

        public void SetBackgroundDrawable(Drawable drawable) => Background = drawable;

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public void SetLayerType(LayerType layerType, Paint paint)
        {
        }

        public virtual void Invalidate()
        {
        }

        public void RequestLayout()
        {
        }

        /// <summary>
        /// Does not call OnMeasure, unlike Android's measure.
        /// </summary>
        public void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
        }

        /// <summary>
        /// Records the size only; OnSizeChanged is not called, unlike Android when the size
        /// changes.
        /// </summary>
        public void Layout(int l, int t, int r, int b)
        {
            Width = r - l;
            Height = b - t;
            Bottom = b;
        }

        protected virtual void OnDraw(Canvas canvas)
        {
        }

        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
        }

        protected virtual void OnFinishInflate()
        {
        }

        internal void FinishInflate() => OnFinishInflate();

        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
        }

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            Width = measuredWidth;
            Height = measuredHeight;
        }

        public void Draw(Canvas canvas) => OnDraw(canvas);

        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);

        public void StartAnimation(Android.Views.Animations.Animation animation)
        {
        }

        public void ClearAnimation()
        {
        }
        #endregion

        public bool Post(Action action)
        {
            Looper.MainLooper.Post(action, 0, action);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            Looper.MainLooper.Post(action, delayMillis, action);
            return true;
        }

        public Android.OS.IBinder WindowToken { get; } = new Android.OS.IBinder();

        /// <summary>
        /// What the host's screen text shows for this view: its text, or nothing.
        /// </summary>
        internal virtual string ScreenText => null;

        /// <summary>
        /// Standard attributes of the layout element; subclasses read their own.
        /// </summary>
        internal virtual void ApplyAttributes(LayoutAttributes attrs)
        {
            var visibility = attrs.Get("visibility");
            if (visibility != null)
                Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            var enabled = attrs.Get("enabled");
            if (enabled != null)
                Enabled = enabled != "false";
        }

        public static int GenerateViewId() => Device.NextViewId();

        public class MeasureSpec
        {
            public static int GetSize(int measureSpec) => measureSpec & 0x3fffffff;

            /// <summary>
            /// Returns the size alone, dropping the mode that Android packs into the top two bits.
            /// </summary>
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => size;
        }

        public interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }

        public interface IOnTouchListener : IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }

            public MotionEvent Event { get; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool handled, bool hasFocus)
            {
                Handled = handled;
                HasFocus = hasFocus;
            }

            public bool Handled { get; set; }

            public bool HasFocus { get; }
        }

        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e)
            {
                Handled = handled;
                KeyCode = keyCode;
                Event = e;
            }

            public bool Handled { get; set; }

            public Keycode KeyCode { get; }

            public KeyEvent Event { get; }
        }
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 1073741824,
        AtMost = -2147483648,
    }

    public enum LayerType
    {
        None = 0,
        Software = 1,
        Hardware = 2,
    }

    public class ViewPropertyAnimator : Java.Lang.Object
    {
        private readonly View _view;

        internal ViewPropertyAnimator(View view)
        {
            _view = view;
        }

        /// <summary>
        /// Each setter applies its value at once. Duration and delay are ignored and Start does
        /// nothing, where Android animates over time.
        /// </summary>
        public ViewPropertyAnimator Alpha(float value)
        {
            _view.Alpha = value;
            return this;
        }

        public ViewPropertyAnimator TranslationY(float value)
        {
            _view.TranslationY = value;
            return this;
        }

        public ViewPropertyAnimator TranslationX(float value)
        {
            _view.TranslationX = value;
            return this;
        }

        public ViewPropertyAnimator SetDuration(long duration) => this;

        public ViewPropertyAnimator SetStartDelay(long delay) => this;

        public void Start()
        {
        }
    }

    public class ViewGroup : View
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The content root of an activity or dialog window.
        /// </summary>
        internal bool IsWindowRoot { get; set; }

        public int ChildCount => _children.Count;

        internal override IEnumerable<View> Children => _children;

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        public int IndexOfChild(View child) => _children.IndexOf(child);

        public virtual void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index)
        {
            // A null child is ignored and a child that already has a parent is moved here. Android
            // throws in both cases, and also for an index past the end, which is appended here.
            if (child == null)
                return;
            (child.Parent as ViewGroup)?.RemoveView(child);
            child.Parent = this;
            child.Attach(Context);
            if (index < 0 || index > _children.Count)
                _children.Add(child);
            else
                _children.Insert(index, child);
        }

        public virtual void AddView(View child, LayoutParams layoutParams)
        {
            child.LayoutParameters = layoutParams;
            AddView(child);
        }

        /// <summary>
        /// Width and height are ignored; Android gives the child layout params of that size.
        /// </summary>
        public virtual void AddView(View child, int width, int height) => AddView(child);

        public virtual void RemoveView(View view)
        {
            if (_children.Remove(view))
                view.Parent = null;
        }

        public void RemoveViewAt(int index) => RemoveView(GetChildAt(index));

        public virtual void RemoveAllViews()
        {
            foreach (var child in _children)
                child.Parent = null;
            _children.Clear();
        }

        public void RemoveAllViewsInLayout() => RemoveAllViews();

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public LayoutParams(LayoutParams source) : this(source?.Width ?? MatchParent, source?.Height ?? WrapContent)
            {
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public MarginLayoutParams(LayoutParams source) : base(source)
            {
            }

            public int LeftMargin { get; set; }

            public int TopMargin { get; set; }

            public int RightMargin { get; set; }

            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }

    internal static class ViewTree
    {
        /// <summary>
        /// The view and every view below it, depth first.
        /// </summary>
        public static IEnumerable<View> Descendants(this View view)
        {
            yield return view;
            foreach (var child in view.Children.ToList())
            {
                foreach (var descendant in child.Descendants())
                    yield return descendant;
            }
        }
    }

    public class Window : Java.Lang.Object
    {
        private readonly Context _context;

        internal Window(Context context, ViewGroup decor = null)
        {
            _context = context;
            DecorView = decor ?? new Android.Widget.FrameLayout(context) { Id = Android.Resource.Id.Content };
            ((ViewGroup)DecorView).IsWindowRoot = true;
        }

        public View DecorView { get; }

        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();

        internal void SetContent(View view)
        {
            var decor = (ViewGroup)DecorView;
            decor.RemoveAllViews();
            decor.AddView(view);
        }

        /// <summary>
        /// Always true and nothing else; the window calls below record nothing.
        /// </summary>
        public bool RequestFeature(WindowFeatures featureId) => true;

        public void SetBackgroundDrawable(Drawable drawable)
        {
        }

        public void SetBackgroundDrawableResource(int resId)
        {
        }

        public void SetSoftInputMode(SoftInput mode)
        {
        }

        public void AddFlags(WindowManagerFlags flags)
        {
        }

        public void ClearFlags(WindowManagerFlags flags)
        {
        }

        public void SetStatusBarColor(Color color)
        {
        }

        public void SetLayout(int width, int height)
        {
        }

        public void SetGravity(GravityFlags gravity)
        {
        }
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        /// <summary>
        /// Android's default window layout params are match-parent in both directions; here the
        /// height is wrap-content.
        /// </summary>
        public WindowManagerLayoutParams() : base(MatchParent, WrapContent)
        {
        }

        public GravityFlags Gravity { get; set; }
    }

    /// <summary>
    /// Creates views from the app's layout XML (Resources/layout/&lt;name&gt;.xml).
    /// </summary>
    public class LayoutInflater : Java.Lang.Object
    {
        private readonly Context _context;
        private readonly IFragmentInflationHost _fragments;

        internal LayoutInflater(Context context, IFragmentInflationHost fragments)
        {
            _context = context;
            _fragments = fragments;
        }

        public Context Context => _context;

        public static LayoutInflater From(Context context) => new LayoutInflater(context, (context as Android.App.Activity)?.FragmentHost);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = LayoutReader.Inflate(_context, resource, _fragments);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }
    }

    public interface IMenu : IJavaObject
    {
        IMenuItem FindItem(int id);

        int Size();

        IMenuItem GetItem(int index);

        IMenuItem Add(int groupId, int itemId, int order, string title);

        void Clear();
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }

        Java.Lang.ICharSequence TitleFormatted { get; }

        Drawable Icon { get; }

        bool IsVisible { get; }

        bool IsChecked { get; }

        bool IsEnabled { get; }

        IMenuItem SetVisible(bool visible);

        IMenuItem SetChecked(bool isChecked);

        IMenuItem SetEnabled(bool enabled);

        IMenuItem SetTitle(string title);

        IMenuItem SetTitle(Java.Lang.ICharSequence title);

        IMenuItem SetIcon(Drawable icon);

        IMenuItem SetIcon(int iconRes);
    }

    /// <summary>
    /// A menu read from Resources/menu, or built in code.
    /// </summary>
    public class Menu : Java.Lang.Object, IMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();

        public IMenuItem FindItem(int id) => Items.FirstOrDefault(item => item.ItemId == id);

        public int Size() => Items.Count;

        public IMenuItem GetItem(int index) => Items[index];

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            // groupId and order are ignored, so items stay in insertion order, while Android sorts
            // them by order.
            var item = new MenuItem(itemId, title);
            Items.Add(item);
            return item;
        }

        public void Clear() => Items.Clear();
    }

    public class MenuItem : Java.Lang.Object, IMenuItem
    {
        public MenuItem(int itemId, string title)
        {
            ItemId = itemId;
            TitleFormatted = title == null ? null : new Java.Lang.String(title);
        }

        public int ItemId { get; }

        public Java.Lang.ICharSequence TitleFormatted { get; private set; }

        /// <summary>
        /// A transparent drawable when none was set; Android gives null.
        /// </summary>
        public Drawable Icon { get; private set; } = new ColorDrawable(Color.Transparent);

        public bool IsVisible { get; private set; } = true;

        public bool IsChecked { get; private set; }

        public bool IsEnabled { get; private set; } = true;

        public IMenuItem SetVisible(bool visible)
        {
            IsVisible = visible;
            return this;
        }

        public IMenuItem SetChecked(bool isChecked)
        {
            IsChecked = isChecked;
            return this;
        }

        public IMenuItem SetEnabled(bool enabled)
        {
            IsEnabled = enabled;
            return this;
        }

        public IMenuItem SetTitle(string title)
        {
            TitleFormatted = title == null ? null : new Java.Lang.String(title);
            return this;
        }

        public IMenuItem SetTitle(Java.Lang.ICharSequence title)
        {
            TitleFormatted = title;
            return this;
        }

        public IMenuItem SetIcon(Drawable icon)
        {
            Icon = icon;
            return this;
        }

        /// <summary>
        /// The resource id is ignored and the icon is unchanged.
        /// </summary>
        public IMenuItem SetIcon(int iconRes) => this;
    }

    public class MenuInflater : Java.Lang.Object
    {
        private readonly Context _context;

        public MenuInflater(Context context)
        {
            _context = context;
        }

        public void Inflate(int menuRes, IMenu menu) => LayoutReader.InflateMenu(menuRes, (Menu)menu);
    }
}

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
        public long Duration { get; set; }
    }

    public class AnimationUtils
    {
        /// <summary>
        /// Every id gives a new empty animation.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id) => new Animation();
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
    }

    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2,
    }

    public enum ShowSoftInputFlags
    {
        None = 0,
        Implicit = 1,
    }

    public enum ImeAction
    {
        Unspecified = 0,
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6,
    }

    /// <summary>
    /// No keyboard here: showing and hiding it does nothing.
    /// </summary>
    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) => true;

        public bool ShowSoftInput(View view, ShowSoftInputFlags flags) => true;

        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags)
        {
        }
    }
}
