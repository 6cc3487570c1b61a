using System;
using DrameTix.FIX;

namespace DrameTix.Providers
{
    /// <summary>
    /// A request for history of one instrument. Each request gets its own RequestId when it is
    /// created; the provider's events carry it back.
    /// </summary>
    public class HistoricalDataRequest
    {
        private string requestId;
        private IFIXInstrument instrument;
        private HistoricalDataType dataType;
        private DateTime beginDate;
        private DateTime endDate;
        private long barSize;

        public HistoricalDataRequest()
        {
            this.requestId = Guid.NewGuid().ToString();
        }

        public string RequestId
        {
            get { return requestId; }
        }

        public IFIXInstrument Instrument
        {
            get { return instrument; }
            set { instrument = value; }
        }

        public HistoricalDataType DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }

        public DateTime BeginDate
        {
            get { return beginDate; }
            set { beginDate = value; }
        }

        public DateTime EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }

        /// <summary>
        /// Seconds per bar, for Bar requests.
        /// </summary>
        public long BarSize
        {
            get { return barSize; }
            set { barSize = value; }
        }
    }
}
