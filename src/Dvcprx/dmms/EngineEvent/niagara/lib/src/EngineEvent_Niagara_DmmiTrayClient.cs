/*
 * Receives tray notifications from the tray server, which it subscribes to under "EngineEvent",
 * and forwards tray media changes to State on the active object. Paper-amount and synchronization
 * callbacks are accepted and ignored.
 */
using System;

namespace Ixvera.Dvcprx.Dmms.EngineEvent
{
    public class DmmiTrayClient : IFace.Dmmi.ITrayClient
    {
        public DmmiTrayClient(IFace.AO.IActiveObject activeObject, IState state)
        {
            _activeObject = activeObject;
            _state = state;
        }

        public void Connect(IFace.Dmmi.ITrayServer server)
        {
            _server = server;
            _server.Subscribe("EngineEvent", this);
        }

        public void Disconnect()
        {
            _server = null;
        }

        /// <summary>
        /// The tray id is not used, because State takes the media id from the TrayInfo itself. Null
        /// trays are dropped here because State dereferences the tray without a check.
        /// </summary>
        public void TrayInfoChanged(int trayId, Ixvera.IFace.Dmmi.TrayInfo tray)
        {
            if (tray != null)
            {
                _activeObject.Schedule(() => _state.TrayInfoChanged(tray));
            }
        }

        public void PaperAmountChanged(int trayId, Ixvera.IFace.Dmmi.PaperAmount paperInfo)
        {
        }

        public void MediaSynchronizationStart()
        {
        }

        public void MediaSynchronizationDone()
        {
        }

        private IFace.Dmmi.ITrayServer _server;
        private readonly IFace.AO.IActiveObject _activeObject;
        private readonly IState _state;
    }
}
