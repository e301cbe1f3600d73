// Stand-in of the support widgets (Android.Support.V7.Widget, .V4.Widget, .Design.Widget):
// RecyclerView binds every item through its adapter again on each notify, so the items are on
// the screen and can be tapped; toolbars, drawers, navigation menus, bottom sheets, snackbars.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.Widget
{
    public class RecyclerView : ViewGroup
    {
        public const int NoPosition = -1;

        private Adapter _adapter;
        private LayoutManager _layoutManager;
        private bool _rebindPosted;
        private readonly List<ViewHolder> _holders = new List<ViewHolder>();
        private readonly List<OnScrollListener> _scrollListeners = new List<OnScrollListener>();
        private readonly List<ItemDecoration> _decorations = new List<ItemDecoration>();

        public RecyclerView(Context context) : base(context)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        internal Helper.ItemTouchHelper TouchHelper { get; set; }

        public bool HasFixedSize { get; set; }

        public bool NestedScrollingEnabled { get; set; }

        public void SetAdapter(Adapter adapter)
        {
            _adapter?.Detach(this);
            _adapter = adapter;
            _adapter?.Attach(this);
            RequestRebind();
        }

        public Adapter GetAdapter() => _adapter;

        public void SetLayoutManager(LayoutManager layout)
        {
            _layoutManager = layout;
            layout.Owner = this;
        }

        public LayoutManager GetLayoutManager() => _layoutManager;

        /// <summary>
        /// Decorations are stored but never called in this stub, so GetItemOffsets and OnDraw have
        /// no effect. The real RecyclerView calls them on each layout and draw.
        /// </summary>
        public void AddItemDecoration(ItemDecoration decor) => _decorations.Add(decor);

        public void SetItemAnimator(ItemAnimator animator)
        {
        }

        /// <summary>
        /// Listeners are stored but never called, since the scroll methods below do nothing here.
        /// The real RecyclerView calls OnScrolled and OnScrollStateChanged as it scrolls.
        /// </summary>
        public void AddOnScrollListener(OnScrollListener listener) => _scrollListeners.Add(listener);

        public void ScrollToPosition(int position)
        {
        }

        public void SmoothScrollToPosition(int position)
        {
        }

        public void SmoothScrollBy(int dx, int dy)
        {
        }

        public int GetChildAdapterPosition(View child) => _holders.FindIndex(h => h.ItemView == child);

        public ViewHolder FindViewHolderForAdapterPosition(int position) => position >= 0 && position < _holders.Count ? _holders[position] : null;

        internal int PositionOf(ViewHolder holder) => _holders.IndexOf(holder);

        /// <summary>
        /// Like a layout pass, the items are bound once the current UI message is done.
        /// </summary>
        internal void RequestRebind()
        {
            if (_rebindPosted)
                return;
            _rebindPosted = true;
            Looper.MainLooper.Post(Rebind, 0, this);
        }

        private void Rebind()
        {
            _rebindPosted = false;
            RemoveAllViews();
            _holders.Clear();
            if (_adapter == null)
                return;
            for (int position = 0; position < _adapter.ItemCount; position++)
            {
                // The real RecyclerView creates holders only for the items on screen and recycles
                // them, but this stub creates and binds one holder per item. ItemViewType is never
                // set here, so it stays 0 whatever GetItemViewType returns.
                var holder = _adapter.OnCreateViewHolder(this, _adapter.GetItemViewType(position));
                holder.Owner = this;
                _holders.Add(holder);
                _adapter.OnBindViewHolder(holder, position);
                AddView(holder.ItemView);
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            private readonly List<RecyclerView> _views = new List<RecyclerView>();

            protected Adapter()
            {
            }

            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual int GetItemViewType(int position) => 0;

            public virtual long GetItemId(int position) => -1;

            public bool HasStableIds { get; set; }

            internal void Attach(RecyclerView view) => _views.Add(view);

            internal void Detach(RecyclerView view) => _views.Remove(view);

            /// <summary>
            /// Every notify method ignores its positions and posts a rebind of the whole list. The
            /// real adapter updates only the named range.
            /// </summary>
            private void Changed() => _views.ForEach(v => v.RequestRebind());

            public void NotifyDataSetChanged() => Changed();

            public void NotifyItemChanged(int position) => Changed();

            public void NotifyItemChanged(int position, Java.Lang.Object payload) => Changed();

            public void NotifyItemInserted(int position) => Changed();

            public void NotifyItemRemoved(int position) => Changed();

            public void NotifyItemMoved(int fromPosition, int toPosition) => Changed();

            public void NotifyItemRangeChanged(int positionStart, int itemCount) => Changed();

            public void NotifyItemRangeInserted(int positionStart, int itemCount) => Changed();

            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => Changed();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new ArgumentException("itemView may not be null");
            }

            public View ItemView { get; }

            internal RecyclerView Owner { get; set; }

            public int AdapterPosition => Owner?.PositionOf(this) ?? NoPosition;

            public int LayoutPosition => AdapterPosition;

            public int Position => AdapterPosition;

            public int ItemViewType { get; internal set; }

            public bool IsRecyclable { get; set; } = true;

            public void SetIsRecyclable(bool recyclable) => IsRecyclable = recyclable;
        }

        public class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView Owner { get; set; }

            public int ItemCount => Owner?.GetAdapter()?.ItemCount ?? 0;
        }

        public class State : Java.Lang.Object
        {
            public int ItemCount { get; internal set; }
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state)
            {
            }

            public virtual void OnDraw(Canvas c, RecyclerView parent, State state)
            {
            }

            public virtual void OnDrawOver(Canvas c, RecyclerView parent, State state)
            {
            }
        }

        public class ItemAnimator : Java.Lang.Object
        {
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy)
            {
            }

            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState)
            {
            }
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        /// <summary>
        /// Orientation is left at 0, which is Horizontal, whereas the real LinearLayoutManager
        /// defaults to Vertical. In the other constructor reverseLayout is ignored.
        /// </summary>
        public LinearLayoutManager(Context context)
        {
        }

        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            Orientation = orientation;
        }

        public int Orientation { get; set; }

        /// <summary>
        /// These return 0 even for an empty list, where the real methods return NoPosition (-1),
        /// and they do not follow scrolling.
        /// </summary>
        public int FindFirstVisibleItemPosition() => 0;

        public int FindLastVisibleItemPosition() => 0;

        public int FindFirstCompletelyVisibleItemPosition() => 0;
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        /// <summary>
        /// spanCount is ignored in this stub, unlike the real GridLayoutManager, which lays items
        /// out in that many columns or rows.
        /// </summary>
        public GridLayoutManager(Context context, int spanCount) : base(context)
        {
        }

        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout)
        {
        }
    }

    public class DefaultItemAnimator : RecyclerView.ItemAnimator
    {
    }

    /// <summary>
    /// The divider line between list items; nothing is drawn here.
    /// </summary>
    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public DividerItemDecoration(Context context, int orientation)
        {
        }
    }

    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }

        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string Title { get; set; }

        internal bool HomeAsUp { get; set; }

        public IMenu Menu { get; } = new Android.Views.Menu();

        public event EventHandler<NavigationClickEventArgs> NavigationClick;

        internal bool HasNavigationHandlers => NavigationClick != null;

        internal void PerformNavigationClick() => NavigationClick?.Invoke(this, new NavigationClickEventArgs(this));

        public void SetNavigationIcon(Android.Graphics.Drawables.Drawable icon)
        {
        }

        public void SetNavigationIcon(int resId)
        {
        }

        public void SetTitleTextColor(Color color)
        {
        }

        public void InflateMenu(int resId) => LayoutReader.InflateMenu(resId, (Android.Views.Menu)Menu);

        internal override string ScreenText => Title;

        public class NavigationClickEventArgs : EventArgs
        {
            public NavigationClickEventArgs(View view)
            {
                View = view;
            }

            public View View { get; }
        }
    }

    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context)
        {
        }

        public CardView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void SetCardBackgroundColor(Color color)
        {
        }
    }

    public class SwitchCompat : CompoundButton
    {
        public SwitchCompat(Context context) : base(context)
        {
        }

        public SwitchCompat(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}

namespace Android.Support.V7.Widget.Helper
{
    /// <summary>
    /// Swipes and drags of list items; the host's swipe action calls the callback's OnSwiped.
    /// </summary>
    public class ItemTouchHelper : Java.Lang.Object
    {
        public const int Left = 4;
        public const int Right = 8;
        public const int Up = 1;
        public const int Down = 2;
        public const int Start = 16;
        public const int End = 32;
        public const int ActionStateIdle = 0;
        public const int ActionStateSwipe = 1;
        public const int ActionStateDrag = 2;

        public ItemTouchHelper(Callback callback)
        {
            TouchCallback = callback;
        }

        internal Callback TouchCallback { get; }

        public void AttachToRecyclerView(RecyclerView recyclerView)
        {
            if (recyclerView != null)
                recyclerView.TouchHelper = this;
        }

        public interface IItemTouchUIUtil : IJavaObject
        {
            void ClearView(View view);

            void OnSelected(View view);

            void OnDraw(Canvas c, RecyclerView recyclerView, View view, float dX, float dY, int actionState, bool isCurrentlyActive);

            void OnDrawOver(Canvas c, RecyclerView recyclerView, View view, float dX, float dY, int actionState, bool isCurrentlyActive);
        }

        private sealed class UIUtil : Java.Lang.Object, IItemTouchUIUtil
        {
            public void ClearView(View view) => view.TranslationX = 0;

            public void OnSelected(View view)
            {
            }

            public void OnDraw(Canvas c, RecyclerView recyclerView, View view, float dX, float dY, int actionState, bool isCurrentlyActive) => view.TranslationX = dX;

            public void OnDrawOver(Canvas c, RecyclerView recyclerView, View view, float dX, float dY, int actionState, bool isCurrentlyActive)
            {
            }
        }

        public abstract class Callback : Java.Lang.Object
        {
            public static IItemTouchUIUtil DefaultUIUtil { get; } = new UIUtil();

            public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);

            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);

            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);

            public virtual void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState)
            {
            }

            public virtual void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
            {
            }

            public virtual void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
            {
            }

            public virtual void OnChildDrawOver(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
            {
            }

            public virtual bool IsItemViewSwipeEnabled => true;

            /// <summary>
            /// False in this stub. The real Callback returns true by default, so long-press
            /// dragging is on unless it is overridden.
            /// </summary>
            public virtual bool IsLongPressDragEnabled => false;

            /// <summary>
            /// The real method puts swipe|drag in the low byte, swipe in the second byte and drag
            /// in the third. This stub puts drag in the low byte and swipe|drag in the third. With
            /// drag Up|Down (3) and swipe Left (4) it gives 0x070403, where the real method gives
            /// 0x030407. Only the swipe byte, which Swipe reads, matches.
            /// </summary>
            public static int MakeMovementFlags(int dragFlags, int swipeFlags) => (swipeFlags << 8) | dragFlags | ((swipeFlags | dragFlags) << 16);
        }

        public abstract class SimpleCallback : Callback
        {
            private readonly int _dragDirs;
            private readonly int _swipeDirs;

            protected SimpleCallback(int dragDirs, int swipeDirs)
            {
                _dragDirs = dragDirs;
                _swipeDirs = swipeDirs;
            }

            public virtual int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => _swipeDirs;

            public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => MakeMovementFlags(_dragDirs, GetSwipeDirs(recyclerView, viewHolder));
        }

        /// <summary>
        /// The user swipes the item at the position to the left, as far as it goes; returns false
        /// when the list's callback does not allow that swipe.
        /// </summary>
        internal bool Swipe(RecyclerView list, int position)
        {
            var holder = list.FindViewHolderForAdapterPosition(position);
            if (holder == null)
                return false;
            int swipeFlags = (TouchCallback.GetMovementFlags(list, holder) >> 8) & 0xFF;
            if ((swipeFlags & (Left | Start)) == 0 || !TouchCallback.IsItemViewSwipeEnabled)
                return false;
            TouchCallback.OnSelectedChanged(holder, ActionStateSwipe);
            TouchCallback.OnChildDraw(new Canvas(), list, holder, -list.Width, 0, ActionStateSwipe, false);
            TouchCallback.OnSwiped(holder, (swipeFlags & Left) != 0 ? Left : Start);
            return true;
        }
    }
}

