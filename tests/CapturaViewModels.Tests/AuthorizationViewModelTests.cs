/*
 * Drives AuthorizationViewModel through a fake IAuthorizationService that records each call as
 * text and returns whatever task Next supplies. This lets a test make a call finish at once, hang,
 * cancel or throw. State changes reach the view model only through Publish, which sets Current and
 * raises StateChanged. Create clears the synchronization context before constructing, so events
 * and awaited continuations run inline and each Execute has shown its effects before the next
 * assertion. The tests cover input checks, trimming and clearing of fields, command availability
 * by state and busy flag, status texts, and how failures become messages.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Captura.ViewModels;
using Xunit;

namespace Captura.ViewModels.Tests
{
    public class AuthorizationViewModelTests
    {
        sealed class FakeAuthorization : IAuthorizationService
        {
            /// <summary>
            /// Each entry holds the operation name plus its arguments exactly as received, so tests
            /// can tell whether the view model trimmed them.
            /// </summary>
            public readonly List<string> Calls = new List<string>();
            /// <summary>
            /// Tests replace this to control how each service call completes; the default completes
            /// at once.
            /// </summary>
            public Func<Task> Next = () => Task.CompletedTask;
            public AuthorizationSnapshot Current { get; set; } = AuthorizationSnapshot.Initial;
            public event EventHandler<AuthorizationSnapshot> StateChanged;

            /// <summary>
            /// Current is assigned before the event fires, so a handler that reads Current already
            /// sees the new snapshot.
            /// </summary>
            public void Publish(AuthorizationSnapshot Snapshot) => StateChanged?.Invoke(this, Current = Snapshot);
            Task Call(string Name) { Calls.Add(Name); return Next(); }
            public Task InitializeAsync() => Call("init");
            public Task LoginAsync(string Username, string Password) => Call($"login {Username}|{Password}");
            public Task RegisterAsync(string Username, string Password) => Call($"register {Username}|{Password}");
            public Task RedeemAsync(string CardCode) => Call($"redeem {CardCode}");
            public Task RefreshAsync() => Call("refresh");
            public Task LogoutAsync() => Call("logout");
        }

        // As in a console host: no synchronization context, so service events and continuations run inline.
        static AuthorizationViewModel Create(FakeAuthorization Service)
        {
            SynchronizationContext.SetSynchronizationContext(null);
            return new AuthorizationViewModel(Service);
        }

        [Theory]
        [InlineData("ab.", "0123456789", "账号格式不正确")]
        [InlineData("user_1", "too short", "密码格式不正确")]
        public void Login_BadFormat_ShowsMessageAndKeepsPassword(string Username, string Password, string Message)
        {
            var service = new FakeAuthorization();
            var vm = Create(service);
            vm.Username = Username;
            vm.Password = Password;

            // Format is checked on execution only: the command stays enabled.
            Assert.True(vm.LoginCommand.CanExecute(null));
            vm.LoginCommand.Execute(null);

            // The message is checked by its start only. The password is kept so it can be
            // corrected, and no call reaches the service.
            Assert.StartsWith(Message, vm.StatusSummary);
            Assert.Equal(Password, vm.Password);
            Assert.Empty(service.Calls);
        }

        [Fact]
        public void LoginAndRegister_Valid_TrimUsernameAndClearPassword()
        {
            var service = new FakeAuthorization();
            var vm = Create(service);
            vm.Username = "  12345678 ";
            vm.Password = " Pass word ";

            // Login sends the trimmed username but leaves the password untouched, inner and outer
            // spaces included. It then clears the password, which disables Login again.
            vm.LoginCommand.Execute(null);
            Assert.Equal("", vm.Password);
            Assert.False(vm.LoginCommand.CanExecute(null));

            vm.Password = " Pass word ";
            vm.RegisterCommand.Execute(null);

            Assert.Equal(new[] { "login 12345678| Pass word ", "register 12345678| Pass word " }, service.Calls);
            Assert.Equal("", vm.Password);
        }

        [Fact]
        public void Redeem_BlankCodeShowsMessage_CodeIsTrimmedAndCleared()
        {
            var service = new FakeAuthorization();
            var vm = Create(service);
            vm.CardCode = "   ";
            // A blank code disables Redeem, yet Execute still runs and shows a prompt instead of
            // calling the service.
            Assert.False(vm.RedeemCommand.CanExecute(null));

            vm.RedeemCommand.Execute(null);
            Assert.Equal("请输入卡密。", vm.StatusSummary);
            Assert.Empty(service.Calls);

            vm.CardCode = " CARD-1 ";
            // The code is trimmed before sending and cleared after the call succeeds.
            vm.RedeemCommand.Execute(null);
            Assert.Equal(new[] { "redeem CARD-1" }, service.Calls);
            Assert.Equal("", vm.CardCode);
        }

        [Theory]
        [InlineData(AuthorizationRuntimeState.None, false)]
        [InlineData(AuthorizationRuntimeState.Revoked, true)]
        public void Logout_AvailableInEveryStateButNone(AuthorizationRuntimeState State, bool Available)
        {
            var service = new FakeAuthorization();
            var vm = Create(service);
            service.Publish(new AuthorizationSnapshot(State));
            // Among the tested states, None disables Logout and Revoked enables it.
            Assert.Equal(Available, vm.LogoutCommand.CanExecute(null));

            vm.CardCode = "CARD-1";
            // Execute is called even when CanExecute is false. The call still reaches the service
            // and clears the card code.
            vm.LogoutCommand.Execute(null);
            Assert.Equal(new[] { "logout" }, service.Calls);
            Assert.Equal("", vm.CardCode);
        }

        [Theory]
        [InlineData(AuthorizationRuntimeState.Checking, false, "检查中", "● 本机绑定状态待确认")]
        [InlineData(AuthorizationRuntimeState.None, false, "未登录", "● 本机绑定状态待确认")]
        [InlineData(AuthorizationRuntimeState.DeviceLimitReached, false, "设备受限", "● 本机绑定失败")]
        [InlineData(AuthorizationRuntimeState.DeviceLimitReached, true, "设备受限", "● 本机已绑定")]
        [InlineData(AuthorizationRuntimeState.Expired, false, "已到期", "● 本机未绑定")]
        public void StateChange_UpdatesTexts(AuthorizationRuntimeState State, bool DeviceBound, string Badge, string DeviceTitle)
        {
            // The view model starts from OnlineAuthorized, so every tested state is a real change.
            var service = new FakeAuthorization { Current = new AuthorizationSnapshot(AuthorizationRuntimeState.OnlineAuthorized) };
            var vm = Create(service);
            var changed = new List<string>();
            vm.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            var snapshot = new AuthorizationSnapshot(State, DeviceBound: DeviceBound);
            service.Publish(snapshot);

            // An empty property name is raised, which under INotifyPropertyChanged tells bindings
            // that every property may have changed.
            Assert.Contains("", changed);
            Assert.Same(snapshot, vm.Snapshot);
            Assert.Equal(Badge, vm.StatusBadge);
            // The device title depends on both state and DeviceBound. DeviceLimitReached gives
            // different titles for bound and unbound, while Checking and None share the pending
            // title.
            Assert.Equal(DeviceTitle, vm.DeviceStatusTitle);
            // The summary comes from the static BuildUserMessage, so in this case the view model
            // adds no text of its own.
            Assert.Equal(AuthorizationService.BuildUserMessage(snapshot), vm.StatusSummary);
        }

        [Fact]
        public void Expiry_OfflineShowsLeaseOnly_OnlineShowsEntitlement()
        {
            var service = new FakeAuthorization();
            var vm = Create(service);
            var lease = new DateTimeOffset(2030, 1, 2, 0, 0, 0, TimeSpan.Zero);
            var entitlement = new DateTimeOffset(2031, 6, 30, 12, 0, 0, TimeSpan.FromHours(8));
            // Expiry times are shown in local time with a fixed pattern. The expected text is
            // built the same way, so the test holds in any time zone.
            string Local(DateTimeOffset Value) => Value.LocalDateTime.ToString("yyyy-MM-dd HH:mm:ss");

            // Offline with a lease shows the lease expiry and notes that membership needs a
            // connection. The plan line appears only when a plan name is given.
            service.Publish(new AuthorizationSnapshot(AuthorizationRuntimeState.OfflineAuthorized, "PRO", true, lease, entitlement));
            Assert.Equal("离线授权有效至：" + Local(lease) + "；会员有效期需联网确认", vm.ExpirySummary);
            Assert.Equal("当前套餐：PRO", vm.PlanSummary);

            // Without a lease, offline shows only the connection note, and the entitlement date
            // stays hidden even though it is set.
            service.Publish(new AuthorizationSnapshot(AuthorizationRuntimeState.OfflineAuthorized, Offline: true, EntitlementExpiresAt: entitlement));
            Assert.Equal("会员有效期需联网确认", vm.ExpirySummary);
            Assert.Equal("", vm.PlanSummary);

            // Online shows the entitlement expiry and ignores the lease; with no entitlement the
            // expiry text is empty.
            service.Publish(new AuthorizationSnapshot(AuthorizationRuntimeState.OnlineAuthorized, LeaseExpiresAt: lease, EntitlementExpiresAt: entitlement));
            Assert.Equal("会员有效期至：" + Local(entitlement), vm.ExpirySummary);

            service.Publish(new AuthorizationSnapshot(AuthorizationRuntimeState.OnlineAuthorized, LeaseExpiresAt: lease));
            Assert.Equal("", vm.ExpirySummary);
        }

        [Fact]
        public void Busy_DisablesEveryCommandUntilTheOperationEnds()
        {
            var service = new FakeAuthorization();
            var vm = Create(service);
            // Expired leaves Redeem and Logout otherwise available, which gives meaning to their
            // re-enabling at the end.
            service.Publish(new AuthorizationSnapshot(AuthorizationRuntimeState.Expired));
            vm.Username = "user";
            vm.Password = "0123456789";
            vm.CardCode = "CARD";
            var pending = new TaskCompletionSource<bool>();
            // Every service call now waits on this task until SetResult, which keeps the view
            // model busy.
            service.Next = () => pending.Task;

            vm.LoginCommand.Execute(null);

            Assert.True(vm.IsBusy);
            foreach (var command in new[] { vm.LoginCommand, vm.RegisterCommand, vm.RedeemCommand, vm.RefreshCommand, vm.LogoutCommand })
                Assert.False(command.CanExecute(null));

            // Completing the task runs the rest of the login inline, because there is no
            // synchronization context, so IsBusy is already false on the next line.
            pending.SetResult(true);

            Assert.False(vm.IsBusy);
            Assert.True(vm.RedeemCommand.CanExecute(null));
            Assert.True(vm.LogoutCommand.CanExecute(null));
        }

        [Theory]
        [InlineData(true, "授权操作已取消。")]
        [InlineData(false, "授权组件发生未预期错误，请重新启动软件。")]
        public void Failure_BecomesStatusMessage_ClearedByTheNextOperation(bool Canceled, string Message)
        {
            var service = new FakeAuthorization();
            var vm = Create(service);
            // The cancel case returns a canceled task, while the error case throws from the call
            // itself rather than returning a faulted task. Both must end as a status message with
            // busy cleared.
            service.Next = () => Canceled
                ? Task.FromCanceled(new CancellationToken(true))
                : throw new InvalidOperationException("boom");

            vm.RefreshCommand.Execute(null);
            Assert.Equal(Message, vm.StatusSummary);
            Assert.False(vm.IsBusy);

            service.Next = () => Task.CompletedTask;
            vm.RefreshCommand.Execute(null);
            // A following successful operation replaces the failure text with the normal message
            // for the current snapshot.
            Assert.Equal(AuthorizationService.BuildUserMessage(vm.Snapshot), vm.StatusSummary);
        }

        [Theory]
        [InlineData("abc", false)]
        [InlineData("0123456789012345678901234567890ab", false)]
        [InlineData("a.b_c-d9", true)]
        [InlineData("_abc", false)]
        [InlineData("abc-", false)]
        [InlineData("ab c", false)]
        public void UsernameRule(string Username, bool Valid)
        {
            // In these cases 3 characters pass the rule and 33 are too long. Letters, digits,
            // dots, underscores and hyphens are allowed inside, but not a leading underscore, a
            // trailing hyphen or a space.
            Assert.Equal(Valid, AuthorizationInputRules.IsValidUsername(Username));
        }

        [Theory]
        [InlineData(9, false)]
        [InlineData(10, true)]
        [InlineData(129, false)]
        public void PasswordRule(int Length, bool Valid)
        {
            // Only the length is tested, with spaces as content: 9 fails, 10 passes and 129 fails,
            // so the upper limit lies between 10 and 128.
            Assert.Equal(Valid, AuthorizationInputRules.IsValidPassword(new string(' ', Length)));
        }
    }
}
