/*
 * Keeps the module's shared data: the subscribed event clients and the latest media known for each
 * media id. Tray reports fill the media map. A later engine reject looks up its media id there,
 * logs the reject and notifies every subscriber. A reject for an id that no tray has reported is
 * only traced. Whether anything is logged therefore depends on a tray report arriving before the
 * reject.
 */
using System.Collections.Generic;

namespace Ixvera.Dvcprx.Dmms.EngineEvent
{
    public class InnerData
    {
        public List<Ixvera.IFace.Dmmiengineevent.IEngineEventClient> mClients = new List<Ixvera.IFace.Dmmiengineevent.IEngineEventClient>();
        public Dictionary<int, Ixvera.IFace.Devicecontrol.MediaIdentifier> mMediaMapping = new Dictionary<int, Ixvera.IFace.Devicecontrol.MediaIdentifier>();
    }

    public class State : IState
    {
        private Ixvera.IFace.AO.Inner<InnerData> mInner;
        private readonly IFlogiClient _flogiClient;

        public State(IFace.AO.IActiveObject activeObject, IFlogiClient flogiClient)
        {
            // The data is wrapped in the active object's inner holder and reached through Value.
            mInner = activeObject.CreateInner(new InnerData());
            _flogiClient = flogiClient;
        }

        public void AddClient(Ixvera.IFace.Dmmiengineevent.IEngineEventClient client)
        {
            mInner.Value.mClients.Add(client);
        }

        internal Ixvera.IFace.Devicecontrol.MediaIdentifier GetMedia(int mediaId)
        {
            // Returns null for an unreported id instead of throwing, and UpdateSentryReject treats
            // that as an unknown media.
            return mInner.Value.mMediaMapping.ContainsKey(mediaId) ? mInner.Value.mMediaMapping[mediaId] : null;
        }

        public void UpdateSentryReject(int mediaId, string printMode, IFace.Dmmiengineevent.MediaRejectReason reason, int inputTray, int wasteCount, int printGapAdjustmentHint)
        {
            var media = GetMedia(mediaId);


            if (media != null)
            {
                _flogiClient.UpdateSentryReject(media, reason);
                // Logging happens first, then clients are notified in subscription order, each
                // with its own MediaRejectInfo. If one client throws, ForEach stops and the
                // remaining clients are not notified.
                mInner.Value.mClients.ForEach(c => c.MediaRejectedEvent(new Ixvera.IFace.Dmmiengineevent.MediaRejectInfo
                {
                    InputTray = inputTray,
                    Media = media,
                    PrintGapAdjustmentHint = printGapAdjustmentHint,
                    PrintMode = printMode,
                    Reason = reason,
                    WasteCount = wasteCount
                }));
            }
            else
            {
                // For example, a reject for media id 7 with no tray report for 7 traces "Unknown
                // mediaId: 7" and sends nothing.
                Ixvera.Proglibs.Dus.Dus.Trace1($"Unknown mediaId: {mediaId}");
            }
        }

        public void TrayInfoChanged(Ixvera.IFace.Dmmi.TrayInfo tray)
        {
            if (tray.MediaId != null && tray.Media != null)
            {
                // Overwrites any earlier entry, so the latest report for a media id wins. Entries
                // are never removed.
                mInner.Value.mMediaMapping[tray.MediaId.Value] = tray.Media.ConvertToDeviceControlType();
            }
        }
    }
}
