/*
 * Holds one scope drawing that is built in the constructor but joins the group's drawing objects
 * only when PlaceElements runs. PlaceElements puts it at (620, 0) with the default instrument
 * width. The first differential input pair is the one SetupGroup wires during calibration.
 */
using TelbeRen.ValiFrame.APhyConnectionDiagrams.Setup;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Base.Drawing;

namespace TelbeRen.ValiFrame.APhyConnectionDiagrams.Groups
{
    public class ScopeGroup : Group
    {
        private readonly Dso m_Scope;
        /// <summary>
        /// Each read indexes the scope's input list again, giving the first and second pairs.
        /// </summary>
        public SmaDifferentialPair DataInputs1 => m_Scope.AllDataInputs[0];
        public SmaDifferentialPair DataInputs2 => m_Scope.AllDataInputs[1];


        public ScopeGroup(string root)
        {
            m_Scope = new Dso(DsoDiffConnectionE.XV_Connection, root, @"Instruments\Photographic\UXR0134A.vfi");
        }

        public override void PlaceElements()
        {
            m_Scope.SetLocation(620, 0);
            m_Scope.ScaleToWidth(SetupConstants.DefaultInstrumentWidth);
            m_DrawingObjects.Add(m_Scope);
        }
    }
}
