using System.Drawing;
using TelbeRen.ValiFrame.APhyConnectionDiagrams.CustomerDevices;
using TelbeRen.ValiFrame.APhyConnectionDiagrams.Groups;
using TelbeRen.ValiFrame.APhyPatternGenerator;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Instruments;
using TelbeRen.ValiFrame.Base.Drawing;

namespace TelbeRen.ValiFrame.APhyConnectionDiagrams.Setup
{
    /// <summary>
    /// This class creates a <see cref="VFConnectionSetup"/>, describing the connection between instruments in this instrument system.
    /// </summary>
    public class SetupCreator
    {
        /// <summary>SETTINGS: The font used to draw text descriptions. When drawn to a picture, this should be at least as small as picture width divided by 100.</summary>
        public static readonly Font SmallFont = new Font(new Font("Calibri", 12), FontStyle.Bold);

        /// <summary>
        /// Gets the full path this class should start looking for files in.
        /// </summary>
        public string RootFolder { get; }

        /// <summary>
        /// Create a <see cref="SetupCreator"/> instance.
        /// </summary>
        /// <param name="rootFolder">The full path from where the drawing should start looking for instrument files.</param>
        public SetupCreator(string rootFolder)
        {
            RootFolder = rootFolder;
        }

        /// <summary>
        /// Creates the <see cref="VFConnectionSetup"/> with the default values, which can be used by ValiFrame.
        /// This method can be used by <see cref="IVFConnectionProvider"/>
        /// </summary>
        /// <return>The <see cref="VFConnectionSetup"/> that has been created.</return>
        public VFConnectionSetup CreateConnectionSetup()
        {
            return CreateConnectionSetup(new SetupConfig());
        }

        /// <summary>
        /// Creates the <see cref="VFConnectionSetup"/> based on the given <paramref name="config"/>, which can be used by ValiFrame.
        /// This method can be used by <see cref="IVFConnectionProvider"/>
        /// </summary>
        /// <param name="config">The <see cref="SetupConfig"/> to use for configuring the connection.</param>
        /// <return>The <see cref="VFConnectionSetup"/> that has been created.</return>
        public VFConnectionSetup CreateConnectionSetup(SetupConfig config)
        {
            var objectList = config.m_DrawingObjects;

            var generatorGroup = new GeneratorGroup(RootFolder);
            generatorGroup.PlaceElements();
            generatorGroup.AddConnections();
            objectList.AddObjects(generatorGroup.DrawingObjects);
            config.AddVfDrawingInstrument("generator", generatorGroup);

            var powerSupplyGroup = new PowerSupplyGroup(RootFolder);
            powerSupplyGroup.PlaceElements();
            powerSupplyGroup.AddConnections();
            objectList.AddObjects(powerSupplyGroup.DrawingObjects);
            config.AddVfDrawingInstrument("power supply", powerSupplyGroup);

            if (config.Calibration)
            {
                var scopeGroup = new ScopeGroup(RootFolder);
                scopeGroup.PlaceElements();
                scopeGroup.AddConnections();
                objectList.AddObjects(scopeGroup.DrawingObjects);
                config.AddVfDrawingInstrument("scope", scopeGroup);
            }

            if (!config.Calibration)
            {
                var dut = new Dut(RootFolder);
                var linkPartner = new LinkPartner(RootFolder, config.HasExternalClock);
                var laptop = new Laptop(RootFolder);
                var aardvarkI2c = new AardvarkI2C(RootFolder);
                config.AddVfDrawingInstrument("linkpartner", linkPartner).AddVfDrawingInstrument("dut", dut).AddVfDrawingInstrument("laptop", laptop).AddVfDrawingInstrument("aardvarkI2C", aardvarkI2c);

                objectList.AddObjects(dut);
                objectList.AddObjects(linkPartner);
                objectList.AddObjects(laptop);
                objectList.AddObjects(aardvarkI2c);

                if (config.HasExternalClock)
                    objectList.AddObjects(Termination.CreateConnectedAt(generatorGroup.SecondChannel.Negative));
            }

            switch (config.Port)
            {
                case Port.C:
                    AddCPortDrawingObjects(config, objectList);
                    break;
                case Port.D:
                    AddDPortDrawingObjects(config, objectList);
                    break;
                default:
                    throw new System.NotSupportedException("Unsupported port type");
            }

            var setupGroup = new SetupGroup(config);
            setupGroup.AddConnections();

            var desc = new DescriptionBuilder();
            desc.Append(generatorGroup.ConnectionInstructions);

            setupGroup.AddDescription(desc);
            objectList.AddObjects(setupGroup.DrawingObjects);

            var setup = new VFConnectionSetup();
            setup.SetObjects(objectList.DrawingObjects);
            setup.Description = desc.ToString();
            setup.Name = config.ToString();
            return setup;
        }

        private void AddCPortDrawingObjects(SetupConfig config, VFDrawingObjectList objectList)
        {
            var jigGroup = new JigGroup(RootFolder);
            jigGroup.PlaceElements();
            jigGroup.AddConnections();

            config.AddVfDrawingInstrument("jig", jigGroup);

            objectList.AddObjects(jigGroup.DrawingObjects);

            if (!config.Calibration)
            {
                var adapterGroup1 = new AdapterGroup(RootFolder, 273, 144);
                adapterGroup1.PlaceElements();
                adapterGroup1.AddConnections();
                config.AddVfDrawingInstrument("adapter_1", adapterGroup1);

                objectList.AddObjects(adapterGroup1.DrawingObjects);

                var adapterGroup2 = new AdapterGroup(RootFolder, 160, 431, true);
                adapterGroup2.PlaceElements();
                adapterGroup2.AddConnections();
                config.AddVfDrawingInstrument("adapter_2", adapterGroup2);

                objectList.AddObjects(adapterGroup2.DrawingObjects);
            }
            else
            {
                objectList.AddObjects(Termination.CreateConnectedAt(jigGroup.Data));
            }

            var generatorGroup = config.GetVFDrawingInstrument<GeneratorGroup>("generator");

            objectList.AddObjects(Termination.CreateConnectedAt(generatorGroup.FirstChannel.Negative));
        }

        private void AddDPortDrawingObjects(SetupConfig config, VFDrawingObjectList objectList)
        {
            var jigGroup = new DifferentialJigGroup(RootFolder);
            jigGroup.PlaceElements();
            jigGroup.AddConnections();

            objectList.AddObjects(jigGroup.DrawingObjects);

            config.AddVfDrawingInstrument("jig differential", jigGroup);

            if (!config.Calibration)
            {
                var adapterGroup1 = new MiniFixtureGroup(RootFolder, 800, 550);
                adapterGroup1.PlaceElements();
                adapterGroup1.AddConnections();

                objectList.AddObjects(adapterGroup1.DrawingObjects);
                config.AddVfDrawingInstrument("minifixture_1", adapterGroup1);

                var adapterGroup2 = new MiniFixtureGroup(RootFolder, 100, 550, true);
                adapterGroup2.PlaceElements();
                adapterGroup2.AddConnections();

                objectList.AddObjects(adapterGroup2.DrawingObjects);
                config.AddVfDrawingInstrument("minifixture_2", adapterGroup2);
            }
            else
            {
                objectList.AddObjects(Termination.CreateConnectedAt(jigGroup.LinkPartnerP));
                objectList.AddObjects(Termination.CreateConnectedAt(jigGroup.LinkPartnerN));
            }
        }
    }

}
