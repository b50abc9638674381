/*
 * Generator calibration extension methods turn raw numbers into ':CAL:GEN' commands and read back
 * the stored calibration date and temperature, all through the generator's Parent instrument.
 * Every method except SetRawModuleDelay addresses the generator by its own ChannelIndex.
 */
using System;

namespace TelbeRen.ValiFrame.Instruments.Bit3000.CalibrationAndTesting
{
    public static class VFBit3000GeneratorCalibration
    {
        public static void SetRawOffset(this VFBit3000Generator generator, double offset, double shifterTrim, double positiveAmpTrim, double negativeTrim)
        {
            // The four values go out comma-separated in parameter order (offset, shifter trim,
            // positive amp trim, negative trim); channel 1 with 1, 2, 3, 4 sends ':CAL:GEN1:OFFS
            // 1,2,3,4'.
            generator.Parent.SendCommand(":CAL:GEN" + generator.ChannelIndex + ":OFFS " + offset + "," + shifterTrim + "," + positiveAmpTrim + "," + negativeTrim);
        }

        public static void SetRawSwing(this VFBit3000Generator generator, double swing)
        {
            generator.Parent.SendCommand(":CAL:GEN" + generator.ChannelIndex + ":SWIN " + swing);
        }

        public static void SetRawTrip(this VFBit3000Generator generator, double tripLow, double tripHigh)
        {
            generator.Parent.SendCommand(":CAL:GEN" + generator.ChannelIndex + ":TRIP " + tripLow + "," + tripHigh);
        }

        public static void DisableOutputProtection(this VFBit3000Generator generator)
        {
            // Writes DIS to the same TRIP node that SetRawTrip loads with a low and a high limit.
            generator.Parent.SendCommand(":CAL:GEN" + generator.ChannelIndex + ":TRIP DIS");
        }

        public static void SetRawModuleDelay(this VFBit3000Generator generator, double delaylineSeconds, int txDelay)
        {
            // Integer division maps two channels to one module index: channels 2 and 3 both send
            // ':CAL:GEN1:DEL', and channels 0 and 1 both send GEN0.
            int num = generator.ChannelIndex / 2;
            generator.Parent.SendCommand(":CAL:GEN" + num + ":DEL " + delaylineSeconds + "," + txDelay);
        }

        public static DateTime GetOutputCalDate(this VFBit3000Generator generator)
        {
            return VFBit3000InternalCalibration.CalDateToDateTime(generator.Parent.QueryString(":GEN" + generator.ChannelIndex + ":CAL:DATE?"));
        }

        public static double GetOutputCalTemperature(this VFBit3000Generator generator)
        {
            return generator.Parent.QueryDouble("Generator cal temperature", ":GEN" + generator.ChannelIndex + ":CAL:TEMP?");
        }
    }
}
