/*
 * Holds an ordered list of parameter names as VFString entries, and it can be rebuilt from a
 * DataTable.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using TelbeRen.ValiFrame.Base;


namespace TelbeRen.ValiFrame.Data
{
    #region VFParameterBunchData
    [Serializable]
    public class VFParameterBunchData : VFObjectList
    {
        public VFParameterBunchData(string name)
            : base(name)
        {
            AllowedObjectTypes.Add(typeof(VFString));
        }

        /// <summary>
        /// The serialization data is ignored, so the object gets a fixed name and no entries.
        /// </summary>
        public VFParameterBunchData(SerializationInfo info, StreamingContext context)
            : base("Deserialized Object")
        {
        }

        public void AddParameter(string parameterName)
        {
            // Count is read before the add, so entries are named "Parameter 0", "Parameter 1" and
            // so on.
            Add(new VFString(string.Format("Parameter {0}", Count), parameterName));
        }

        public override bool FromDataTable(DataTable dataTable, ref int index)
        {
            // Clearing first makes loading replace the current entries instead of adding to them.
            Clear();
            if (!base.FromDataTable(dataTable, ref index))
                return false;

            return true;
        }
    }
    #endregion
} //namespace TelbeRen.ValiFrame.Data
