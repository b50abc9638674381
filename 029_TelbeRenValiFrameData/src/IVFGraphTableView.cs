/*
 * Live view onto one graph table: Init takes a VFTableData and whether to import its column data,
 * AddEntry and SetEntry fill cells by column ID, and the X/Y methods feed plots by plot ID. Every
 * operation reports success as a bool.
 */
using TelbeRen.ValiFrame.Base;
using System.Drawing;


namespace TelbeRen.ValiFrame.Data
{
    public interface IVFGraphTableView
    {
        bool Init(VFTableData table, bool importColumnData);

        Rectangle WindowPosition { get; set; }

        bool Print(bool printGraph, bool printTable);

        /// <summary>
        /// Holds one DataTransferModeType value: Instantaneous (0) or WaitForRowCompletion (1).
        /// </summary>
        DataTransferModeType DataTransferMode { get; set; }

        bool AddEntry(long columnID, string entry);

        bool AddEntry(long columnID, string entry, VFColor color);

        bool AddEntry(long columnID, VFValue entry);

        bool AddEntry(long columnID, VFValue entry, VFColor color);

        /// <summary>
        /// SetEntry takes an explicit row number, whereas AddEntry takes none.
        /// </summary>
        bool SetEntry(long columnID, int rowNumber, string entry);

        bool SetEntry(long columnID, int rowNumber, VFValue entry);

        bool SetX(VFValue x);

        bool AddY(long plotID, VFValue y);

        bool AddYdY(long plotID, VFUncertainValue y);

        bool AddXY(long plotID, VFValue x, VFValue y);

        bool AddXYdY(long plotID, VFValue x, VFUncertainValue y);

        bool SetParameter(string parameterName, string parameterValue);
    }
}
