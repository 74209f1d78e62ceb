// Stand-in for the client of the remote sign-in and licence service (the licence server cannot be had here).
// It always refuses: no login, registration, card or refresh ever makes the state authorized.
using System;
using System.Threading.Tasks;

namespace Captura.ViewModels
{
    public sealed class AuthorizationService : IAuthorizationService
    {
        public AuthorizationSnapshot Current { get; private set; } = AuthorizationSnapshot.Initial;

        public event EventHandler<AuthorizationSnapshot> StateChanged;

        /// <summary>No session is stored on this machine, so the user starts signed out.</summary>
        public Task InitializeAsync() => Publish(AuthorizationRuntimeState.None);

        public Task LoginAsync(string Username, string Password) => Refuse();

        public Task RegisterAsync(string Username, string Password) => Refuse();

        public Task RedeemAsync(string CardCode) => Refuse();

        public Task RefreshAsync() => Refuse();

        public Task LogoutAsync() => Publish(AuthorizationRuntimeState.None);

        /// <summary>Text shown to the user for the snapshot's state.</summary>
        public static string BuildUserMessage(AuthorizationSnapshot Snapshot)
        {
            switch (Snapshot.RuntimeState)
            {
                case AuthorizationRuntimeState.None: return "请登录授权账号。";
                case AuthorizationRuntimeState.PendingActivation: return "账号已登录，请兑换卡密激活授权。";
                case AuthorizationRuntimeState.OnlineAuthorized: return "授权有效，可以正常使用全部功能。";
                case AuthorizationRuntimeState.OfflineAuthorized: return "当前为离线授权，请在离线授权到期前联网刷新。";
                case AuthorizationRuntimeState.Expired: return "授权已到期，请兑换卡密续期。";
                case AuthorizationRuntimeState.Suspended: return "授权已暂停，请联系客服。";
                case AuthorizationRuntimeState.Revoked: return "授权已撤销，请联系客服。";
                case AuthorizationRuntimeState.DeviceLimitReached: return "设备名额已满，请先在其他电脑上解除绑定。";
                case AuthorizationRuntimeState.UpdateRequired: return "当前版本需要更新后才能使用授权功能。";
                case AuthorizationRuntimeState.RetryableFailure: return "授权服务暂不可用，请稍后重试。";
                default: return "正在检查授权状态…";
            }
        }

        // The licence server cannot be reached from here: every remote call ends as a retryable failure.
        Task Refuse() => Publish(AuthorizationRuntimeState.RetryableFailure);

        Task Publish(AuthorizationRuntimeState State)
        {
            Current = new AuthorizationSnapshot(State);
            StateChanged?.Invoke(this, Current);
            return Task.CompletedTask;
        }
    }
}
