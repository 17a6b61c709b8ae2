/*
 * Listens to the engine adapter and turns media rejects into State updates queued on the active
 * object, while its other event callbacks do nothing. Connect must run before Start or Stop, since
 * those use the event server that Connect obtains. Disconnect only drops that reference.
 */
namespace Ixvera.Dvcprx.Dmms.EngineEvent
{
    public class EngineClient : Ixvera.IFace.Ceiadapterimainnode.IIEngineEventClient, System.IDisposable
    {
        public EngineClient(IFace.AO.IActiveObject activeObject, IState pluginState)
        {
            _activeObject = activeObject;
            _state = pluginState;
        }

        public void Connect(Ixvera.IFace.Ceiadapterimainnode.ICeiadapterimainnode mainnode)
        {
            // The protocols server is requested as "Controller", and this object is handed over as
            // the client that receives events.
            var protocols = mainnode.GetProtocolsServer(controller);
            _engineEventServer = protocols.GetIEngineEventServer(this);
        }

        public void Start()
        {
            _engineEventServer.BindTo(mainNode);
        }

        public void Stop()
        {
            _engineEventServer.UnbindFrom(mainNode);
        }

        public void Disconnect()
        {
            _engineEventServer = null;
        }

        public void Dispose()
        {
        }

        public void BoundTo(string peer)
        {
        }

        public void UnboundFrom(string peer)
        {
        }

        public void MediaJam(Ixvera.IFace.Ceiadapterimainnode.MediaJamData data)
        {
        }

        /// <summary>
        /// Both conversions run inside the scheduled action, so an unmapped reason or a null print
        /// mode fails on the active object, not on the adapter's calling thread.
        /// </summary>
        public void MediaReject(Ixvera.IFace.Ceiadapterimainnode.MediaRejectData data)
        {
            _activeObject.Schedule(() => _state.UpdateSentryReject(data.MediaId, data.PrintMode.FromUTF7(), data.Reason.ConvertToDmmi(), data.MediaSourceId, data.WasteCount, data.PrintGapAdjustmentHint));
        }

        public void Replacement(Ixvera.IFace.Ceiadapterimainnode.ReplacementData data)
        {
        }

        private Ixvera.IFace.Ceiadapterimainnode.IIEngineEventServer _engineEventServer;
        private readonly IFace.AO.IActiveObject _activeObject;
        private readonly IState _state;
        private readonly string controller = "Controller";
        private readonly string mainNode = "MainNode";
    }
}
