using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Fragments.DialogFragments
{
    /// <summary>
    /// Shows the configured disclaimer. OK stores it with its data stamp as seen, so the model's
    /// DisclaimerData is empty until a new disclaimer arrives.
    /// </summary>
    public class DisclaimerDialogFragment : DialogFragment
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.SingleButtonDialog, container, false);

            var appConfiguration = GlobalBookerModel.Instance.AppConfiguration;
            view.FindViewById<TextView>(Resource.Id.lblTitle).Text = Resources.GetString(Resource.String.disclaimer);
            view.FindViewById<TextView>(Resource.Id.lblDescription).Text = appConfiguration?.Disclaimer;

            view.FindViewById<Button>(Resource.Id.btnOk).Click += (sender, args) =>
            {
                LORRIRIAStorageManager.Instance.Set(StorageKeys.Disclaimer, new Disclaimer { Data = appConfiguration?.Disclaimer, DataStamp = appConfiguration?.DisclaimerDataStamp });
                Dismiss();
            };

            return view;
        }
    }
}
