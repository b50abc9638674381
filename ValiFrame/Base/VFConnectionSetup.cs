using System.Collections.Generic;
using TelbeRen.ValiFrame.Base.Drawing;

namespace TelbeRen.ValiFrame.Base
{
    /// <summary> How the instruments are to be connected to the device under test: a description and a picture. </summary>
    public class VFConnectionSetup : VFObject
    {
        public VFConnectionSetup()
        {
        }

        public VFConnectionSetup(string name, string description, string imageFile) : base(name)
        {
            Description = description;
            ImageFile = imageFile;
        }

        public string ImageFile { get; }

        /// <summary> The diagram: instruments, cables and terminations. </summary>
        public List<VFDrawingObject> DrawingObjects { get; private set; } = new List<VFDrawingObject>();

        public void SetObjects(List<VFDrawingObject> drawingObjects)
        {
            DrawingObjects = drawingObjects;
        }
    }

    /// <summary> Gives the connection setups of an instrument system by their names. </summary>
    public interface IVFConnectionProvider
    {
        VFConnectionSetup CreateConnectionSetup(string connection);
    }
}
