// Stand-in for the remote client notice feed (it cannot be had here): reads the notices from a local text file.
// One notice a line: Id|Title|Message|ActionUri|Dismissible (ActionUri may be empty; Dismissible is true or false).
// Empty lines are skipped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Captura.ViewModels
{
    public sealed class ClientNoticeService : IClientNoticeService
    {
        readonly string _path;

        public ClientNoticeService(string Path)
        {
            _path = Path;
        }

        public IReadOnlyList<ClientNoticeItem> Current { get; private set; } = Array.Empty<ClientNoticeItem>();

        public event EventHandler NoticesChanged;

        public Task StartAsync()
        {
            Current = File.ReadAllLines(_path)
                .Where(L => L.Trim().Length > 0)
                .Select(Parse)
                .ToArray();
            NoticesChanged?.Invoke(this, EventArgs.Empty);
            return Task.CompletedTask;
        }

        public void Dismiss(string Id)
        {
            if (!Current.Any(M => M.Id == Id && M.Dismissible)) return;

            Current = Current.Where(M => M.Id != Id).ToArray();
            NoticesChanged?.Invoke(this, EventArgs.Empty);
        }

        static ClientNoticeItem Parse(string Line)
        {
            string[] fields = Line.Split('|');
            Uri actionUri = fields[3].Trim().Length == 0 ? null : new Uri(fields[3].Trim());
            return new ClientNoticeItem(fields[0].Trim(), fields[1].Trim(), fields[2].Trim(), actionUri,
                bool.Parse(fields[4].Trim()));
        }
    }
}
