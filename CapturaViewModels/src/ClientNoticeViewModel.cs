/*
 * Shows one notice at a time from the notice service, cycling through them every twelve seconds
 * and offering open and dismiss actions for the shown item. When the service raises
 * NoticesChanged, the list is re-read and the same notice stays in view if it still exists. Timer
 * ticks arrive on a thread-pool thread, so both ticks and service events go through Dispatch onto
 * the captured context before touching the list or the index.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Input;

namespace Captura.ViewModels
{
    /// <summary>Presents a compact, rotating client-owned notice entry.</summary>
    public sealed class ClientNoticeViewModel : NotifyPropertyChanged, IDisposable
    {
        private readonly IClientNoticeService _noticeService;
        private readonly SynchronizationContext _synchronizationContext;
        private readonly Timer _rotationTimer;
        private ClientNoticeItem[] _items = Array.Empty<ClientNoticeItem>();
        private int _index;

        public ClientNoticeViewModel(IClientNoticeService NoticeService)
        {
            _noticeService = NoticeService ?? throw new ArgumentNullException(nameof(NoticeService));
            _synchronizationContext = SynchronizationContext.Current;
            _noticeService.NoticesChanged += OnNoticesChanged;
            // Both commands start disabled. RaiseCommands later passes HasAction and CanDismiss as
            // their enabled state.
            OpenActionCommand = new DelegateCommand(OpenAction, false);
            DismissCommand = new DelegateCommand(Dismiss, false);
            // First tick after twelve seconds, then every twelve seconds until Dispose.
            _rotationTimer = new Timer(_ => Rotate(), null, TimeSpan.FromSeconds(12), TimeSpan.FromSeconds(12));
            RefreshFromService();
        }

        public ICommand OpenActionCommand { get; }
        public ICommand DismissCommand { get; }
        public ClientNoticeItem Current => _items.Length == 0 ? null : _items[Math.Min(_index, _items.Length - 1)];
        public bool IsVisible => Current != null;
        public bool HasAction => Current?.ActionUri != null;
        public bool CanDismiss => Current?.Dismissible == true;
        public string ActionText => HasAction ? "查看详情" : "";
        public string MarqueeText => Current == null
            ? ""
            : string.IsNullOrWhiteSpace(Current.Message) ? Current.Title : Current.Title + "\u3000" + Current.Message;

        public System.Threading.Tasks.Task InitializeAsync() => _noticeService.StartAsync();

        private void OpenAction()
        {
            Uri actionUri = Current?.ActionUri;
            // Only https links are launched. Other schemes, or a missing link, are ignored without
            // a message.
            if (actionUri == null || actionUri.Scheme != Uri.UriSchemeHttps) return;
            ServiceProvider.LaunchFile(new System.Diagnostics.ProcessStartInfo(actionUri.AbsoluteUri));
        }

        private void Dismiss()
        {
            ClientNoticeItem item = Current;
            if (item?.Dismissible != true) return;
            // Nothing is removed locally. The list changes only when NoticesChanged leads to
            // RefreshFromService.
            _noticeService.Dismiss(item.Id);
        }

        private void OnNoticesChanged(object Sender, EventArgs E) => Dispatch(RefreshFromService);

        private void RefreshFromService()
        {
            string currentId = Current?.Id;
            _items = _noticeService.Current.ToArray();
            // Keeps the shown notice by Id. If B is shown from [A, B, C] and the new list is [C,
            // B], the index becomes 1. If B is gone, FindIndex gives -1 and Math.Max resets to the
            // first item.
            _index = currentId == null ? 0 : Math.Max(0, Array.FindIndex(_items, M => M.Id == currentId));
            RaiseAllChanged();
            RaiseCommands();
        }

        private void Rotate() => Dispatch(() =>
        {
            if (_items.Length < 2) return;
            // With three items, index 2 wraps to 0. With fewer than two items there is nothing to
            // rotate.
            _index = (_index + 1) % _items.Length;
            RaiseAllChanged();
            RaiseCommands();
        });

        private void Dispatch(Action Action)
        {
            // Runs inline on the captured context, or when none was captured. Otherwise the action
            // is posted to that context.
            if (_synchronizationContext == null || SynchronizationContext.Current == _synchronizationContext) Action();
            else _synchronizationContext.Post(_ => Action(), null);
        }

        private void RaiseCommands()
        {
            (OpenActionCommand as DelegateCommand)?.RaiseCanExecuteChanged(HasAction);
            (DismissCommand as DelegateCommand)?.RaiseCanExecuteChanged(CanDismiss);
        }

        public void Dispose()
        {
            _noticeService.NoticesChanged -= OnNoticesChanged;
            // Disposing the timer stops new ticks. A rotation that was already posted may still
            // run.
            _rotationTimer.Dispose();
        }
    }
}
