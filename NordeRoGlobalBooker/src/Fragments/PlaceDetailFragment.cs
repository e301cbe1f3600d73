/*
 * Screen for editing a list of place data fields before saving them. The constructor marks empty
 * boolean fields with ❌ and fills its own list with each field's Clone result. Taps reported by
 * the list adapter open a text dialog for strings and numbers, a time-picker bottom sheet for
 * DateTime using the pickup location's time zone, or flip a boolean between ❌ and ✅ in place.
 * After each edit the list redraws and EnableButtons enables Save only when every mandatory field
 * has non-blank content; Save returns the edited list, back returns null.
 */
using System;
using System.Collections.Generic;

using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

using NordeRo.GlobalBooker.Adapters;
using NordeRo.GlobalBooker.Fragments.BottomSheetDialogFragments;
using NordeRo.GlobalBooker.Fragments.DialogFragments;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.Utils;

namespace NordeRo.GlobalBooker.Fragments
{
    public class PlaceDetailFragment : Android.Support.V4.App.Fragment, IBackButton
    {
        private readonly Action<PlaceDetailFragment, IList<DataField>> _onDoneAction;
        /// <summary>
        /// Owned by this fragment; the adapter edits these entries and Save hands this same list to
        /// the done action.
        /// </summary>
        private readonly IList<DataField> _dataFields = new List<DataField>();

        private RecyclerView _rvDataFields = null;
        /// <summary>
        /// Resolved once from the pickup location and passed to the DateTime picker.
        /// </summary>
        private TimeZoneInfo _timeZone;
        private Button _btnSave = null;

        private PlaceDetailsListAdapter _placeDetailsListAdapter = null;

        public PlaceDetailFragment(GEOLocation pickupLocation, IList<DataField> dataFields, Action<PlaceDetailFragment, IList<DataField>> onDoneAction)
        {
            _onDoneAction = onDoneAction;
            foreach (DataField dataField in dataFields)
            {
                // A null entry skips this check through ?. and is added to the list as null.
                if (dataField?.DataType == PlaceTagDataType.Boolean
                    && string.IsNullOrWhiteSpace(dataField.FieldContent))
                {
                    // Written on the caller's object before cloning, so both the original and the
                    // copy carry the mark.
                    dataField.FieldContent = "❌";
                }
                // If Clone returns anything other than a DataField, the as cast stores null.
                _dataFields.Add(dataField?.Clone() as DataField);
            }

            _timeZone = Utils.Utils.Instance.GetTimeZone(pickupLocation);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.PlaceDetailsFragment, null);

            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            if (toolbar != null)
            {
                toolbar.SetBackgroundColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
            }
            ((Android.Support.V7.App.AppCompatActivity)Activity).SetSupportActionBar(toolbar);
            var actionBar = ((Android.Support.V7.App.AppCompatActivity)Activity).SupportActionBar;
            actionBar.SetDisplayHomeAsUpEnabled(true);
            toolbar.NavigationClick += delegate
            {
                OnBackButtonClick();
            };

            _rvDataFields = view.FindViewById<RecyclerView>(Resource.Id.rvDataFields);
            // The adapter calls this with the tapped field; DataType values not listed in the
            // switch do nothing.
            _placeDetailsListAdapter = new PlaceDetailsListAdapter(_dataFields, (field) =>
            {
                switch (field.DataType)
                {
                    case PlaceTagDataType.String:
                    case PlaceTagDataType.Integer:
                    case PlaceTagDataType.Decimal:
                        {
                            // After an edit, the list redraws and Save is rechecked, since a
                            // mandatory field may now be filled or cleared.
                            var dataEntryDialog = new DataFieldDialogFragment(field, () =>
                            {
                                _placeDetailsListAdapter?.NotifyDataSetChanged();
                                EnableButtons();
                            });
                            dataEntryDialog.Show(FragmentManager, "Place Data field Dialog");
                        }
                        break;
                    case PlaceTagDataType.DateTime:
                        {
                            var dataEntryTimeDialog = new DataFieldTimePickerBottomSheetDialogFragment(_timeZone, field, () =>
                            {
                                _placeDetailsListAdapter?.NotifyDataSetChanged();
                                EnableButtons();
                            });
                            dataEntryTimeDialog.Show(FragmentManager, "Time Selection Dialog");
                        }
                        break;
                    case PlaceTagDataType.Boolean:
                        {
                            // Anything other than ❌ becomes ❌, so a ✅ flips back to ❌ and ❌ flips
                            // to ✅; the result is never blank, so a mandatory boolean never blocks
                            // Save.
                            field.FieldContent = field.FieldContent == "❌" ? "✅" : "❌";
                            _placeDetailsListAdapter?.NotifyDataSetChanged();
                            EnableButtons();
                        }
                        break;
                }
            });
            var mLayoutManager = new LinearLayoutManager(Activity);
            _rvDataFields.SetLayoutManager(mLayoutManager);
            _rvDataFields.SetAdapter(_placeDetailsListAdapter);
            _rvDataFields.SetItemAnimator(new DefaultItemAnimator());

            // The divider direction follows the layout manager, so it matches the list's scroll
            // direction.
            var decortator = new DividerItemDecoration(_rvDataFields.Context, mLayoutManager.Orientation);
            _rvDataFields.AddItemDecoration(decortator);

            _btnSave = view.FindViewById<Button>(Resource.Id.btnSave);
            _btnSave.Click += (sender, args) =>
            {
                _onDoneAction?.Invoke(this, _dataFields);
            };

            // Sets the initial Save state, so a list with an empty mandatory field opens with Save
            // disabled.
            EnableButtons();

            return view;
        }

        /// <summary>
        /// Save is enabled only when no mandatory field is blank; for example, a mandatory field
        /// holding "  " disables it, while null entries and optional blank fields are ignored.
        /// </summary>
        private void EnableButtons()
        {
            bool enableButtons = true;
            foreach (DataField dataField in _dataFields)
            {
                if (dataField?.IsMandatory == true)
                {
                    if (string.IsNullOrWhiteSpace(dataField?.FieldContent))
                    {
                        enableButtons = false;
                        break;
                    }
                }
            }
            _btnSave.Enabled = enableButtons;
        }

        #region IBackButton Implementation

        public void OnBackButtonClick()
        {
            // Null tells the done action that no changes are being returned, which is how the
            // caller tells a cancel from a save.
            _onDoneAction?.Invoke(this, null);
        }

        #endregion
    }
}
