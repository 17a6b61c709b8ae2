/*
 * Defines what the tray and engine clients call on the shared state, and both clients invoke it
 * through the active object.
 */
using Ixvera.IFace.Dmmiengineevent;

namespace Ixvera.Dvcprx.Dmms.EngineEvent
{
    public interface IState
    {
        void TrayInfoChanged(Ixvera.IFace.Dmmi.TrayInfo tray);
        void UpdateSentryReject(int mediaId, string printMode, Ixvera.IFace.Dmmiengineevent.MediaRejectReason reason, int inputTray, int wasteCount, int printGapAdjustmentHint);
    }
}
