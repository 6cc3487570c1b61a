/*
 * The kinds of database file groups, used to label and name backup entries.
 */
namespace DatabaseManager
{
    enum DatabaseGroupType
    {
        DataSeries,
        Instruments,
        Portfolios,
        Execution
    }
}
