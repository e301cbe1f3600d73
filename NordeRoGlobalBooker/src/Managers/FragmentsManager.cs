/*
 * Tracks, for each activity, a stack of the support fragments it has shown, and keeps that stack
 * in step with the fragment transactions it commits. Callers use the load, add and remove facades.
 * These commit a transaction with state loss allowed, then push onto or pop the activity's stack;
 * the clear methods remove many fragments in one transaction. All state lives in one static
 * dictionary shared through the singleton, and most public paths take Locker around it. Listeners
 * learn through events when an activity's stack empties, or when HomeActivity goes between one
 * fragment and several.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Android.Support.V4.App;
using Android.Support.V7.App;
using NordeRo.GlobalBooker.Activities;
using NordeRo.GlobalBooker.Fragments;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Managers
{
    public class FragmentsManager
    {
        #region Fields
        /// <summary>
        /// Lazy&lt;T&gt; in its default mode builds the single instance on the first read of
        /// Instance, and only once even under concurrent access.
        /// </summary>
        static readonly Lazy<FragmentsManager> Lazy = new Lazy<FragmentsManager>(() => new FragmentsManager());

        /// <summary>
        /// Guards the back-stack dictionary and the stacks in it. Monitor locks are re-entrant, so
        /// a method holding it can still call ActivityCount or IsHomeFragmentVisible, which lock it
        /// again.
        /// </summary>
        private static readonly object Locker = new object();
        /// <summary>
        /// Used only by CanLoadTripSummaryFragment, so that check does not wait on Locker.
        /// AddTripSummaryFragment holds both locks while it checks and adds.
        /// </summary>
        private static readonly object TripSummaryLocker = new object();

        /// <summary>
        /// Keyed by activity instance; the top of each stack is the fragment pushed last. An entry
        /// is dropped once its stack is emptied through RemoveFragment or ClearBackStack, so
        /// ActivityCount counts only activities that still have tracked fragments.
        /// </summary>
        static readonly IDictionary<AppCompatActivity, Stack<Fragment>> ActivityFragmentBackStack =
            new ConcurrentDictionary<AppCompatActivity, Stack<Fragment>>();

        public static FragmentsManager Instance => Lazy.Value;

        /// <summary>
        /// Raised with false when an add leaves a HomeActivity holding more than one fragment.
        /// Raised with true when a removal leaves it as the only tracked activity, with one
        /// fragment.
        /// </summary>
        public event EventHandler<bool> OnHomeActivityFragment;
        public event EventHandler OnAddressActivityFragment;

        public int ActivityCount
        {
            get
            {
                lock (Locker) return ActivityFragmentBackStack.Count;
            }
        }

        /// <summary>
        /// Raised with the activity each time its stack empties and its dictionary entry is
        /// dropped.
        /// </summary>
        public event EventHandler<AppCompatActivity> OnCallFinish;

        /// <summary>
        /// Returns 0 for an untracked activity or a null stack.
        /// </summary>
        public int BackStackCount(AppCompatActivity activity)
        {
            lock (Locker)
            {
                if (ActivityFragmentBackStack.ContainsKey(activity))
                {
                    if (ActivityFragmentBackStack.TryGetValue(activity, out var backStack))
                        return backStack != null && backStack.Count > 0 ? backStack.Count : 0;
                }

                return 0;
            }
        }
        #endregion

        #region Management methods
        /// <summary>
        /// Matches the exact runtime type, so a subclass of the new fragment's type does not count.
        /// Only the given activity's stack is searched, and the caller holds Locker.
        /// </summary>
        bool FragmentTypeAlreadyLoaded(AppCompatActivity activity, Fragment fr)
        {
            if (!ActivityFragmentBackStack.ContainsKey(activity)) return false;

            if (ActivityFragmentBackStack.TryGetValue(activity, out var fragmentStack))
            {
                var fragmentType = fr.GetType();

                foreach (var fragment in fragmentStack)
                {
                    if (fragment?.GetType() == fragmentType)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Creates the stack when an activity gets its first fragment. The inner else runs only if
        /// the entry vanished between ContainsKey and TryGetValue.
        /// </summary>
        static void AddToBackStack(AppCompatActivity activity, Fragment fr)
        {
            if (ActivityFragmentBackStack.ContainsKey(activity))
            {
                if (ActivityFragmentBackStack.TryGetValue(activity, out var backStack))
                {
                    backStack?.Push(fr);
                }
                else
                {
                    var newFragmentStack = new Stack<Fragment>();
                    newFragmentStack?.Push(fr);

                    ActivityFragmentBackStack[activity] = newFragmentStack;
                }
            }
            else
            {
                var newFragmentStack = new Stack<Fragment>();
                newFragmentStack?.Push(fr);

                ActivityFragmentBackStack.Add(activity, newFragmentStack);
            }
        }

        /// <summary>
        /// Pops the top entry whatever fragment is being removed, so the stack stays right only
        /// when the removed fragment is the top one. Popping an empty stack throws, and the catch
        /// swallows that, leaving the state unchanged.
        /// </summary>
        void RemoveFromBackStack(AppCompatActivity activity)
        {
            try
            {
                if (ActivityFragmentBackStack.ContainsKey(activity))
                {
                    if (ActivityFragmentBackStack.TryGetValue(activity, out var backStack))
                    {
                        backStack?.Pop();

                        // When the last fragment goes, the entry is dropped and OnCallFinish fires
                        // while the calling RemoveFragment still holds Locker.
                        if (backStack?.Count == 0)
                        {
                            ActivityFragmentBackStack.Remove(activity);

                            OnCallFinish?.Invoke(this, activity);
                        }
                    }
                }
            }
            catch (Exception)
            {
                /* Do nothing */
            }
        }

        /// <summary>
        /// Scans every activity's stack, not just one, so a TripSummaryFragment open in any
        /// activity blocks another.
        /// </summary>
        public bool CanLoadTripSummaryFragment()
        {
            var result = true;
            lock (TripSummaryLocker)
            {
                if (ActivityFragmentBackStack.Select(entry => entry.Value)
                    .Any(curFragment => curFragment != null &&
                                        curFragment.Any(fragment => fragment?.GetType() == typeof(TripSummaryFragment))))
                {
                    result = false;
                }
            }

            return result;
        }

        public bool IsHomeFragmentVisible(AppCompatActivity activity)
        {
            lock (Locker)
            {
                // True only when a single activity is tracked, it is this one, and it holds
                // exactly one fragment. For example, two tracked activities give false even if
                // this stack holds one.
                if (ActivityCount != 1) return false;
                if (ActivityFragmentBackStack.ContainsKey(activity))
                    if (ActivityFragmentBackStack.TryGetValue(activity, out var stack))
                        if (stack?.Count == 1)
                            return true;

                return false;
            }
        }

        /// <summary>
        /// Takes the first entry in the concurrent dictionary's enumeration order, which is not
        /// tied to insertion order. It then switches to the first later entry that is not a
        /// HomeActivity. With entries [Home, X] it clears X; with only [Home] it clears Home.
        /// </summary>
        public void ClearVisibleActivity()
        {
            AppCompatActivity visibleActivity = null;

            lock (Locker)
            {
                foreach (var entry in ActivityFragmentBackStack)
                {
                    var currrentActvitity = entry.Key;

                    if (visibleActivity == null)
                    {
                        visibleActivity = currrentActvitity;
                        continue;
                    }

                    if (visibleActivity != currrentActvitity &&
                        currrentActvitity?.GetType() != typeof(HomeActivity))
                    {
                        visibleActivity = currrentActvitity;
                        break;
                    }
                }
            }

            // ClearBackStack is called after Locker is released here, and it takes the lock
            // itself.
            if (visibleActivity != null) ClearBackStack(visibleActivity);
        }

        public void ClearBackStack(AppCompatActivity activity)
        {
            lock (Locker)
            {
                if (activity == null) return;

                if (ActivityFragmentBackStack.ContainsKey(activity))
                {
                    if (ActivityFragmentBackStack.TryGetValue(activity, out var fragmentStack))
                    {
                        // An empty stack returns early, and its entry stays in the dictionary.
                        if (fragmentStack?.Count < 1) return;

                        // AppCompatActivity derives from FragmentActivity, so this cast gives
                        // access to SupportFragmentManager.
                        var transaction = ((FragmentActivity) activity)?.SupportFragmentManager?.BeginTransaction();

                        foreach (var fragment in fragmentStack)
                            transaction?.Remove(fragment);

                        fragmentStack?.Clear();
                        // The entry is dropped and OnCallFinish is raised before the removals are
                        // committed.
                        ActivityFragmentBackStack.Remove(activity);
                        OnCallFinish?.Invoke(this, activity);

                        // CommitAllowingStateLoss lets this run after the activity has saved its
                        // state, but the change is then not part of that saved state.
                        transaction?.CommitAllowingStateLoss();
                    }
                }
            }
        }

        public void ClearFragmentStack(AppCompatActivity activity)
        {
            lock (Locker)
            {
                if (ActivityFragmentBackStack.ContainsKey(activity))
                {
                    if (ActivityFragmentBackStack.TryGetValue(activity, out var fragmentStack))
                    {
                        // Needs at least two fragments, because the bottom one is always kept.
                        if (fragmentStack?.Count < 2) return;

                        var transaction = ((FragmentActivity) activity)?.SupportFragmentManager?.BeginTransaction();

                        // Pops until one fragment remains: with four entries it removes three and
                        // keeps the first one pushed. Unlike ClearBackStack, the entry stays and
                        // OnCallFinish is not raised.
                        for (var i = fragmentStack.Count - 1; i > 0; i--)
                        {
                            var fragment = fragmentStack.Pop();
                            transaction?.Remove(fragment);

                            if (fragmentStack.Count == 1)
                                break;
                        }

                        transaction?.CommitAllowingStateLoss();
                    }
                }
            }
        }

        #endregion

        #region Management facades

        /// <summary>
        /// Replaces whatever is in the container, yet pushes the fragment without popping earlier
        /// entries, so BackStackCount still counts the replaced ones.
        /// </summary>
        public void LoadFragment(AppCompatActivity activity, int containerId, Fragment fragment)
        {
            var transaction = ((FragmentActivity) activity)?.SupportFragmentManager?.BeginTransaction();

            transaction?.Replace(containerId, fragment, fragment.Tag);
            transaction?.SetTransition(FragmentTransaction.TransitFragmentFade);
            transaction?.CommitAllowingStateLoss();

            // The transaction is committed before Locker is taken, so only the stack push is
            // guarded.
            lock (Locker)
            {
                AddToBackStack(activity, fragment);
            }
        }

        /// <summary>
        /// Finds the first tracked fragment of exactly this type and raises
        /// OnAddressActivityFragment with a null sender and null args. It then uses reflection to
        /// call that fragment's public instance method named ForceCloseFragment with no arguments,
        /// if the type has one.
        /// </summary>
        public void ForceCloseFragment(AppCompatActivity activity, Type fragmentType)
        {
            if (!ActivityFragmentBackStack.ContainsKey(activity))
                return;

            if (ActivityFragmentBackStack.TryGetValue(activity, out var fragmentStack))
            {
                foreach (var fragment in fragmentStack)
                {
                    if (fragment?.GetType() == fragmentType)
                    {
                        OnAddressActivityFragment?.Invoke(null, null);
                        var mi = fragmentType.GetMethod("ForceCloseFragment", BindingFlags.Public | BindingFlags.Instance);

                        mi?.Invoke(fragment, null);

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Uses Add, not Replace, so the summary sits over the current content. If any activity
        /// already tracks a TripSummaryFragment, a warning is logged and nothing else happens.
        /// </summary>
        public void AddTripSummaryFragment(AppCompatActivity activity, int containerId, Fragment fragment)
        {
            lock (Locker)
            {
                if (!CanLoadTripSummaryFragment())
                {
                    GlobalBookerModel.Instance.LogMessage("TripSummary Already Loaded", LogType.Warning, null, true);
                    return;
                }

                var transaction = ((FragmentActivity)activity)?.SupportFragmentManager?.BeginTransaction();

                transaction?.Add(containerId, fragment, fragment.Tag);
                transaction?.SetTransition(FragmentTransaction.TransitFragmentFade);
                transaction?.CommitAllowingStateLoss();

                AddToBackStack(activity, fragment);
            }
        }

        public void AddFragment(AppCompatActivity activity, int containerId, Fragment fragment,
            bool checkDuplicate = false, Fragment fragmentToRemove = null, bool raiseOnFragmentLoadEven = false)
        {
            lock (Locker)
            {
                // With checkDuplicate set, a fragment whose exact type is already tracked for this
                // activity is skipped before any transaction begins.
                if (checkDuplicate && FragmentTypeAlreadyLoaded(activity, fragment)) return;

                var transaction = ((FragmentActivity) activity)?.SupportFragmentManager?.BeginTransaction();

                transaction?.Add(containerId, fragment, fragment.Tag);
                transaction?.SetTransition(FragmentTransaction.TransitFragmentFade);
                transaction?.CommitAllowingStateLoss();

                // The new fragment goes beneath the previous top entry, which is expected to be
                // fragmentToRemove, so the removal pops that entry without emptying the stack.
                if (fragmentToRemove != null &&
                    ActivityFragmentBackStack.TryGetValue(activity, out var current) && current?.Count > 0)
                {
                    // Example: stack [A, B] with B on top and fragmentToRemove B becomes [A, C,
                    // B], then RemoveFragment pops B to leave [A, C].
                    var top = current.Pop();
                    current.Push(fragment);
                    current.Push(top);
                    RemoveFragment(activity, fragmentToRemove, true, false);
                }
                else
                {
                    // With no stack, or an empty one, RemoveFragment pops nothing and only removes
                    // the fragment from the fragment manager.
                    if (fragmentToRemove != null)
                        RemoveFragment(activity, fragmentToRemove, true, false);

                    AddToBackStack(activity, fragment);
                }

                if (activity?.GetType() == typeof(HomeActivity) &&
                    ActivityFragmentBackStack.TryGetValue(activity, out var stack) && stack?.Count > 1)
                    OnHomeActivityFragment?.Invoke(this, false);
            }
        }

        public void RemoveFragment(AppCompatActivity activity, Fragment fragment, bool raiseOnFragmentRemovedEven = true, bool checkClearAll = true)
        {
            lock (Locker)
            {
                // The stack is popped before the transaction, so IsHomeFragmentVisible below
                // already sees the new count.
                RemoveFromBackStack(activity);

                var transaction = ((FragmentActivity) activity)?.SupportFragmentManager?.BeginTransaction();

                // ExecutePendingTransactions after the commit applies the removal immediately
                // instead of on a later main-loop pass.
                transaction?.Remove(fragment);
                transaction?.CommitAllowingStateLoss();

                ((FragmentActivity) activity)?.SupportFragmentManager?.ExecutePendingTransactions();

                if (activity?.GetType() == typeof(HomeActivity) && IsHomeFragmentVisible(activity))
                    OnHomeActivityFragment?.Invoke(this, true);
            }
        }
        #endregion
    }
}
