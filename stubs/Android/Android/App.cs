// Stand-in of Android.App: the application, activities run by the host's activity stack,
// dialogs shown above the activity, notifications.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }

        public string Icon { get; set; }

        public string Theme { get; set; }

        public bool AllowBackup { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public string Theme { get; set; }

        public bool MainLauncher { get; set; }

        public bool NoHistory { get; set; }

        public string Icon { get; set; }

        public LaunchMode LaunchMode { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }

        public Android.Views.SoftInput WindowSoftInputMode { get; set; }
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3,
    }

    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1,
    }

    public class Application : ContextWrapper
    {
        public Application()
        {
        }

        public Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public static Context Context => Device.Application;

        public virtual void OnCreate()
        {
        }
    }

    public class ContextThemeWrapper : ContextWrapper
    {
    }

    public class Activity : ContextThemeWrapper
    {
        private string _title;

        public Activity()
        {
            Window = new Window(this);
        }

        public Intent Intent { get; set; }

        public Window Window { get; }

        public bool IsFinishing { get; internal set; }

        public bool IsDestroyed { get; internal set; }

        /// <summary>
        /// True for the activity at the bottom of the task, the one the launcher started.
        /// </summary>
        public bool IsTaskRoot => Device.Activities.FirstOrDefault() == this;

        internal bool IsResumed { get; set; }

        internal int RequestCode { get; set; } = -1;

        internal Action<int, Result, Intent> ResultHandler { get; set; }

        /// <summary>
        /// Where the &lt;fragment&gt; elements of this activity's layouts go.
        /// </summary>
        internal virtual IFragmentInflationHost FragmentHost => null;

        internal Result ResultCode { get; private set; } = Result.Canceled;

        internal Intent ResultData { get; private set; }

        public virtual LayoutInflater LayoutInflater => LayoutInflater.From(this);

        public MenuInflater MenuInflater => new MenuInflater(this);

        public View CurrentFocus => Window.DecorView.FindFocus();

        public string Title
        {
            get => _title;
            set => _title = value;
        }

        public void SetTitle(int resId) => _title = GetString(resId);

        public override Context ApplicationContext => Device.Application;

        #region Lifecycle
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPostResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu) => false;

        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        internal virtual bool DispatchOptionsItem(IMenuItem item) => OnOptionsItemSelected(item);

        internal virtual void PerformCreate(Bundle state) => OnCreate(state);

        internal virtual void PerformStart() => OnStart();

        internal void PerformRestart() => OnRestart();

        internal virtual void PerformResume()
        {
            IsResumed = true;
            OnResume();
            OnPostResume();
        }

        internal virtual void PerformPause()
        {
            IsResumed = false;
            OnPause();
        }

        internal virtual void PerformStop() => OnStop();

        internal virtual void PerformDestroy()
        {
            IsDestroyed = true;
            OnDestroy();
        }

        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);

        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
        #endregion

        /// <summary>
        /// This stub leaves the body empty, so the options menu is not rebuilt, unlike Android,
        /// which calls OnCreateOptionsMenu again when the menu is next needed.
        /// </summary>
        public void InvalidateOptionsMenu()
        {
        }

        public virtual void SetContentView(int layoutResID)
        {
            SetContentView(LayoutInflater.Inflate(layoutResID, null));
        }

        public virtual void SetContentView(View view)
        {
            Window.SetContent(view);
        }

        public View FindViewById(int id) => Window.DecorView.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => Window.DecorView.FindViewById<T>(id);

        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread)
                action();
            else
                Looper.MainLooper.Post(action, 0, null);
        }

        public void RunOnUiThread(Java.Lang.IRunnable runnable) => RunOnUiThread(runnable.Run);

        public virtual void Finish()
        {
            if (IsFinishing)
                return;
            IsFinishing = true;
            Device.Finish(this);
        }

        public void FinishAffinity() => Device.FinishAll();

        public virtual void StartActivityForResult(Intent intent, int requestCode) => Device.StartActivity(this, intent, requestCode);

        public void SetResult(Result resultCode) => SetResult(resultCode, null);

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public void RequestPermissions(string[] permissions, int requestCode) => Device.RequestPermissions(permissions, (p, r) => OnRequestPermissionsResult(requestCode, p, r));

        /// <summary>
        /// This stub always returns false, whatever the permission and whatever answers came
        /// before, unlike Android, whose answer depends on earlier denials.
        /// </summary>
        public virtual bool ShouldShowRequestPermissionRationale(string permission) => false;

        public override string ToString() => GetType().Name;
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        private readonly FrameLayout _content;

        public Dialog(Context context)
        {
            Context = context;
            _content = new FrameLayout(context);
            Window = new Window(null, _content);
        }

        /// <summary>
        /// The theme id is ignored in this stub, so the dialog looks the same as with the
        /// one-argument constructor, unlike Android, which applies that theme.
        /// </summary>
        public Dialog(Context context, int themeResId) : this(context)
        {
        }

        public Context Context { get; }

        public Window Window { get; }

        public bool IsShowing { get; private set; }

        internal bool Cancelable { get; private set; } = true;

        internal View Content => _content;

        /// <summary>
        /// The activity the dialog shows above.
        /// </summary>
        internal Activity Owner => Context as Activity ?? Device.TopActivity;

        public event EventHandler DismissEvent;

        public event EventHandler CancelEvent;

        public event EventHandler ShowEvent;

        public virtual void SetContentView(View view)
        {
            _content.RemoveAllViews();
            _content.AddView(view);
        }

        public void SetContentView(int layoutResID) => SetContentView(LayoutInflater.From(Context).Inflate(layoutResID, null));

        public View FindViewById(int id) => _content.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => _content.FindViewById<T>(id);

        public void SetCancelable(bool flag) => Cancelable = flag;

        /// <summary>
        /// This stub keeps no flag, so a touch outside never cancels the dialog, unlike Android,
        /// where passing true makes such a touch cancel it.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel)
        {
        }

        /// <summary>
        /// This stub discards the title, so nothing shows it, unlike Android, which shows it in the
        /// dialog's title area.
        /// </summary>
        public virtual void SetTitle(string title)
        {
        }

        public virtual void Show()
        {
            if (IsShowing)
                return;
            IsShowing = true;
            OnCreateContent();
            Device.ShowDialog(this);
            OnStart();
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }

        internal virtual void OnCreateContent()
        {
        }

        protected virtual void OnStart()
        {
        }

        public virtual void Dismiss()
        {
            if (!IsShowing)
                return;
            IsShowing = false;
            Device.HideDialog(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Cancel()
        {
            if (!IsShowing)
                return;
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        /// <summary>
        /// Back on a shown dialog cancels it when it is cancelable.
        /// </summary>
        internal virtual void OnBackPressed()
        {
            if (Cancelable)
                Cancel();
        }

        /// <summary>
        /// Here Hide runs Dismiss, which raises DismissEvent and removes the dialog from the host.
        /// Android's Hide only makes the window invisible, without dismissing the dialog or calling
        /// its dismiss listener.
        /// </summary>
        public void Hide() => Dismiss();
    }

    /// <summary>
    /// An alert with a title, a message and up to three buttons (framework ids button1, button2,
    /// button3, message).
    /// </summary>
    public class AlertDialog : Dialog
    {
        private readonly Builder _builder;

        protected AlertDialog(Context context, Builder builder) : base(context)
        {
            _builder = builder;
        }

        internal override void OnCreateContent()
        {
            var layout = new LinearLayout(Context);
            if (!string.IsNullOrEmpty(_builder.TitleText))
                layout.AddView(new TextView(Context) { Id = Android.Resource.Id.Title, Text = _builder.TitleText });
            if (_builder.MessageText != null)
                layout.AddView(new TextView(Context) { Id = Android.Resource.Id.Message, TextFormatted = _builder.MessageText });
            if (_builder.CustomView != null)
                layout.AddView(_builder.CustomView);
            AddButton(layout, Android.Resource.Id.Button1, _builder.Positive, -1);
            AddButton(layout, Android.Resource.Id.Button2, _builder.Negative, -2);
            AddButton(layout, Android.Resource.Id.Button3, _builder.Neutral, -3);
            SetCancelable(_builder.IsCancelable);
            SetContentView(layout);
        }

        private void AddButton(LinearLayout layout, int id, (string Text, EventHandler<DialogClickEventArgs> Handler) button, int which)
        {
            if (button.Text == null)
                return;
            var view = new Button(Context) { Id = id, Text = button.Text };
            view.Click += (sender, e) =>
            {
                button.Handler?.Invoke(this, new DialogClickEventArgs(which));
                Dismiss();
            };
            layout.AddView(view);
        }

        public class Builder : Java.Lang.Object
        {
            private readonly Context _context;

            public Builder(Context context)
            {
                _context = context;
            }

            /// <summary>
            /// The theme id is ignored in this stub, unlike Android, which builds the dialog with
            /// that theme.
            /// </summary>
            public Builder(Context context, int themeResId) : this(context)
            {
            }

            internal string TitleText { get; private set; }

            internal Java.Lang.ICharSequence MessageText { get; private set; }

            internal View CustomView { get; private set; }

            internal bool IsCancelable { get; private set; } = true;

            internal (string, EventHandler<DialogClickEventArgs>) Positive { get; private set; }

            internal (string, EventHandler<DialogClickEventArgs>) Negative { get; private set; }

            internal (string, EventHandler<DialogClickEventArgs>) Neutral { get; private set; }

            public Builder SetTitle(string title)
            {
                TitleText = title;
                return this;
            }

            public Builder SetTitle(int resId) => SetTitle(_context.GetString(resId));

            public Builder SetMessage(string message)
            {
                MessageText = message == null ? null : new Java.Lang.String(message);
                return this;
            }

            public Builder SetMessage(Java.Lang.ICharSequence message)
            {
                MessageText = message;
                return this;
            }

            public Builder SetMessage(int resId) => SetMessage(_context.GetString(resId));

            public Builder SetView(View view)
            {
                CustomView = view;
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                IsCancelable = cancelable;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                Positive = (text, handler);
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                Negative = (text, handler);
                return this;
            }

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                Neutral = (text, handler);
                return this;
            }

            public Builder SetPositiveButton(int resId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(_context.GetString(resId), handler);

            public Builder SetNegativeButton(int resId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(_context.GetString(resId), handler);

            public AlertDialog Create() => new AlertDialog(_context, this);

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }

    public enum NotificationImportance
    {
        Default = 3,
        High = 4,
        Low = 2,
    }

    public class NotificationChannel : Java.Lang.Object
    {
        /// <summary>
        /// The importance argument is dropped in this stub and no property holds it, unlike
        /// Android, where the channel keeps its importance.
        /// </summary>
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; }

        public string Name { get; }

        public string Description { get; set; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        internal readonly List<NotificationChannel> Channels = new List<NotificationChannel>();

        /// <summary>
        /// This stub appends every call to the list, so creating a channel again with the same id
        /// leaves two entries. Android keeps one channel per id and only updates the name and
        /// description of an existing one.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel) => Channels.Add(channel);
    }
}
