/*
 * Holds one notice as five values set once by the constructor and read through get-only
 * properties.
 */
using System;

namespace Captura.ViewModels
{
    public sealed class ClientNoticeItem
    {
        public ClientNoticeItem(string Id, string Title, string Message, Uri ActionUri, bool Dismissible)
        {
            this.Id = Id;
            this.Title = Title;
            this.Message = Message;
            this.ActionUri = ActionUri;
            this.Dismissible = Dismissible;
        }

        public string Id { get; }

        public string Title { get; }

        public string Message { get; }

        /// <summary>Link opened by "查看详情", or null when the notice has none.</summary>
        public Uri ActionUri { get; }

        /// <summary>
        /// Only a flag; hiding a notice goes through IClientNoticeService.Dismiss.
        /// </summary>
        public bool Dismissible { get; }
    }
}
