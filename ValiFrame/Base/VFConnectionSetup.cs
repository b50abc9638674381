using System.Collections.Generic;
using System.Drawing;
using System.IO;
using TelbeRen.ValiFrame.Base.Drawing;

namespace TelbeRen.ValiFrame.Base
{
    /// <summary> A connection of the instruments that a test needs, as a remote client is told of it. </summary>
    public interface IConnection
    {
    }

    /// <summary> How the instruments are to be connected to the device under test: a description and a picture. </summary>
    public class VFConnectionSetup : VFObject, IConnection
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

        /// <summary> The picture's file name, as remote clients are given it. </summary>
        public string ImageName => ImageFile;

        /// <summary> The picture of the connection; null where its file is not there. </summary>
        public Bitmap Picture => File.Exists(ImageFile) ? new Bitmap(ImageFile) : null;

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
