// Stand-in for AndroidX.Fragment, AndroidX.Activity and AndroidX.AppCompat.App: fragments and their transactions with the fragment lifecycle, dialog fragments, the back-press dispatcher, the AppCompat activity and the alert dialog.
using Android.App;
using Android.Content;
using Android.OS;
using Android.Stub;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;

namespace AndroidX.Lifecycle
{
    /// <summary>
    /// An owner's lifecycle; only handed on here.
    /// </summary>
    public abstract class Lifecycle : Java.Lang.Object
    {
        public enum State
        {
            Destroyed,
            Initialized,
            Created,
            Started,
            Resumed,
        }

        public abstract State CurrentState { get; }
    }
}

namespace AndroidX.Activity
{
    /// <summary>
    /// A back-press handler; the dispatcher calls the last enabled one.
    /// </summary>
    public abstract class OnBackPressedCallback : Java.Lang.Object
    {
        protected OnBackPressedCallback(bool enabled)
        {
            Enabled = enabled;
        }

        public bool Enabled { get; set; }

        public abstract void HandleOnBackPressed();

        public void Remove() => Dispatcher?.Callbacks.Remove(this);

        internal OnBackPressedDispatcher? Dispatcher { get; set; }
    }

    public sealed class OnBackPressedDispatcher : Java.Lang.Object
    {
        private readonly Action _fallback;

        internal OnBackPressedDispatcher(Action fallback)
        {
            _fallback = fallback;
        }

        internal List<OnBackPressedCallback> Callbacks { get; } = new List<OnBackPressedCallback>();

        public void AddCallback(OnBackPressedCallback callback)
        {
            callback.Dispatcher = this;
            Callbacks.Add(callback);
        }

        /// <summary>
        /// The owner is ignored in this stub, so the callback stays until Remove; AndroidX removes
        /// it when the owner's lifecycle is destroyed.
        /// </summary>
        public void AddCallback(Java.Lang.Object? owner, OnBackPressedCallback callback) => AddCallback(callback);

        public void OnBackPressed()
        {
            var callback = Callbacks.LastOrDefault(c => c.Enabled);
            if (callback != null)
                callback.HandleOnBackPressed();
            else
                _fallback();
        }
    }

    public class ComponentActivity : Android.App.Activity
    {
        public ComponentActivity()
        {
            OnBackPressedDispatcher = new OnBackPressedDispatcher(() => base.OnBackPressed());
        }

        public OnBackPressedDispatcher OnBackPressedDispatcher { get; }

        public override void OnBackPressed() => OnBackPressedDispatcher.OnBackPressed();
    }
}

namespace AndroidX.Fragment.App
{
    /// <summary>
    /// An activity that hosts fragments: its lifecycle moves its fragments along.
    /// </summary>
    public class FragmentActivity : AndroidX.Activity.ComponentActivity
    {
        public FragmentActivity()
        {
            SupportFragmentManager = new FragmentManager(this);
        }

        public FragmentManager SupportFragmentManager { get; }

        /// <summary>
        /// A new Lifecycle object on each read, though its state follows the activity; AndroidX
        /// returns the same object each time.
        /// </summary>
        public AndroidX.Lifecycle.Lifecycle Lifecycle => new HostLifecycle(this);

        internal AndroidX.Lifecycle.Lifecycle.State HostState { get; private set; } = AndroidX.Lifecycle.Lifecycle.State.Initialized;

        protected internal override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Move(AndroidX.Lifecycle.Lifecycle.State.Created);
        }

        protected internal override void OnStart()
        {
            base.OnStart();
            Move(AndroidX.Lifecycle.Lifecycle.State.Started);
        }

        protected internal override void OnResume()
        {
            base.OnResume();
            Move(AndroidX.Lifecycle.Lifecycle.State.Resumed);
        }

        protected internal override void OnPause()
        {
            Move(AndroidX.Lifecycle.Lifecycle.State.Started);
            base.OnPause();
        }

        protected internal override void OnStop()
        {
            Move(AndroidX.Lifecycle.Lifecycle.State.Created);
            base.OnStop();
        }

        protected internal override void OnDestroy()
        {
            Move(AndroidX.Lifecycle.Lifecycle.State.Destroyed);
            base.OnDestroy();
        }

        private void Move(AndroidX.Lifecycle.Lifecycle.State state)
        {
            HostState = state;
            SupportFragmentManager.MoveAll(state);
        }

