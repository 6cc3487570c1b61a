/*
 * Contract of a time-ordered series: items are added, updated or removed either by time or by
 * position, and IndexOf turns a time into a position under a SearchOption.
 */
using System;

namespace DrameTix.Data
{
    /// <summary>
    /// A named series of data objects ordered by time.
    /// </summary>
    public interface IDataSeries
    {
        string Name { get; }

        int Count { get; }

        object this[int index] { get; }

        DateTime FirstDateTime { get; }

        DateTime LastDateTime { get; }

        void Add(DateTime dateTime, object obj);

        void Flush();

        void Update(DateTime dateTime, object obj);

        int IndexOf(DateTime dateTime, SearchOption option);

        void RemoveAt(int index);

        void Update(int index, object obj);
    }
}
