// Stand-in for ExitGames.Client.Photon (Photon's client library): Hashtable and OperationResponse.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get { return TryGetValue(key, out var v) ? v : null; }
            set { base[key] = value; }
        }
    }

    public class OperationResponse
    {
        public byte OperationCode;
        public short ReturnCode;
        public string DebugMessage;
        public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();
        public object this[byte parameterCode]
        {
            get { return Parameters.TryGetValue(parameterCode, out var v) ? v : null; }
            set { Parameters[parameterCode] = value; }
        }
        public override string ToString() { return "OperationResponse " + OperationCode + ": ReturnCode: " + ReturnCode; }
    }
}
