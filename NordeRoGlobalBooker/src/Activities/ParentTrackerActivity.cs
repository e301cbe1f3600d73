/*
 * Shows a TrackingDetailsFragment for the tracking contacts stored on GlobalBookerModel and
 * handles the contacts-read permission that fragment relies on. OnCreate records whether the
 * permission is already held and hands the fragment a cloned contact list and that flag. The first
 * OnResume without the permission requests it once, and OnRequestPermissionsResult tells the same
 * fragment to load contacts with the outcome. The activity finishes itself when FragmentsManager
 * raises OnCallFinish naming it, and it unhooks both model and manager events in OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using NordeRo.GlobalBooker.Fragments;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using NordeRo.GlobalBooker.Fragments.DialogFragments;

namespace NordeRo.GlobalBooker.Activities
{
    [Activity(Label = "", Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public partial class ParentTrackerActivity : AppCompatActivity
    {
        /// <summary>
        /// Kept so that the permission result can call GetContacts on the same fragment instance
        /// that was loaded.
        /// </summary>
        TrackingDetailsFragment _parentTrackerFragment;
        private bool _permissionGranted;
        /// <summary>
        /// Set true in OnCreate and cleared at the first request, so the permission is asked for at
        /// most once per activity instance even though OnResume runs on every return to the screen.
        /// </summary>
        private bool _checkPermissionGrantedOnResume;

        /// <summary>
        /// Request code matched in OnRequestPermissionsResult to pick out this contacts request.
        /// </summary>
        private const int RcLastContactPermissionCheck = 1000;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Uses the RidePayActivity layout; the fragment is loaded into frameContainer within
            // it.
            SetContentView(Resource.Layout.RidePayActivity);

            _checkPermissionGrantedOnResume = true;

            _permissionGranted = CheckSelfPermission(Android.Manifest.Permission.ReadContacts) == Permission.Granted;

            var contacts = new List<TrackMyTaxiData>();

            // Each contact is cloned, so changes made in the fragment do not reach the model's own
            // objects. A null entry, or a clone that is not a TrackMyTaxiData, adds null to the
            // list. With no stored contacts, the fragment gets an empty list.
            if (GlobalBookerModel.Instance.TrackMyTaxiContacts != null && GlobalBookerModel.Instance.TrackMyTaxiContacts.Contacts != null)
            {
                foreach (var contact in GlobalBookerModel.Instance.TrackMyTaxiContacts?.Contacts)
                    contacts.Add(contact?.Clone() as TrackMyTaxiData);
            }

            _parentTrackerFragment = new TrackingDetailsFragment(contacts, true, _permissionGranted);
            NordeRo.GlobalBooker.Managers.FragmentsManager.Instance.LoadFragment(this, Resource.Id.frameContainer, _parentTrackerFragment);

            FragmentsManager.Instance.OnCallFinish += FragmentsManagerOnCallFinish;
        }

        /// <summary>
        /// OnCallFinish is shared by every subscribed activity, so the activity it names is
        /// compared with this one, and only a match finishes.
        /// </summary>
        private void FragmentsManagerOnCallFinish(object sender, Activity activity)
        {
            if (activity == this)
            {
                this.Finish();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Removed before subscribing so repeated resumes keep a single subscription; removed again in OnDestroy.
            GlobalBookerModel.Instance.OnSplitPaymentBookingComplete -= InstanceOnOnSplitPaymentBookingComplete;
            GlobalBookerModel.Instance.OnSplitPaymentBookingComplete += InstanceOnOnSplitPaymentBookingComplete;

            if (!_permissionGranted && _checkPermissionGrantedOnResume)
            {
                _checkPermissionGrantedOnResume = false;
                // Runs the request off the UI thread; the rationale branch returns to the UI
                // thread with RunOnUiThread before showing its dialog.
                Task.Factory.StartNew(RequestContactsPermission);
            }
        }

        private void RequestContactsPermission()
        {
            // When Android reports that a rationale should be shown, a dialog explains the need
            // and its confirm action makes the request. Otherwise the system prompt is requested
            // directly. Both paths use RcLastContactPermissionCheck.
            if (ActivityCompat.ShouldShowRequestPermissionRationale(this, Android.Manifest.Permission.ReadContacts))
            {
                RunOnUiThread(() =>
                {
                    new LORRIRIAAlertDialogFragment(null, Resources.GetString(Resource.String.enable_contact_permission),
                            () =>
                                ActivityCompat.RequestPermissions(this, new[] { Android.Manifest.Permission.ReadContacts },
                                    RcLastContactPermissionCheck))
                        .Show(SupportFragmentManager, "Permission Contacts Dialog");
                });
            }
            else
            {
                RequestPermissions(new[] { Android.Manifest.Permission.ReadContacts }, RcLastContactPermissionCheck);
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == RcLastContactPermissionCheck)
            {
                var permissionGranted = false;
                // The permission counts as granted only when exactly one result came back and it
                // is Granted. A cancelled prompt returns an empty array, so the fragment is told
                // false.
                if (grantResults.Length == 1 && grantResults[0] == Permission.Granted && requestCode == RcLastContactPermissionCheck)
                {
                    permissionGranted = true;
                }

                _parentTrackerFragment.GetContacts(permissionGranted);
            }

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Home (up) finishes this activity instead of stepping back through its fragments.
                case Android.Resource.Id.Home:
                    this.Finish();
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }

        protected override void OnDestroy()
        {
            // The singletons would otherwise keep references to this activity, so both handlers
            // are removed and its back stack is cleared through FragmentsManager.
            GlobalBookerModel.Instance.OnSplitPaymentBookingComplete -= InstanceOnOnSplitPaymentBookingComplete;
            FragmentsManager.Instance.OnCallFinish -= FragmentsManagerOnCallFinish;
            NordeRo.GlobalBooker.Managers.FragmentsManager.Instance.ClearBackStack(this);
            base.OnDestroy();
        }

        public override void OnBackPressed()
        {
            var currentFragment = this.SupportFragmentManager.FindFragmentById(Resource.Id.frameContainer);

            if (currentFragment is IBackButton)
            {
                ((IBackButton)currentFragment).OnBackButtonClick();
                this.SupportFragmentManager.ExecutePendingTransactions();
                return;
            }

            // At the last back-stack entry the activity finishes. If FragmentsManager counts at
            // most one activity, LoggedOutActivity is started first so a screen remains. The
            // default back handling then runs as well.
            if (FragmentsManager.Instance.BackStackCount(this) == 1)
            {
                if (NordeRo.GlobalBooker.Managers.FragmentsManager.Instance.ActivityCount > 1)
                    this.Finish();
                else
                {
                    StartActivity(new Intent(this, typeof(LoggedOutActivity)));
                    this.Finish();
                }
            }

            base.OnBackPressed();
        }
    }
}
