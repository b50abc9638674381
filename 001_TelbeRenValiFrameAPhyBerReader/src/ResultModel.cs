/*
 * JSON shape of the A-PHY command line tool's reply, with the wire names set by each DataMember.
 * ToString turns it back into JSON, so log lines show the full reply.
 */
using System.Runtime.Serialization;
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.APhyBerReader
{
    [DataContract]
    public class ResultModel
    {
        [DataMember(Name = "success")] public bool Success { get; set; }

        [DataMember(Name = "errorCode")] public int ErrorCode { get; set; }

        [DataMember(Name = "value")] public long Value { get; set; }

        [DataMember(Name = "message")] public string Message { get; set; }

        public override string ToString()
        {
            return VFUtilities.JsonSerializeToString(this);
        }
    }
}
