/*
 * Tests ClientNoticeViewModel against a fake IClientNoticeService. The fake's Publish replaces
 * Current and raises NoticesChanged, and its StartAsync publishes the preset Feed. Tick reaches
 * the private rotation timer by reflection, fires it at once, and waits until DismissCommand
 * signals a change, which marks the end of a rotation. The tests cover rotation that wraps around,
 * keeping the shown notice across refreshes, opening only https links, and dismissal limited to
 * dismissible notices.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Captura.ViewModels;
using Xunit;

namespace Captura.ViewModels.Tests
{
    public class ClientNoticeViewModelTests
    {
        sealed class FakeNotices : IClientNoticeService
        {
            public readonly List<string> Dismissed = new List<string>();
            public ClientNoticeItem[] Feed = Array.Empty<ClientNoticeItem>();
            public IReadOnlyList<ClientNoticeItem> Current { get; private set; } = Array.Empty<ClientNoticeItem>();
            public event EventHandler NoticesChanged;

            public Task StartAsync() { Publish(Feed); return Task.CompletedTask; }
            public void Dismiss(string Id) => Dismissed.Add(Id);
            public void Publish(params ClientNoticeItem[] Items) { Current = Items; NoticesChanged?.Invoke(this, EventArgs.Empty); }
        }

        static ClientNoticeItem Notice(string Id, string Action = null, bool Dismissible = false) =>
            new ClientNoticeItem(Id, "T" + Id, Id == "a" ? "" : "M" + Id, Action == null ? null : new Uri(Action), Dismissible);

        static ClientNoticeViewModel Create(FakeNotices Service)
        {
            SynchronizationContext.SetSynchronizationContext(null);
            return new ClientNoticeViewModel(Service);
        }

        // Fires the view model's own 12-second rotation timer now and waits for the rotation to finish
        // (DismissCommand is the last thing it updates).
        static void Tick(ClientNoticeViewModel Vm)
        {
            // Relies on the private field name: if the field were renamed, GetField would return
            // null and GetValue would throw.
            var timer = (Timer)typeof(ClientNoticeViewModel)
                .GetField("_rotationTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Vm);
            using var rotated = new SemaphoreSlim(0);
            EventHandler handler = (s, e) => rotated.Release();
            // The handler is subscribed before the timer fires, so the release cannot be missed.
            Vm.DismissCommand.CanExecuteChanged += handler;
            // A due time of zero with an infinite period fires the callback once on a thread-pool
            // thread.
            timer.Change(TimeSpan.Zero, Timeout.InfiniteTimeSpan);
            // The ten-second limit makes a rotation that never signals fail the test instead of
            // hanging it.
            Assert.True(rotated.Wait(TimeSpan.FromSeconds(10)));
            Vm.DismissCommand.CanExecuteChanged -= handler;
        }

        [Fact]
        public async Task Rotation_WrapsToTheFirstNotice()
        {
            var service = new FakeNotices { Feed = new[] { Notice("a"), Notice("b"), Notice("c") } };
            using var vm = Create(service);
            // Nothing is visible before InitializeAsync starts the service and receives the feed.
            Assert.False(vm.IsVisible);

            await vm.InitializeAsync();
            Assert.Equal("Ta", vm.MarqueeText);

            var shown = new List<string>();
            for (int i = 0; i < 3; i++)
            {
                Tick(vm);
                shown.Add(vm.MarqueeText);
            }

            // A non-empty message follows the title after an ideographic space (U+3000). After the
            // third notice, rotation wraps back to the first.
            Assert.Equal(new[] { "Tb\u3000Mb", "Tc\u3000Mc", "Ta" }, shown);
        }

        [Fact]
        public void Refresh_KeepsTheShownNotice_OrFallsBackToTheFirst()
        {
            var service = new FakeNotices();
            service.Publish(Notice("a"), Notice("b"), Notice("c"));
            using var vm = Create(service);
            // One tick moves the view from a to b before the refresh.
            Tick(vm);

            service.Publish(Notice("x"), Notice("y"), Notice("b"));
            // b is still in the new list, now at another position, so it stays shown.
            Assert.Equal("b", vm.Current.Id);

            service.Publish(Notice("x"), Notice("y"));
            // Once b is gone, the view falls back to the first notice instead of keeping the same
            // index.
            Assert.Equal("x", vm.Current.Id);
        }

        [Fact]
        public void OpenAction_LaunchesOnlyHttpsLinks()
        {
            if (!OperatingSystem.IsLinux()) return;
            // A stand-in xdg-open on PATH records what the system would have opened.
            string dir = Directory.CreateTempSubdirectory().FullName;
            string opened = Path.Combine(dir, "opened");
            string opener = Path.Combine(dir, "xdg-open");
            // The script appends its first argument to the record file, one line per launch.
            File.WriteAllText(opener, "#!/bin/sh\necho \"$1\" >> '" + opened + "'\n");
            File.SetUnixFileMode(opener, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            // Putting the directory first on PATH makes this script the xdg-open that is found.
            Environment.SetEnvironmentVariable("PATH", dir + ":" + Environment.GetEnvironmentVariable("PATH"));

            var service = new FakeNotices();
            service.Publish(Notice("a", "http://example.com/plain"));
            using var vm = Create(service);
            Assert.True(vm.HasAction);
            Assert.Equal("查看详情", vm.ActionText);
            // For an http link the action is offered, but executing it must launch nothing.
            vm.OpenActionCommand.Execute(null);

            service.Publish(Notice("b", "https://example.com/secure"));
            vm.OpenActionCommand.Execute(null);

            // Launching is asynchronous, so the test waits up to ten seconds for a first line. The
            // short pause after it lets any second, unexpected launch land before the file is
            // read.
            Assert.True(SpinWait.SpinUntil(() => File.Exists(opened) && File.ReadAllText(opened).Length > 0, 10000));
            Thread.Sleep(300);
            Assert.Equal(new[] { "https://example.com/secure" }, File.ReadAllLines(opened));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void Dismiss_OnlyForDismissibleNotices()
        {
            var service = new FakeNotices();
            service.Publish(Notice("a"), Notice("b", Dismissible: true));
            using var vm = Create(service);
            // The first notice is not dismissible and has no link, so both commands are disabled.
            // Executing Dismiss anyway sends nothing to the service.
            Assert.False(vm.DismissCommand.CanExecute(null));
            Assert.False(vm.OpenActionCommand.CanExecute(null));
            vm.DismissCommand.Execute(null);
            Assert.Empty(service.Dismissed);

            Tick(vm);
            // After the rotation reaches the dismissible notice, Dismiss passes its Id to the
            // service.
            Assert.True(vm.DismissCommand.CanExecute(null));
            vm.DismissCommand.Execute(null);
            Assert.Equal(new[] { "b" }, service.Dismissed);
        }
    }
}
