/*
 * Captures a pattern at one detector location and installs it as the pattern that location's
 * sequence plays. CaptureAndLoadPattern sets the order of the steps: delete old measurements,
 * select this measurement id and apply the config, then start the capture while a clock-only
 * sequence is loaded. It then polls for up to about five seconds, and only on FIN saves the
 * capture and rebuilds the sequence around the saved pattern. Both sequences come from one
 * template built from the instrument's current sequence text, with a stub later replaced by the
 * block.
 */
using System;
using System.Threading;
using System.Text;

namespace TelbeRen.ValiFrame.Instruments
{
	public class M8000PatternCaptureMeasurement
	{
        /// <summary>
        /// GetPatternPath appends the measurement id and "Pattern", so id "M1" gives
        /// "current:N5990/M1Pattern".
        /// </summary>
        private const string PatternRootPath = "current:N5990/";
        /// <summary>
        /// Marker inserted by GetSequenceTemplate and replaced by either the clock block or the
        /// pattern block.
        /// </summary>
        private const string BlockStub = "###";

        private readonly CyroDex m_M8020A;
        private readonly PatternCaptureConfig m_Config;
        private readonly M8000CaptureScpiChannel m_CaptureScpiChannel;

        /// <summary>
        /// Dots are stripped from the location identifier, so "1.2" yields "VFDataInSequence12".
        /// </summary>
        private string EdSequenceName 
        {
            get { return "VFDataInSequence" + m_Config.Location.Identifier.Replace(".", ""); }
        }

		public M8000PatternCaptureMeasurement(CyroDex m8020a, PatternCaptureConfig config) 
		{
            // HoldOff and CaptureDepth are later cast to int in ApplyConfig and Run, so values
            // above int.MaxValue are rejected here before anything is sent.
            if (config.HoldOff > int.MaxValue)
                throw new ArgumentException("Value " + config.HoldOff.ToString() + " is out of range");

            if (config.CaptureDepth > int.MaxValue)
                throw new ArgumentException("Value " + config.CaptureDepth.ToString() + " is out of range");

            m_M8020A = m8020a;
            m_CaptureScpiChannel = new M8000CaptureScpiChannel(m8020a, config.MeasurementId);
            m_Config = config;
		}

		/// <summary>
		/// Any status other than FIN, including a timeout, returns false with nothing saved and the
		/// clock-only sequence left in place.
		/// </summary>
		public bool CaptureAndLoadPattern()
        {
            Init();

            var res = Run();
            if(res.Status == M8000PatternCaptureFetchStatusE.FIN)
            {
                SaveCapturedData(true);
                LoadCapturedData();
                return true;
            }

            return false;
        }

        private void Init()
        {
            // Old measurements are removed before this measurement's id is set and its settings
            // applied.
            DeleteAllMeasurements();
            m_CaptureScpiChannel.InstanceIdentifier.Set(m_Config.MeasurementId);
            Thread.Sleep(TimeSpan.FromMilliseconds(500.0));
            ApplyConfig();
        }

        private void DeleteAllMeasurements()
        {
            // An empty list comes back as two quote characters. Otherwise the reply is split on
            // commas and each name is trimmed of backslashes and quotes, so "\"A\",\"B\"" deletes
            // A and B.
            string nullResult = "\"\"";

            string listResult = m_CaptureScpiChannel.List.Get();

            if(listResult != nullResult)
            {
                string[] split = listResult.Split(',');

                foreach (string measurement in split)
                    m_CaptureScpiChannel.DeleteMeasurement.Invoke(measurement.Trim(new char[]{'\\','"'}));
            }
        }

        private void ApplyConfig()
        {
            m_CaptureScpiChannel.AcquisitionLocation.Set(m_Config.Location.Identifier);
            m_CaptureScpiChannel.AcquisitionSource.Set(m_Config.Trigger);
            m_CaptureScpiChannel.AcquisitionSlope.Set(m_Config.Slope);
            m_CaptureScpiChannel.AcquisitionHoldoff.Set((int)m_Config.HoldOff);
            m_CaptureScpiChannel.AcquisitionDepth.Set((int)m_Config.CaptureDepth);
        }

