/*
 * Lists cost centres with one preselected and reports the choice through the onDone callback. The
 * adapter receives the list and the current selection. Picking a row raises
 * CurrentCostCentreChanged, which stores the pick and calls onDone at once. Done reports the
 * adapter's SelectedCostCentre, while the toolbar up button reports the last stored pick, at first
 * the one passed in. Each exit reports through the callback together with this fragment, so the
 * caller is responsible for removing it.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.Support.V7.App;
using Android.Support.V4.Content;

using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.Adapters;
using NordeRo.GlobalBooker.Fragments.BottomSheetDialogFragments;
using Android.Graphics;

namespace NordeRo.GlobalBooker.Fragments
{
    public class CostCentresFragment : Android.Support.V4.App.Fragment
    {
        RelativeLayout _rootLayout;

        readonly Action<NameIdentifierPair, CostCentresFragment> _onDoneAction;

        RecyclerView _rvCostCentres;

        /// <summary>
        /// Starts as the selection passed in and changes only when the adapter's change event
        /// fires; up navigation reports this value.
        /// </summary>
        NameIdentifierPair _selectedCostCentre;
        List<NameIdentifierPair> _costCentres;
        CostCentresListAdapter _costCentresListAdapter;

        public CostCentresFragment(NameIdentifierPair selectedCostCentre, List<NameIdentifierPair> costCentres, Action<NameIdentifierPair, CostCentresFragment> onDone)
        {
            _selectedCostCentre = selectedCostCentre;
            // The same list instance is handed to the adapter below, so the caller and the adapter
            // share it.
            _costCentres = costCentres;
            _onDoneAction = onDone;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.CostCentresFragment, null);
            _rootLayout = view.FindViewById<RelativeLayout>(Resource.Id.rootLayout);

            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            if (toolbar != null)
            {
                toolbar.SetBackgroundColor(new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
            }
            (Activity as AppCompatActivity).SetSupportActionBar(toolbar);
            ActionBar actionBar = (Activity as AppCompatActivity).SupportActionBar;
            actionBar.SetDisplayHomeAsUpEnabled(true);
            toolbar.NavigationClick += (sender, args) =>
            {
                // Up does not cancel. If the screen opened with A and the user tapped B, the
                // change event has already reported B, and up reports B a second time.
                _onDoneAction?.Invoke(_selectedCostCentre, this);
            };

            var btnDone = view.FindViewById<Button>(Resource.Id.btnDone);
            btnDone.Click += (sender, args) =>
            {
                // Reports whatever the adapter holds as selected at the moment of the tap.
                _onDoneAction?.Invoke(_costCentresListAdapter.SelectedCostCentre, this);
            };

            _rvCostCentres = view.FindViewById<RecyclerView>(Resource.Id.rvCostCentres);

            _costCentresListAdapter = new CostCentresListAdapter(_costCentres, _selectedCostCentre);
            LinearLayoutManager layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);

            _rvCostCentres.SetLayoutManager(layoutManager);
            _rvCostCentres.SetAdapter(_costCentresListAdapter);
            _rvCostCentres.SetItemAnimator(new DefaultItemAnimator());

            var dividerItemDecoration = new DividerItemDecoration(_rvCostCentres.Context, layoutManager.Orientation);
            _rvCostCentres.AddItemDecoration(dividerItemDecoration);

            // A single pick invokes onDone straight away, without waiting for Done, so the caller
            // may receive onDone for a pick and again for Done or up.
            _costCentresListAdapter.CurrentCostCentreChanged += (sender, costCentre) =>
            {
                _selectedCostCentre = costCentre;
                _onDoneAction?.Invoke(_selectedCostCentre, this);
            };

            // The initial bind happens after the change handler is attached, so any event the
            // adapter raises during binding already reaches onDone.
            _costCentresListAdapter.NotifyDataSetChanged();

            return view;
        }

        private void HideKeyboard()
        {
            var inputMethodManager = Activity.GetSystemService(Android.Content.Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager;
            inputMethodManager.HideSoftInputFromWindow(_costCentresListAdapter.FreeFomCostCentreViewHolder?.LblFreeFormCostCentre?.WindowToken, 0);
        }
    }
}
