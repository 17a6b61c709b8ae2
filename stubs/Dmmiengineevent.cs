// Stand-in for the maker's DMMI engine-event interface (Ixvera.IFace.Dmmiengineevent). The registry keeps
// the registered broker where a client finds it, EngineEventBrokerConnector.Server, null when none is registered.
namespace Ixvera.IFace.Dmmiengineevent
{
    public enum MediaRejectReason { ReadFailure, TooThickForSentry, InvalidMedia, InvalidPatch, PunchRegistBarFailure }

    public class MediaRejectInfo
    {
        public int InputTray { get; set; }
        public Devicecontrol.MediaIdentifier Media { get; set; }
        public int PrintGapAdjustmentHint { get; set; }
        public string PrintMode { get; set; }
        public MediaRejectReason Reason { get; set; }
        public int WasteCount { get; set; }
    }

    public interface IEngineEventClient
    {
        void MediaRejectedEvent(MediaRejectInfo info);
    }

    public interface IEngineEventBroker
    {
        void Subscribe(string clientName, IEngineEventClient client);
    }

    public static class EngineEventBrokerConnector
    {
        public static IEngineEventBroker Server { get; private set; }

        public static void RegisterServer(IEngineEventBroker server) => Server = server;

        public static void UnregisterServer() => Server = null;
    }
}