namespace Android.Support.V4.Widget
{
    using View = Android.Views.View;

    public class DrawerLayout : ViewGroup
    {
        private readonly List<IDrawerListener> _listeners = new List<IDrawerListener>();

        public DrawerLayout(Context context) : base(context)
        {
        }

        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool IsOpen { get; private set; }

        public void AddDrawerListener(IDrawerListener listener) => _listeners.Add(listener);

        public void RemoveDrawerListener(IDrawerListener listener) => _listeners.Remove(listener);

        /// <summary>
        /// The gravity is ignored, so one open state stands for all drawers. The real DrawerLayout
        /// tracks each drawer by its gravity.
        /// </summary>
        public void OpenDrawer(int gravity) => SetOpen(true);

        public void OpenDrawer(GravityFlags gravity) => SetOpen(true);

        public void CloseDrawer(int gravity) => SetOpen(false);

        public void CloseDrawer(GravityFlags gravity) => SetOpen(false);

        public void CloseDrawers() => SetOpen(false);

        public bool IsDrawerOpen(int gravity) => IsOpen;

        public bool IsDrawerOpen(GravityFlags gravity) => IsOpen;

        private void SetOpen(bool open)
        {
            if (IsOpen == open)
                return;
            IsOpen = open;
            var drawer = Children.OfType<Android.Support.Design.Widget.NavigationView>().FirstOrDefault() ?? (View)this;
            foreach (var listener in _listeners.ToList())
            {
                listener.OnDrawerSlide(drawer, open ? 1 : 0);
                if (open)
                    listener.OnDrawerOpened(drawer);
                else
                    listener.OnDrawerClosed(drawer);
                listener.OnDrawerStateChanged(0);
            }
        }

