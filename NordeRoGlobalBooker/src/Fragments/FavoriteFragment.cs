/*
 * The screen works on its own copy of the favourite: list rows open a name dialog or an address
 * picker, and each writes straight into that copy and refreshes the list. Save runs
 * InvalidFavoriteMessage first, then sends the copy to the model as an add when it has no
 * identifier or as an update when it has one. The model answers through a callback moved onto the
 * UI thread, where the progress bar is hidden and either the done callback gets the saved copy or
 * the error is shown.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Adapters;
using NordeRo.GlobalBooker.Fragments.DialogFragments;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Fragments
{
    /// <summary>
    /// Adds a favourite, or edits the one given: its name and, on the map, its address. Save
    /// needs a name no other favourite has and an address, then adds or updates the favourite
    /// and hands it to the callback.
    /// </summary>
    public class FavoriteFragment : Android.Support.V4.App.Fragment, IBackButton
    {
        /// <summary>
        /// Edited in place by the dialog and the address picker; a null Identifier marks a new
        /// favourite everywhere in this screen.
        /// </summary>
        private readonly FavoriteLocation _favorite;
        private readonly Action<FavoriteLocation, FavoriteFragment> _onDoneAction;
        private FavoriteListAdapter _favoriteListAdapter;
        private ProgressBar _progressBar;

        /// <summary>
        /// The screen edits a copy of the favourite given; null adds a new one.
        /// </summary>
        public FavoriteFragment(FavoriteLocation favorite, Action<FavoriteLocation, FavoriteFragment> onDone)
        {
            // Cloning leaves the caller's favourite untouched until Save succeeds; a clone that is
            // not a FavoriteLocation also falls back to a new one.
            _favorite = favorite?.Clone() as FavoriteLocation ?? new FavoriteLocation();
            _onDoneAction = onDone;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.FavoriteFragment, null);

            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            toolbar.SetBackgroundColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
            ((AppCompatActivity)Activity).SetSupportActionBar(toolbar);
            ((AppCompatActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            toolbar.NavigationClick += (sender, args) => OnBackButtonClick();

            // The title uses the same null-identifier test that later chooses add or update.
            view.FindViewById<TextView>(Resource.Id.lblTitle).Text = Resources.GetString(_favorite.Identifier == null ? Resource.String.new_favourite : Resource.String.edit_favourite);
            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);

            var rvFavourite = view.FindViewById<RecyclerView>(Resource.Id.rvFavourite);
            _favoriteListAdapter = new FavoriteListAdapter(_favorite, position =>
            {
                // Row 0 is the name; any other row opens the address picker.
                if (position == 0)
                {
                    new AccountInfoDialogFragment(Resources.GetString(Resource.String.favourite_name), _favorite.Name, false, false, name =>
                    {
                        // A null name from the dialog stays null, which InvalidFavoriteMessage
                        // then rejects as missing.
                        _favorite.Name = name?.Trim();
                        _favoriteListAdapter.NotifyDataSetChanged();
                    }).Show(FragmentManager, "Favourite Name Dialog");
                }
                else
                {
                    FragmentsManager.Instance.AddFragment(Activity as AppCompatActivity, Resource.Id.frameContainer, new FavoriteAddressFragment(true, true, _favorite, GlobalBookerModel.Instance.HomeGeocodeService, (address, fragment) =>
                    {
                        // A null address from the picker keeps the previous address rather than
                        // clearing it.
                        _favorite.Address = address ?? _favorite.Address;
                        FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, fragment, true, true);
                        _favoriteListAdapter.NotifyDataSetChanged();
                    }));
                }
            });
            rvFavourite.SetLayoutManager(new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false));
            rvFavourite.SetAdapter(_favoriteListAdapter);

            var btnSave = view.FindViewById<Button>(Resource.Id.btnSave);
            btnSave.Click += (sender, args) => SaveFavorite();

            return view;
        }

        /// <summary>
        /// The id of the message for a missing or taken name or a missing address (required), or 0
        /// when the favourite can be saved.
        /// </summary>
        public int InvalidFavoriteMessage()
        {
            // Checks run in order and the first failure wins: a blank name is reported before a
            // duplicate, and both before a missing address.
            if (string.IsNullOrWhiteSpace(_favorite.Name))
                return Resource.String.invalid_fav_name;
            if (!GlobalBookerModel.Instance.IsValidFavoriteName(_favorite.Name, _favorite.Identifier))
                return Resource.String.duplicate_fav_name;
            // True only when the address, its location and IsValidLocation all hold; a null at
            // either step gives null, which is not true.
            if (_favorite.Address?.GEOLocation?.IsValidLocation() != true)
                return Resource.String.@required;

            return 0;
        }

        private void SaveFavorite()
        {
            int messageId = InvalidFavoriteMessage();
            if (messageId != 0)
            {
                // Only the missing-address case gets the address title; name problems use the
                // general favourite title.
                MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(messageId == Resource.String.@required ? Resource.String.favourite_address : Resource.String.favourite), Resources.GetString(messageId), Activity);
                return;
            }

            // Activity is null once the fragment is detached, and then nothing in the callback
            // runs, the done callback included.
            Action<bool, string> onSaved = (success, errorMessage) => Activity?.RunOnUiThread(() =>
            {
                _progressBar.Visibility = ViewStates.Gone;
                if (success)
                {
                    _onDoneAction?.Invoke(_favorite, this);
                }
                else
                {
                    MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.favourite), errorMessage, Activity);
                }
            });

            _progressBar.Visibility = ViewStates.Visible;
            if (_favorite.Identifier == null)
            {
                GlobalBookerModel.Instance.AddFavorite(_favorite, onSaved);
            }
            else
            {
                GlobalBookerModel.Instance.UpdateFavorite(_favorite, onSaved);
            }
        }

        #region IBackButton Implementation

        public void OnBackButtonClick()
        {
            FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, this, true, true);
        }

        #endregion
    }
}
