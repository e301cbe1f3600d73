/*
 * Lets the user pick a country from a NumberPicker wheel in a bottom sheet and hands the chosen
 * name back through a callback. The list is built from the device's available locales, with one
 * entry per distinct display name. Each entry is prefixed with a flag made of Unicode regional
 * indicator symbols, and the list is sorted by name. BindCountryPicker fills the wheel and moves
 * it to the given country, or to the homeCountry string resource when none is given. The wheel's
 * ValueChanged handler tracks the current name: Done returns that name, Cancel returns the
 * starting one, and OnDestroyView drops the picker and the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Java.Util;
using static Android.Widget.NumberPicker;
using Character = Java.Lang.Character;

namespace NordeRo.GlobalBooker.Fragments.BottomSheetDialogFragments
{
    class CountryPickerBottomSheetFragment : BottomSheetDialogFragment
    {
        private string _selectedCountry;
        /// <summary>
        /// _currentSelection starts equal to _selectedCountry and changes only when the wheel
        /// moves, so tapping Done without scrolling returns the starting country.
        /// </summary>
        private string _currentSelection;
        private List<string> _countries = new List<string>();
        private readonly Action<string> _callbackAction;
        private NumberPicker _countryPicker;

        public CountryPickerBottomSheetFragment(string selectedCountry, Action<string> callbackAction)
        {
            _selectedCountry = selectedCountry;
            _currentSelection = _selectedCountry?.Clone() as string;
            _callbackAction = callbackAction;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.CountryPickerBottomSheetFragment, container, false);

            var btnCancel = view.FindViewById<Button>(Resource.Id.btnCancel);
            btnCancel.Click += (object sender, EventArgs args) =>
            {
                // Cancel reports the starting country, which is the home country if none was
                // passed in.
                _callbackAction?.Invoke(_selectedCountry);
                Dismiss();
            };

            var btnDone = view.FindViewById<Button>(Resource.Id.btnDone);
            btnDone.Click += (object sender, EventArgs args) =>
            {
                _callbackAction?.Invoke(_currentSelection);
                Dismiss();
            };

            _countryPicker = view.FindViewById<NumberPicker>(Resource.Id.countryPicker);
            // Blocking descendants keeps the picker's inner text field from taking focus, so the
            // wheel is scrolled rather than typed into.
            _countryPicker.DescendantFocusability = DescendantFocusability.Blocksdescendants;
            _countryPicker.ValueChanged += (object sender, ValueChangeEventArgs args) =>
            {
                // Entries are "flag name". Everything after the first space is the name, so
                // "France" is returned.
                var separated = _countries[args.NewVal].Split(' ');
                var selection = _countries[args.NewVal];
                _currentSelection = selection?.Substring(selection.IndexOf(' ') + 1);
            };

            BindCountryPicker();
            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _countryPicker.SetDisplayedValues(null);
            _countryPicker.MinValue = 0;
            _countryPicker.MaxValue = 0;
            _countryPicker = null;
            _countries.Clear();
            _countries = null;
        }

        private void BindCountryPicker()
        {
            _countries = GetAvailableCountriesWithFlags();

            // if no country was given, default to the home country
            if (string.IsNullOrWhiteSpace(_selectedCountry))
            {
                _selectedCountry = Android.App.Application.Context.Resources.GetString(Resource.String.homeCountry);
                _currentSelection = _selectedCountry?.Clone() as string;
            }

            BindNumberPicker(_countries.ToArray());

            if (!string.IsNullOrWhiteSpace(_selectedCountry))
            {
                // The match is a case-insensitive substring test on the whole "flag name" entry,
                // so the first sorted entry containing the name wins. With no match, the wheel
                // starts at 0.
                int index = _countries.FindIndex(c => c.ToLower().Contains(_selectedCountry.ToLower()));
                _countryPicker.Value = index >= 0 ? index : 0;
            }
        }

        private void BindNumberPicker(string[] items)
        {
            // With no countries, the wheel is left unbound and no range is set.
            if (items.Any() == false)
            {
                return;
            }

            _countryPicker.SetDisplayedValues(items);
            _countryPicker.MinValue = 0;
            _countryPicker.MaxValue = items.Length - 1;
            _countryPicker.WrapSelectorWheel = false;
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            Android.App.Dialog dialog = base.OnCreateDialog(savedInstanceState);
            dialog.SetCancelable(true);
            dialog.SetCanceledOnTouchOutside(true);
            return dialog;
        }

        private List<string> GetAvailableCountriesWithFlags()
        {
            Locale[] locales = Locale.GetAvailableLocales();
            Dictionary<string, string> countriesMap = new Dictionary<string, string>();

            foreach (Locale locale in locales)
            {
                string displayCountry = locale.DisplayCountry;
                string flagImageString = LocaleToFlagImage(locale);

                // Keying on the display name drops later locales that share a country, keeping the
                // flag of the first one seen. Locales without a country have an empty display name
                // and are skipped.
                if (displayCountry.Length > 0 && !countriesMap.ContainsKey(displayCountry))
                {
                    countriesMap.Add(displayCountry, flagImageString);
                }
            }

            IOrderedEnumerable<KeyValuePair<string, string>> sortedCountries = countriesMap.OrderBy(pair => pair.Key);
            return sortedCountries.Select(pair => pair.Value + " " + pair.Key)?.ToList();
        }

        private string LocaleToFlagImage(Locale locale)
        {
            string country = locale.Country;

            if (string.IsNullOrWhiteSpace(country))
            {
                return null;
            }

            // Each letter maps to a regional indicator symbol, starting at U+1F1E6 for A. For
            // "FR", F gives 0x1F1EB and R gives 0x1F1F7, and the pair renders as one flag.
            int firstFlagCode = Character.CodePointAt(country, 0) - 'A' + 0x1F1E6;
            int secondFlagCode = Character.CodePointAt(country, 1) - 'A' + 0x1F1E6;

            return char.ConvertFromUtf32(firstFlagCode) + char.ConvertFromUtf32(secondFlagCode);
        }
    }
}
