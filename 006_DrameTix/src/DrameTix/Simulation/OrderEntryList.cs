using System.Collections.Generic;

namespace DrameTix.Simulation
{
    /// <summary>
    /// The order entries of a SimulationExecutionService, in the order added.
    /// </summary>
    public class OrderEntryList : List<OrderEntry>
    {
    }
}