        private sealed class HostLifecycle : AndroidX.Lifecycle.Lifecycle
        {
            private readonly FragmentActivity _activity;

            public HostLifecycle(FragmentActivity activity)
            {
                _activity = activity;
            }

            public override State CurrentState => _activity.HostState;
        }
    }

    /// <summary>
    /// A fragment: the manager runs OnAttach, OnCreate, OnCreateView (its view goes into the
    /// container), OnViewCreated, OnStart and OnResume, and the reverse on removal.
    /// </summary>
    public class Fragment : Java.Lang.Object
    {
        public Fragment()
        {
        }

        protected Fragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
        {
        }

        internal AndroidX.Lifecycle.Lifecycle.State State { get; set; } = AndroidX.Lifecycle.Lifecycle.State.Initialized;

        internal int ContainerId { get; set; }

        internal ViewGroup? Container { get; set; }

        public FragmentActivity? Activity { get; internal set; }

        public Context? Context => Activity;

        public View? View { get; internal set; }

        public Bundle? Arguments { get; set; }

        public string? Tag { get; internal set; }

        public int Id => ContainerId;

        public FragmentManager? FragmentManager { get; internal set; }

        /// <summary>
        /// Falls back to the application context when the fragment is not attached; AndroidX throws
        /// IllegalStateException there.
        /// </summary>
        public Android.Content.Res.Resources Resources => (Activity ?? Android.App.Application.Context).Resources;

        public bool IsRemoving { get; internal set; }

        public bool IsHidden { get; internal set; }

        public bool IsResumed => State == AndroidX.Lifecycle.Lifecycle.State.Resumed;

        public Fragment? TargetFragment { get; private set; }

        public int TargetRequestCode { get; private set; }

        public void SetTargetFragment(Fragment? fragment, int requestCode)
        {
            TargetFragment = fragment;
            TargetRequestCode = requestCode;
        }

        public FragmentActivity RequireActivity() => Activity ?? throw new Java.Lang.IllegalStateException($"Fragment {GetType().Name} not attached to an activity.");

        public Context RequireContext() => RequireActivity();

        public void StartActivity(Intent intent) => RequireActivity().StartActivity(intent);

        public void StartActivityForResult(Intent intent, int requestCode) => RequireActivity().StartActivityForResult(intent, requestCode);

        public virtual void OnAttach(Context context)
        {
        }

        public virtual void OnCreate(Bundle? savedInstanceState)
        {
        }

        public virtual View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState) => null;

        public virtual void OnViewCreated(View view, Bundle? savedInstanceState)
        {
        }

        public virtual void OnActivityCreated(Bundle? savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }

        public virtual void OnHiddenChanged(bool hidden)
        {
        }

        public virtual void OnActivityResult(int requestCode, int resultCode, Intent? data)
        {
        }

        public virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        /// <summary>
        /// Moves the fragment up or down its lifecycle to the given state; each step counts as
        /// taken before its callback runs, so a callback that throws is not run again.
        /// </summary>
        internal void MoveTo(AndroidX.Lifecycle.Lifecycle.State target)
        {
            while (State < target)
            {
                switch (State)
                {
                    case AndroidX.Lifecycle.Lifecycle.State.Initialized:
                        State = AndroidX.Lifecycle.Lifecycle.State.Created;
                        OnAttach(Activity!);
                        // Always passes null saved state in this stub; AndroidX passes the state
                        // saved before the fragment was recreated.
                        OnCreate(null);
                        PerformCreateView();
                        break;
                    case AndroidX.Lifecycle.Lifecycle.State.Created:
                        State = AndroidX.Lifecycle.Lifecycle.State.Started;
                        OnStart();
                        break;
                    case AndroidX.Lifecycle.Lifecycle.State.Started:
                        State = AndroidX.Lifecycle.Lifecycle.State.Resumed;
                        OnResume();
                        break;
                    default:
                        return;
                }
            }

            while (State > target)
            {
                switch (State)
                {
                    case AndroidX.Lifecycle.Lifecycle.State.Resumed:
                        State = AndroidX.Lifecycle.Lifecycle.State.Started;
                        OnPause();
                        break;
                    case AndroidX.Lifecycle.Lifecycle.State.Started:
                        State = AndroidX.Lifecycle.Lifecycle.State.Created;
                        OnStop();
                        break;
                    case AndroidX.Lifecycle.Lifecycle.State.Created:
                        State = AndroidX.Lifecycle.Lifecycle.State.Destroyed;
                        PerformDestroyView();
                        OnDestroy();
                        OnDetach();
                        break;
                    default:
                        return;
                }
            }
        }

        internal virtual void PerformCreateView()
        {
            var view = OnCreateView(new LayoutInflater(Activity), Container, null);
            View = view;
            if (view != null)
            {
                if (IsHidden) view.Visibility = ViewStates.Gone;
                Container?.AddView(view);
                OnViewCreated(view, null);
            }

            OnActivityCreated(null);
        }

        internal virtual void PerformDestroyView()
        {
            if (View != null)
            {
                OnDestroyView();
                (View.Parent)?.RemoveView(View);
                View = null;
            }
        }
    }

    /// <summary>
    /// The fragments of an activity and their pending transactions, run in order on the UI
    /// thread after the current message (or at once with ExecutePendingTransactions).
    /// </summary>
    public class FragmentManager : Java.Lang.Object
    {
        private readonly FragmentActivity _host;
        private readonly List<Fragment> _added = new List<Fragment>();
        private readonly List<FragmentTransaction> _pending = new List<FragmentTransaction>();
        private bool _executing;
        private bool _scheduled;

        internal FragmentManager(FragmentActivity host)
        {
            _host = host;
        }

        public IList<Fragment> Fragments => _added.ToList();

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public bool IsDestroyed => _host.IsDestroyed;

        internal void Enqueue(FragmentTransaction transaction)
        {
            _pending.Add(transaction);
            if (!_scheduled)
            {
                _scheduled = true;
                Android.OS.Looper.MainLooper.Enqueue(() =>
                {
                    _scheduled = false;
                    ExecutePendingTransactions();
                }, 0, this);
            }
        }

        public bool ExecutePendingTransactions()
        {
            // A nested call returns false in this stub; AndroidX throws IllegalStateException when
            // transactions are already executing.
            if (_executing) return false;
            var any = false;
            _executing = true;
            try
            {
                while (_pending.Count > 0)
                {
                    var transaction = _pending[0];
                    _pending.RemoveAt(0);
                    Run(transaction);
                    any = true;
                }
            }
            finally
            {
                _executing = false;
                if (_pending.Count > 0 && !_scheduled)
                {
                    // A transaction threw: the rest run in a later message.
                    _scheduled = true;
                    Android.OS.Looper.MainLooper.Enqueue(() =>
                    {
                        _scheduled = false;
                        ExecutePendingTransactions();
                    }, 0, this);
                }
            }

            return any;
        }

        internal void RunNow(FragmentTransaction transaction)
        {
            ExecutePendingTransactions();
            Run(transaction);
        }

        private void Run(FragmentTransaction transaction)
        {
            foreach (var (op, containerId, fragment, tag) in transaction.Ops)
            {
                switch (op)
                {
                    case FragmentTransaction.Op.Replace:
                        foreach (var old in _added.Where(f => f.ContainerId == containerId && f != fragment).ToList())
                        {
                            RemoveFragment(old);
                        }

                        AddFragment(fragment, containerId, tag);
                        break;
                    case FragmentTransaction.Op.Add:
                        AddFragment(fragment, containerId, tag);
                        break;
                    case FragmentTransaction.Op.Remove:
                        RemoveFragment(fragment);
                        break;
                    case FragmentTransaction.Op.Hide:
                        SetHidden(fragment, true);
                        break;
                    case FragmentTransaction.Op.Show:
                        SetHidden(fragment, false);
                        break;
                }
            }
        }

        private void AddFragment(Fragment fragment, int containerId, string? tag)
        {
            // A fragment already added is skipped silently here; AndroidX throws
            // IllegalStateException for a second add.
            if (_added.Contains(fragment)) return;
            if (containerId != 0)
            {
                fragment.Container = _host.FindViewById<ViewGroup>(containerId)
                    ?? throw new Java.Lang.IllegalArgumentException($"No view found for id 0x{containerId:x} for fragment {fragment.GetType().Name}");
            }

            fragment.ContainerId = containerId;
            fragment.Tag = tag;
            fragment.Activity = _host;
            fragment.FragmentManager = this;
            fragment.IsRemoving = false;
            fragment.State = AndroidX.Lifecycle.Lifecycle.State.Initialized;
            _added.Add(fragment);
            fragment.MoveTo(_host.HostState == AndroidX.Lifecycle.Lifecycle.State.Initialized ? AndroidX.Lifecycle.Lifecycle.State.Created : _host.HostState);
        }

        private void RemoveFragment(Fragment fragment)
        {
            if (!_added.Remove(fragment)) return;
            fragment.IsRemoving = true;
            fragment.MoveTo(AndroidX.Lifecycle.Lifecycle.State.Destroyed);
            fragment.Activity = null;
            fragment.Container = null;
        }

        private static void SetHidden(Fragment fragment, bool hidden)
        {
            if (fragment.IsHidden == hidden) return;
            fragment.IsHidden = hidden;
            if (fragment.View != null) fragment.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
            fragment.OnHiddenChanged(hidden);
        }

        internal void MoveAll(AndroidX.Lifecycle.Lifecycle.State state)
        {
            foreach (var fragment in _added.ToList())
            {
                fragment.MoveTo(state);
            }
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        internal enum Op
        {
            Add,
            Replace,
            Remove,
            Hide,
            Show,
        }

        private readonly FragmentManager _manager;
        private bool _committed;

        internal FragmentTransaction(FragmentManager manager)
        {
            _manager = manager;
        }

        internal List<(Op Op, int ContainerId, Fragment Fragment, string? Tag)> Ops { get; } = new List<(Op, int, Fragment, string?)>();

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => With(Op.Add, containerViewId, fragment, null);

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string? tag) => With(Op.Add, containerViewId, fragment, tag);

        public FragmentTransaction Add(Fragment fragment, string? tag) => With(Op.Add, 0, fragment, tag);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => With(Op.Replace, containerViewId, fragment, null);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string? tag) => With(Op.Replace, containerViewId, fragment, tag);

        public FragmentTransaction Remove(Fragment fragment) => With(Op.Remove, 0, fragment, null);

        public FragmentTransaction Hide(Fragment fragment) => With(Op.Hide, 0, fragment, null);

        public FragmentTransaction Show(Fragment fragment) => With(Op.Show, 0, fragment, null);

        /// <summary>
        /// Both overloads ignore their animations in this stub; AndroidX runs the given enter and
        /// exit animations on the fragment views.
        /// </summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;

        public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;

        private FragmentTransaction With(Op op, int containerId, Fragment fragment, string? tag)
        {
            // As on Android, an added fragment knows its manager at once, so it can be removed (a
            // dialog dismissed) before the transaction has run.
            if (op is Op.Add or Op.Replace) fragment.FragmentManager = _manager;
            Ops.Add((op, containerId, fragment, tag));
            return this;
        }

        public int Commit()
        {
            if (_committed) throw new Java.Lang.IllegalStateException("commit already called");
            _committed = true;
            _manager.Enqueue(this);
            // Always 0 here; AndroidX returns a negative number unless the transaction was added
            // to the back stack.
            return 0;
        }

        public int CommitAllowingStateLoss() => Commit();

        /// <summary>
        /// No second-commit check here, and pending transactions run first; AndroidX's commitNow
        /// throws on a second commit and leaves other pending transactions queued.
        /// </summary>
        public void CommitNow()
        {
            _committed = true;
            _manager.RunNow(this);
        }
    }

    /// <summary>
    /// A fragment shown as a dialog: Show adds it, its dialog shows when it starts, and
    /// dismissing the dialog removes it.
    /// </summary>
    public class DialogFragment : Fragment, IDialogInterface
    {
        private bool _cancelable = true;
        private bool _dismissed;

        public DialogFragment()
        {
        }

        protected DialogFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Dialog? Dialog { get; private set; }

        public bool Cancelable
        {
            get => _cancelable;
            set
            {
                _cancelable = value;
                Dialog?.SetCancelable(value);
            }
        }

        public bool ShowsDialog { get; set; } = true;

        public virtual void Show(FragmentManager manager, string? tag)
        {
            _dismissed = false;
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public virtual Dialog OnCreateDialog(Bundle? savedInstanceState) => new Dialog(RequireContext());

        public virtual void OnDismiss(IDialogInterface dialog)
        {
        }

        public virtual void OnCancel(IDialogInterface dialog)
        {
        }

        public virtual void Dismiss() => DismissInternal();

        public void DismissAllowingStateLoss() => DismissInternal();

        void IDialogInterface.Dismiss() => Dismiss();

        void IDialogInterface.Cancel() => Dialog?.Cancel();

        private void DismissInternal()
        {
            if (_dismissed) return;
            _dismissed = true;
            Dialog?.Dismiss();
            FragmentManager?.BeginTransaction().Remove(this).CommitAllowingStateLoss();
        }

        internal override void PerformCreateView()
        {
            if (!ShowsDialog)
            {
                base.PerformCreateView();
                return;
            }

            var dialog = OnCreateDialog(null);
            Dialog = dialog;
            dialog.SetCancelable(_cancelable);
            var view = OnCreateView(new LayoutInflater(Activity), null, null);
            if (view != null)
            {
                View = view;
                dialog.SetContentView(view);
                OnViewCreated(view, null);
            }

            dialog.CancelEvent += (s, e) => OnCancel(dialog);
            dialog.OnDismissed = () =>
            {
                OnDismiss(dialog);
                if (!_dismissed)
                {
                    _dismissed = true;
                    FragmentManager?.BeginTransaction().Remove(this).CommitAllowingStateLoss();
                }
            };
            OnActivityCreated(null);
        }

        public override void OnStart()
        {
            base.OnStart();
            Dialog?.Show();
        }

        /// <summary>
        /// The dialog stays shown in this stub; AndroidX's DialogFragment hides its dialog when it
        /// stops.
        /// </summary>
        public override void OnStop()
        {
            base.OnStop();
        }

        internal override void PerformDestroyView()
        {
            if (Dialog != null)
            {
                var dialog = Dialog;
                _dismissed = true;
                if (dialog.IsShowing) dialog.Dismiss();
            }

            View = null;
            OnDestroyView();
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : FragmentActivity
    {
    }

    /// <summary>
    /// An alert dialog: title, message, a custom view and up to three buttons (ids
    /// android:button1 positive, button2 negative, button3 neutral), each closing it after its
    /// handler.
    /// </summary>
    public class AlertDialog : Dialog
    {
        private string? _title;

        protected AlertDialog(Context context) : base(context)
        {
        }

        internal override string Title => _title ?? string.Empty;

        public void SetTitle(string? title) => _title = title;

        public class Builder : Java.Lang.Object
        {
            private readonly Context _context;
            private readonly List<(int Id, string? Text, EventHandler<DialogClickEventArgs>? Handler)> _buttons = new List<(int, string?, EventHandler<DialogClickEventArgs>?)>();
            private string? _title;
            private string? _message;
            private View? _view;
            private bool _cancelable = true;

            public Builder(Context? context)
            {
                _context = context ?? Android.App.Application.Context;
            }

            public Builder SetTitle(string? title)
            {
                _title = title;
                return this;
            }

            public Builder SetView(View? view)
            {
                _view = view;
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                _cancelable = cancelable;
                return this;
            }

            public Builder SetPositiveButton(string? text, EventHandler<DialogClickEventArgs>? handler) => Button(Android.Resource.Id.Button1, text, handler);

            public Builder SetNegativeButton(string? text, EventHandler<DialogClickEventArgs>? handler) => Button(Android.Resource.Id.Button2, text, handler);

            private Builder Button(int id, string? text, EventHandler<DialogClickEventArgs>? handler)
            {
                _buttons.RemoveAll(b => b.Id == id);
                _buttons.Add((id, text, handler));
                return this;
            }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(_context);
                dialog._title = _title;
                dialog.SetCancelable(_cancelable);
                var content = new LinearLayout(_context) { Orientation = Android.Widget.Orientation.Vertical };
                if (_title != null) content.AddView(new TextView(_context) { Id = Android.Resource.Id.Title, Text = _title });
                if (_message != null) content.AddView(new TextView(_context) { Id = Android.Resource.Id.Message, Text = _message });
                if (_view != null)
                {
                    (_view.Parent)?.RemoveView(_view);
                    content.AddView(_view);
                }

                foreach (var (id, text, handler) in _buttons.OrderBy(b => b.Id))
                {
                    var button = new Button(_context) { Id = id, Text = text };
                    var which = id == Android.Resource.Id.Button1 ? -1 : id == Android.Resource.Id.Button2 ? -2 : -3;
                    button.Click += (s, e) =>
                    {
                        handler?.Invoke(dialog, new DialogClickEventArgs(which));
                        dialog.Dismiss();
                    };
                    content.AddView(button);
                }

                dialog.SetContentView(content);
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }
}
