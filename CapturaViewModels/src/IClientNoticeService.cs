using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Captura.ViewModels
{
    /// <summary>Supplies the notices shown to the client.</summary>
    public interface IClientNoticeService
    {
        IReadOnlyList<ClientNoticeItem> Current { get; }

        /// <summary>Raised when Current changes, possibly on another thread.</summary>
        event EventHandler NoticesChanged;

        Task StartAsync();

        void Dismiss(string Id);
    }
}