        public interface IDrawerListener : IJavaObject
        {
            void OnDrawerClosed(View drawerView);

            void OnDrawerOpened(View drawerView);

            void OnDrawerSlide(View drawerView, float slideOffset);

            void OnDrawerStateChanged(int newState);
        }
    }

    public class NestedScrollView : FrameLayout
    {
        public NestedScrollView(Context context) : base(context)
        {
        }

        public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}

namespace Android.Support.V4.View
{
    public static class GravityCompat
    {
        public const int Start = 8388611;
        public const int End = 8388613;
    }

    public static class ViewCompat
    {
        public static void SetElevation(Android.Views.View view, float elevation) => view.Elevation = elevation;
    }
}

namespace Android.Support.Design.Widget
{
    public class NavigationView : FrameLayout
    {
        private IOnNavigationItemSelectedListener _listener;
        private readonly List<Android.Views.View> _headers = new List<Android.Views.View>();

        public NavigationView(Context context) : base(context)
        {
        }

        public NavigationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public IMenu Menu { get; } = new Android.Views.Menu();

        public int HeaderCount => _headers.Count;

        public Android.Views.View GetHeaderView(int index) => _headers[index];

        public void SetNavigationItemSelectedListener(IOnNavigationItemSelectedListener listener) => _listener = listener;

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        /// <summary>
        /// The user taps a drawer item; false when no listener takes it.
        /// </summary>
        internal bool Select(IMenuItem item)
        {
            if (_listener != null)
                return _listener.OnNavigationItemSelected(item);
            if (NavigationItemSelected == null)
                return false;
            NavigationItemSelected(this, new NavigationItemSelectedEventArgs(true, item));
            return true;
        }

