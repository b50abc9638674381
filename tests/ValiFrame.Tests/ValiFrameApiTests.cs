/*
 * Exercises ValiFrameAPI and its subclass ValiFrameRemote against the "UnitTest" application found
 * beside the test assembly, in product group UnitSelfTest. The tests cover procedure runs and
 * their XML results in both formats, answering dialogs through DialogPopUp, and setting
 * properties. They also cover the license calls and exporting the log to JSON. Procedures can only
 * be run after InitUnitTestStation has pointed the API at that folder and initialised the
 * application. Each test disposes its API through using.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Logging;
using TelbeRen.ValiFrame.ValiFrameAPI;
using Xunit;
using Remote = TelbeRen.ValiFrame.ValiFrameRemote;

namespace ValiFrame.Tests
{
    public class ValiFrameApiTests
    {
        /// <summary>
        /// The constraint lets the same setup serve ValiFrameRemote, which derives from
        /// ValiFrameAPI. Setting the directory must come first, because the application list and
        /// InitApplication read from it.
        /// </summary>
        private static T InitUnitTestStation<T>(T api) where T : ValiFrameAPI
        {
            api.SetValiFrameDirectory(Path.GetDirectoryName(typeof(ValiFrameApiTests).Assembly.Location));
            Assert.Contains("UnitTest", api.GetApplications());
            Assert.True(api.InitApplication("UnitTest"));
            return api;
        }

        [Fact]
        public void RunsAProcedureWithTheSettingsThatWereSetAndAsksForItsConnection()
        {
            using (var api = InitUnitTestStation(new ValiFrameAPI(ProductGroupE.UnitSelfTest)))
            {
                // Version2 wraps the result in a ProcedureResult element; Version1, used further
                // down, puts Status on the root element itself.
                api.SetXmlResultFormat(ResultFormatE.Version2);
                IConnection connection = null;
                int completedId = 0;
                api.ConnectionChangeRequired += setup => connection = setup;
                api.ProcedureCompleted += (id, xml) => completedId = id;

                Assert.Equal(Tuple.Create(1, "Amplitude"), api.GetProcedures()[0]);
                Assert.True(api.SetProcedureProperty("Amplitude", "Gain", "3"));
                // Procedure 1 has no "Offset" property, so setting it by id returns false rather
                // than throwing.
                Assert.False(api.SetProcedureProperty(1, "Offset", "3"));
                // With Gain set to 3 the run fails and reports 1.5 V. During the run the
                // ConnectionChangeRequired and ProcedureCompleted handlers receive the connection
                // setup and id 1.
                XElement result = XElement.Parse(api.RunProcedure(1)).Element("ProcedureResult");

                Assert.Equal("Failed", (string)result.Attribute("Status"));
                Assert.Equal("1.5 V", (string)result.Element("Value").Attribute("Value"));
                Assert.Equal(1, completedId);
                Assert.Equal("Connect the generator output to the analyzer input.", ((VFConnectionSetup)connection).Description);

                // Restoring the defaults makes the same procedure pass again.
                api.SetProcedurePropertiesToDefault(1);
                Assert.Equal("Passed", (string)XElement.Parse(api.RunProcedure(1)).Element("ProcedureResult").Attribute("Status"));
                // Running an empty list is expected to leave the stored result of procedure 1 in
                // place, still Passed.
                api.RunProcedures(new int[0]);
                Assert.Equal("Passed", (string)XElement.Parse(api.GetXMLProcedureResult(1)[0]).Element("ProcedureResult").Attribute("Status"));
            }
        }

        [Fact]
        public void WithoutHandlersAModalDialogIsShownModallyButAChangeOfConnectionHoldsUpNoRun()
        {
            using (var api = InitUnitTestStation(new ValiFrameAPI(ProductGroupE.UnitSelfTest)))
            using (var dialog = new Form())
            {
                bool shownModally = false;
                // Setting DialogResult closes a modal form, so ShowDialog returns as soon as Modal
                // has been recorded.
                dialog.Load += (sender, e) => { shownModally = dialog.Modal; dialog.DialogResult = DialogResult.OK; };
                TelbeRen.ValiFrame.UserInterface.VFDialogManager.GetInstance().ShowDialog(this, dialog, true);
                Assert.True(shownModally);
                // No ConnectionChangeRequired handler is attached, yet the run must finish within
                // 30 seconds. The thread is a background thread so a hang cannot keep the test
                // process alive.
                var run = new Thread(() => api.RunProcedure(1)) { IsBackground = true };
                run.Start();
                Assert.True(run.Join(TimeSpan.FromSeconds(30)));
            }
        }

        [Fact]
        public void RemoteClientAnswersTheOperatorsQuestionAndGetsVersion1Results()
        {
            using (var remote = InitUnitTestStation(new Remote.ValiFrameRemote(ProductGroupE.UnitSelfTest)))
            {
                remote.SetXmlResultFormat(Remote.ResultFormatE.Version1);
                Remote.VFDialogInformation question = null;
                remote.DialogPopUp += (sender, dialog) =>
                {
                    question = dialog;
                    // Answering No to the MessageBox of procedure 2 fails it. In Version1 the
                    // answer is the text of the Value element, not a Value attribute.
                    dialog.DialogResult = DialogResult.No;
                };

                XElement result = XElement.Parse(remote.RunProcedure(2));

                Assert.Equal(Remote.VFDialogE.MessageBox, question.DialogType);
                Assert.Equal("Is the LED on?", question.DialogText);
                Assert.Equal("Failed", (string)result.Attribute("Status"));
                Assert.Equal("No", (string)result.Element("Value"));
                Assert.Null(result.Element("Value").Attribute("Value"));
            }
        }

        [Fact]
        public void RemoteClientsInputTextReachesTheProcedure()
        {
            using (var remote = InitUnitTestStation(new Remote.ValiFrameRemote(ProductGroupE.UnitSelfTest)))
            {
                remote.SetXmlResultFormat(Remote.ResultFormatE.Version2);
                // Only the typed text is set here; procedure 3 is expected to pass and report it
                // as its value.
                remote.DialogPopUp += (sender, dialog) => dialog.InputText = "SN-42";

                XElement result = XElement.Parse(remote.RunProcedure(3)).Element("ProcedureResult");

                Assert.Equal("Passed", (string)result.Attribute("Status"));
                Assert.Equal("SN-42", (string)result.Element("Value").Attribute("Value"));
            }
        }

        [Fact]
        public void ANotOkAnswerGivesTheProceduresFailedResult()
        {
            using (var api = InitUnitTestStation(new ValiFrameAPI(ProductGroupE.UnitSelfTest)))
            {
                api.SetXmlResultFormat(ResultFormatE.Version2);
                api.DialogPopUp += (sender, dialog) =>
                    dialog.DialogResult = dialog.DialogType == VFDialogE.UserDecisionDialog ? DialogResult.No : DialogResult.OK;

                XElement result = XElement.Parse(api.RunProcedure(3)).Element("ProcedureResult");

                Assert.Equal("Failed", (string)result.Attribute("Status"));
            }
        }

        [Fact]
        public void ASettingGivenAsAnObjectTakesItsValue()
        {
            using (var api = InitUnitTestStation(new ValiFrameAPI(ProductGroupE.UnitSelfTest)))
            {
                // A VFValue carries name, number and unit, and the property list reports it
                // formatted as "9 V".
                Assert.True(api.SetApplicationProperty(new VFValue("Supply", 9, UnitType.Volt)));
                Assert.Equal("9 V", api.GetApplicationPropertiesList()["Supply"]);
            }
        }

        [Fact]
        public void AnAnswerThatTheDialogDoesNotOfferEndsTheProcedureWithAnError()
        {
            using (var api = InitUnitTestStation(new ValiFrameAPI(ProductGroupE.UnitSelfTest)))
            {
                api.SetXmlResultFormat(ResultFormatE.Version2);
                // OK is not one of the answers procedure 2's question offers, so the run ends with
                // status Error rather than Failed.
                api.DialogPopUp += (sender, dialog) => dialog.DialogResult = DialogResult.OK;

                XElement result = XElement.Parse(api.RunProcedure(2)).Element("ProcedureResult");

                Assert.Equal("Error", (string)result.Attribute("Status"));
                Assert.StartsWith("Invalid dialog result", (string)result.Element("Error"));
            }
        }

        [Fact]
        public void NoLicenceIsOfferedOrReservedWhileTheLicenceServerRefuses()
        {
            // Licenses need no initialised application. With the license server refusing, nothing
            // is listed and the reservation returns false.
            using (var api = new ValiFrameAPI(ProductGroupE.UnitSelfTest))
            {
                Assert.Empty(api.GetAvailableLicenses());
                Assert.False(api.ReserveLicenses(new[] { "1000" }));
            }
        }

        [Fact]
        public void ExportsTheLogAsJsonEntries()
        {
            using (var api = new ValiFrameAPI(ProductGroupE.UnitSelfTest))
            {
                // A Guid name keeps runs from sharing a file; the file is deleted at the end.
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
                string logged = null;
                // LogChanged fires for every entry; only the one carrying this message is kept,
                // and other entries leave the captured value unchanged.
                api.LogChanged += entry => logged = entry.Contains("Fixture not closed") ? entry : logged;
                VFLogger.Instance.Warning("Fixture not closed");

                api.ExportLogToJson(file);

                // A log line holds a second-precision ISO timestamp, tab, severity, tab, and the
                // message prefixed with "[ValiFrame] ".
                Assert.Matches(@"^\d{4}-\d\d-\d\dT\d\d:\d\d:\d\d\tWarning\t\[ValiFrame\] Fixture not closed$", logged);
                Assert.Contains("\"Severity\":\"Warning\",\"Messages\":[\"[ValiFrame] Fixture not closed\"]", File.ReadAllText(file));
                File.Delete(file);
            }
        }
    }
}
