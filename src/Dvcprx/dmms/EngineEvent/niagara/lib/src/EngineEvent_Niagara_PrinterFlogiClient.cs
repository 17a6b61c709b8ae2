/*
 * Turns a reject and its media description into a log entry, sent on the active object to the
 * logging server set by Connect.
 */
namespace Ixvera.Dvcprx.Dmms.EngineEvent
{
    public class FlogiClient : IFlogiClient
    {
        public FlogiClient(IFace.AO.IActiveObject activeObject)
        {
            _activeObject = activeObject;
        }

        public void Connect(IFace.Flogi.IFlog server)
        {
            _server = server;
        }

        public void Disconnect()
        {
            _server = null;
        }

        public void UpdateSentryReject(IFace.Devicecontrol.MediaIdentifier media, IFace.Dmmiengineevent.MediaRejectReason reason)
        {
            // The flags are flattened to integers. Tab true gives 1, and any insert type other
            // than NONE gives 1, so a tabbed Cut insert logs 1 and 1.
            _activeObject.Schedule(() => _server.LogSentryReject(reason.ConvertToFlogi(), media.Name, media.Description, media.Width, media.Length, media.Weight, media.MediaColor, media.Punchcount, media.Tab ? 1 : 0, media.InsertType == IFace.Devicecontrol.InsertType.DATACONST_INSERTTYPE_NONE ? 0 : 1, media.CycleCount));
        }

        private IFace.Flogi.IFlog _server;
        private readonly IFace.AO.IActiveObject _activeObject;
    }
}