        private PatternCaptureResult Run()
        {
            // The clock-only sequence with a loop of CaptureDepth length is loaded before the
            // capture starts.
            SetDummySequence();

            m_CaptureScpiChannel.Start.Invoke();

            var status = M8000PatternCaptureFetchStatusE.WAI;
            var timeout = TimeSpan.FromSeconds(5.0);
            var startTime = DateTime.Now;

            // The loop polls every 500 ms and stops at FIN or once 5 s have passed. The status is
            // queried again for the result, so it reflects the state at that moment.
            do
            {
                Thread.Sleep(500);

                if (DateTime.Now - startTime > timeout)
                    break;

                // The status and the error values below are all taken from element 1 of the reply
                // array.
                status = ScpiValueEnum<M8000PatternCaptureFetchStatusE>.FromString(m_CaptureScpiChannel.CaptureStatus.Get()[1]);
            }
            while (status != M8000PatternCaptureFetchStatusE.FIN);

            // Each int.Parse throws if its reply element is not an integer, and the exception
            // leaves Run.
            return new PatternCaptureResult
            {
                Status = ScpiValueEnum<M8000PatternCaptureFetchStatusE>.FromString(m_CaptureScpiChannel.CaptureStatus.Get()[1]),
                FirstError = int.Parse(m_CaptureScpiChannel.CaptureFirstError.Get()[1]),
                LastError = int.Parse(m_CaptureScpiChannel.CaptureLastError.Get()[1]),
                ErrorCount = int.Parse(m_CaptureScpiChannel.CapturedErrorRate.Get()[1]),
                HoldOff = (int)m_Config.HoldOff,
                CaptureDepth = (int)m_Config.CaptureDepth
            };
        }

        private void SaveCapturedData(bool overwrite = false)
        {
            try
            {
                // The clock-only sequence is loaded again before saving the location's capture to
                // the pattern path. Any failure is rethrown with the path and id, and the original
                // exception is kept as the inner one.
                SetDummySequence();
                m_CaptureScpiChannel.Save.Invoke(m_Config.Location.Identifier, GetPatternPath(), overwrite);
            }
            catch(Exception e)
            {
                throw new Exception("Could not save captured pattern <" + GetPatternPath() + "> from measurement <" + m_Config.MeasurementId + ">. Exception: " + e.Message, e);
            }
        }

        private void LoadCapturedData()
        {
            try
            {
                // Rebuilds the sequence so its loop block plays the pattern saved by
                // SaveCapturedData, which must therefore run first.
                SetPatternCompareSequence();
            }
            catch (Exception e)
            {
                throw new Exception(String.Format("Could not load captured pattern <{0}> to sequence <{1}>. Exception: {2}",
                    GetPatternPath(), EdSequenceName, e.Message), e);
            }
        }

        /// <summary>
        /// Keeps the instrument's sequence text up to the first "&lt;sequence&gt;" and replaces
        /// everything after it with one loop block of CaptureDepth length holding BlockStub. If
        /// "&lt;sequence&gt;" is absent, IndexOf returns -1 and Substring throws.
        /// </summary>
        private string GetSequenceTemplate()
        {
            string seqTemplate = m_M8020A.GetSequence(EdSequenceName);
            string defStub = seqTemplate.Substring(0, seqTemplate.IndexOf("<sequence>"));
            StringBuilder sequence = new StringBuilder();

            sequence.Append(defStub);
            sequence.Append("<sequence>");
            sequence.Append(String.Format("<syncAndLoopBlock length=\"{0}\">", m_Config.CaptureDepth));
            sequence.Append(BlockStub);
            sequence.Append("</syncAndLoopBlock>");
            sequence.Append("</sequence>");
            sequence.Append("</sequenceDefinition>");

            return sequence.ToString();
        }

        private void SetDummySequence()
        {
            string seqTemplate = GetSequenceTemplate();
            string dummyBlock = "<clock />";
            seqTemplate = seqTemplate.Replace(BlockStub, dummyBlock);

            m_M8020A.SetSequence(EdSequenceName, seqTemplate, m_Config.Location.Identifier);
        }

        private void SetPatternCompareSequence()
        {
            string seqTemplate = GetSequenceTemplate();
            // For id "M1" the block becomes <pattern source="current:N5990/M1Pattern" />.
            string patternBlock = String.Format("<pattern source=\"{0}\" />", GetPatternPath());
            seqTemplate = seqTemplate.Replace(BlockStub, patternBlock);

            m_M8020A.SetSequence(EdSequenceName, seqTemplate, m_Config.Location.Identifier);
        }

        private string GetPatternPath()
        {
            return PatternRootPath + m_Config.MeasurementId + "Pattern";
        }
    }
}