        internal override void ApplyAttributes(LayoutAttributes attrs)
        {
            base.ApplyAttributes(attrs);
            var menu = attrs.Get("menu");
            if (menu != null)
                LayoutReader.InflateMenu(Device.Resources.Id("Menu", menu.Substring(6)).Value, (Android.Views.Menu)Menu);
            var header = attrs.Get("headerLayout");
            if (header != null)
            {
                var view = LayoutInflater.From(Context).Inflate(Device.Resources.Id("Layout", header.Substring(8)).Value, null);
                _headers.Add(view);
                AddView(view);
            }
        }

        internal override string ScreenText => string.Join(", ", ((Android.Views.Menu)Menu).Items.Where(i => i.IsVisible).Select(i => Device.Resources.IdName(i.ItemId)));

        public interface IOnNavigationItemSelectedListener : IJavaObject
        {
            bool OnNavigationItemSelected(IMenuItem menuItem);
        }

        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(bool handled, IMenuItem menuItem)
            {
                Handled = handled;
                MenuItem = menuItem;
            }

            public bool Handled { get; set; }

            public IMenuItem MenuItem { get; }
        }
    }

    public class BottomSheetDialog : Android.Support.V7.App.AppCompatDialog
    {
        public BottomSheetDialog(Context context) : base(context, 0)
        {
        }

