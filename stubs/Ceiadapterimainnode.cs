// Stand-in for the printer engine's main node (Ixvera.IFace.Ceiadapterimainnode), a device: one instance,
// CeiadapterimainnodeConnector.MainNode, that passes a media reject to each client whose engine-event server is bound.
using System.Collections.Generic;

namespace Ixvera.IFace.Ceiadapterimainnode
{
    public enum MediaRejectReason { ReadFailure, TooThickForSentry, InvalidMedia, InvalidPatch, PunchRegistBarFailure }

    public class MediaRejectData
    {
        public int MediaId { get; set; }
        public string PrintMode { get; set; }
        public MediaRejectReason Reason { get; set; }
        public int MediaSourceId { get; set; }
        public int WasteCount { get; set; }
        public int PrintGapAdjustmentHint { get; set; }
    }

    public class MediaJamData
    {
    }

    public class ReplacementData
    {
    }

    public interface IIEngineEventClient
    {
        void BoundTo(string peer);
        void UnboundFrom(string peer);
        void MediaJam(MediaJamData data);
        void MediaReject(MediaRejectData data);
        void Replacement(ReplacementData data);
    }

    public interface IIEngineEventServer
    {
        void BindTo(string peer);
        void UnbindFrom(string peer);
    }

    public interface ICeiadapterimainnode
    {
        ProtocolsServer GetProtocolsServer(string peer);
    }

    public class ProtocolsServer
    {
        private readonly MainNode _node;

        internal ProtocolsServer(MainNode node)
        {
            _node = node;
        }

        public IIEngineEventServer GetIEngineEventServer(IIEngineEventClient client) => new EngineEventServer(_node, client);

        private class EngineEventServer : IIEngineEventServer
        {
            private readonly MainNode _node;
            private readonly IIEngineEventClient _client;

            public EngineEventServer(MainNode node, IIEngineEventClient client)
            {
                _node = node;
                _client = client;
            }

            public void BindTo(string peer)
            {
                _node.Bind(_client, true);
                _client.BoundTo(peer);
            }

            public void UnbindFrom(string peer)
            {
                _node.Bind(_client, false);
                _client.UnboundFrom(peer);
            }
        }
    }

    public class MainNode : ICeiadapterimainnode
    {
        private readonly List<IIEngineEventClient> _bound = new List<IIEngineEventClient>();

        public ProtocolsServer GetProtocolsServer(string peer) => new ProtocolsServer(this);

        public void MediaReject(MediaRejectData data)
        {
            lock (_bound)
            {
                _bound.ForEach(c => c.MediaReject(data));
            }
        }

        internal void Bind(IIEngineEventClient client, bool bound)
        {
            lock (_bound)
            {
                _bound.Remove(client);
                if (bound)
                {
                    _bound.Add(client);
                }
            }
        }
    }

    public static class CeiadapterimainnodeConnector
    {
        public static MainNode MainNode { get; } = new MainNode();

        public static ICeiadapterimainnode Connect() => MainNode;
    }
}
