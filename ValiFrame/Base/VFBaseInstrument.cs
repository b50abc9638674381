namespace TelbeRen.ValiFrame.Base
{
    /// <summary> An instrument driver: its name, maker and model, whatever bus it is reached through. </summary>
    public abstract class VFBaseInstrument : IVFInstrument
    {
        protected readonly VFString m_model = new VFString("Model", "");
        protected readonly VFString m_company = new VFString("Company", "");

        protected VFBaseInstrument(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public abstract bool Connected { get; }
        public string Model => m_model.Value;
        public string Company => m_company.Value;

        public virtual void OnCreate()
        {
        }
    }
}