        public BottomSheetDialog(Context context, int theme) : base(context, theme)
        {
        }
    }

    public class BottomSheetDialogFragment : Android.Support.V7.App.AppCompatDialogFragment
    {
        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => new BottomSheetDialog(Activity, Theme);
    }

    public class BottomSheetBehavior : Java.Lang.Object
    {
        public const int StateExpanded = 3;
        public const int StateCollapsed = 4;
        public const int StateHidden = 5;

        public int State { get; set; } = StateCollapsed;

        public int PeekHeight { get; set; }

        /// <summary>
        /// A new behavior is made on each call, and changing State moves nothing. The real From
        /// returns the behavior set on the view's CoordinatorLayout parameters and throws when
        /// there is none.
        /// </summary>
        public static BottomSheetBehavior From(Android.Views.View view) => new BottomSheetBehavior();
    }

    /// <summary>
    /// A snackbar is shown at the bottom of the activity's window (its text and action button,
    /// ids snackbar_text and snackbar_action) until its action is tapped, it is dismissed, or its
    /// time is up.
    /// </summary>
    public class Snackbar : Java.Lang.Object
    {
        public const int LengthIndefinite = -2;
        public const int LengthShort = -1;
        public const int LengthLong = 0;

        private readonly ViewGroup _root;
        private readonly int _duration;
        private readonly List<Callback> _callbacks = new List<Callback>();
        private readonly TextView _text;
        private Button _action;

        private Snackbar(Android.Views.View view, string text, int duration)
        {
            _root = view.RootView as ViewGroup;
            _duration = duration;
            View = new LinearLayout(view.Context);
            _text = new TextView(view.Context) { Id = Device.Resources.IdFor("snackbar_text"), Text = text };
            ((ViewGroup)View).AddView(_text);
        }

        public Android.Views.View View { get; }

        public static Snackbar Make(Android.Views.View view, string text, int duration) => new Snackbar(view, text, duration);

        public static Snackbar Make(Android.Views.View view, int resId, int duration) => new Snackbar(view, view.Context.GetString(resId), duration);

        public Snackbar SetAction(string text, Action<Android.Views.View> listener)
        {
            _action = new Button(View.Context) { Id = Device.Resources.IdFor("snackbar_action"), Text = text };
            _action.Click += (sender, e) =>
            {
                listener?.Invoke(_action);
                Dismiss(Callback.DismissEventAction);
            };
            ((ViewGroup)View).AddView(_action);
            return this;
        }

        public Snackbar SetAction(int resId, Action<Android.Views.View> listener) => SetAction(Android.App.Application.Context.GetString(resId), listener);

        public Snackbar SetActionTextColor(Color color) => this;

        public Snackbar AddCallback(Callback callback)
        {
            _callbacks.Add(callback);
            return this;
        }

        public void Show()
        {
            if (_root == null)
            {
                // With no ViewGroup root the text is shown as a toast. The real Snackbar.Make
                // throws when it finds no suitable parent.
                Device.ShowToast(_text.Text);
                return;
            }
            _root.AddView(View);
            foreach (var callback in _callbacks.ToList())
                callback.OnShown(this);
            // Any duration other than LengthIndefinite and LengthShort is treated as LengthLong
            // (2750 ms). The real Snackbar takes a positive duration as a number of milliseconds.
            if (_duration != LengthIndefinite)
                Looper.MainLooper.Post(() => Dismiss(Callback.DismissEventTimeout), _duration == LengthShort ? 1500 : 2750, this);
        }

        public void Dismiss() => Dismiss(Callback.DismissEventManual);

        private void Dismiss(int e)
        {
            if (View.Parent == null)
                return;
            _root.RemoveView(View);
            foreach (var callback in _callbacks.ToList())
                callback.OnDismissed(this, e);
        }

        public class Callback : Java.Lang.Object
        {
            public const int DismissEventSwipe = 0;
            public const int DismissEventAction = 1;
            public const int DismissEventTimeout = 2;
            public const int DismissEventManual = 3;

            public virtual void OnShown(Snackbar sb)
            {
            }

            public virtual void OnDismissed(Snackbar transientBottomBar, int e)
            {
            }
        }
    }
}
