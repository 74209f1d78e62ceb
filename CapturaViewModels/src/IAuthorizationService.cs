using System;
using System.Threading.Tasks;

namespace Captura.ViewModels
{
    /// <summary>Signs in, registers, redeems cards and keeps the authorization state.</summary>
    public interface IAuthorizationService
    {
        AuthorizationSnapshot Current { get; }

        /// <summary>Raised with the new snapshot, possibly on another thread.</summary>
        event EventHandler<AuthorizationSnapshot> StateChanged;

        Task InitializeAsync();

        Task LoginAsync(string Username, string Password);

        Task RegisterAsync(string Username, string Password);

        Task RedeemAsync(string CardCode);

        Task RefreshAsync();

        Task LogoutAsync();
    }
}
