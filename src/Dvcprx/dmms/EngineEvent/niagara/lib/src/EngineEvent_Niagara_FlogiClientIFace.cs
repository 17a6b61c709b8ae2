/*
 * Lets State pass a rejected media and its reason on to logging.
 */
namespace Ixvera.Dvcprx.Dmms.EngineEvent
{
    public interface IFlogiClient
    {
        void UpdateSentryReject(Ixvera.IFace.Devicecontrol.MediaIdentifier media, IFace.Dmmiengineevent.MediaRejectReason reason);
    }
}
