/*
 * Checks the module's conversion extension methods. Media-reject reasons pass from the main-node
 * enum to the engine-event enum under the same name, and on to the field-log enum with a
 * SentryRejectReason prefix. Tray insert types map to their device-control values, feed directions
 * map crosswise, and FromUTF7 decodes a UTF-7 print mode.
 */
using System;
using Ixvera.Dvcprx.Dmms.EngineEvent;
using Ixvera.IFace.Dmmi;
using Xunit;
using Cei = Ixvera.IFace.Ceiadapterimainnode;
using DC = Ixvera.IFace.Devicecontrol;

namespace EngineEvent.Tests
{
    public class ConvertTests
    {
        [Fact]
        public void Converts_reasons_insert_types_feed_direction_and_utf7()
        {
            // Enum.GetValues covers every main-node reason, so a reason added there without a
            // same-named member in the other two enums fails here.
            foreach (var cei in Enum.GetValues<Cei.MediaRejectReason>())
            {
                var dmmi = cei.ConvertToDmmi();
                Assert.Equal(cei.ToString(), dmmi.ToString());
                Assert.Equal("SentryRejectReason" + cei, dmmi.ConvertToFlogi().ToString());
            }

            // Insert types are only reachable through a whole MediaInfo conversion, so each case
            // converts a MediaInfo that has nothing else set.
            Assert.Equal(DC.InsertType.DATACONST_INSERTTYPE_NONE, new MediaInfo { InsertType = InsertType.Insert_None }.ConvertToDeviceControlType().InsertType);
            Assert.Equal(DC.InsertType.DATACONST_INSERTTYPE_CUT, new MediaInfo { InsertType = InsertType.Insert_Cut }.ConvertToDeviceControlType().InsertType);
            Assert.Equal(DC.InsertType.DATACONST_INSERTTYPE_DUPLICATE, new MediaInfo { InsertType = InsertType.Insert_Duplicate }.ConvertToDeviceControlType().InsertType);
            // The short-edge value is expected to map to LongEdges and the long-edge value to
            // ShortEdges, so these two lines pin the crossing.
            Assert.Equal(DC.FeedDirection.LongEdges, FeedDirection.SHORT_EDGE.ConvertToDeviceControlType());
            Assert.Equal(DC.FeedDirection.ShortEdges, FeedDirection.LONG_EDGE.ConvertToDeviceControlType());
            // FromUTF7 is checked on the same print-mode string that the example and the module
            // test send through a reject.
            Assert.Equal("Duplex é", "Duplex +AOk-".FromUTF7());
        }
    }
}
