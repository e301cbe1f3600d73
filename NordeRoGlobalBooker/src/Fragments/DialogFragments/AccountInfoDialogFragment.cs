using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;

namespace NordeRo.GlobalBooker.Fragments.DialogFragments
{
    /// <summary>
    /// Asks for one value of an account or booking, such as an order number or a driver number.
    /// OK hands the trimmed text to the callback; it stays disabled while the field is blank
    /// unless a blank value is allowed. Cancel closes without calling back.
    /// </summary>
    public class AccountInfoDialogFragment : DialogFragment
    {
        private readonly string _title;
        private readonly string _value;
        private readonly bool _isNumeric;
        private readonly bool _isSecret;
        private readonly Action<string> _callbackAction;
        private readonly bool _allowBlank;

        public AccountInfoDialogFragment(string title, string value, bool isNumeric, bool isSecret, Action<string> callbackAction, bool allowBlank = false)
        {
            _title = title;
            _value = value;
            _isNumeric = isNumeric;
            _isSecret = isSecret;
            _callbackAction = callbackAction;
            _allowBlank = allowBlank;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.AccountInfoDialog, container, false);

            view.FindViewById<TextView>(Resource.Id.lblTitle).Text = _title;

            var btnOk = view.FindViewById<Button>(Resource.Id.btnOk);
            var txtValue = view.FindViewById<EditText>(Resource.Id.txtValue);
            txtValue.InputType = _isNumeric ? InputTypes.ClassNumber : InputTypes.ClassText;
            if (_isSecret)
            {
                txtValue.TransformationMethod = PasswordTransformationMethod.Instance;
            }
            txtValue.TextChanged += (sender, args) => btnOk.Enabled = _allowBlank || !string.IsNullOrWhiteSpace(txtValue.Text);
            txtValue.Text = _value;

            btnOk.Click += (sender, args) =>
            {
                _callbackAction?.Invoke(txtValue.Text.Trim());
                Dismiss();
            };
            view.FindViewById<Button>(Resource.Id.btnCancel).Click += (sender, args) => Dismiss();

            return view;
        }
    }
}
