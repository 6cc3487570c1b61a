using System;
using DrameTix.FIX;
using DrameTix.Instruments;

namespace DrameTix.Simulation
{
    /// <summary>
    /// An order that SimulationExecutionService sends at its time: instrument, side, type,
    /// prices, quantity and text. A disabled entry is kept but not sent.
    /// </summary>
    public class OrderEntry
    {
        public DateTime DateTime { get; set; }

        public Instrument Instrument { get; set; }

        public Side Side { get; set; }

        public OrdType OrdType { get; set; }

        public double Price { get; set; }

        public double StopPx { get; set; }

        public double OrderQty { get; set; }

        public string Text { get; set; }

        public bool Enabled { get; set; }
    }
}
