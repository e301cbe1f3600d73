// Stand-in of the Android support libraries' fragments and app classes (Android.Support.V4.App,
// Android.Support.V7.App, Android.Support.V4.Content): fragment transactions put a fragment's
// view into its container, dialog fragments show above the activity until dismissed.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class Fragment : Java.Lang.Object
    {
        public Fragment()
        {
        }

        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public FragmentActivity Activity { get; private set; }

        public Context Context => Activity;

        public FragmentManager FragmentManager { get; private set; }

        public FragmentManager ChildFragmentManager { get; private set; }

        public Fragment ParentFragment => FragmentManager?.Parent;

        public View View { get; private set; }

        public Bundle Arguments { get; set; }

        public string Tag { get; internal set; }

        public int Id { get; internal set; }

        public bool IsAdded { get; private set; }

        public bool IsResumed { get; private set; }

        public bool IsRemoving { get; private set; }

        public bool IsDetached => !IsAdded;

        public bool IsHidden { get; internal set; }

        public bool IsVisible => IsAdded && !IsHidden && View != null && View.IsShown;

        public bool RetainInstance { get; set; }

        public bool UserVisibleHint { get; set; } = true;

        public Android.Content.Res.Resources Resources => Android.Content.Res.Resources.Instance;

        public LayoutInflater LayoutInflater => new LayoutInflater(Activity, ChildFragmentManager);

        public string GetString(int resId) => Resources.GetString(resId);

        public FragmentActivity RequireActivity() => Activity ?? throw new InvalidOperationException("Fragment " + this + " not attached to an activity.");

        public Context RequireContext() => RequireActivity();

        /// <summary>
        /// The flag is ignored in this stub. The support library only calls OnCreateOptionsMenu and
        /// OnOptionsItemSelected on fragments that set it, but here
        /// FragmentActivity.DispatchOptionsItem offers each item to every resumed fragment.
        /// </summary>
        public void SetHasOptionsMenu(bool hasMenu)
        {
        }

        #region Lifecycle
        public virtual void OnAttach(Context context)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnActivityCreated(Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }

        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        public virtual void OnHiddenChanged(bool hidden)
        {
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
        }
        #endregion

        public void StartActivity(Intent intent) => Activity.StartActivity(intent);

        public void StartActivityForResult(Intent intent, int requestCode) =>
            Device.StartActivity(Activity, intent, requestCode, (code, result, data) => OnActivityResult(code, (int)result, data));

        public void RequestPermissions(string[] permissions, int requestCode) =>
            Device.RequestPermissions(permissions, (p, r) => OnRequestPermissionsResult(requestCode, p, r));

        /// <summary>
        /// This stub always returns false. The support library returns true once the user has
        /// denied the permission without choosing not to be asked again.
        /// </summary>
        public bool ShouldShowRequestPermissionRationale(string permission) => false;

        /// <summary>
        /// Runs the fragment up to its created view; the manager places the view.
        /// </summary>
        internal View PerformCreate(FragmentManager manager, ViewGroup container)
        {
            FragmentManager = manager;
            Activity = manager.Activity;
            ChildFragmentManager = new FragmentManager(Activity, this);
            IsAdded = true;
            OnAttach(Activity);
            // This stub keeps no saved state, so savedInstanceState is always null here. The
            // support library passes the saved Bundle when a fragment is recreated.
            OnCreate(null);
            BeforeCreateView(container);
            View = OnCreateView(LayoutInflater, container, null);
            if (View != null)
                OnViewCreated(View, null);
            AfterCreateView(container);
            OnActivityCreated(null);
            return View;
        }

        internal virtual void BeforeCreateView(ViewGroup container)
        {
        }

        internal virtual void AfterCreateView(ViewGroup container)
        {
        }

        internal virtual void PerformStart()
        {
            OnStart();
            ChildFragmentManager.Dispatch(f => f.PerformStart());
        }

        internal virtual void PerformResume()
        {
            if (IsResumed)
                return;
            IsResumed = true;
            OnResume();
            ChildFragmentManager.Dispatch(f => f.PerformResume());
        }

        internal virtual void PerformPause()
        {
            if (!IsResumed)
                return;
            IsResumed = false;
            ChildFragmentManager.Dispatch(f => f.PerformPause());
            OnPause();
        }

        internal virtual void PerformStop()
        {
            ChildFragmentManager.Dispatch(f => f.PerformStop());
            OnStop();
        }

        internal virtual void PerformDestroy()
        {
            IsRemoving = true;
            PerformPause();
            PerformStop();
            ChildFragmentManager.Dispatch(f => f.PerformDestroy());
            OnDestroyView();
            (View?.Parent as ViewGroup)?.RemoveView(View);
            OnDestroy();
            OnDetach();
            IsAdded = false;
        }

        public override string ToString() => GetType().Name;
    }

    public class DialogFragment : Fragment
    {
        public const int StyleNormal = 0;
        public const int StyleNoTitle = 1;
        public const int StyleNoFrame = 2;

        private bool _cancelable = true;

        public Dialog Dialog { get; private set; }

        public bool ShowsDialog { get; set; } = true;

        public bool Cancelable
        {
            get => _cancelable;
            set
            {
                _cancelable = value;
                Dialog?.SetCancelable(value);
            }
        }

        public int Theme { get; private set; }

        /// <summary>
        /// Only the theme is kept, and the style argument (StyleNoTitle, StyleNoFrame) is ignored.
        /// The support library applies the style to the dialog.
        /// </summary>
        public void SetStyle(int style, int theme) => Theme = theme;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity, Theme);

        public virtual void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();

        public virtual int Show(FragmentTransaction transaction, string tag) => transaction.Add(this, tag).Commit();

        public void ShowNow(FragmentManager manager, string tag)
        {
            manager.BeginTransaction().Add(this, tag).Commit();
            manager.ExecutePendingTransactions();
        }

        public virtual void Dismiss()
        {
            if (IsAdded && !IsRemoving)
                FragmentManager.BeginTransaction().Remove(this).Commit();
        }

        public void DismissAllowingStateLoss() => Dismiss();

        public virtual void OnDismiss(IDialogInterface dialog)
        {
        }

        public virtual void OnCancel(IDialogInterface dialog)
        {
        }

        /// <summary>
        /// Shown with no container, the fragment makes its dialog before its view, and the view
        /// becomes the dialog's content.
        /// </summary>
        internal override void BeforeCreateView(ViewGroup container)
        {
            if (container != null || !ShowsDialog)
                return;
            Dialog = OnCreateDialog(null);
            Dialog.SetCancelable(_cancelable);
            Dialog.CancelEvent += (sender, e) => OnCancel(Dialog);
            Dialog.DismissEvent += (sender, e) =>
            {
                OnDismiss(Dialog);
                Dismiss();
            };
        }

        internal override void AfterCreateView(ViewGroup container)
        {
            if (Dialog != null && View != null)
                Dialog.SetContentView(View);
        }

        internal override void PerformStart()
        {
            base.PerformStart();
            Dialog?.Show();
        }

        internal override void PerformDestroy()
        {
            var dialog = Dialog;
            base.PerformDestroy();
            if (dialog?.IsShowing == true)
                dialog.Dismiss();
        }
    }

    public class FragmentActivity : Android.App.Activity
    {
        private FragmentManager _fragments;

        public FragmentManager SupportFragmentManager => _fragments ?? (_fragments = new FragmentManager(this, null));

        internal override IFragmentInflationHost FragmentHost => SupportFragmentManager;

        internal override void PerformStart()
        {
            base.PerformStart();
            SupportFragmentManager.Dispatch(f => f.PerformStart());
        }

        internal override void PerformResume()
        {
            base.PerformResume();
            SupportFragmentManager.ExecutePendingTransactions();
            SupportFragmentManager.Dispatch(f => f.PerformResume());
        }

        internal override void PerformPause()
        {
            SupportFragmentManager.Dispatch(f => f.PerformPause());
            base.PerformPause();
        }

        internal override void PerformStop()
        {
            SupportFragmentManager.Dispatch(f => f.PerformStop());
            base.PerformStop();
        }

        internal override void PerformDestroy()
        {
            SupportFragmentManager.Dispatch(f => f.PerformDestroy());
            base.PerformDestroy();
        }

        internal override bool DispatchOptionsItem(IMenuItem item) =>
            OnOptionsItemSelected(item) || SupportFragmentManager.Fragments.Any(f => f.IsResumed && f.OnOptionsItemSelected(item));
    }

    public class FragmentManager : Java.Lang.Object, IFragmentInflationHost
    {
        private readonly List<Fragment> _added = new List<Fragment>();
        private readonly List<Action> _pending = new List<Action>();
        private bool _executing;

        internal FragmentManager(FragmentActivity activity, Fragment parent)
        {
            Activity = activity;
            Parent = parent;
        }

        internal FragmentActivity Activity { get; }

        internal Fragment Parent { get; }

        public IList<Fragment> Fragments => _added.ToList();

        /// <summary>
        /// Always 0 in this stub, because AddToBackStack and PopBackStack do nothing and no
        /// transaction is ever recorded or reversed. The support library keeps a back stack, and
        /// the back button pops it.
        /// </summary>
        public int BackStackEntryCount => 0;

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public Fragment FindFragmentById(int id) => _added.LastOrDefault(f => f.Id == id);

        public Fragment FindFragmentByTag(string tag) => _added.LastOrDefault(f => f.Tag == tag);

        public bool ExecutePendingTransactions()
        {
            if (_executing)
                return false;
            _executing = true;
            try
            {
                bool any = false;
                while (_pending.Count > 0)
                {
                    var next = _pending[0];
                    _pending.RemoveAt(0);
                    next();
                    any = true;
                }
                return any;
            }
            finally
            {
                _executing = false;
            }
        }

        public void PopBackStack()
        {
        }

        internal void Enqueue(List<Action> operations)
        {
            _pending.AddRange(operations);
            Looper.MainLooper.Post(() => ExecutePendingTransactions(), 0, null);
        }

        internal void Dispatch(Action<Fragment> action)
        {
            foreach (var fragment in _added.ToList())
                action(fragment);
        }

        private ViewGroup Container(int containerId)
        {
            var root = Parent?.View ?? Activity.Window.DecorView;
            return root.FindViewById<ViewGroup>(containerId) ?? throw new ArgumentException("No view found for id 0x" + containerId.ToString("x") + " (" + Device.Resources.IdName(containerId) + ") for fragment");
        }

        internal void DoAdd(int containerId, Fragment fragment, string tag)
        {
            if (_added.Contains(fragment))
                throw new InvalidOperationException("Fragment already added: " + fragment);
            fragment.Id = containerId;
            fragment.Tag = tag;
            _added.Add(fragment);
            var container = containerId == 0 ? null : Container(containerId);
            var view = fragment.PerformCreate(this, container);
            if (container != null && view != null)
            {
                view.IsFragmentRoot = true;
                container.AddView(view);
            }
            fragment.PerformStart();
            if (Activity.IsResumed && (Parent == null || Parent.IsResumed))
                fragment.PerformResume();
        }

        internal void DoRemove(Fragment fragment)
        {
            if (!_added.Remove(fragment))
                return;
            fragment.PerformDestroy();
        }

        internal void DoReplace(int containerId, Fragment fragment, string tag)
        {
            foreach (var old in _added.Where(f => f.Id == containerId).ToList())
                DoRemove(old);
            DoAdd(containerId, fragment, tag);
        }

        /// <summary>
        /// A &lt;fragment&gt; of a layout is created at once, inside the view being inflated.
        /// </summary>
        View IFragmentInflationHost.InflateFragment(string className, int containerId, ViewGroup container)
        {
            var fragment = (Fragment)Activator.CreateInstance(Device.FindType(new[] { className }, typeof(Fragment)));
            fragment.Id = containerId;
            _added.Add(fragment);
            var view = fragment.PerformCreate(this, container);
            if (view != null)
                container.AddView(view);
            return view;
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        public const int TransitNone = 0;
        public const int TransitFragmentOpen = 4097;
        public const int TransitFragmentClose = 8194;
        public const int TransitFragmentFade = 4099;

        private readonly FragmentManager _manager;
        private readonly List<Action> _operations = new List<Action>();

        internal FragmentTransaction(FragmentManager manager)
        {
            _manager = manager;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            _operations.Add(() => _manager.DoAdd(containerViewId, fragment, tag));
            return this;
        }

        public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            _operations.Add(() => _manager.DoReplace(containerViewId, fragment, tag));
            return this;
        }

        public FragmentTransaction Remove(Fragment fragment)
        {
            _operations.Add(() => _manager.DoRemove(fragment));
            return this;
        }

        public FragmentTransaction Hide(Fragment fragment)
        {
            _operations.Add(() =>
            {
                fragment.IsHidden = true;
                if (fragment.View != null)
                    fragment.View.Visibility = ViewStates.Gone;
                fragment.OnHiddenChanged(true);
            });
            return this;
        }

        public FragmentTransaction Show(Fragment fragment)
        {
            _operations.Add(() =>
            {
                fragment.IsHidden = false;
                if (fragment.View != null)
                    fragment.View.Visibility = ViewStates.Visible;
                fragment.OnHiddenChanged(false);
            });
            return this;
        }

        /// <summary>
        /// Transitions and custom animations are ignored here. The support library plays them when
        /// the transaction runs.
        /// </summary>
        public FragmentTransaction SetTransition(int transit) => this;

        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;

        public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;

        public FragmentTransaction AddToBackStack(string name) => this;

        public int Commit()
        {
            _manager.Enqueue(_operations);
            // Always 0 in this stub. The support library returns the back stack entry id when
            // AddToBackStack was called, and a negative number otherwise.
            return 0;
        }

        public int CommitAllowingStateLoss() => Commit();

        public void CommitNow()
        {
            Commit();
            _manager.ExecutePendingTransactions();
        }
    }

    public static class ActivityCompat
    {
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);

        public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission) => activity.ShouldShowRequestPermissionRationale(permission);
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);

        public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);

        public static Android.Content.Res.ColorStateList GetColorStateList(Context context, int id) => context.Resources.GetColorStateList(id);

        public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        public ActionBar SupportActionBar { get; private set; }

        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar) => SupportActionBar = toolbar == null ? null : new ActionBar(toolbar);

        /// <summary>
        /// Always false here. AppCompatActivity by default navigates up to the parent activity
        /// intent, when one is declared, and then returns true.
        /// </summary>
        public virtual bool OnSupportNavigateUp() => false;
    }

    public class ActionBar : Java.Lang.Object
    {
        private readonly Android.Support.V7.Widget.Toolbar _toolbar;

        internal ActionBar(Android.Support.V7.Widget.Toolbar toolbar)
        {
            _toolbar = toolbar;
        }

        public string Title
        {
            get => _toolbar.Title;
            set => _toolbar.Title = value;
        }

        public void SetTitle(int resId) => Title = Android.App.Application.Context.GetString(resId);

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => _toolbar.HomeAsUp = showHomeAsUp;

        /// <summary>
        /// These setters do nothing in this stub, so the title stays shown and the home icon stays
        /// as it is. In the support library they change the action bar's display options and its up
        /// indicator.
        /// </summary>
        public void SetHomeButtonEnabled(bool enabled)
        {
        }

        public void SetDisplayShowTitleEnabled(bool showTitle)
        {
        }

        public void SetDisplayShowHomeEnabled(bool showHome)
        {
        }

        public void SetHomeAsUpIndicator(Drawable indicator)
        {
        }

        public void SetHomeAsUpIndicator(int resId)
        {
        }

        public void Hide() => _toolbar.Visibility = ViewStates.Gone;

        public void Show() => _toolbar.Visibility = ViewStates.Visible;
    }

    public class AppCompatDialogFragment : Android.Support.V4.App.DialogFragment
    {
    }

    public class AppCompatDialog : Dialog
    {
        public AppCompatDialog(Context context, int theme) : base(context, theme)
        {
        }
    }
}
