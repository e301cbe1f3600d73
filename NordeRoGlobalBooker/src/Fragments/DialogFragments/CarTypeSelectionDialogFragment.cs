using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Fragments.DialogFragments
{
    /// <summary>
    /// Lets the user pick a car type from a wheel holding every car type of every fleet given
    /// (labelled "fleet - car type" when there is more than one fleet). Select hands the chosen
    /// fleet and car type to the callback; Cancel closes without calling it.
    /// </summary>
    public class CarTypeSelectionDialogFragment : DialogFragment
    {
        private readonly List<Tuple<FleetDetails, CarType>> _choices;
        private readonly FleetDetails _selectedFleet;
        private readonly CarType _selectedCarType;
        private readonly Action<FleetDetails, CarType> _callbackAction;

        public CarTypeSelectionDialogFragment(IList<FleetDetails> fleets, FleetDetails selectedFleet, CarType selectedCarType, Action<FleetDetails, CarType> callbackAction)
        {
            _choices = fleets?.SelectMany(fleet => fleet.CarTypes ?? new List<CarType>(), Tuple.Create).ToList() ?? new List<Tuple<FleetDetails, CarType>>();
            _selectedFleet = selectedFleet;
            _selectedCarType = selectedCarType;
            _callbackAction = callbackAction;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.CarTypeTypePicker, container, false);

            view.FindViewById<TextView>(Resource.Id.lblTitle).Text = Resources.GetString(Resource.String.select_car_type);

            var npCarTypes = view.FindViewById<NumberPicker>(Resource.Id.npCarTypes);
            var manyFleets = _choices.Select(choice => choice.Item1).Distinct().Count() > 1;
            if (_choices.Count > 0)
            {
                npCarTypes.SetDisplayedValues(_choices.Select(choice => manyFleets ? $"{choice.Item1.Name} - {choice.Item2.Name}" : choice.Item2.Name).ToArray());
                npCarTypes.MinValue = 0;
                npCarTypes.MaxValue = _choices.Count - 1;
                npCarTypes.WrapSelectorWheel = false;
                // The current fleet and car type are preselected; otherwise the first entry.
                npCarTypes.Value = Math.Max(0, _choices.FindIndex(choice => string.CompareOrdinal(choice.Item1.Identifier, _selectedFleet?.Identifier) == 0
                                                                          && string.CompareOrdinal(choice.Item2.Identifier, _selectedCarType?.Identifier) == 0));
            }

            var btnSelect = view.FindViewById<Button>(Resource.Id.btnSelect);
            btnSelect.Enabled = _choices.Count > 0;
            btnSelect.Click += (sender, args) =>
            {
                _callbackAction?.Invoke(_choices[npCarTypes.Value].Item1, _choices[npCarTypes.Value].Item2);
                Dismiss();
            };
            view.FindViewById<Button>(Resource.Id.btnCancel).Click += (sender, args) => Dismiss();

            return view;
        }
    }
}
