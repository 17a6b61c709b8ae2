// Example: does the module host's part, which can't be had here. It drives Pri2Module through its lifecycle,
// subscribes one engine-event client, and tells of trays and media rejects through the stand-ins.
using System;
using Ixvera.Dvcprx.Dmms.EngineEvent;
using Ixvera.IFace.Dmmi;
using Ixvera.IFace.Dmmiengineevent;
using Cei = Ixvera.IFace.Ceiadapterimainnode;

// The four steps are awaited one after another. The module tests show that the engine-event broker
// is still null after Init alone, so subscribing has to wait until all four are done.
var module = new Pri2Module();
await module.Init();
await module.Register();
await module.Connect();
await module.Start();

// PrintingClient is sent a MediaRejectInfo for each reject whose MediaId the module can match to
// media announced by a tray, while the module is started.
EngineEventBrokerConnector.Server.Subscribe("Example", new PrintingClient());

// Each tray announcement tells the module which media a MediaId names. Later rejects are looked up
// by that id, and the announcing tray's media is what the client prints.
DmmiConnector.TrayServer.TrayInfoChanged(1, new TrayInfo
{
    MediaId = 11,
    Media = new MediaInfo { Name = "Plain A4", Description = "Plain paper", Width = 210, Length = 297, Weight = 80, MediaColor = "white", InsertType = InsertType.Insert_None }
});
DmmiConnector.TrayServer.TrayInfoChanged(2, new TrayInfo
{
    MediaId = 12,
    Media = new MediaInfo { Name = "Tab Letter", Description = "Cut tabs", Width = 229, Length = 279, Weight = 160, MediaColor = "blue", InsertType = InsertType.Insert_Cut, Tab = true, Punchcount = 3 }
});

var mainNode = Cei.CeiadapterimainnodeConnector.MainNode;
// PrintMode here is UTF-7 text, which the module decodes before passing it on, as the module test
// checks.
mainNode.MediaReject(new Cei.MediaRejectData { MediaId = 11, PrintMode = "Duplex +AOk-", Reason = Cei.MediaRejectReason.ReadFailure, MediaSourceId = 1, WasteCount = 2, PrintGapAdjustmentHint = 5 });
mainNode.MediaReject(new Cei.MediaRejectData { MediaId = 12, PrintMode = "Simplex", Reason = Cei.MediaRejectReason.InvalidPatch, MediaSourceId = 2, WasteCount = 1 });
// No tray announced media 99, so this reject reaches no client. The module only writes "Unknown
// mediaId: 99" on standard error.
mainNode.MediaReject(new Cei.MediaRejectData { MediaId = 99, PrintMode = "Simplex", Reason = Cei.MediaRejectReason.InvalidMedia, MediaSourceId = 3 });

// Once the module is stopped, rejects no longer reach subscribers. Terminate also clears the
// registered broker.
await module.Stop();
await module.Disconnect();
await module.Terminate();

class PrintingClient : IEngineEventClient
{
    /// <summary>
    /// Called once per matched reject with the media already converted to the device-control form,
    /// hence info.Media.Name rather than the tray's MediaInfo.
    /// </summary>
    public void MediaRejectedEvent(MediaRejectInfo info)
    {
        Console.WriteLine($"client MediaRejected media={info.Media.Name} inputTray={info.InputTray} reason={info.Reason} printMode={info.PrintMode} wasteCount={info.WasteCount} printGapHint={info.PrintGapAdjustmentHint}");
    }
}
