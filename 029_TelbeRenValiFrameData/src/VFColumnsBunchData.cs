using System.Data;
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Data
{
    /// <summary>
    /// Class <c>VFColumnsBunchData</c> is a list of column names.
    /// </summary>
    public class VFColumnsBunchData : VFObjectList
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">name given to the <c>VFColumnsBunchData</c></param>
        public VFColumnsBunchData(string name) : base(name)
        {
            AllowedObjectTypes.Add(typeof(VFString));
        }

        /// <summary>
        /// Add a column to the columns bunch.
        /// </summary>
        /// <param name="columnName">Name of the column to add</param>
        public void AddColumn(string columnName)
        {
            Add(new VFString("Column " + this.Count, columnName));
        }

        public override bool FromDataTable(DataTable dataTable, ref int index)
        {
            Clear();
            return base.FromDataTable(dataTable, ref index);
        }
    }
}
