// Stand-in for the maker's field log (Ixvera.IFace.Flogi): writes each record as one line on standard output.
using System;

namespace Ixvera.IFace.Flogi
{
    public enum SentryRejectReason
    {
        SentryRejectReasonReadFailure,
        SentryRejectReasonTooThickForSentry,
        SentryRejectReasonInvalidMedia,
        SentryRejectReasonInvalidPatch,
        SentryRejectReasonPunchRegistBarFailure
    }

    public interface IFlog
    {
        void LogSentryReject(SentryRejectReason reason, string name, string description, int width, int length, int weight, string mediaColor, int punchcount, int tab, int insert, int cycleCount);
    }

    public static class FlogConnector
    {
        public static IFlog Connect() => new Flog();

        private class Flog : IFlog
        {
            public void LogSentryReject(SentryRejectReason reason, string name, string description, int width, int length, int weight, string mediaColor, int punchcount, int tab, int insert, int cycleCount)
            {
                Console.WriteLine($"flogi SentryReject reason={reason} name={name} description={description} width={width} length={length} weight={weight} mediaColor={mediaColor} punchcount={punchcount} tab={tab} insert={insert} cycleCount={cycleCount}");
            }
        }
    }
}
