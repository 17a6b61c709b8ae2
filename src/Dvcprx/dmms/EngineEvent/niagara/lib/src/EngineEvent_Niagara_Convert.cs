/*
 * Translates values between the tray, engine-adapter, event and logging interface types that the
 * rest of the module passes around. Enum conversions go through static lookup tables. An input
 * value with no entry throws KeyNotFoundException rather than falling back to a default. State
 * uses the media conversion when a tray reports its media. EngineClient uses the reject-reason and
 * print-mode conversions on incoming rejects. FlogiClient uses the logging-reason conversion just
 * before it writes a log entry.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Ixvera.Dvcprx.Dmms.EngineEvent
{
    public static class Convert
    {
        /// <summary>
        /// The two enums cross over here. SHORT_EDGE yields LongEdges, and every other value,
        /// including LONG_EDGE or an unlisted one, yields ShortEdges, so this overload never
        /// throws.
        /// </summary>
        public static Ixvera.IFace.Devicecontrol.FeedDirection ConvertToDeviceControlType(this Ixvera.IFace.Dmmi.FeedDirection direction)
        {
            return direction == IFace.Dmmi.FeedDirection.SHORT_EDGE ? IFace.Devicecontrol.FeedDirection.LongEdges : IFace.Devicecontrol.FeedDirection.ShortEdges;
        }

        /// <summary>
        /// Copies each field one to one except InsertType, which goes through
        /// dmmiInsertToDeviceControlInsert. An insert type other than Cut, Duplicate or None
        /// throws. A null argument fails on the first field read.
        /// </summary>
        public static Ixvera.IFace.Devicecontrol.MediaIdentifier ConvertToDeviceControlType(this Ixvera.IFace.Dmmi.MediaInfo dmmi)
        {
            return new IFace.Devicecontrol.MediaIdentifier
            {
                CycleCount = dmmi.CycleCount,
                Description = dmmi.Description,
                InsertType = dmmiInsertToDeviceControlInsert[dmmi.InsertType],
                Length = dmmi.Length,
                MediaColor = dmmi.MediaColor,
                Name = dmmi.Name,
                Oriented = dmmi.Oriented,
                Punchcount = dmmi.Punchcount,
                Tab = dmmi.Tab,
                Weight = dmmi.Weight,
                Width = dmmi.Width
            };
        }

        /// <summary>
        /// Throws KeyNotFoundException for any reason outside the five mapped values. FlogiClient
        /// calls this inside a scheduled action, so that exception surfaces on the active object
        /// rather than at the caller.
        /// </summary>
        public static Ixvera.IFace.Flogi.SentryRejectReason ConvertToFlogi(this Ixvera.IFace.Dmmiengineevent.MediaRejectReason dmmi)
        {
            return dmmiRejectReasonToFlogiSentryRejectReason[dmmi];
        }

        public static Ixvera.IFace.Dmmiengineevent.MediaRejectReason ConvertToDmmi(this Ixvera.IFace.Ceiadapterimainnode.MediaRejectReason cei)
        {
            return ceiRejectReasonToDmmi[cei];
        }

        /// <summary>
        /// Round-trips the text through bytes. ASCII encoding turns each non-ASCII character into
        /// '?', then UTF-7 decoding expands escaped runs, so "+AKM-" becomes "£" while plain ASCII
        /// text passes through unchanged.
        /// </summary>
        public static string FromUTF7(this string value)
        {
            return Encoding.UTF7.GetString(Encoding.ASCII.GetBytes(value));
        }

        public static Dictionary<IFace.Dmmi.InsertType, IFace.Devicecontrol.InsertType> dmmiInsertToDeviceControlInsert = new Dictionary<Ixvera.IFace.Dmmi.InsertType, IFace.Devicecontrol.InsertType>
        {
            { IFace.Dmmi.InsertType.Insert_Cut, IFace.Devicecontrol.InsertType.DATACONST_INSERTTYPE_CUT },
            { IFace.Dmmi.InsertType.Insert_Duplicate, IFace.Devicecontrol.InsertType.DATACONST_INSERTTYPE_DUPLICATE },
            { IFace.Dmmi.InsertType.Insert_None, IFace.Devicecontrol.InsertType.DATACONST_INSERTTYPE_NONE },
        };

        /// <summary>
        /// Holds the same crossed pairing that the FeedDirection overload above computes with its
        /// conditional.
        /// </summary>
        public static Dictionary<IFace.Dmmi.FeedDirection, IFace.Devicecontrol.FeedDirection> dmmiFeedDirectionDeviceControlDirection = new Dictionary<Ixvera.IFace.Dmmi.FeedDirection, IFace.Devicecontrol.FeedDirection>
        {
            { Ixvera.IFace.Dmmi.FeedDirection.SHORT_EDGE, Ixvera.IFace.Devicecontrol.FeedDirection.LongEdges },
            { Ixvera.IFace.Dmmi.FeedDirection.LONG_EDGE, Ixvera.IFace.Devicecontrol.FeedDirection.ShortEdges },
        };

        public static Dictionary<Ixvera.IFace.Dmmiengineevent.MediaRejectReason, Ixvera.IFace.Flogi.SentryRejectReason> dmmiRejectReasonToFlogiSentryRejectReason = new Dictionary<Ixvera.IFace.Dmmiengineevent.MediaRejectReason, IFace.Flogi.SentryRejectReason>
        {
            { Ixvera.IFace.Dmmiengineevent.MediaRejectReason.ReadFailure, IFace.Flogi.SentryRejectReason.SentryRejectReasonReadFailure },
            { Ixvera.IFace.Dmmiengineevent.MediaRejectReason.TooThickForSentry, IFace.Flogi.SentryRejectReason.SentryRejectReasonTooThickForSentry },
            { Ixvera.IFace.Dmmiengineevent.MediaRejectReason.InvalidMedia, IFace.Flogi.SentryRejectReason.SentryRejectReasonInvalidMedia },
            { Ixvera.IFace.Dmmiengineevent.MediaRejectReason.InvalidPatch, IFace.Flogi.SentryRejectReason.SentryRejectReasonInvalidPatch },
            { Ixvera.IFace.Dmmiengineevent.MediaRejectReason.PunchRegistBarFailure, IFace.Flogi.SentryRejectReason.SentryRejectReasonPunchRegistBarFailure },
        };

        /// <summary>
        /// Maps each adapter reject reason to the event reason of the same name. These five values
        /// are exactly the keys of dmmiRejectReasonToFlogiSentryRejectReason, so any reason that
        /// converts here also converts to a logging reason.
        /// </summary>
        public static Dictionary<IFace.Ceiadapterimainnode.MediaRejectReason, IFace.Dmmiengineevent.MediaRejectReason> ceiRejectReasonToDmmi = new Dictionary<Ixvera.IFace.Ceiadapterimainnode.MediaRejectReason, IFace.Dmmiengineevent.MediaRejectReason>
        {
            { Ixvera.IFace.Ceiadapterimainnode.MediaRejectReason.ReadFailure, IFace.Dmmiengineevent.MediaRejectReason.ReadFailure },
            { Ixvera.IFace.Ceiadapterimainnode.MediaRejectReason.TooThickForSentry, IFace.Dmmiengineevent.MediaRejectReason.TooThickForSentry },
            { Ixvera.IFace.Ceiadapterimainnode.MediaRejectReason.InvalidMedia, IFace.Dmmiengineevent.MediaRejectReason.InvalidMedia },
            { Ixvera.IFace.Ceiadapterimainnode.MediaRejectReason.InvalidPatch, IFace.Dmmiengineevent.MediaRejectReason.InvalidPatch },
            { Ixvera.IFace.Ceiadapterimainnode.MediaRejectReason.PunchRegistBarFailure, IFace.Dmmiengineevent.MediaRejectReason.PunchRegistBarFailure },
        };
    }
}
