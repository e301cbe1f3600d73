/*
 * Edits an address used for card address verification, working on a copy of the caller's details.
 * The constructor clones the details, and OnCreateView fills the fields from the copy before
 * attaching change handlers. Each handler then writes its field back into the copy and rechecks
 * whether Save may be enabled. Country is chosen in a bottom sheet picker that sets the country
 * label, and the label's handler updates the copy like any other field. Save passes the edited
 * copy and this fragment to the callback, while back and up pass null, so the caller can tell
 * saving from cancelling.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.Support.V7.App;
using Android.Support.V4.Content;
using Android.Text;

using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.Interfaces;
using Android.Graphics;

namespace NordeRo.GlobalBooker.Fragments
{
    public class CreditCardAVSFragment : Android.Support.V4.App.Fragment, IBackButton
    {
        /// <summary>
        /// Called with the edited copy on Save and with null on back or up.
        /// </summary>
        readonly Action<AVSAddressDetails, CreditCardAVSFragment> _callbackAction;
        RelativeLayout _rootLayout;

        EditText _txtUnitNumber;
        EditText _txtStreetName;
        EditText _txtAddressLine2;
        EditText _txtSuburb;
        EditText _txtState;
        EditText _txtPostCode;
        TextView _txtCountry;

        TextView _btnChangeCountry;
        Button _btnSave;

        ProgressBar _progressBar;

        /// <summary>
        /// The working copy, never the caller's own object; on Save the caller receives this same
        /// instance.
        /// </summary>
        AVSAddressDetails _addressDetails;

        /// <summary>
        /// With no details and no callback, the form starts empty, and Save and back invoke nothing
        /// beyond hiding the keyboard.
        /// </summary>
        public CreditCardAVSFragment() : this(null, null)
        {
        }

        public CreditCardAVSFragment(AVSAddressDetails addressDetails, Action<AVSAddressDetails, CreditCardAVSFragment> callbackAction)
        {
            // A null argument, or a Clone result that is not an AVSAddressDetails, falls back to a
            // fresh empty address, so the field handlers can always write into _addressDetails.
            _addressDetails = addressDetails?.Clone() as AVSAddressDetails ?? new AVSAddressDetails();
            _callbackAction = callbackAction;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var inputMethodManager = Activity.GetSystemService(Android.Content.Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager;

            View view = inflater.Inflate(Resource.Layout.CreditCardAVSFragment, null);
            _rootLayout = view.FindViewById<RelativeLayout>(Resource.Id.rootLayout);

            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            if (toolbar != null)
            {
                toolbar.SetBackgroundColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
            }
            (Activity as AppCompatActivity).SetSupportActionBar(toolbar);
            ActionBar actionBar = (Activity as AppCompatActivity).SupportActionBar;
            actionBar.SetDisplayHomeAsUpEnabled(true);
            toolbar.NavigationClick += (sender, args) => { OnBackButtonClick(); };

            _txtUnitNumber = view.FindViewById<EditText>(Resource.Id.txtUnitNumber);
            _txtStreetName = view.FindViewById<EditText>(Resource.Id.txtStreetName);
            _txtAddressLine2 = view.FindViewById<EditText>(Resource.Id.txtAddressLine2);
            _txtSuburb = view.FindViewById<EditText>(Resource.Id.txtSuburb);
            _txtState = view.FindViewById<EditText>(Resource.Id.txtState);
            _txtPostCode = view.FindViewById<EditText>(Resource.Id.txtPostCode);
            _txtCountry = view.FindViewById<TextView>(Resource.Id.txtCountry);

            _btnChangeCountry = view.FindViewById<TextView>(Resource.Id.btnChangeCountry);
            _btnChangeCountry.Click += (object sender, EventArgs arg) =>
            {
                HideKeyboard();
                // The picker starts at the copy's current country. Its callback only sets the
                // label text; the label's TextChanged handler then copies the value into
                // _addressDetails and rechecks Save.
                Fragments.BottomSheetDialogFragments.CountryPickerBottomSheetFragment fragment = new Fragments.BottomSheetDialogFragments.CountryPickerBottomSheetFragment(_addressDetails?.Country, (string country) =>
                {
                    _txtCountry.Text = country;
                });
                fragment.Show(FragmentManager, "Country Selection Fragment");
            };

            _btnSave = view.FindViewById<Button>(Resource.Id.btnSave);
            _btnSave.Click += (object sender, EventArgs arg) =>
            {
                HideKeyboard();

                // Click handlers run on the UI thread, where RunOnUiThread runs its action at
                // once. The bar is therefore shown before the callback runs and hidden as soon as
                // it returns.
                Activity?.RunOnUiThread(()=> {
                    _progressBar.Visibility = ViewStates.Visible;
                });

                _callbackAction?.Invoke(_addressDetails, this);
                 
                Activity?.RunOnUiThread(() => {
                    if(_progressBar != null)
                    {
                        _progressBar.Visibility = ViewStates.Gone;
                    }
                });
            };

            if (_addressDetails == null)
            {
                _addressDetails = new AVSAddressDetails();
            }
            else
            {
                // Joins Unit and Number into one field as unit/number. Example: Unit "3" and
                // Number "12" give "3/12". Unit null and Number "12" give "/12", and the leading
                // slash is dropped to leave "12". Unit "3" and Number null give "3/".
                if (!string.IsNullOrWhiteSpace(_addressDetails?.Unit) || !string.IsNullOrWhiteSpace(_addressDetails?.Number))
                {
                    string unitNumber = _addressDetails?.Unit + "/" + _addressDetails?.Number;
                    unitNumber = unitNumber.Trim();

                    _txtUnitNumber.Text = unitNumber?.StartsWith("/") == true ? unitNumber?.Substring(1) : unitNumber;
                }
                _txtStreetName.Text = _addressDetails?.Street;
                _txtAddressLine2.Text = _addressDetails?.AddressLine2;
                _txtSuburb.Text = _addressDetails?.Suburb;
                _txtState.Text = _addressDetails?.State;
                _txtPostCode.Text = _addressDetails?.PostCode;
                _txtCountry.Text = _addressDetails?.Country;
            }

            // Sets Save's starting state from the prefilled copy, before the user edits anything.
            EnableButton();

            // These handlers are attached only after prefilling, so setting the text above does
            // not split it again or overwrite the copy.
            _txtUnitNumber.TextChanged += (object sender, Android.Text.TextChangedEventArgs args) =>
            {
                if(_txtUnitNumber.Text.Contains("/"))
                {
                    // Split examples: "3/12" gives Unit "3" and Number "12"; "3/" gives Unit "3"
                    // and Number ""; "1/2/3" has three parts, so Unit becomes null and the whole
                    // text goes into Number.
                    string[] unitNumber = _txtUnitNumber.Text.Split('/');
                    if(unitNumber.Length == 2)
                    {
                        _addressDetails.Unit = unitNumber[0]; 
                        _addressDetails.Number = unitNumber[1];
                    }
                    else
                    {
                        _addressDetails.Unit = null;
                        _addressDetails.Number = _txtUnitNumber.Text;
                    }
                }
                else
                {
                    // Text with no slash is taken as the street number alone, so any previous unit
                    // is cleared.
                    _addressDetails.Unit = null;
                    _addressDetails.Number = _txtUnitNumber.Text;
                }

                EnableButton();
            };

            _txtStreetName.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                _addressDetails.Street = _txtStreetName.Text;
                EnableButton();
            };

            _txtAddressLine2.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                _addressDetails.AddressLine2 = _txtAddressLine2.Text;
                EnableButton();
            };

            _txtSuburb.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                _addressDetails.Suburb = _txtSuburb.Text;
                EnableButton();
            };

            _txtState.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                _addressDetails.State = _txtState.Text;
                EnableButton();
            };

            _txtPostCode.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                _addressDetails.PostCode = _txtPostCode.Text;
                EnableButton();
            };

            _txtPostCode.EditorAction += (sender, args) =>
            {
                // The keyboard action on the last text field moves on to country selection by
                // opening the picker.
                _btnChangeCountry.PerformClick();
            };

            // Country changes arrive only from the picker callback or the prefill above, and the
            // prefill runs before this handler is attached.
            _txtCountry.TextChanged += (object sender, TextChangedEventArgs args) =>
            {
                _addressDetails.Country = _txtCountry.Text;
                EnableButton();
            };

            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);

            return view;
        }

        void EnableButton()
        {
            // Save is enabled only when ISAVSDetailsComplete returns true; a null copy also leaves
            // it disabled.
            _btnSave.Enabled = _addressDetails?.ISAVSDetailsComplete() == true;
        }

        private void HideKeyboard()
        {
            // Needs the fragment to be attached and its view created: Activity and View are
            // dereferenced without null checks.
            var inputMethodManager = Activity.GetSystemService(Android.Content.Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager;
            // Clearing focus first means no field holds focus once the keyboard is hidden.
            Activity?.CurrentFocus?.ClearFocus();
            inputMethodManager.HideSoftInputFromWindow(View.RootView.WindowToken, 0);
        }

        public void OnBackButtonClick()
        {
            HideKeyboard();
            // A null result signals cancel to the caller, and the edited copy is dropped.
            _callbackAction?.Invoke(null, this);
        }
    }
}
