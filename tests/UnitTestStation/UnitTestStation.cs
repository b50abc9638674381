using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Base.UserInteraction;
using TelbeRen.ValiFrame.Sequence;

namespace ValiFrame.Tests.Station
{
    /// <summary> A station with two procedures: one measures an amplitude on the loopback connection, one asks the operator. </summary>
    public class UnitTestStation : VFStation
    {
        public UnitTestStation() : base("UnitTest")
        {
            Connections["Loopback"] = new VFConnectionSetup("Loopback", "Connect the generator output to the analyzer input.", "loopback.png");
        }

        protected override VFProduct CreateProduct()
        {
            return new VFProduct("Loopback Board", new VFProcedure[] { new AmplitudeProcedure(), new OperatorCheckProcedure() });
        }

        private class AmplitudeProcedure : VFProcedure
        {
            private readonly VFParameter<double> m_Gain = new VFParameter<double>("Gain", 1) { DefaultValue = "1" };

            public AmplitudeProcedure() : base(1, "Amplitude", "Loopback")
            {
                Properties.Add(m_Gain);
            }

            protected override bool Execute(VFProcedureResult result)
            {
                var amplitude = new VFValue("Amplitude", 0.5 * m_Gain.Value, UnitType.Volt);
                result.Values.Add(amplitude);
                return amplitude.Value <= 1;
            }
        }

        private class OperatorCheckProcedure : VFProcedure
        {
            public OperatorCheckProcedure() : base(2, "Operator Check", null)
            {
            }

            protected override bool Execute(VFProcedureResult result)
            {
                ResultE answer = Services.UserInteraction.ShowMessage("Is the LED on?", "Check", OptionsE.YesNo, IconE.Question, DefaultOptionE.Button1);
                result.Values.Add(new VFString("Answer", answer.ToString()));
                return answer == ResultE.Yes;
            }
        }
    }
}
