using System;
using System.IO;
using System.Threading;
using Captura.ViewModels;

// Sign-in through the licence service stand-in, which always refuses.
var authorization = new AuthorizationService();
using (var account = new AuthorizationViewModel(authorization))
{
    await account.InitializeAsync();
    Console.WriteLine($"[{account.StatusBadge}] {account.StatusSummary} {account.DeviceStatusTitle}");

    // The name's spaces fail IsValidUsername unless removed first; "short" has 5 characters, under
    // IsValidPassword's minimum of 10.
    account.Username = "  demo.user ";
    account.Password = "short";
    account.LoginCommand.Execute(null);
    Console.WriteLine($"[{account.StatusBadge}] {account.StatusSummary} (password kept: {account.Password})");

    // This password has 21 characters, inside the 10-128 range.
    account.Password = "correct horse battery";
    account.LoginCommand.Execute(null);
    Console.WriteLine($"[{account.StatusBadge}] {account.StatusSummary} (password cleared: {account.Password == ""})");
}

// Notices from the local feed stand-in, rotated by the view model every 12 seconds.
var feed = new ClientNoticeService(Path.Combine(AppContext.BaseDirectory, "notices.txt"));
using (var notices = new ClientNoticeViewModel(feed))
{
    using var rotated = new SemaphoreSlim(0);
    // Each CanExecuteChanged on the dismiss command counts as one rotation signal.
    notices.DismissCommand.CanExecuteChanged += (s, e) => rotated.Release();

    await notices.InitializeAsync();
    // Takes one signal, if any, left by initialization, without blocking, so the next wait stops
    // at a later change.
    rotated.Wait(0);
    Print(notices);

    Console.WriteLine("(waiting for the rotation...)");
    // Returns after 15 seconds even with no signal.
    rotated.Wait(TimeSpan.FromSeconds(15));
    Print(notices);

    if (notices.CanDismiss)
    {
        notices.DismissCommand.Execute(null);
        Console.WriteLine($"dismissed; {feed.Current.Count} notice(s) left");
        Print(notices);
    }
}

// Current may be null, so the Id then prints as empty.
static void Print(ClientNoticeViewModel Notices) =>
    Console.WriteLine($"notice {Notices.Current?.Id}: {Notices.MarqueeText} [{Notices.ActionText}] dismissible={Notices.CanDismiss}");
