namespace TelbeRen.ValiFrame.Base
{
    /// <summary> How the instruments are to be connected to the device under test: a description and a picture. </summary>
    public class VFConnectionSetup : VFObject
    {
        public VFConnectionSetup(string name, string description, string imageFile) : base(name)
        {
            Description = description;
            ImageFile = imageFile;
        }

        public string ImageFile { get; }
    }
}
