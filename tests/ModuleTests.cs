/*
 * Drives Pri2Module through its lifecycle with the test instance itself subscribed to the
 * engine-event broker. Each test announces trays, sends media rejects through the main node and
 * then checks three outputs: the events the client received, the field-log lines on standard
 * output and the messages on standard error. xUnit builds a new instance for each test, so every
 * test starts with empty captures and an empty event list, while the module's connectors are
 * shared by all tests. One test replaces StaticMethodAbstraction.Instance to make the Connect step
 * fail, and restores it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Ixvera.Dvcprx.Dmms.EngineEvent;
using Ixvera.IFace.Dmmi;
using Ixvera.IFace.Dmmiengineevent;
using Xunit;
using Cei = Ixvera.IFace.Ceiadapterimainnode;
using DC = Ixvera.IFace.Devicecontrol;

namespace EngineEvent.Tests
{
    // The stand-ins are single instances, so every test that drives the module sits in this class.
    public class ModuleTests : IEngineEventClient
    {
        /// <summary>
        /// Filled only by the broker calling the explicit interface method below, so it holds
        /// exactly what the module delivered to this subscriber.
        /// </summary>
        private readonly List<MediaRejectInfo> _received = new List<MediaRejectInfo>();
        private readonly StringWriter _out = new StringWriter();
        private readonly StringWriter _error = new StringWriter();

        /// <summary>
        /// Console.SetOut and SetError are process-wide, so anything the module writes to either
        /// stream during this test lands in this instance's writers.
        /// </summary>
        public ModuleTests()
        {
            Console.SetOut(_out);
            Console.SetError(_error);
        }

        void IEngineEventClient.MediaRejectedEvent(MediaRejectInfo info) => _received.Add(info);

        [Fact]
        public async Task Media_reject_reaches_field_log_and_subscribers_while_started()
        {
            var module = new Pri2Module();
            await module.Init();
            // Init alone must not register the broker, so a client cannot subscribe before the
            // later lifecycle steps.
            Assert.Null(EngineEventBrokerConnector.Server);
            await module.Register();
            await module.Connect();
            await module.Start();
            EngineEventBrokerConnector.Server.Subscribe("Test", this);
            // Every MediaInfo field is set, with a duplicate insert, so that each field's
            // conversion into the device-control media can be checked below.
            DmmiConnector.TrayServer.TrayInfoChanged(4, new TrayInfo
            {
                MediaId = 41,
                Media = new MediaInfo { Name = "Tabs", Description = "Cut tabs", Width = 229, Length = 279, Weight = 160, MediaColor = "blue", Punchcount = 3, Tab = true, Oriented = true, CycleCount = 9, InsertType = InsertType.Insert_Duplicate }
            });
            var mainNode = Cei.CeiadapterimainnodeConnector.MainNode;
            // MediaSourceId 4 is expected back as InputTray 4, and the UTF-7 print mode is
            // expected to arrive decoded.
            mainNode.MediaReject(new Cei.MediaRejectData { MediaId = 41, PrintMode = "Duplex +AOk-", Reason = Cei.MediaRejectReason.TooThickForSentry, MediaSourceId = 4, WasteCount = 2, PrintGapAdjustmentHint = 5 });
            // Media 404 was never announced by a tray, so this reject must produce no event, only
            // an "Unknown mediaId: 404" message on standard error.
            mainNode.MediaReject(new Cei.MediaRejectData { MediaId = 404, PrintMode = "Simplex" });
            await module.Stop();
            // Media 41 is known, but the module is stopped, so this reject must not reach the
            // subscriber either.
            mainNode.MediaReject(new Cei.MediaRejectData { MediaId = 41, PrintMode = "Simplex" });
            await module.Disconnect();

            // Assert.Single fails on zero or several events, so it also proves that neither the
            // unknown-id reject nor the reject after Stop delivered anything.
            var info = Assert.Single(_received);
            Assert.Equal(("Tabs", "Cut tabs", 229, 279, 160, "blue", 3, true, true, 9, DC.InsertType.DATACONST_INSERTTYPE_DUPLICATE),
                (info.Media.Name, info.Media.Description, info.Media.Width, info.Media.Length, info.Media.Weight, info.Media.MediaColor, info.Media.Punchcount, info.Media.Tab, info.Media.Oriented, info.Media.CycleCount, info.Media.InsertType));
            Assert.Equal((4, MediaRejectReason.TooThickForSentry, "Duplex é", 2, 5), (info.InputTray, info.Reason, info.PrintMode, info.WasteCount, info.PrintGapAdjustmentHint));
            // The field log takes tab and insert as ints; with Tab true and a duplicate insert,
            // both are expected as 1.
            Assert.Contains("reason=SentryRejectReasonTooThickForSentry name=Tabs description=Cut tabs width=229 length=279 weight=160 mediaColor=blue punchcount=3 tab=1 insert=1 cycleCount=9", _out.ToString());
            Assert.Contains("Unknown mediaId: 404", _error.ToString());

            // Terminate must clear the broker registration again, so that the next test's Init
            // starts from a null Server.
            await module.Terminate();
            Assert.Null(EngineEventBrokerConnector.Server);
        }

        [Fact]
        public async Task Trays_without_a_media_or_a_media_id_are_ignored()
        {
            var module = new Pri2Module();
            await module.Init();
            await module.Register();
            await module.Connect();
            await module.Start();
            EngineEventBrokerConnector.Server.Subscribe("Test", this);
            // A null tray, a media with no MediaId and a MediaId with no media are all ignored, so
            // media 7 is never recorded.
            DmmiConnector.TrayServer.TrayInfoChanged(1, null);
            DmmiConnector.TrayServer.TrayInfoChanged(2, new TrayInfo { Media = new MediaInfo { Name = "No id" } });
            DmmiConnector.TrayServer.TrayInfoChanged(3, new TrayInfo { MediaId = 7 });
            Cei.CeiadapterimainnodeConnector.MainNode.MediaReject(new Cei.MediaRejectData { MediaId = 7, PrintMode = "Simplex" });
            await module.Stop();
            await module.Disconnect();
            await module.Terminate();

            // Because media 7 was not recorded, its reject reaches no subscriber and only shows up
            // as an unknown id on standard error.
            Assert.Empty(_received);
            Assert.Contains("Unknown mediaId: 7", _error.ToString());
        }

        /// <summary>
        /// Makes ConnectFlogi throw, so the module's attempt to connect the field log fails inside
        /// the Connect step.
        /// </summary>
        private class FailingFlogiConnect : StaticMethodAbstraction
        {
            public override Ixvera.IFace.Flogi.IFlog ConnectFlogi() => throw new InvalidOperationException("flogi down");
        }

        [Fact]
        public async Task A_failing_lifecycle_step_fails_its_task()
        {
            var module = new Pri2Module();
            await module.Init();
            // The original instance is kept and put back in the finally block, so later tests
            // connect the real field log again.
            var original = StaticMethodAbstraction.Instance;
            StaticMethodAbstraction.Instance = new FailingFlogiConnect();
            try
            {
                // WaitAsync bounds the wait at ten seconds, so a Connect task that never completes
                // fails the test with a TimeoutException rather than hanging. Only an
                // InvalidOperationException coming out of the task itself passes.
                var error = await Assert.ThrowsAsync<InvalidOperationException>(() => module.Connect().WaitAsync(TimeSpan.FromSeconds(10)));
                Assert.Equal("flogi down", error.Message);
            }
            finally
            {
                StaticMethodAbstraction.Instance = original;
            }
        }
    }
}
