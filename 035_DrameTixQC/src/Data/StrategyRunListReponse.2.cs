/*
 * Describes one strategy run as an Event holding name, timestamp, IP, port, solution, mode, id,
 * client id and a completion flag. Name, IP, Port, Solution and Mode are fixed at construction,
 * while Id, ClientId and IsCompleted stay settable. StrategyRunListReponseStreamer writes these
 * fields in constructor order after a flag byte.
 */
using System;
using DrameTix.QC.Streamers;

namespace DrameTix.QC.Data
{
    /// <summary>
    /// Implicit values: Running is 0 and Completed is 1.
    /// </summary>
    public enum StrategyRunState
    {
        Running,
        Completed
    }
   public class StrategyRunListReponse:Event
    {
        string name;
        string ip;
        int port;
        string solution;
        string mode;
        double id;
        int clientId;
        bool isCompleted;

        public double Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Name
        {
            get { return name; }
        }

        public string IP
        {
            get { return ip; }
        }

        public int Port
        {
            get { return port; }
        }

        public string Solution
        {
            get { return solution; }
        }

        public string Mode
        {
            get { return mode; }
        }

        public int ClientId
        {
            get { return clientId; }
            set { clientId = value; }
        }

        public bool IsCompleted
        {
            get { return isCompleted; }
            set { this.isCompleted = value; }
        }
        public StrategyRunListReponse(string name, DateTime dateTime,string ip,int port,string solution,string mode,double id,int clientId,bool isCompleted)
        {
            this.name = name;
            // Assigns the timestamp to the dateTime member inherited from Event; the streamer
            // reads it back through the DateTime property.
            this.dateTime = dateTime;
            this.ip = ip;
            this.port = port;
            this.solution = solution;
            this.mode = mode;
            this.id = id;
            this.clientId = clientId;
            this.isCompleted = isCompleted;
        }
    }
}
