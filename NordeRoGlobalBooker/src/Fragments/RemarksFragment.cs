/*
 * Lets the user pick one remark from a list and hands the result to the onDone callback together
 * with this fragment, which never removes itself. The list adapter is built from the remark list
 * and the Clone result of the incoming selection, not the caller's object. Tapping a remark or
 * pressing Done reports the adapter's choice. The toolbar arrow and OnBackButtonClick report the
 * remark that was passed in, so the caller's selection is unchanged. Every path hides the soft
 * keyboard before calling back.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using NordeRo.GlobalBooker.Activities;
using NordeRo.GlobalBooker.Adapters;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Models;
using System;
using System.Collections.Generic;



namespace NordeRo.GlobalBooker.Fragments
{
    public class RemarksFragment : Android.Support.V4.App.Fragment, IBackButton
    {
        private RelativeLayout _rootLayout;
        /// <summary>
        /// Null when the parameterless constructor is used; every call goes through ?.Invoke, so
        /// the fragment then reports nothing.
        /// </summary>
        private readonly Action<NameIdentifierPair, RemarksFragment> _onDoneAction;
        private RecyclerView _rvNotes;
        private NameIdentifierPair _selectedRemark;
        /// <summary>
        /// Kept exactly as passed in and returned on both cancel paths, the toolbar arrow and the
        /// back button.
        /// </summary>
        private NameIdentifierPair _originalRemark;
        private List<NameIdentifierPair> _remarks;
        private RemarksListAdapter _remarksListAdapter;

        public RemarksFragment(NameIdentifierPair selectedRemark, List<NameIdentifierPair> remarks, Action<NameIdentifierPair, RemarksFragment> onDone)
        {
              _originalRemark = selectedRemark;
            // A null selection stays null; otherwise the adapter gets the Clone result, so Done
            // and taps can report a different object from _originalRemark.
            _selectedRemark = selectedRemark?.Clone() as NameIdentifierPair;
            _remarks = remarks;
            _onDoneAction = onDone;
       }

        public RemarksFragment()
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View rootView = inflater.Inflate(Resource.Layout.RemarksFragment, null);

            _rootLayout = rootView.FindViewById<RelativeLayout>(Resource.Id.rootLayout);

            Android.Support.V7.Widget.Toolbar toolbar = rootView.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            if (toolbar != null)
                toolbar.SetBackgroundColor(new Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));

            (Activity as Android.Support.V7.App.AppCompatActivity).SetSupportActionBar(toolbar);
            Android.Support.V7.App.ActionBar actionBar = (Activity as Android.Support.V7.App.AppCompatActivity).SupportActionBar;
            actionBar.SetDisplayHomeAsUpEnabled(true);
            // The up arrow acts as cancel: it reports the original remark, not the adapter's
            // current one.
            toolbar.NavigationClick += (sender, args) => { HideKeyboard(); _onDoneAction?.Invoke(_originalRemark, this); };

            Button btnDone = rootView.FindViewById<Button>(Resource.Id.btnDone);
            // Reads the choice from the adapter rather than from _selectedRemark, which only
            // CurrentRemarkChanged updates.
            btnDone.Click += (sender, args) => { HideKeyboard(); _onDoneAction?.Invoke(_remarksListAdapter.SelectedRemark, this); };

            _rvNotes = rootView.FindViewById<RecyclerView>(Resource.Id.rvNotes);

            _remarksListAdapter = new RemarksListAdapter(_remarks, _selectedRemark);

            LinearLayoutManager linearLayoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
            _rvNotes.SetLayoutManager(linearLayoutManager);
            _rvNotes.SetAdapter(_remarksListAdapter);
            _rvNotes.SetItemAnimator(new DefaultItemAnimator());
            DividerItemDecoration dividerItemDecoration = new DividerItemDecoration(_rvNotes.Context, linearLayoutManager.Orientation);
            _rvNotes.AddItemDecoration(dividerItemDecoration);

            // A tap on a remark reports that remark at once, so no press of Done follows a tap.
            _remarksListAdapter.CurrentRemarkChanged += (sender, remark) => {
                _selectedRemark = remark;
                HideKeyboard();
                _onDoneAction?.Invoke(_selectedRemark, this);
            };

            _remarksListAdapter.NotifyDataSetChanged();

            return rootView;
        }

        private void HideKeyboard()
        {
            InputMethodManager inputMethodManager = Activity.GetSystemService(Context.InputMethodService) as InputMethodManager;

            // Clears the current focus, then hides the soft keyboard with the window token of the
            // fragment view's root, so View must already exist.
            Activity?.CurrentFocus?.ClearFocus();

            inputMethodManager.HideSoftInputFromWindow(this.View.RootView.WindowToken, 0);
        }

        public void OnBackButtonClick()
        {
            HideKeyboard();
            _onDoneAction?.Invoke(_originalRemark, this);
        }
    }
}
