namespace Captura.ViewModels
{
    /// <summary>Where the account's authorization stands on this machine.</summary>
    public enum AuthorizationRuntimeState
    {
        /// <summary>Not known yet: the service has not finished its first check.</summary>
        Checking,
        None,
        PendingActivation,
        OnlineAuthorized,
        OfflineAuthorized,
        Expired,
        Suspended,
        Revoked,
        DeviceLimitReached,
        UpdateRequired,
        RetryableFailure
    }
}
