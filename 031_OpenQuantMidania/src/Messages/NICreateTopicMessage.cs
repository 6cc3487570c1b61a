using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace OpenQuant.Midania.Messages
{
    /// <summary>
    /// Outgoing subscription request: the header plus fixed fields, followed by
    /// NumberOfMemberObjects 33-byte MarketDataObjects records.
    /// </summary>
    public class NICreateTopicMessage
    {
        public HeaderMessage header;
        public List<MarketDataObjects> marketDataObjects;

        /// <summary>
        /// From xml specifications
        /// </summary>
        public const Int32 messageType = 3004; // NICreateTopic_MessageType
        public const Int32 headerLen = Message.headerLen;
        public const Int32 topicIDLen = 10;
        public const Int32 bidAskLayerListSizeLen = 2;
        public const Int32 receiveBidAskLayersLen = 1;
        public const Int32 receiveLastLen = 1;
        public const Int32 requestedResponseTypeLen = 1;
        public const Int32 numberOfMemberObjectsLen = 3;

        public const Int32 headerPos = 0;
        /// <summary>
        /// Offsets: TopicID at 26, layer count at 36, the two flags at 38 and 39, response type at
        /// 40, member count at 41, and objects from 44.
        /// </summary>
        public const Int32 topicIDPos = headerLen;
        public const Int32 bidAskLayerListSizePos = topicIDPos + topicIDLen;
        public const Int32 receiveBidAskLayersPos = bidAskLayerListSizePos + bidAskLayerListSizeLen;
        public const Int32 receiveLastPos = receiveBidAskLayersPos + receiveBidAskLayersLen;
        public const Int32 requestedResponseTypePos = receiveLastPos + receiveLastLen;
        public const Int32 numberOfMemberObjectsPos = requestedResponseTypePos + requestedResponseTypeLen;
        public const Int32 marketDataObjectsPos = numberOfMemberObjectsPos + numberOfMemberObjectsLen;
        
        /// <summary>
        /// A user-defined number used to match this reply with the sent create topic. 
        /// This must match the TopicID field in the NICreateTopic_Message
        /// </summary>
        public String TopicID { get; set; }
        
        /// <summary>
        /// This value specifies how many bid/ask layers will be part of the reply message.
        /// The value must be between zero and five. 
        /// If a value of zero is specified, then no bid/ask layers will be returned.
        /// </summary>
        public Int32 BidAskLayerListSize { get; set; }
        
        /// <summary>
        /// A flag to indicate whether bid/ask layer updates will be returned. 
        /// A value of 0 means to not expect Ni Bid/Ask data messages. A value of 1 means to expect Ni Bid/Ask data messages.
        /// </summary>
        public Int32 ReceiveBidAskLayers { get; set; }
        
        /// <summary>
        /// A flag to indicate whether last messages will be returned. A value of 0 means to not expect Ni Lasts data messages. 
        /// A value of 1 means to expect Ni Lasts data messages.
        /// </summary>
        public Int32 ReceiveLast { get; set; }
        
        /// <summary>
        /// A value of 'S' will return an acknowledgement even if no requested symbols are returned.
        /// A value of 'V' will only return an acknowledgement if there are symbols returned from the request.
        /// </summary>
        public Char RequestedResponseType { get; set; }
        
        /// <summary>
        /// The number of member objects that will be sent in the Create Topic Message.
        /// </summary>
        public Int32 NumberOfMemberObjects { get; set; }

        /// <summary>
        /// Only the message type is set on the header. Every other field must be filled in before
        /// GetBytes is called.
        /// </summary>
        public NICreateTopicMessage()
        {

            // header part
            header = new HeaderMessage();
            header.MessageType = NICreateTopicMessage.messageType;

            // object list
            marketDataObjects = new List<MarketDataObjects>();
        }

        /// <summary>
        /// NumberOfMemberObjects decides the buffer size, while marketDataObjects.Count decides how
        /// many records are written. They must be equal. More objects than the count overflow the
        /// buffer and BlockCopy throws, and fewer leave zero bytes at the end.
        /// </summary>
        public byte[] GetBytes()
        {
            // set the array size
            int resultSize = marketDataObjectsPos + (this.NumberOfMemberObjects * 33);
            byte[] result = new byte[resultSize];
                        
            // fill in the header part
            byte[] helpHeaderString = this.header.GetBytes();
            // A null TopicID throws here. "42" becomes "0000000042". PadLeft never shortens a
            // value, and BlockCopy then takes only the first 10 bytes, so longer IDs lose their
            // rightmost characters.
            byte[] helpTopicIDString = System.Text.Encoding.ASCII.GetBytes(this.TopicID.ToString().PadLeft(topicIDLen, '0'));
            // Values must fit their widths: at most 2 digits for layers, 1 for each flag and 3 for
            // the member count.
            byte[] helpBidAskLayerListSizeString = System.Text.Encoding.ASCII.GetBytes(this.BidAskLayerListSize.ToString().PadLeft(2, '0'));
            byte[] helpReceiveBidAskLayersString = System.Text.Encoding.ASCII.GetBytes(this.ReceiveBidAskLayers.ToString().PadLeft(1, '0'));
            byte[] helpReceiveLastString = System.Text.Encoding.ASCII.GetBytes(this.ReceiveLast.ToString().PadLeft(1, '0'));
            // An unset RequestedResponseType is '\0' and is sent as a zero byte.
            byte[] helpRequestedResponseTypeString = System.Text.Encoding.ASCII.GetBytes(this.RequestedResponseType.ToString().PadLeft(1, ' '));
            byte[] helpNumberOfMemberObjectsString = System.Text.Encoding.ASCII.GetBytes(this.NumberOfMemberObjects.ToString().PadLeft(3, '0'));
                        
            // The header's bytes must be at least headerLen long, or the copy throws.
            System.Buffer.BlockCopy(helpHeaderString, 0, result, 0, headerLen);                      
            System.Buffer.BlockCopy(helpTopicIDString, 0, result, topicIDPos, topicIDLen);
            System.Buffer.BlockCopy(helpBidAskLayerListSizeString, 0, result, bidAskLayerListSizePos, bidAskLayerListSizeLen);
            System.Buffer.BlockCopy(helpReceiveBidAskLayersString, 0, result, receiveBidAskLayersPos, receiveBidAskLayersLen);
            System.Buffer.BlockCopy(helpReceiveLastString, 0, result, receiveLastPos, receiveLastLen);
            System.Buffer.BlockCopy(helpRequestedResponseTypeString, 0, result, requestedResponseTypePos, requestedResponseTypeLen);
            System.Buffer.BlockCopy(helpNumberOfMemberObjectsString, 0, result, numberOfMemberObjectsPos, numberOfMemberObjectsLen);

            
            //Put MarketDataObjects into byte array
            for (int i = 0; i < marketDataObjects.Count; i++)
            {                
                byte[] singleMarketDataObject = marketDataObjects[i].GetBytes();
                // Each record occupies slot i at 44 + 33 × i.
                System.Buffer.BlockCopy(singleMarketDataObject, 0, result, marketDataObjectsPos + (i * 33), 33);
            }

            return result;
        }

    }
}
