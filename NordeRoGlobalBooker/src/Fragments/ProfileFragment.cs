/*
 * Both forms read straight from their text fields. Save details validates the four fields with
 * RegisterUserFragment.DetailsErrorMessage, writes the trimmed values into the customer's details
 * object and sends it with the current settings. Update password requires a current password,
 * validates the new pair with RegisterUserFragment.PasswordErrorMessage and sends both. Each
 * service answer arrives through a callback moved onto the UI thread, where the progress bar is
 * hidden and a success or failure alert is shown; nothing is reloaded after a save.
 */
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Fragments
{
    /// <summary>
    /// The customer's name, email and mobile, saved with the same checks as sign-up, and the
    /// password change. A Facebook customer has no password here.
    /// </summary>
    public class ProfileFragment : Android.Support.V4.App.Fragment
    {
        private ProgressBar _progressBar;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.ProfileFragment, null);
            // May be null; the fields are then left empty and the password rows stay visible.
            var customer = GlobalBookerModel.Instance.Customer;

            // The activity closes on the up arrow.
            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            toolbar.SetBackgroundColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
            ((AppCompatActivity)Activity).SetSupportActionBar(toolbar);
            ((AppCompatActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // Shown while either request is in flight and hidden in its callback.
            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);

            var txtFirstName = view.FindViewById<EditText>(Resource.Id.txtFirstName);
            var txtLastName = view.FindViewById<EditText>(Resource.Id.txtLastName);
            var txtEmail = view.FindViewById<EditText>(Resource.Id.txtEmail);
            var txtContactNumber = view.FindViewById<EditText>(Resource.Id.txtContactNumber);
            txtFirstName.Text = customer?.FirstName;
            txtLastName.Text = customer?.LastName;
            txtEmail.Text = customer?.Email;
            txtContactNumber.Text = customer?.ContactNumber;

            var btnSaveDetails = view.FindViewById<Button>(Resource.Id.btnSaveDetails);
            btnSaveDetails.Click += (sender, args) =>
            {
                // The raw text is validated; the values are trimmed only when written below.
                int errorMessageId = RegisterUserFragment.DetailsErrorMessage(txtFirstName.Text, txtLastName.Text, txtEmail.Text, txtContactNumber.Text);
                if (errorMessageId != 0)
                {
                    MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.invalid_profile_details), Resources.GetString(errorMessageId), Activity);
                    return;
                }

                // The fields go into the customer's own details object, not a copy, before
                // ChangeDetails is called.
                var details = GlobalBookerModel.Instance.Customer.CustomerDetailsMain;
                details.FirstName = txtFirstName.Text.Trim();
                details.LastName = txtLastName.Text.Trim();
                details.Email = txtEmail.Text.Trim();
                details.ContactNumber = txtContactNumber.Text.Trim();

                _progressBar.Visibility = ViewStates.Visible;
                // The current settings are sent alongside the details, unchanged.
                GlobalBookerModel.Instance.ChangeDetails(details, GlobalBookerModel.Instance.Customer.Settings, (success, errorMessage) => Activity?.RunOnUiThread(() =>
                {
                    _progressBar.Visibility = ViewStates.Gone;
                    // On failure the service's message is shown as given, even when it is empty.
                    MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(success ? Resource.String.profile : Resource.String.profile_update_failed),
                        success ? Resources.GetString(Resource.String.settings_change_success) : errorMessage, Activity);
                }));
            };

            var txtCurrentPassword = view.FindViewById<EditText>(Resource.Id.txtCurrentPassword);
            var txtPasswordNew = view.FindViewById<EditText>(Resource.Id.txtPasswordNew);
            var txtPasswordConfirm = view.FindViewById<EditText>(Resource.Id.txtPasswordConfirm);
            var btnUpdatePassword = view.FindViewById<Button>(Resource.Id.btnUpdatePassword);
            foreach (var passwordViewId in new[] { Resource.Id.rlPasswordCurrent, Resource.Id.rlPasswordNew, Resource.Id.rlPasswordConfirm, Resource.Id.btnUpdatePassword })
            {
                // Hidden only when the customer is known to be a Facebook customer; a null
                // customer leaves the rows visible.
                view.FindViewById(passwordViewId).Visibility = customer?.IsOpenAuthCustomer == true ? ViewStates.Gone : ViewStates.Visible;
            }
            btnUpdatePassword.Click += (sender, args) =>
            {
                // A blank current password is reported first, as invalid_password, before the new
                // and confirmation passwords are checked.
                int errorMessageId = ValidationManager.Instance.IsValueProvided(txtCurrentPassword.Text) ? RegisterUserFragment.PasswordErrorMessage(txtPasswordNew.Text, txtPasswordConfirm.Text) : Resource.String.invalid_password;
                if (errorMessageId != 0)
                {
                    MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.password_update_failed), Resources.GetString(errorMessageId), Activity);
                    return;
                }

                _progressBar.Visibility = ViewStates.Visible;
                // The password strings are sent untrimmed.
                GlobalBookerModel.Instance.ChangePassword(txtCurrentPassword.Text, txtPasswordNew.Text, errorMessage => Activity?.RunOnUiThread(() =>
                {
                    _progressBar.Visibility = ViewStates.Gone;
                    // A null error message means success and gives the update_password title with
                    // the success text; otherwise the failure title is shown with the service's
                    // message.
                    MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(errorMessage == null ? Resource.String.update_password : Resource.String.password_update_failed),
                        errorMessage ?? Resources.GetString(Resource.String.settings_change_success), Activity);
                }));
            };

            return view;
        }
    }
}
