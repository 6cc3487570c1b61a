using System;
using System.Linq;
using DrameTix.FIX;
using Xunit;

namespace DrameTix.Tests
{
    public class FixTests
    {
        [Fact]
        public void TypedPropertiesReadAndWriteTheirTags()
        {
            NewOrderSingle order = new NewOrderSingle();
            Assert.False(order.ContainsField(FIXFields.Price));

            order.Side = Side.SellShort;
            order.OrdType = OrdType.StopLimit;
            order.TimeInForce = TimeInForce.GoodForSeconds;
            order.Price = 10.5;
            order.ClOrdID = "A1";
            Assert.Equal('5', order.GetCharValue(FIXFields.Side));
            Assert.Equal('4', ((FIXNewOrderSingle)order).OrdType);
            Assert.Equal('X', order.GetCharValue(FIXFields.TimeInForce));
            Assert.Equal(10.5, order.GetDoubleValue(FIXFields.Price));
            Assert.Equal("A1", order.GetStringValue(11));

            order.SetCharValue(FIXFields.OrdType, 'T');
            order.SetDoubleValue(FIXFields.StopPx, 9.0);
            Assert.Equal(OrdType.TrailingStop, order.OrdType);
            Assert.Equal(9.0, order.StopPx);

            order.RemoveField(FIXFields.Price);
            Assert.False(order.ContainsField(FIXFields.Price));
            Assert.Equal(0.0, order.Price);
            Assert.Equal(new[] { 54, 40, 59, 11, 99 }, order.Fields.Select(f => f.Tag).ToArray());

            // Tags not set read as empty values, the enums as "none" or their first member.
            Assert.Equal("", order.Account);
            Assert.Equal(PositionEffect.Default, order.PositionEffect);
            ExecutionReport report = new ExecutionReport();
            Assert.Equal(OrdStatus.Undefined, report.OrdStatus);
            Assert.Equal(TimeInForce.Day, report.TimeInForce);

            OrderCancelReject reject = new OrderCancelReject();
            reject.CxlRejReason = CxlRejReason.AlreadyPending;
            reject.CxlRejResponseTo = CxlRejResponseTo.CancelReplaceRequest;
            Assert.Equal(3, reject.GetIntValue(FIXFields.CxlRejReason));
            Assert.Equal('2', reject.GetCharValue(FIXFields.CxlRejResponseTo));
        }

        [Fact]
        public void GroupsAreCountedAndKeptInOrder()
        {
            FIXMarketDataRequest request = new FIXMarketDataRequest();
            request.AddGroup(new FIXRelatedSymGroup { Symbol = "AAA" });
            request.AddGroup(new FIXRelatedSymGroup { Symbol = "BBB" });
            request.AddGroup(new FIXMDEntryTypesGroup { MDEntryType = '1' });

            Assert.Equal(2, request.NoRelatedSym);
            Assert.Equal("BBB", request.GetRelatedSymGroup(1).Symbol);
            Assert.Equal(1, request.NoMDEntryTypes);
            Assert.Equal(0, new FIXSecurityDefinition().NoLegs);
        }

        [Fact]
        public void ConvertersMapEveryAliasToOneFixValue()
        {
            Assert.Equal('2', FIXExecType.ToFIX(ExecType.Filled));
            Assert.Equal(ExecType.FILL, FIXExecType.FromFIX('2'));
            Assert.Equal(ExecType.Partial_Fill, ExecType.PartiallyFilled);
            Assert.Equal('4', FIXExecType.ToFIX(ExecType.CANCELED));
            Assert.Equal(ExecType.Undefined, FIXExecType.FromFIX('Z'));
            Assert.Equal(OrdStatus.Pending_New, FIXOrdStatus.FromFIX('A'));
            Assert.Equal('3', FIXTimeInForce.ToFIX(TimeInForce.IOC));
            Assert.Equal(Side.SELL, FIXSide.FromFIX('2'));
            Assert.Equal(1, FIXPutOrCall.ToFIX(PutOrCall.Call));
            Assert.Equal(OrdStatus.New, default(OrdStatus));

            // A FIX value with no enum member is refused rather than read as another one.
            Assert.Throws<ArgumentException>(() => FIXSide.FromFIX('9'));
            Assert.Throws<ArgumentException>(() => FIXOrdType.FromFIX('Z'));
        }
    }
}
