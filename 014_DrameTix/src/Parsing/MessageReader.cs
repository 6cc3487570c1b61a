/*
 * Accumulates incoming text and cuts complete messages from it one at a time, each ending with the
 * delimiter from resource 5074. The first line of a message, with any suffix from resource 8
 * removed, picks which TableReply type to build, and the rest of the message becomes that reply's
 * content. A header with no matching type falls back to a TextReply. Append and ReadMessage share
 * the buffered text, so a caller appends received data and then calls ReadMessage until it returns
 * null.
 */
namespace Parsing
{
    using System;
    using System.Collections.Generic;
    using TableReplies;
    using ResourceStrings;

    internal class MessageReader
    {
        /// <summary>
        /// A static header-to-case table shared by every reader and built the first time a message
        /// has a header.
        /// </summary>
        private static Dictionary<string, int> dictionary;

        /// <summary>
        /// Holds unconsumed text; a partial message stays here until a later Append completes it.
        /// </summary>
        private string text;

        public MessageReader()
        {
            this.text = string.Empty;
        }

        public void Append(string text)
        {
            this.text += text;
        }

        public TableReply ReadMessage()
        {
            TableReply message = null;
            // No delimiter yet means the message is incomplete, so nothing is consumed and null is
            // returned.
            int index = this.text.IndexOf(StringTable.GetResource(5074));
            if (index < 0)
            {
                return message;
            }
            // The cut message keeps its delimiter, and exactly that span is removed from the
            // buffer, so any following message stays queued for the next call.
            string str = this.text.Substring(0, index + StringTable.GetResource(5074).Length);
            this.text = this.text.Remove(0, index + StringTable.GetResource(5074).Length);
            System.IO.StringReader reader = new System.IO.StringReader(str);
            // The header is the first line of the span, and everything after it is passed to
            // SetContent below.
            string strA = this.TrimVersion(reader.ReadLine());
            string str3 = reader.ReadToEnd();
            if (strA != null)
            {
                if (dictionary == null)
                {
                    dictionary = new Dictionary<string, int>(16) {
                        { StringTable.GetResource(5968), 0 },
                        { StringTable.GetResource(5756), 1 },
                        { StringTable.GetResource(14), 2 },
                        { StringTable.GetResource(28), 3 },
                        { StringTable.GetResource(4694), 4 },
                        { StringTable.GetResource(800), 5 },
                        { StringTable.GetResource(42), 6 },
                        { StringTable.GetResource(56), 7 },
                        { StringTable.GetResource(122), 8 },
                        { StringTable.GetResource(136), 9 },
                        { StringTable.GetResource(148), 10 },
                        { StringTable.GetResource(166), 11 },
                        { StringTable.GetResource(180), 12 },
                        { StringTable.GetResource(82), 13 },
                        { StringTable.GetResource(70), 14 },
                        { StringTable.GetResource(100), 15 }
                    };
                }
                int num;
                // The numbers map each known header to one reply type; for example, a header equal
                // to resource 5968 builds a ServerResponse.
                if (dictionary.TryGetValue(strA, out num))
                {
                    switch (num)
                    {
                        case 0:
                            message = new Authentication.ServerResponse();
                            break;

                        case 1:
                            message = new DrameTix.AD.API.STBlock();
                            break;

                        case 2:
                            message = new SubAccountReplies.SubAccountsReply();
                            break;

                        case 3:
                            message = new AccountReplies.AccountsReply();
                            break;

                        case 4:
                            message = new Design.ActiveLists.ActiveListContent();
                            break;

                        case 5:
                            message = new Replies.BalancesReply();
                            break;

                        case 6:
                            message = new EmitentReplies.EmitentsReply();
                            break;

                        case 7:
                            message = new ExchangeReplies.ExchangesReply();
                            break;

                        case 8:
                            message = new PaperReplies.PapersReply();
                            break;

                        case 9:
                            message = new OrderReplies.OrdersReply();
                            break;

                        case 10:
                            message = new Replies.DocTemplatesReply();
                            break;

                        case 11:
                            message = new Replies.TradePlacesReply();
                            break;

                        case 12:
                            message = new Replies.TradesReply();
                            break;

                        case 13:
                            message = new MarketDataReplies.MarketDataSnapshotReply();
                            break;

                        case 14:
                            message = new MarketDataReplies.MarketDataUpdateReply();
                            break;

                        case 15:
                            message = new DrameTix.AD.API.OpMsgIdBlock();
                            break;
                    }
                }
            }
            // An unrecognised or null header yields a TextReply built from that header text.
            if (message == null)
            {
                message = new Replies.TextReply(strA);
            }
            if (message != null)
            {
                message.SetContent(str3);
            }
            return message;
        }

        private string TrimVersion(string value)
        {
            // Cuts the header at the first occurrence of the resource 8 marker. For example, if
            // the marker starts at position 5, only the first five characters remain as the lookup
            // key.
            int index = value.IndexOf(StringTable.GetResource(8));
            if (index != -1)
            {
                value = value.Substring(0, index);
            }
            return value;
        }
    }
}
