/*
 * Drives a de-emphasis signal converter over VISA by turning typed setter calls into SCPI command
 * strings sent through the inherited SendCommand. The percent and decibel setters convert their
 * argument and pass it to three private helpers, one each for the precursor, first postcursor and
 * second postcursor taps. Every command method returns silently while not connected, so nothing is
 * sent until ConnectDeEmphasisSignalConverter clears DoNotConnect and connects.
 */
using System;
using TelbeRen.ValiFrame.VisaInstrument;

namespace TelbeRen.ValiFrame.Instruments
{
  public class VFAg4916B : VFVisaInstrument, IAgN4916B
  {
    public enum Edge
    {
      POSitive,
      NEGative
    }

    public VFAg4916B() : base("AgN4916B")
    {
      this.m_model.Value = "N4916B";
      this.m_company.Value = "Agilent Technologies";
      this.DefaultNoErrorString = "0,\"No error\"";
    }

    protected override void ConnectSpecific(
      string address,
      TimeSpan timeOut,
      bool queryIdentity,
      bool performReset)
    {
      // While DoNotConnect is set, connecting returns without opening a session and without
      // raising an error.
      if (this.DoNotConnect)
        return;
      try
      {
        base.ConnectSpecific(address, timeOut, queryIdentity, performReset);
      }
      catch (Exception ex)
      {
        // The base failure is kept as the inner exception so its cause is not lost.
        throw new Exception("Could not connect to N4916B system.", ex);
      }
    }

    public void SetPreShootValuePercent(double value)
    {
      // The argument is an offset from 100 percent, so 20 sends "120PCT" and -10 sends "90PCT".
      this.SetPreShootValue((100.0 + value).ToString() + "PCT");
    }

    public void SetPreShootValueDB(double value)
    {
      this.SetPreShootValue(value.ToString() + "DB");
    }

    public void SetDeEmphasisValuePercent(double value)
    {
      // Here the argument is subtracted from 100, so 25 sends "75PCT", unlike the preshoot setter,
      // which adds it.
      this.SetDeEmphasisValue((100.0 - value).ToString() + "PCT");
    }

    public void SetDeEmphasisValueDB(double value)
    {
      // The decibel value is negated, so 3.5 sends "-3.5DB".
      this.SetDeEmphasisValue((-value).ToString() + "DB");
    }

    public void SetDeEmphasis2ValuePercent(double value)
    {
      // Uses the same conversion as the first postcursor: 25 sends "75PCT".
      this.SetDeEmphasis2Value((100.0 - value).ToString() + "PCT");
    }

    public void SetDeEmphasis2ValueDB(double value)
    {
      this.SetDeEmphasis2Value((-value).ToString() + "DB");
    }

    public void SetDataOutputAmplitudeAndOffset(double amplitude, double offset)
    {
      if (!this.Connected)
        return;
      // Amplitude and offset go out as two separate commands in this order, each with a volt
      // suffix.
      this.SendCommand(":VOLT:AMPL " + amplitude.ToString() + "V");
      this.SendCommand(":VOLT:OFFS " + offset.ToString() + "V");
    }

    public void SetDataOutputHighAndLow(double high, double low)
    {
      if (!this.Connected)
        return;
      this.SendCommand(":VOLT:HIGH " + high.ToString() + "V");
      this.SendCommand(":VOLT:LOW " + low.ToString() + "V");
    }

    public void SetClockInputCouling(JBertCouplingE coupling)
    {
      if (!this.Connected)
        return;
      this.SendCommand(":INP2:COUP " + coupling.ToString());
    }

    public void SetDataOutputCouling(JBertCouplingE coupling)
    {
      if (!this.Connected)
        return;
      this.SendCommand(":OUTP:COUP " + coupling.ToString());
    }

    public void SetClockInputTerminationVoltage(double voltage)
    {
      if (!this.Connected)
        return;
      this.SendCommand(":INP2:TERM " + voltage.ToString() + "V");
    }

    public void SetDataOutputTerminationVoltage(double voltage)
    {
      if (!this.Connected)
        return;
      this.SendCommand(":OUTP:TERM " + voltage.ToString() + "V");
    }

    public void SetDeEmphasisClockEdge(JBertPolarityE edge)
    {
      if (!this.Connected)
        return;
      // Any polarity other than jbPositive selects the negative edge.
      this.SendCommand(edge != JBertPolarityE.jbPositive ? ":SENSe1:EDGE NEGative" : ":SENSe1:EDGE POSitive");
    }

    public void SetDeEmphasisInputFrequency(double frequency)
    {
      if (!this.Connected)
        return;
      // Frequencies are sent in hertz, with sense channel 1 used for the de-emphasis input and
      // channel 2 for the clock input.
      this.SendCommand(":SENS1:FREQ " + frequency.ToString() + "Hz");
    }

    public void SetClockInputFrequency(double frequency)
    {
      if (!this.Connected)
        return;
      this.SendCommand(":SENS2:FREQ " + frequency.ToString() + "Hz");
    }

    public void SetFrequencyMultiplier(double multiplier)
    {
      if (!this.Connected)
        return;
      // The multiplier is sent without a unit suffix.
      this.SendCommand(":SOUR2:FREQ:MULT " + multiplier.ToString());
    }

    public void ConnectDeEmphasisSignalConverter(
      string address,
      TimeSpan timeOut,
      bool queryIdentity,
      bool performReset)
    {
      // Clearing the flag first is what lets ConnectSpecific reach the base connection.
      this.DoNotConnect = false;
      this.Connect(address, timeOut, queryIdentity, performReset);
    }

    public void DisconnectDeEmphasisSignalConverter() => this.Disconnect();

    /// <summary>
    /// Each helper receives a value already formatted with its PCT or DB suffix.
    /// </summary>
    private void SetPreShootValue(string value)
    {
      if (!this.Connected)
        return;
      this.SendCommand("OUTPut1:DEEMphasis:PRECursor " + value);
    }

    private void SetDeEmphasisValue(string value)
    {
      if (!this.Connected)
        return;
      this.SendCommand("OUTPut1:DEEMphasis:POSTcursor1 " + value);
    }

    private void SetDeEmphasis2Value(string value)
    {
      if (!this.Connected)
        return;
      this.SendCommand("OUTPut1:DEEMphasis:POSTcursor2 " + value);
    }
  }
}
