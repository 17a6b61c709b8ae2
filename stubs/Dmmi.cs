// Stand-in for the maker's DMMI tray interface (Ixvera.IFace.Dmmi). The one tray server,
// DmmiConnector.TrayServer, keeps its subscribers and tells each of them a tray's new contents.
using System.Collections.Generic;

namespace Ixvera.IFace.Dmmi
{
    public enum FeedDirection { SHORT_EDGE, LONG_EDGE }

    public enum InsertType { Insert_None, Insert_Cut, Insert_Duplicate }

    public class MediaInfo
    {
        public int CycleCount { get; set; }
        public string Description { get; set; }
        public InsertType InsertType { get; set; }
        public int Length { get; set; }
        public string MediaColor { get; set; }
        public string Name { get; set; }
        public bool Oriented { get; set; }
        public int Punchcount { get; set; }
        public bool Tab { get; set; }
        public int Weight { get; set; }
        public int Width { get; set; }
    }

    public class TrayInfo
    {
        public int? MediaId { get; set; }
        public MediaInfo Media { get; set; }
    }

    public class PaperAmount
    {
    }

    public interface ITrayClient
    {
        void TrayInfoChanged(int trayId, TrayInfo tray);
        void PaperAmountChanged(int trayId, PaperAmount paperInfo);
        void MediaSynchronizationStart();
        void MediaSynchronizationDone();
    }

    public interface ITrayServer
    {
        void Subscribe(string clientName, ITrayClient client);
    }

    public class TrayServer : ITrayServer
    {
        private readonly List<ITrayClient> _clients = new List<ITrayClient>();

        public void Subscribe(string clientName, ITrayClient client)
        {
            lock (_clients)
            {
                _clients.Add(client);
            }
        }

        public void TrayInfoChanged(int trayId, TrayInfo tray)
        {
            lock (_clients)
            {
                _clients.ForEach(c => c.TrayInfoChanged(trayId, tray));
            }
        }
    }

    public class DmmiConnection
    {
        public ITrayServer GetTrayServer(string clientName) => DmmiConnector.TrayServer;
    }

    public static class DmmiConnector
    {
        public static TrayServer TrayServer { get; } = new TrayServer();

        public static DmmiConnection Connect() => new DmmiConnection();
    }
}
