using System; 
using System.Text;
using System.Threading;

using TelbeRen.ValiFrame.Logging;
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public abstract class M8000DataInChannel : CyroDexInChannel, IVFCapture, IM8000InputSignalState, IM8000SignalState
    {
        private const double m_BerThresholdForStatusEval = 0.2;
        private Counters m_StartCounters;
        readonly Lazy<M8000CaptureScpiChannel> m_CaptureScpiChannel;

        private bool m_Abort;

        public ISignalStateScpiChannel SignalStateScpiChannel => ScpiChannel;
        public IInputSignalStateScpiChannel InputSignalStateScpiChannel => ScpiChannel;

        protected abstract IDataInScpiChannel ScpiChannel { get; }

        private M8000CaptureScpiChannel CaptureScpiChannel => m_CaptureScpiChannel.Value;

        protected int m_NumberOfInputEqualizationPresets = -1;

        public M8000DataInChannel(M8000Module module, string identifier): base(module, identifier)
        {
            m_CaptureScpiChannel = new Lazy<M8000CaptureScpiChannel>(() => new M8000CaptureScpiChannel(System, Identifier));
        }

        /// <summary>
        /// This function returns true if data is received. It does not make guarantees about the received data consisting of the expected sequences
        /// used in the benchmarking.
        /// </summary>
        /// <remarks>M8070 only</remarks>
        /// <returns>True if data is received, false otherwise</returns>
        public bool IsDataReceived()
        {
            ResetErrorCounter();
            Thread.Sleep(500);

            this.GetBitCountersSinceLastReset(out double bitCounter, out double error);

            if (VFMath.AlmostEqual(bitCounter, 0))
                return false;

            return true;
        }

        /// <summary>
        /// This function resets the error counter. The idea is to accumulate automatically after this point.
        /// However, M8070 and M8080 work a little differently in this regard: M8070 automatically accumulates if in
        /// Measurement Mode. In Adjustment Mode, M8070 accumulates only if measure ber or jtol is called. M8080 always accumulates after reset.
        /// </summary>
        public void ResetErrorCounter()
        {
            this.m_StartCounters = this.GetCounters();
        }

        public void GetBitCountersSinceLastReset(out double receivedCounter, out double errorCounter)
        {
            if (Connected)
            {
                // Single read of timestamp, counted, figurred and errors to prevent discrepancies due to multiple reads.
                // The counter are not synchronized with the estimated shutdown time. Therefore they overdraw anyways.
                var localCounter = GetCounters();

                if (m_StartCounters == null)
                {
                    // Lazy initialization if ResetErrorCounter was not called.
                    // Caller is responsible for ResetErrorCounter to get a valid ratio between first and second read of this function.
                    // If ResetErrorCounter is used recored, that is the original usage anyway.
                    ResetErrorCounter();
                }

                receivedCounter = localCounter.CountedBits - m_StartCounters.CountedBits;
                errorCounter = localCounter.ErroneousBits - m_StartCounters.ErroneousBits;

                // We need to do our own estimate for the expected counts.
                // Why? because:
                // 1. The counter do not end synchronized to an end time such as a rounded up second.
                // 2. If this function is called during measurement, the counter can overdraw.
                // 3. The counter CAN overdraw even after measurement done, which is the case for M8080 if no Jitter is configured.
                var analysisTimeSecond = localCounter.TimeStamp - m_StartCounters.TimeStamp;
                var analysisFrequency = System.GetFrequency();
                var estExpectedCounts = Math.Round(analysisTimeSecond * analysisFrequency, MidpointRounding.AwayFromZero);

                if (estExpectedCounts > receivedCounter * 1.2)
                {
                    receivedCounter = estExpectedCounts;
                    errorCounter = receivedCounter / 2;
                }
            }
            else
            {
                receivedCounter = 1e12;
                errorCounter = 0;
            }
        }

        public void GetSymbolCountersSinceLastReset(out double receivedCounter, out double errorCounter)
        {
            if (Connected)
            {
                // Single read of timestamp, counted, figurred and errors to prevent discrepancies due to multiple reads.
                // The counter are not synchronized with the estimated shutdown time. Therefore they overdraw anyways.
                var localCounter = GetCounters();

                CheckCounters("SER", localCounter.ComparedSymbols);

                if (m_StartCounters == null)
                {
                    // Lazy initialization if ResetErrorCounter was not called.
                    // Caller is responsible for ResetErrorCounter to get a valid ratio between first and second read of this function.
                    // If ResetErrorCounter is used recored, that is the original usage anyway.
                    ResetErrorCounter();
                }

                receivedCounter = localCounter.ComparedSymbols.Value - m_StartCounters.ComparedSymbols.Value;
                errorCounter = localCounter.ErroredSymbols.Value - m_StartCounters.ErroredSymbols.Value;
                var localCountedBits = localCounter.CountedBits - m_StartCounters.CountedBits;

                // We need to do our own estimate for the expected counts.
                // Why? because:
                // 1. The counter do not end synchronized to an end time such as a rounded up second.
                // 2. If this function is called during measurement, the counter can overdraw.
                // 3. The counter CAN overdraw even after measurement done, which is the case for M8080 if no Jitter is configured.
                var analysisTimeSecond = (localCounter.TimeStamp - m_StartCounters.TimeStamp);
                var analysisFrequency = System.GetFrequency();
                var estReceivedBits = Math.Round(analysisTimeSecond * analysisFrequency, MidpointRounding.AwayFromZero);

                if (estReceivedBits > localCountedBits * 1.2)
                {
                    var receivedSymbolRatio = 1d;
                    if (!VFMath.AlmostEqual(localCounter.ComparedSymbols.Value, 0))
                    {
                        receivedSymbolRatio = localCounter.ComparedSymbols.Value / localCounter.CountedBits;
                    }

                    receivedCounter = receivedSymbolRatio * estReceivedBits;
                    errorCounter = receivedCounter / 2;
                }
            }
            else
            {
                receivedCounter = 1e12;
                errorCounter = 0;
            }
        }

        public void GetFrameCountersSinceLastReset(out double receivedCounter, out double errorCounter)
        {
            if (Connected)
            {
                // Single read of timestamp, counted, figurred and errors to prevent discrepancies due to multiple reads.
                // The counter are not synchronized with the estimated shutdown time. Therefore they overdraw anyways.
                var localCounter = GetCounters();

                CheckCounters("FER",  localCounter.Frames);

                if (m_StartCounters == null)
                {
                    // Lazy initialization if ResetErrorCounter was not called.
                    // Caller is responsible for ResetErrorCounter to get a valid ratio between first and second read of this function.
                    // If ResetErrorCounter is used recored, that is the original usage anyway.
                    ResetErrorCounter();
                }

                receivedCounter = localCounter.Frames.Value - m_StartCounters.Frames.Value;                
                errorCounter = localCounter.ErroredFrames.Value - m_StartCounters.ErroredFrames.Value;
                var localCountedBits = localCounter.CountedBits - m_StartCounters.CountedBits;

                // We need to do our own estimate for the expected counts.
                // Why? because:
                // 1. The counter do not end synchronized to an end time such as a rounded up second.
                // 2. If this function is called during measurement, the counter can overdraw.
                // 3. The counter CAN overdraw even after measurement done, which is the case for M8080 if no Jitter is configured.
                var analysisTimeSecond = (localCounter.TimeStamp - m_StartCounters.TimeStamp);
                var analysisFrequency = System.GetFrequency();
                var estReceivedBits = Math.Round(analysisTimeSecond * analysisFrequency, MidpointRounding.AwayFromZero);

                if (estReceivedBits > localCountedBits * 1.2)
                {
                    var receivedFrameRatio = 1d;
                    if (!VFMath.AlmostEqual(localCounter.Frames.Value, 0))
                    {
                        receivedFrameRatio = localCounter.Frames.Value / localCounter.CountedBits;
                    }

                    receivedCounter = receivedFrameRatio * estReceivedBits;
                    errorCounter = receivedCounter / 2;
                }
            }
            else
            {
                receivedCounter = 1e12;
                errorCounter = 0;
            }
        }

        private void CheckCounters(string errorRatioMode, double? counter)
        {
            if (!counter.HasValue)
                throw new InvalidOperationException($"Reading {errorRatioMode} counters is not possible in the current system's state. Please check if valid pattern sequences are defined!");
        }

        /// <summary>
        /// Poll counter once and calls system timer once.
        /// Used for polling and calculating error rates.
        /// </summary>
        public Counters GetCounters()
        {
            if (!Connected)
                return Counters.Default();

            return ScpiChannel.BitCounter.Get();
        }

        /// <summary>
        /// Polls ber counters, system frequency once and system timer.
        /// Used for polling and calculating error rates.
        /// </summary>
        public void GetBerCounters(out double bitCounter, out double errorCounter)
        {
            var counter = GetCounters();

            bitCounter = counter.Counted1s + counter.Counted0s;
            errorCounter = counter.Erroneous1s + counter.Erroneous0s;
        }

        /// <summary>
        /// Polls the error ratios and calls system timer once.
        /// Used for polling and calculating OR INVESTIGATING error rates.
        /// </summary>
        public ErrorRatios GetInstantaneousErrorRatios()
        {
            if (!Connected)
                return ErrorRatios.Default();

            return ScpiChannel.InstantaneousBitErrorRate.Get();
        }

        /// <summary>
        /// Polls the error ratios and calls system timer once.
        /// Used for polling and calculating error rates.
        /// </summary>
        /// <returns></returns>
        public double GetInstantaneousBer()
        {
            var errorRatios = GetInstantaneousErrorRatios();

            return errorRatios.BitErrorRatio;
        }

        public double GetInstantaneousFer()
        {
            var errorRatios = GetInstantaneousErrorRatios();

            if (!errorRatios.FrameErrorRatio.HasValue)
                return 1;

            return errorRatios.FrameErrorRatio.Value;
        }

        public double GetInstantaneousSer()
        {
            var errorRatios = GetInstantaneousErrorRatios();

            if (!errorRatios.SymbolErrorRatio.HasValue)
                return 1;

            return errorRatios.SymbolErrorRatio.Value;
        }

        public void SynchronizeOnce()
        {
            ScpiChannel.SynchronizeOnce();
            System.WaitForOperationComplete(TimeSpan.FromSeconds(1));
        }

        public void SetSyncType(M8000SyncTypeE syncType)
        {
            ScpiChannel.SyncType.Set(syncType);
        }

        public void SetSyncLossThreshold(double syncLossThreshold)
        {
            ScpiChannel.SyncLossThreshold.Set(syncLossThreshold);
        }

        public void SetSyncMode(M8000SyncModeE syncMode)
        {
            ScpiChannel.SyncMode.Set(syncMode);
        }

        /// <summary>
        /// Executes auto align fully with stopcondition BER = 0
        /// </summary>
        /// <returns> M8000AutoAlignSateE </returns>
        public M8000AutoAlignStateE AutoAlign(TimeSpan timeout, Func<bool> abort = null, M8000AlignTypeE alignType = M8000AlignTypeE.Full)
        {
            if (!Connected)
                return M8000AutoAlignStateE.Successful;

            if (abort == null)
                abort = () => false;

            VFLogger.Instance.Internal("Align start");

            try
            {
                if (!IsAnalyzerRunningStable())
                {
                    VFLogger.Instance.Internal("Align stopped because the analyzer was not running");
                    return M8000AutoAlignStateE.Failed;
                }

                if (!IsDataReceived())
                {
                    VFLogger.Instance.Internal("Align stopped because no data was received");
                    return M8000AutoAlignStateE.Failed;
                }

                VFLogger.Instance.Internal("Align pre-checks done");

                var stopTime = DateTime.Now + timeout;
                StartAlign(alignType);
                Thread.Sleep(TimeSpan.FromMilliseconds(50));

                var alignState = GetAlignState();
                while (alignState == M8000AutoAlignStateE.InProgress)
                {
                    if (DateTime.Now > stopTime || abort())
                    {
                        StopAlign();
                        //stall until align stops
                        Thread.Sleep(TimeSpan.FromMilliseconds(100));
                        GetAlignState();

                        alignState = M8000AutoAlignStateE.Aborted;
                        break;
                    }

                    alignState = GetAlignState();
                }

                Thread.Sleep(TimeSpan.FromMilliseconds(100));
                ResetErrorCounter();

                VFLogger.Instance.Internal("Align end");

                return alignState;
            }
            catch (Exception ex)
            {
                VFLogger.Instance.Internal($"Align failed with exception: {ex}");
                return M8000AutoAlignStateE.Failed;
            }
        }

        public bool IsAnalyzerRunningStable()
        {
            if (!Connected) return false;
            {
                for (int i = 0; i < 50; i++)
                {
                    if (this.IsClockLoss())
                    {
                        return false;
                    }

                    Thread.Sleep(TimeSpan.FromMilliseconds(20));
                }

                return true;
            }
        }

        /// <summary>
        /// Checks if an align is currently in progress. If false, returns the result as error raito lower than threshold.
        /// </summary>
        public M8000AutoAlignStateE GetAlignState()
        {
            if (!Connected)
                return M8000AutoAlignStateE.Successful;
            
            Thread.Sleep(TimeSpan.FromMilliseconds(50));

            if (IsAlignmentInProgress())
            {
                return M8000AutoAlignStateE.InProgress;
            }

            double ber = 0.0;

            //SER gets priority
            Thread.Sleep(TimeSpan.FromMilliseconds(300));
            var err = this.GetInstantaneousErrorRatios();
            ber = err.SymbolErrorRatio ?? err.BitErrorRatio;

            if (ber < m_BerThresholdForStatusEval)
            {
                return M8000AutoAlignStateE.Successful;
            }

            return M8000AutoAlignStateE.Failed;
        }

        /// <summary>
        /// Start an align: Source is adjusted to minimize BER.
        /// </summary>
        public void StartAlign(M8000AlignTypeE alignType)
        {
            ScpiChannel.EventStatusRegister.Get();

            ScpiChannel.BeginTransaction();

            switch (alignType)
            {
                case M8000AlignTypeE.Full:
                    ScpiChannel.AutoAlignFull();
                    break;
                case M8000AlignTypeE.Time:
                    ScpiChannel.AutoAlignTime();
                    break;
                case M8000AlignTypeE.Voltage:
                    ScpiChannel.AutoAlignVoltage();
                    break;
            }

            ScpiChannel.EventStatusEnable.Set(1);
            ScpiChannel.OperationCompleteCommand();

            ScpiChannel.ExecuteTransaction();
        }

        /// <summary>
        /// Stop an align in progress: Source is adjusted to current state.
        /// </summary>
        public void StopAlign()
        {
            ScpiChannel.AutoAlignAbort();
        }

        public bool IsAlignmentInProgress()
        {
            bool isIdle = false;

            if (!Connected)
                return false;

            if ((ScpiChannel.StatusByte.Get() & 32) == 32)
            {
                isIdle = (ScpiChannel.EventStatusRegister.Get() & 1) == 1;
            }

            return !isIdle;
        }

        public void SetAlignBerThreshold(double berThreshold)
        {
            ScpiChannel.AlignmentBerThreshold.Set(berThreshold);
        }

        /// <summary>
        /// Configure capture trigger mode, that is the data source/mode used to capture.
        /// </summary>
        public void SetCaptureMode(M8000CaptureModeE mode)
        {
            CaptureScpiChannel.AcquisitionSource.Set(mode);
        }

        /// <summary>
        /// Configure capture to start once a pattern is detected.
        /// </summary>
        /// <param name="pattern"></param>
        public void SetCaptureTriggerPattern(string pattern)
        {
            throw new Exception("Capture on Pattern not supported by M8000 DataIn.");
        }

        /// <summary>
        /// Starts a capture and returns 
        /// </summary>
        /// <param name="length"></param>
        /// <param name="holdoff"></param>
        /// <returns>Captured Length and string of data</returns>
        public string Capture(int length, int holdoff)
        {
            if (!Connected)
                return "";
            lock(m_AbortLock)
                m_Abort = false;

            CaptureScpiChannel.AcquisitionDepth.Set(length);
            CaptureScpiChannel.AcquisitionHoldoff.Set(holdoff);

            CaptureScpiChannel.Start();
            var timeoutCounter = 0;
            int status;

            do
            {
                Thread.Sleep(TimeSpan.FromMilliseconds(1000));

                lock (m_AbortLock)
                {
                    if (m_Abort)
                    {
                        CaptureScpiChannel.Stop();
                        return "No Error found";
                    }
                }

                status = CaptureScpiChannel.RunStatus.Get();
            } while (++timeoutCounter != 50 && status == 1);


            if (status == 1)
            {
                CaptureScpiChannel.Stop();
                return "No Error found";
            }

            CaptureScpiChannel.Save(Identifier, "shared:capture", true);

            ScpiChannel.DataPackedBitsPerByte.Set(8);
            var captureData = ScpiChannel.DataPattern.Get("shared:capture", 0, length);

            var str = new StringBuilder();

            for (int i = 0; i < captureData.Length; i++)
            {
                var mask = (byte)(1 << 7);

                for (int j = 0; j < 8; j += 2)
                {
                    if ((captureData[i] & mask) == 0)
                    {
                        str.Append("0");

                    }

                    else
                    {
                        str.Append("1");
                    }
                    mask >>= 2;
                }
            }

            return str.ToString();
        }

        public void Abort()
        {
            lock(m_AbortLock)
                m_Abort = true;
        }

        /// <summary>
        /// Get the error count of the last capture
        /// </summary>
        /// <returns></returns>
        public int GetCaptureErrorCount()
        {
            var result = CaptureScpiChannel.CapturedErrorRate.Get();
            if (result.Length != 2)
                throw new Exception("The query result was not expected!");

            return Int32.Parse(result[1]);
        }

        public int GetCapturedDepth()
        {
            var result = CaptureScpiChannel.CapturedDepth.Get();
            if (result.Length != 2)
                throw new Exception("The query result was not expected!");

            return Int32.Parse(result[1]);
        }

        #region Auto Align

        static readonly object m_AbortLock = new object();

        #endregion
    }
}
