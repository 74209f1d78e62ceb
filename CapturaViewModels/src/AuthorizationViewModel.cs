/*
 * Exposes login, registration, card-code redemption, refresh and logout to a bound view, running
 * each through the authorization service while tracking a busy flag and a local message. Every
 * command passes through RunOperationAsync, which sets IsBusy, clears the local message, turns
 * exceptions into user-facing text and clears IsBusy at the end. The service pushes new snapshots
 * through StateChanged. They are marshalled to the synchronization context captured at
 * construction and replace Snapshot, which re-raises every property and re-evaluates every
 * command. Dispose detaches from the service event.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Captura.ViewModels
{
    /// <summary>Bridges UI events to the authorization application service.</summary>
    public sealed class AuthorizationViewModel : NotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Display strings for the UI. The ranges stated here match the messages in
        /// ValidateCredentials, while the actual checks are done by AuthorizationInputRules.
        /// </summary>
        public const string UsernamePlaceholder = "4–32位：字母、数字或 . _ -（支持纯数字）";
        public const string PasswordPlaceholder = "10–128位，区分大小写";
        public const string AccountHelpText =
            "统一授权账号可登录所有软件；已注册的账号请直接登录，无需重复注册。";

        private readonly IAuthorizationService _authorizationService;
        /// <summary>
        /// Captured at construction. When it is null, state changes are applied on whichever thread
        /// raises them.
        /// </summary>
        private readonly SynchronizationContext _synchronizationContext;

        private string _username;
        private string _password;
        private string _cardCode;
        /// <summary>
        /// Text set by this view model itself, on validation or operation failure. While non-blank
        /// it overrides the service-derived text in StatusSummary.
        /// </summary>
        private string _localMessage;
        private bool _isBusy;
        private AuthorizationSnapshot _snapshot;

        public AuthorizationViewModel(IAuthorizationService AuthorizationService)
        {
            _authorizationService = AuthorizationService ?? throw new ArgumentNullException(nameof(AuthorizationService));
            _synchronizationContext = SynchronizationContext.Current;
            _snapshot = AuthorizationService.Current;
            // Only Dispose removes this subscription, so the service's event keeps this instance
            // reachable until then.
            _authorizationService.StateChanged += OnStateChanged;

            // The can-execute predicates read IsBusy, the input fields and Snapshot. Every setter
            // that changes one of them calls RaiseCommands so the UI re-queries the predicates.
            LoginCommand = new AsyncDelegateCommand(LoginAsync, CanSubmitCredentials);
            RegisterCommand = new AsyncDelegateCommand(RegisterAsync, CanSubmitCredentials);
            RedeemCommand = new AsyncDelegateCommand(RedeemAsync, () => !IsBusy && !string.IsNullOrWhiteSpace(CardCode));
            RefreshCommand = new AsyncDelegateCommand(RefreshAsync, () => !IsBusy);
            // Logout is offered for any reported state other than None, including failure states
            // such as Expired or RetryableFailure.
            LogoutCommand = new AsyncDelegateCommand(LogoutAsync, () => !IsBusy && Snapshot.RuntimeState != AuthorizationRuntimeState.None);
        }

        public ICommand LoginCommand { get; }
        public ICommand RegisterCommand { get; }
        public ICommand RedeemCommand { get; }
        public ICommand RefreshCommand { get; }
        public ICommand LogoutCommand { get; }

        public string Username
        {
            get => _username;
            set
            {
                if (Set(ref _username, value)) RaiseCommands();
            }
        }

        public string Password
        {
            get => _password;
            set
            {
                if (Set(ref _password, value)) RaiseCommands();
            }
        }

        public string CardCode
        {
            get => _cardCode;
            set
            {
                if (Set(ref _cardCode, value)) RaiseCommands();
            }
        }

        public bool IsBusy
        {
            get => _isBusy;
            private set
            {
                if (Set(ref _isBusy, value)) RaiseCommands();
            }
        }

        public AuthorizationSnapshot Snapshot
        {
            get => _snapshot;
            private set
            {
                // A null snapshot becomes Initial so the computed properties can dereference
                // Snapshot. All of them derive from it, hence RaiseAllChanged.
                _snapshot = value ?? AuthorizationSnapshot.Initial;
                RaiseAllChanged();
                RaiseCommands();
            }
        }

        public string StatusBadge
        {
            get
            {
                // States not listed here, such as Checking, fall through to the default text.
                switch (Snapshot.RuntimeState)
                {
                    case AuthorizationRuntimeState.None: return "未登录";
                    case AuthorizationRuntimeState.PendingActivation: return "待激活";
                    case AuthorizationRuntimeState.OnlineAuthorized: return "在线授权";
                    case AuthorizationRuntimeState.OfflineAuthorized: return "离线授权";
                    case AuthorizationRuntimeState.Expired: return "已到期";
                    case AuthorizationRuntimeState.Suspended: return "已暂停";
                    case AuthorizationRuntimeState.Revoked: return "已撤销";
                    case AuthorizationRuntimeState.DeviceLimitReached: return "设备受限";
                    case AuthorizationRuntimeState.UpdateRequired: return "需要更新";
                    case AuthorizationRuntimeState.RetryableFailure: return "暂不可用";
                    default: return "检查中";
                }
            }
        }

        /// <summary>
        /// SetLocalMessage(null) at the start of each operation hands this text back to the
        /// service-built message unless that run sets a new one.
        /// </summary>
        public string StatusSummary => !string.IsNullOrWhiteSpace(_localMessage)
            ? _localMessage
            : AuthorizationService.BuildUserMessage(Snapshot);

        public string PlanSummary => !string.IsNullOrWhiteSpace(Snapshot.PlanCode)
            ? "当前套餐：" + Snapshot.PlanCode
            : "";

        public string ExpirySummary
        {
            get
            {
                // In offline mode only the lease end is shown. EntitlementExpiresAt is ignored
                // even when present.
                if (Snapshot.Offline)
                {
                    return Snapshot.LeaseExpiresAt.HasValue
                        ? "离线授权有效至：" + FormatLocal(Snapshot.LeaseExpiresAt.Value) + "；会员有效期需联网确认"
                        : "会员有效期需联网确认";
                }

                return Snapshot.EntitlementExpiresAt.HasValue
                    ? "会员有效期至：" + FormatLocal(Snapshot.EntitlementExpiresAt.Value)
                    : "";
            }
        }

        public string DeviceStatusTitle
        {
            get
            {
                // The checks run in order, so a bound device wins over any runtime state. The
                // limit message only appears when DeviceBound is false.
                if (Snapshot.DeviceBound) return "● 本机已绑定";
                if (Snapshot.RuntimeState == AuthorizationRuntimeState.DeviceLimitReached) return "● 本机绑定失败";
                if (Snapshot.RuntimeState == AuthorizationRuntimeState.None ||
                    Snapshot.RuntimeState == AuthorizationRuntimeState.Checking) return "● 本机绑定状态待确认";
                return "● 本机未绑定";
            }
        }

        public string DeviceStatusDescription
        {
            get
            {
                if (Snapshot.DeviceBound) return "当前电脑已占用授权设备名额，可以正常使用授权功能。";
                if (Snapshot.RuntimeState == AuthorizationRuntimeState.DeviceLimitReached) return "没有可用设备名额，当前电脑无法使用录制功能。";
                if (Snapshot.RuntimeState == AuthorizationRuntimeState.None ||
                    Snapshot.RuntimeState == AuthorizationRuntimeState.Checking) return "登录并刷新授权后确认当前电脑的设备状态。";
                return "当前电脑尚未占用授权设备名额，完成授权后将自动绑定。";
            }
        }

        public async Task InitializeAsync()
        {
            await RunOperationAsync(() => _authorizationService.InitializeAsync());
        }

        private async Task LoginAsync()
        {
            // On a failed check a local message is set and the method returns before the try
            // block. IsBusy never toggles, and the typed password is kept.
            if (!ValidateCredentials()) return;

            try
            {
                // Only the username is trimmed. The password is sent exactly as typed.
                await RunOperationAsync(() => _authorizationService.LoginAsync(Username.Trim(), Password));
            }
            finally
            {
                // Cleared after every attempt, success or failure. This also disables both
                // credential commands until a password is typed again.
                Password = "";
            }
        }

        private async Task RegisterAsync()
        {
            if (!ValidateCredentials()) return;

            try
            {
                await RunOperationAsync(() => _authorizationService.RegisterAsync(Username.Trim(), Password));
            }
            finally
            {
                Password = "";
            }
        }

        private async Task RedeemAsync()
        {
            // CardCode may be null before any input. Trimming rejects a whitespace-only code here
            // with a local message, without calling the service.
            string code = CardCode?.Trim();
            if (string.IsNullOrWhiteSpace(code))
            {
                SetLocalMessage("请输入卡密。");
                return;
            }

            try
            {
                await RunOperationAsync(() => _authorizationService.RedeemAsync(code));
            }
            finally
            {
                // Cleared whatever the outcome, which disables RedeemCommand until a new code is
                // entered.
                CardCode = "";
            }
        }

        private Task RefreshAsync() => RunOperationAsync(() => _authorizationService.RefreshAsync());

        private async Task LogoutAsync()
        {
            // RunOperationAsync catches every exception from the operation, so the fields below
            // are cleared even when logout fails.
            await RunOperationAsync(() => _authorizationService.LogoutAsync());
            Password = "";
            CardCode = "";
        }

        /// <summary>
        /// A thrown exception ends with IsBusy false and a generic message in StatusSummary;
        /// cancellation gets its own text. Snapshot is not changed here. It only changes through
        /// StateChanged.
        /// </summary>
        private async Task RunOperationAsync(Func<Task> Operation)
        {
            IsBusy = true;
            SetLocalMessage(null);

            try
            {
                await Operation();
            }
            catch (OperationCanceledException)
            {
                SetLocalMessage("授权操作已取消。");
            }
            catch
            {
                SetLocalMessage("授权组件发生未预期错误，请重新启动软件。");
            }
            finally
            {
                // Reset in finally so the commands become available again after any outcome.
                IsBusy = false;
            }
        }

        private bool CanSubmitCredentials()
        {
            // This only gates the buttons on non-empty input. The format rules are applied when
            // the command executes, in ValidateCredentials.
            return !IsBusy && !string.IsNullOrWhiteSpace(Username) && !string.IsNullOrEmpty(Password);
        }

        private bool ValidateCredentials()
        {
            // A null username is checked as an empty string rather than passed as null.
            if (!AuthorizationInputRules.IsValidUsername(Username?.Trim() ?? ""))
            {
                SetLocalMessage("账号格式不正确：请输入 4–32 位，首尾为字母或数字，中间可使用 . _ -。");
                return false;
            }

            if (!AuthorizationInputRules.IsValidPassword(Password))
            {
                SetLocalMessage("密码格式不正确：请输入 10–128 位密码。");
                return false;
            }

            return true;
        }

        private void OnStateChanged(object Sender, AuthorizationSnapshot Snapshot)
        {
            // If already on the captured context, or none was captured, the snapshot is applied
            // synchronously. Otherwise Post queues it on that context.
            if (_synchronizationContext == null || SynchronizationContext.Current == _synchronizationContext)
            {
                // The this qualifier is required because the parameter shadows the property name.
                this.Snapshot = Snapshot;
                return;
            }

            _synchronizationContext.Post(_ => this.Snapshot = Snapshot, null);
        }

        private void SetLocalMessage(string Message)
        {
            // Null stays null, so StatusSummary falls back to the service message.
            _localMessage = Message?.Trim();
            RaisePropertyChanged(nameof(StatusSummary));
        }

        private void RaiseCommands()
        {
            (LoginCommand as AsyncDelegateCommand)?.RaiseCanExecuteChanged();
            (RegisterCommand as AsyncDelegateCommand)?.RaiseCanExecuteChanged();
            (RedeemCommand as AsyncDelegateCommand)?.RaiseCanExecuteChanged();
            (RefreshCommand as AsyncDelegateCommand)?.RaiseCanExecuteChanged();
            (LogoutCommand as AsyncDelegateCommand)?.RaiseCanExecuteChanged();
        }

        private static string FormatLocal(DateTimeOffset Value)
        {
            // The value is converted to the machine's zone first. An instant at 02:00 UTC renders
            // its time part as 10:00:00 on a machine at UTC+8.
            return Value.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
        }

        public void Dispose()
        {
            // Only the event subscription is released. The service and the commands are left as
            // they are.
            _authorizationService.StateChanged -= OnStateChanged;
        }
    }
}
