/*
 * Hosts the signed-out screen. OnCreate inflates the layout and registers this activity as
 * listener for both the drawer and its navigation view. It then loads a StartupFragment into
 * frameContainer through FragmentsManager and styles the drawer's about item. A back press goes
 * first to the current fragment if it implements IBackButton; otherwise FragmentsManager's
 * back-stack count decides between clearing the stack and the default handling. The Facebook
 * region sends a Graph "me" request with the login's access token, builds customer details from
 * the reply and the profile, and passes them to GlobalBookerModel.OpenAuthLogin, whose outcome
 * goes to a caller-supplied callback.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.App;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V4.App;
using Android.Support.Design.Widget;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Support.V7.Widget;
using NordeRo.GlobalBooker.Fragments;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.Fragments.DialogFragments;
using NordeRo.GlobalBooker.Interfaces;
using Android.Text.Style;

using Xamarin.Facebook;
using Xamarin.Facebook.Login;
using Xamarin.Facebook.Login.Widget;

using static Android.Views.ViewGroup;
using Android.Text;

namespace NordeRo.GlobalBooker.Activities
{
    [Activity(Label = "", Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public partial class LoggedOutActivity : AppCompatActivity, DrawerLayout.IDrawerListener,
        NavigationView.IOnNavigationItemSelectedListener
    {
        private DrawerLayout _drawerLayout;
        private NavigationView _navigationView;
        
        /// <summary>
        /// The drawer's about entry, set in SetupDrawer; OnNavigationItemSelected compares each
        /// tapped item to it by reference.
        /// </summary>
        private IMenuItem _aboutMenuItem;

        /// <summary>
        /// Receives forwarded activity results in OnActivityResult; while it is null, the
        /// null-conditional call skips the forwarding.
        /// </summary>
        private ICallbackManager _callbackManager;
        /// <summary>
        /// Its AccessToken authorises the Graph request in ProcessFacebookLoginResult, so it must
        /// be set before that method runs.
        /// </summary>
        private LoginResult _loginResult;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LoggedOutActivity);
            _drawerLayout = FindViewById<DrawerLayout>(Resource.Id.navDrawer);            
            _drawerLayout.AddDrawerListener(this);
            _navigationView = FindViewById<NavigationView> (Resource.Id.navigation);
            _navigationView.SetNavigationItemSelectedListener(this);

            NordeRo.GlobalBooker.Managers.FragmentsManager.Instance.LoadFragment(this, Resource.Id.frameContainer, new NordeRo.GlobalBooker.Fragments.StartupFragment());
            
            // Runs after _navigationView is assigned, because SetupDrawer reads that view's menu.
            SetupDrawer();
        }
        /// <summary>
        /// Home (the up button) opens the drawer from the start edge instead of navigating up;
        /// every item, Home included, still falls through to the base handler.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    _drawerLayout.OpenDrawer(GravityCompat.Start);
                    break;
            }

            return base.OnOptionsItemSelected(item);
        }
        public override void OnBackPressed()
        {
            var currentFragment = this.SupportFragmentManager.FindFragmentById(Resource.Id.frameContainer);

            if (currentFragment is IBackButton)
            {
                ((IBackButton)currentFragment).OnBackButtonClick();
                // Runs any fragment transaction the fragment just queued at once, so the container
                // is up to date before the press is treated as consumed.
                this.SupportFragmentManager.ExecutePendingTransactions();
                return;
            }

            // With nothing on FragmentsManager's back stack for this activity, the press only
            // clears the stack and the activity stays open; otherwise the default back handling
            // runs.
            if (FragmentsManager.Instance.BackStackCount(this) == 0)
            {
                ClearBackStack();
            }
            else
            {
                base.OnBackPressed();
            }
        }
        public void ClearBackStack()
        {
            NordeRo.GlobalBooker.Managers.FragmentsManager.Instance.ClearBackStack(this);
        }
        /// <summary>
        /// Replaces the about item's icon with a 40x40 bitmap drawn by AppStyle in menuIconColor,
        /// then recolours its title.
        /// </summary>
        private void SetupDrawer()
        {
            _aboutMenuItem = _navigationView.Menu.FindItem(Resource.Id.m_about);
            _aboutMenuItem.SetIcon(new BitmapDrawable(Resources, NordeRo.GlobalBooker.CustomControl.AppStyle.ImageOfAboutMenuIcon(new RectF(0, 0, 40, 40), Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)))));
            // Mutate gives the icon its own drawable state, so the SrcIn filter below does not
            // alter other drawables that share the same constant state; SrcIn keeps the icon's
            // shape and paints it in the parsed colour.
            var wrapAboutDrawable = _aboutMenuItem.Icon.Mutate();
            wrapAboutDrawable.SetColorFilter(Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)), PorterDuff.Mode.SrcIn);
            UpdateMenuTitleColor(_aboutMenuItem);
            InvalidateOptionsMenu();
        }
        private void UpdateMenuTitleColor(IMenuItem menuItem)
        {
            // The span covers the whole title, from 0 to Length; ExclusiveExclusive means text
            // inserted at either end later does not take the colour.
            var s = new SpannableString(menuItem.TitleFormatted);
            s.SetSpan(new ForegroundColorSpan(Android.Graphics.Color.ParseColor(Resources.GetString(Resource.String.menuItemTextColor))), 0, s.Length(), SpanTypes.ExclusiveExclusive);
            menuItem.SetTitle (s);
        }
        #region IDrawerListener
        /// <summary>
        /// These four IDrawerListener callbacks are required by the interface and do nothing here.
        /// </summary>
        public void OnDrawerClosed(View drawerView)
        {
        }
        public void OnDrawerOpened(View drawerView)
        {
        }
        public void OnDrawerSlide(View drawerView, float slideOffset)
        {            
        }
        public void OnDrawerStateChanged(int newState)
        {            
        }
        #endregion
        #region INavigationItemSelectedListener
        public bool OnNavigationItemSelected(IMenuItem menuItem)
        {
            // The tapped item is unchecked, and returning false tells NavigationView not to show
            // it as selected, so no entry stays highlighted. Only the about item launches
            // anything; the drawer closes for every item.
            menuItem.SetChecked(false);
            if (menuItem == _aboutMenuItem)
            {
                StartActivity(new Intent(this, typeof(AboutActivity)));
            }
            _drawerLayout.CloseDrawers();
            return false;
        }
        #endregion

        #region Facebook
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Passes the result to the Facebook callback manager, converting the Result enum to
            // the int the SDK takes.
            _callbackManager?.OnActivityResult(requestCode, (int)resultCode, data);
        }
        #endregion

        #region Facebook
        /// <summary>
        /// When the Graph reply arrives, the handler builds Facebook-based customer details and
        /// starts OpenAuthLogin. callbackAction then receives OpenAuthLogin's success, state and
        /// message, followed by false and the details.
        /// </summary>
        private void ProcessFacebookLoginResult(Profile profile, Action<bool, LoginState, string, bool, CustomerDetailsMain> callbackAction)
        {
            var graphCallback = new GraphCallback();
            graphCallback.RequestCompleted += (s, resp) =>
            {
                string email;

                // The email may be missing, in which case OptString returns the empty fallback, or
                // the response may carry no JSON object. Either way email becomes empty instead of
                // aborting the login.
                try
                {
                    email = resp.Response.JSONObject.OptString("email", string.Empty);
                }
                catch (Exception)
                {
                    email = string.Empty;
                }

                var details = new CustomerDetailsMain
                {
                    Email = email,
                    OAuthProviderType = OAuthProviderType.Facebook,
                    FirstName = profile.FirstName,
                    LastName = profile.LastName,
                    OAuthProviderUserID = profile.Id,
                    IsOpenAuthCustomer = true
                };

                GlobalBookerModel.Instance.OpenAuthLogin(details, null, true, false, (success, state, message)=>
                {
                    callbackAction?.Invoke(success, state, message, false, details);
                });
            };

            var parameters = new Bundle();
            // Fields the Graph API should return; email is requested so the handler above can read
            // it.
            parameters.PutString("fields", "first_name,last_name,id, email");

            var request = GraphRequest.NewMeRequest(_loginResult.AccessToken, graphCallback);
            request.Parameters = parameters;
            // ExecuteAsync returns at once; the RequestCompleted handler runs later, when the
            // response arrives.
            request.ExecuteAsync();
        }

        /// <summary>
        /// Adapts the Java IFacebookCallback interface to C# delegates. OnSuccess casts the Java
        /// result to TResult with JavaCast before calling HandleSuccess, and any delegate left
        /// unset is skipped.
        /// </summary>
        class FacebookCallback<TResult> : Java.Lang.Object, IFacebookCallback where TResult : Java.Lang.Object
        {
            public Action HandleCancel { get; set; }
            public Action<FacebookException> HandleError { get; set; }
            public Action<TResult> HandleSuccess { get; set; }

            public void OnCancel()
            {
                HandleCancel?.Invoke();
            }

            public void OnError(FacebookException error)
            {
                HandleError?.Invoke(error);
            }

            public void OnSuccess(Java.Lang.Object result)
            {
                HandleSuccess?.Invoke(result.JavaCast<TResult>());
            }
        }

        class CustomProfileTracker : ProfileTracker
        {
            public delegate void CurrentProfileChangedDelegate(Profile oldProfile, Profile currentProfile);
            public CurrentProfileChangedDelegate HandleCurrentProfileChanged { get; set; }

            protected override void OnCurrentProfileChanged(Profile oldProfile, Profile currentProfile)
            {
                // Tracking stops before the handler runs, so only the first profile change after
                // tracking starts is reported.
                StopTracking();
                HandleCurrentProfileChanged?.Invoke(oldProfile, currentProfile);
            }
        }

        /// <summary>
        /// Raises RequestCompleted with the GraphResponse. The event starts with an empty delegate,
        /// so raising it never meets null even with no subscriber. The parsed JSONObject argument
        /// is not passed on; handlers read the JSON from Response.
        /// </summary>
        private class GraphCallback : Java.Lang.Object, GraphRequest.IGraphJSONObjectCallback
        {
            public event EventHandler<GraphResponseEventArgs> RequestCompleted = delegate { };

            public void OnCompleted(Org.Json.JSONObject p0, GraphResponse response)
            {
                RequestCompleted(this, new GraphResponseEventArgs(response));
            }
        }

        public class GraphResponseEventArgs : EventArgs
        {
            public GraphResponseEventArgs(GraphResponse response)
            {
                Response = response;
            }

            public GraphResponse Response { get; }
        }
        #endregion
    }
}
