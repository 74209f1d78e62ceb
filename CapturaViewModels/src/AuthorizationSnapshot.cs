using System;

namespace Captura.ViewModels
{
    /// <summary>Immutable view of the authorization state at one moment.</summary>
    public sealed class AuthorizationSnapshot
    {
        /// <summary>The state before the service has checked anything.</summary>
        public static readonly AuthorizationSnapshot Initial = new AuthorizationSnapshot(AuthorizationRuntimeState.Checking);

        public AuthorizationSnapshot(AuthorizationRuntimeState RuntimeState,
            string PlanCode = null,
            bool Offline = false,
            DateTimeOffset? LeaseExpiresAt = null,
            DateTimeOffset? EntitlementExpiresAt = null,
            bool DeviceBound = false)
        {
            this.RuntimeState = RuntimeState;
            this.PlanCode = PlanCode;
            this.Offline = Offline;
            this.LeaseExpiresAt = LeaseExpiresAt;
            this.EntitlementExpiresAt = EntitlementExpiresAt;
            this.DeviceBound = DeviceBound;
        }

        public AuthorizationRuntimeState RuntimeState { get; }

        public string PlanCode { get; }

        /// <summary>True when the state comes from the local lease, without an online check.</summary>
        public bool Offline { get; }

        /// <summary>End of the offline lease.</summary>
        public DateTimeOffset? LeaseExpiresAt { get; }

        /// <summary>End of the membership, known only from an online check.</summary>
        public DateTimeOffset? EntitlementExpiresAt { get; }

        /// <summary>True when this machine holds one of the account's device places.</summary>
        public bool DeviceBound { get; }
    }
}
