/*
 * HostEntry pairs a host name with a port and prints them as "host:port". MMID is a separate set
 * of string constants. Its BuildCodeNameMap method uses reflection to build a lookup from each
 * constant's value back to the name of its field. The two classes do not call each other.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Reflection;
using System.Drawing.Design;
using DrameTix;
using DrameTix.FIX;
using DrameTix.Data;
using DrameTix.Execution;
using DrameTix.Instruments;

namespace DrameTix.GS
{
    public class HostEntry
    {
        private string host;
        private ushort port;

        /// <summary>
        /// NotifyParentProperty(true) tells a designer property grid to refresh the parent property
        /// when this value is edited.
        /// </summary>
        [NotifyParentProperty(true)]
		public string Host
        {
			get 
            {
                return this.host; 
            }
			set 
            {
                this.host = value; 
            }
		}

        [NotifyParentProperty( true )]
		public ushort Port
        {
			get 
            {
                return this.port; 
            }
			set 
            {
                this.port = value; 
            }
		}

        /// <summary>
        /// No validation is done here, and the ushort type already limits the port to the range 0
        /// to 65535.
        /// </summary>
        public HostEntry(string host, ushort port)
		{
			this.host = host;
			this.port = port;
		}

        public override string ToString()
		{
            // For example, host "localhost" with port 8080 gives "localhost:8080".
            return string.Format( "{0}:{1}", this.host, this.port );
        }
    }
    
    public class MMID
    {
        public const string AMEX = "AMEX";
        public const string ARB = "ARB";
        public const string ARCA = "ARCA";
        public const string BELZ = "BELZ";
        public const string BLZX = "BLZX";
        public const string BRB = "BRB";
        public const string BRUT = "BRUT";
        public const string ERCO = "ERCO";
        public const string INCA = "INCA";
        public const string ISB = "ISB";
        public const string ISLD = "ISLD";
        public const string MLCO = "MLCO";
        public const string MLNX = "MLNX";
        public const string MSE = "MSE";
        public const string NYB = "NYB";
        public const string NYSE = "NYSE";
        public const string OESD = "OESD";
        public const string OESX = "OESX";
        public const string PACF = "PACF";
        public const string PPLN = "PPLN";
        public const string SOES = "SOES";
        public const string TRAC = "TRAC";

        internal static Dictionary<string, string> BuildCodeNameMap() 
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            // Const fields are public static literal fields, so this picks up every constant
            // above; passing null to GetValue works because the fields are static.
            FieldInfo[] fields = typeof( MMID ).GetFields( BindingFlags.Public | BindingFlags.Static );
            foreach (FieldInfo fieldInfo in fields)
                dict.Add( fieldInfo.GetValue( null ) as string, fieldInfo.Name );
            return dict;
        }
    }    
}
