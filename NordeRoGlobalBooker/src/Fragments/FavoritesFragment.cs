/*
 * Shows the saved favorite locations in a list, keeps that list in step with the shared model, and
 * lets the user add, open or remove entries. OnCreateView builds the toolbar, adapter and swipe
 * helper, then calls BindFavorites, which copies the model's favorites into a local list and
 * refreshes the adapter. While resumed, the fragment rebinds on every FavoritesChanged event from
 * the model. With a callback action, tapping a row hands the location to the caller; without one,
 * tapping opens an editor fragment. RemoveFavorite asks the model to delete an entry and reports
 * the result on the UI thread.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Adapters;
using NordeRo.GlobalBooker.CustomControl;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;
using System;
using System.Collections.Generic;
using static Android.Support.V7.Widget.Toolbar;
using Fragment = Android.Support.V4.App.Fragment;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace NordeRo.GlobalBooker.Fragments
{
    public class FavoritesFragment : Fragment, IBackButton
    {
        #region Properties

        private RelativeLayout _rootLayout;
        /// <summary>
        /// Null when built with the parameterless constructor; its presence selects the picker mode
        /// used throughout OnCreateView and the row tap handler.
        /// </summary>
        private Action<FavoritesFragment, FavoriteLocation> _callbackAction;
        private RecyclerView _rvFavorites;
        private TextView _lblNoFavorites;
        private FavoritesListAdapter _favoritesListAdapter;
        private ItemTouchHelper _favoritesItemTouchHelper;
        private ProgressBar _progressBar;
        /// <summary>
        /// The adapter holds this same instance, so SetFavourites clears and refills it rather than
        /// assigning a new list; a new list would leave the adapter showing stale rows.
        /// </summary>
        private List<FavoriteLocation> _favorites;

        #endregion

        #region Constructors

        public FavoritesFragment(Action<FavoritesFragment, FavoriteLocation> callbackAction)
        {
            _callbackAction = callbackAction;
        }

        /// <summary>
        /// Leaves _callbackAction null, so the fragment runs as a standalone screen; this also
        /// applies when the framework recreates the fragment through this constructor.
        /// </summary>
        public FavoritesFragment()
        {
        }

        #endregion

        #region Override Methods

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.FavouritesFragment, null);

            _rootLayout = view.FindViewById<RelativeLayout>(Resource.Id.rootLayout);

            Toolbar toolbar = view.FindViewById<Toolbar>(Resource.Id.toolbar);

            if (toolbar != null)
            {
                toolbar.SetBackgroundColor(new Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
            }
            (Activity as AppCompatActivity).SetSupportActionBar(toolbar);

            ActionBar actionBar = (Activity as AppCompatActivity).SupportActionBar;
            actionBar.SetDisplayHomeAsUpEnabled(true);
            // Standalone mode shows a drawn menu icon, while picker mode keeps the up arrow and
            // closes itself on navigation clicks.
            if (_callbackAction == null)
            {
                Bitmap imageOfMenuIcon = AppStyle.ImageOfHomeMenuIcon(new RectF(0, 0, 75, 75), Color.ParseColor(Resources.GetString(Resource.String.menuIconColor)));
                actionBar.SetHomeAsUpIndicator(new BitmapDrawable(Resources, imageOfMenuIcon));
            }
            else
            {
                toolbar.NavigationClick += delegate (object sender, NavigationClickEventArgs args) { OnBackButtonClick(); };
            }

            Button btnAdd = view.FindViewById<Button>(Resource.Id.btnAdd);
            btnAdd.Click += (sender, args) =>
            {
                // A null location opens the editor for a new favorite, and its completion callback
                // only removes the editor; the list refreshes through FavoritesChanged rather than
                // here.
                FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity, Resource.Id.frameContainer, new FavoriteFragment(null, (favoriteLocation, fragment) =>
                {
                    FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, fragment, true, true);
                }));
            };

            _rvFavorites = view.FindViewById<RecyclerView>(Resource.Id.rvFavourites);
            _lblNoFavorites = view.FindViewById<TextView>(Resource.Id.lblNoFavorites);
            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);

            _favorites = new List<FavoriteLocation>();
            _favoritesListAdapter = new FavoritesListAdapter(_favorites, (location) =>
             {
                 if (_callbackAction != null)
                 {
                     // Returning here stops picker mode from also opening the editor for the
                     // tapped row.
                     _callbackAction?.Invoke(this, location);
                     return;
                 }

                 FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity, Resource.Id.frameContainer, new FavoriteFragment(location, (favoriteLocation, fragment) =>
                 {
                     FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, fragment, true, true);
                 }));
             });

            var linearLayoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
            _rvFavorites.SetLayoutManager(linearLayoutManager);
            _rvFavorites.SetAdapter(_favoritesListAdapter);
            _rvFavorites.SetItemAnimator(new DefaultItemAnimator());
            var dividerItemDecoration = new DividerItemDecoration(_rvFavorites.Context, linearLayoutManager.Orientation);
            _rvFavorites.AddItemDecoration(dividerItemDecoration);
            // The helper is created here but attached in BindFavorites, after the list has been
            // filled.
            ItemTouchHelper.Callback callback = new FavoriteItemTouchHelperCallback(_favoritesListAdapter, view, this);
            _favoritesItemTouchHelper = new ItemTouchHelper(callback);

            // Fills the list before the view is returned, so the first layout already shows either
            // the rows or the empty label.
            BindFavorites();

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Subscribing in OnResume and unsubscribing in OnPause keeps the pair balanced, so the
            // model's shared instance never calls back into a paused fragment.
            GlobalBookerModel.Instance.FavoritesChanged += OnFavoritesChanged;
        }

        public override void OnPause()
        {
            GlobalBookerModel.Instance.FavoritesChanged -= OnFavoritesChanged;
            base.OnPause();
        }

        #endregion

        #region Methods

        private void SetFavourites()
        {
            // Clearing comes first, so when the model has no favorites the early return leaves an
            // empty list but also skips the visibility update below.
            _favorites.Clear();

            if (GlobalBookerModel.Instance.FavoriteLocations?.Favorites == null)
            {
                return;
            }

            foreach (FavoriteLocation location in GlobalBookerModel.Instance.FavoriteLocations?.Favorites)
            {
                // Clones keep edits to the displayed rows from changing the model's own objects.
                _favorites.Add(location.Clone() as FavoriteLocation);
            }

            // Visibility is set on the UI thread because binding can be triggered by a model
            // event. For example, 0 favorites shows the label and hides the list, and 3 does the
            // reverse.
            Activity?.RunOnUiThread(() =>
            {
                _lblNoFavorites.Visibility = _favorites?.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
                _rvFavorites.Visibility = _favorites?.Count == 0 ? ViewStates.Gone : ViewStates.Visible;
            });
        }

        #endregion

        #region Event Handlers

        private void OnFavoritesChanged(object sender, FavoriteLocations e)
        {
            BindFavorites();
        }

        #endregion

        #region Public Methods

        public void RemoveFavorite(FavoriteLocation favoriteLocation, Action<bool> onDone)
        {
            Activity?.RunOnUiThread(() =>
            {
                _progressBar.Visibility = ViewStates.Visible;
            });
            // The home flag is worked out from the address's geo location and passed with the
            // identifier, so the model can treat a home entry differently when deleting it.
            bool isHome = GlobalBookerModel.Instance.IsHomeLocation(favoriteLocation?.Address?.GEOLocation);
            GlobalBookerModel.Instance.DeleteFavorite(favoriteLocation?.Identifier, isHome, (success, errorMessage) =>
            {

                // Hides the progress bar and reports only the success flag to the caller; the
                // error message is not used here.
                Activity?.RunOnUiThread(() =>
                {
                    _progressBar.Visibility = ViewStates.Gone;
                    onDone?.Invoke(success);
                });
            });
        }

        public void BindFavorites()
        {
            SetFavourites();
            // Attaching runs on every bind, so the helper is connected by the time the refreshed
            // rows appear.
            _favoritesItemTouchHelper.AttachToRecyclerView(_rvFavorites);
            _favoritesListAdapter.NotifyDataSetChanged();
        }

        #endregion

        #region Interface:IBackButton

        public void OnBackButtonClick()
        {
            // Uses the same FragmentsManager removal as the editor fragments, so the back button
            // and navigation click close this screen the same way.
            FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, this, true, true);
        }

        #endregion
    }
}
