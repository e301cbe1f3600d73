using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Fragments.DialogFragments
{
    /// <summary>
    /// Edits one text or number field of a place. OK writes the trimmed text into the field and
    /// runs the callback; it is enabled only for a value of the field's type (a whole number for
    /// Integer, a number for Decimal), and for blank text only when the field is optional.
    /// </summary>
    public class DataFieldDialogFragment : DialogFragment
    {
        private readonly DataField _field;
        private readonly Action _callbackAction;

        public DataFieldDialogFragment(DataField field, Action callbackAction)
        {
            _field = field;
            _callbackAction = callbackAction;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.DataFieldDialog, container, false);

            view.FindViewById<TextView>(Resource.Id.lblTitle).Text = _field.Description;

            var btnOk = view.FindViewById<Button>(Resource.Id.btnOk);
            var txtValue = view.FindViewById<EditText>(Resource.Id.txtValue);
            txtValue.InputType = _field.DataType == PlaceTagDataType.String ? InputTypes.ClassText : InputTypes.ClassNumber;
            txtValue.Hint = _field.IsMandatory ? Resources.GetString(Resource.String.required) : null;
            txtValue.TextChanged += (sender, args) => btnOk.Enabled = IsValid(txtValue.Text);
            txtValue.Text = _field.FieldContent;

            btnOk.Click += (sender, args) =>
            {
                _field.FieldContent = txtValue.Text.Trim();
                _callbackAction?.Invoke();
                Dismiss();
            };
            view.FindViewById<Button>(Resource.Id.btnCancel).Click += (sender, args) => Dismiss();

            return view;
        }

        private bool IsValid(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return !_field.IsMandatory;
            }
            switch (_field.DataType)
            {
                case PlaceTagDataType.Integer:
                    return int.TryParse(text.Trim(), out _);
                case PlaceTagDataType.Decimal:
                    return decimal.TryParse(text.Trim(), out _);
                default:
                    return true;
            }
        }
    }
}
