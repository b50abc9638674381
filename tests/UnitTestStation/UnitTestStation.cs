/*
 * Defines a station named UnitTest whose product, a loopback board with a 5 V supply property,
 * carries three numbered procedures. The amplitude procedure reads its Gain parameter, records 0.5
 * times the gain in volts, and passes while that stays at or below 1 V. The two other procedures
 * take no connection, and their result depends only on what the operator answers: one uses a
 * yes/no message, the other an input form followed by a decision form.
 */
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Base.UserInteraction;
using TelbeRen.ValiFrame.Sequence;
using TelbeRen.ValiFrame.UserInterface;
using System.Windows.Forms;

namespace ValiFrame.Tests.Station
{
    /// <summary> A station with a supply setting and three procedures: one measures an amplitude on the loopback connection, two ask the operator. </summary>
    public class UnitTestStation : VFStation
    {
        public UnitTestStation() : base("UnitTest")
        {
            // The key Loopback is the connection name that AmplitudeProcedure passes to its base
            // constructor.
            Connections["Loopback"] = new VFConnectionSetup("Loopback", "Connect the generator output to the analyzer input.", "loopback.png");
        }

        protected override VFProduct CreateProduct()
        {
            var product = new VFProduct("Loopback Board", new VFProcedure[] { new AmplitudeProcedure(), new OperatorCheckProcedure(), new LabelCheckProcedure() });
            product.Properties.Add(new VFValue("Supply", 5, UnitType.Volt));
            return product;
        }

        private class AmplitudeProcedure : VFProcedure
        {
            /// <summary>
            /// Gain starts at 1, so by default the amplitude is 0.5 V and the procedure passes;
            /// DefaultValue is held as text.
            /// </summary>
            private readonly VFParameter<double> m_Gain = new VFParameter<double>("Gain", 1) { DefaultValue = "1" };

            public AmplitudeProcedure() : base(1, "Amplitude", "Loopback")
            {
                Properties.Add(m_Gain);
            }

            protected override bool Execute(VFProcedureResult result)
            {
                var amplitude = new VFValue("Amplitude", 0.5 * m_Gain.Value, UnitType.Volt);
                result.Values.Add(amplitude);
                // Worked example: a gain of 2 gives 1.0 V and passes, while a gain of 2.5 gives
                // 1.25 V and fails.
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
                // Only Yes passes; whatever the reply, its name is stored as the Answer value, so
                // a failed check shows what was chosen.
                ResultE answer = Services.UserInteraction.ShowMessage("Is the LED on?", "Check", OptionsE.YesNo, IconE.Question, DefaultOptionE.Button1);
                result.Values.Add(new VFString("Answer", answer.ToString()));
                return answer == ResultE.Yes;
            }
        }

        /// <summary> Asks for the serial number, then whether the label is readable: passes where it is (OK). </summary>
        private class LabelCheckProcedure : VFProcedure
        {
            public LabelCheckProcedure() : base(3, "Label Check", null)
            {
            }

            protected override bool Execute(VFProcedureResult result)
            {
                // Both forms are disposed when the using blocks end, also when a dialog call
                // throws.
                using (var input = new SynchronizedUserInputForm("Serial number?", "OK"))
                using (var decision = new VFSynchronizedUserDecisionForm("Is the label readable?"))
                {
                    // The result of the serial dialog is ignored; the serial is recorded whichever
                    // button closed it, and only the readability decision sets pass or fail.
                    VFDialogManager.GetInstance().ShowDialog(this, input, true);
                    result.Values.Add(new VFString("Serial", input.GetInput()));
                    return VFDialogManager.GetInstance().ShowDialog(this, decision, true) == DialogResult.OK;
                }
            }
        }
    }
}
