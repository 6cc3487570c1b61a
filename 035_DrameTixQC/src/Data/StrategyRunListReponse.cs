/*
 * One entry of a strategy run list holding name, time, network endpoint, solution, mode, ids and a
 * completion flag, all with public setters.
 */
using System;

namespace DrameTix.QC.Data
{
  public class StrategyRunListReponse : DataObject
  {
    public string Name { get; set; }

    public string IP { get; set; }

    public int Port { get; set; }

    public string Solution { get; set; }

    public string Mode { get; set; }

    public int ClientId { get; set; }

    public int Id { get; set; }

    public bool IsCompleted { get; set; }

    public override byte TypeId
    {
      get { return QuantControllerDataType.StrategyRunListReponse; }
    }

    /// <summary>
    /// Copies every argument straight into its property; the dateTime argument sets the inherited
    /// DateTime member.
    /// </summary>
    public StrategyRunListReponse(string name, DateTime dateTime, string ip, int port, string solution, string mode, int id, int clientId, bool isCompleted)
    {
      Name = name;
      DateTime = dateTime;
      IP = ip;
      Port = port;
      Solution = solution;
      Mode = mode;
      Id = id;
      ClientId = clientId;
      IsCompleted = isCompleted;
    }
  }
}
