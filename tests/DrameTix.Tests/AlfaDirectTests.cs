using DrameTix.AD;
using DrameTix.AD.API;
using DrameTix.FIX;
using DrameTix.Providers;
using Xunit;

namespace DrameTix.Tests
{
    /// <summary>
    /// The example host loads the AlfaDirect plug-in (Id 27; its name is the placeholder S5304)
    /// with the ADAPI stand-in beside it. Its session can't start while the protocol's strings are
    /// placeholders (see the README), so what runs is the connect up to the sign-in, the requests
    /// the provider refuses, the security definitions from its reference data and the framing.
    /// </summary>
    public class AlfaDirectTests
    {
        private readonly AlfaDirect alfa;

        public AlfaDirectTests()
        {
            TestHost.Run();
            alfa = (AlfaDirect)ProviderManager.Providers["S5304"];
        }

        [Fact]
        public void ConnectStopsAtTheHiddenSignInAddress()
        {
            // The protocol version comes from ADAPI first; the address to send it to is hidden.
            string output = TestHost.Run("connect 27");
            Assert.Contains("S5304: error System.UriFormatException", output);
            Assert.Equal(ProviderStatus.Disconnected, alfa.Status);
        }

        [Fact]
        public void RequestsItCannotServeAreErrors()
        {
            // No server id (paper_no) in the instrument's CFICode, an order it never sent, a replace.
            TestHost.Run("instrument ADX1 CS", "marketdata 27 ADX1");
            alfa.SendOrderCancelRequest(new OrderCancelRequest { OrigClOrdID = "A1" });
            alfa.SendOrderCancelReplaceRequest(new OrderCancelReplaceRequest());
            string output = TestHost.Printed();
            Assert.Contains("S5304: error S5464", output);
            Assert.Contains("S5304: error S5556", output);
            Assert.Contains("S5304: error S5640", output);
        }

        [Fact]
        public void SecurityDefinitionsFromTheReferenceData()
        {
            // A share (type code S898) traded on two places, and an active of a type with no FIX
            // security type, which is left out.
            alfa.GetStore().AddActives(new Active[] {
                new Active { p_code = "GAZP", at_code = "S898", nominal_curr = "RUB" },
                new Active { p_code = "OFZ", at_code = "S970" } });
            alfa.GetStore().AddPapers(new Paper[] {
                new Paper { paper_no = 11, p_code = "GAZP", place_code = "MICEX" },
                new Paper { paper_no = 12, p_code = "GAZP", place_code = "RTS" },
                new Paper { paper_no = 13, p_code = "OFZ", place_code = "MICEX" } });
            try
            {
                string output = TestHost.Run("secdef 27");
                Assert.Contains("of 2: GAZPS573211 S1058 MICEX RUB", output);
                Assert.Contains("of 2: GAZPS573212 S1058 RTS RUB", output);
                Assert.DoesNotContain("OFZ", output);
                Assert.Contains("of 1: GAZPS573212 S1058 RTS", TestHost.Run("secdef 27 gazps573212"));
                Assert.DoesNotContain("security definition", TestHost.Run("secdef 27 GAZP S1100"));
            }
            finally
            {
                alfa.GetStore().Clear();
            }
        }

        [Fact]
        public void RepliesAreCutAtTheEndMarkerAndReadByTheirHeader()
        {
            // Placeholders throughout: rows end at S0, fields at S, a reply at S5074, and the
            // header's version follows S8.
            Parsing.MessageReader reader = new Parsing.MessageReader();
            reader.Append("S100\r\n7SokS1S1S1");
            Assert.Null(reader.ReadMessage());
            reader.Append("23S5074S136S82\r\n41SA1S042SA2S5074S999\r\n");
            OpMsgIdBlock reply = Assert.IsType<OpMsgIdBlock>(reader.ReadMessage());
            Assert.Equal("S100", reply.GetTableLabel());
            Assert.Equal(new object[] { 7, "ok", 1, 1, "123" }, new object[] { reply.CommandID, reply.Text, reply.Status, reply.LastMsgFlag, reply.Data });
            OrderReplies.OrdersReply orders = Assert.IsType<OrderReplies.OrdersReply>(reader.ReadMessage());
            Assert.Equal("S136", orders.GetTableLabel());
            Assert.Equal(new[] { 41, 42 }, System.Array.ConvertAll(orders.Orders, o => o.ord_no));
            Assert.Equal("A2", orders.Orders[1].acc_code);
            Assert.Null(reader.ReadMessage());
            reader.Append("S5074");
            Assert.Equal("S999", Assert.IsType<Replies.TextReply>(reader.ReadMessage()).GetTableLabel());
        }
    }
}
