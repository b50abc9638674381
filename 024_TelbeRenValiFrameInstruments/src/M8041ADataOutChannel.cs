/*
 * Drives a generator data-output channel through one M8041AScpiChannel, which every interface
 * channel property returns. Most of the logic handles de-emphasis cursors in two modes, chosen by
 * the output amplifier revision, which is detected once per connection. On newer amplifiers,
 * signed cursor values go straight to the instrument. On older ones, the preset registers hold
 * magnitudes and the signs live in a seven-entry sign list that is written without a register
 * number. Writing any register other than 0 sets a flag that only Preset clears; while it is set,
 * single-cursor writes whose value contradicts the stored sign are forced to zero.
 */
using System;
using System.Linq;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Base.Utilities;

namespace TelbeRen.ValiFrame.Instruments
{
    public class M8041ADataOutChannel : CyroDexChannel, IM8000SignalState, IM8000DataOutChannel, IM8000DeEmphasisPresets,
                                        IM8000DeEmphasis, IM8000IsiOutChannel, IM8000AdjustableTransitionTime, IM8000SRjOutChannel,
                                        IM8000RSscJitterOutChannel, IM8000JitterOutChannel, IM8000AmplifierOutChannel, IM8000AmplifierOutWithoutCouplingChannel, ITransaction, IM8000AmplitudeRangeChannel, 
                                        IM8000F2JitterOutChannel, IM8000DelayChannel, IM8000ErrorInsertion, IM8000InterferenceSource, IM8000JitterSweep
    {
        #region Private vaiables

        /// <summary>
        /// Set once the amplifier revision has been determined. Connect and Disconnect reset it, so
        /// a new connection detects the revision again.
        /// </summary>
        private bool m_AmplifierRevQueried;
        /// <summary>
        /// Cached result of the revision check; it is meaningful only while m_AmplifierRevQueried
        /// is true.
        /// </summary>
        private bool m_AmplifierOldRev;
        /// <summary>
        /// Becomes true when SetDeEmphasisCursors writes a register other than 0 and stays true
        /// until Preset. While true, the older-amplifier setters zero values that conflict with the
        /// sign list.
        /// </summary>
        bool m_MultipleRegistersInUse = false;

        private readonly M8041AScpiChannel m_ScpiChannel;

        #endregion

        #region Properties

        #region Members of IM8000SignalState

        public ISignalStateScpiChannel SignalStateScpiChannel => m_ScpiChannel;

        #endregion

        #region Members of IM8000DeEmphasis
        public IDeEmphasisScpiChannel DeEmphasisChannel => m_ScpiChannel;
        #endregion

        #region Members of IM8000DeEmphasisPresets
        public IDeEmphasisPresetsScpiChannel DeEmphasisPresetsChannel => m_ScpiChannel;
        #endregion

        #region Members of IM8000IsiOutChannel
        public IIsiScpiChannel IsiChannel => m_ScpiChannel;

        /// <summary>
        /// Auto-property storage kept on this channel for the ISI interface; both values start
        /// false.
        /// </summary>
        bool IM8000IsiOutChannel.IsiAvailabilityQueried { get; set; }

        bool IM8000IsiOutChannel.IsiAvailable { get; set; }
        #endregion

        #region Members of IM8000AdjustableTransitionTime
        public IAdjustableTransitionTimeScpiChannel TransitionTimeChannel => m_ScpiChannel;
        #endregion

        #region Members of IM8000SRjOutChannel
        public ISRjScpiChannel SRjChannel => m_ScpiChannel;
        #endregion

        #region IM8000RSscJitterOutChannel Members
        public IRSscScpiChannel RSscChannel => m_ScpiChannel;
        #endregion

        #region Members of IM8000JitterOutChannel
        public IJitterScpiChannel JitterChannel => m_ScpiChannel;
        #endregion

        #region Members of IM8000AmplifierOutChannel
        public IAmplifierScpiChannel AmplifierChannel => m_ScpiChannel;
        #endregion

        #region IM8000AmplifierOutWithoutCouplingChannel Members
        public IAmplifierWithoutCouplingScpiChannel AmplifierWithoutCouplingChannel => m_ScpiChannel;
        #endregion

        #region IM8000AmplitudeRangeChannel Members
        public IAmplitudeRangeScpiChannel AmplitudeRangeChannel => m_ScpiChannel;
        #endregion

        #region IM8000F2JitterOut Members
        public IF2JitterScpiChannel F2JitterChannel => m_ScpiChannel;

        /// <summary>
        /// The F2 jitter state cannot be switched on this channel.
        /// </summary>
        public bool CanSetF2JitterState => false;
        #endregion        

        #region IM8000Delay Members
        public IDelayScpiChannel DelayChannel => m_ScpiChannel;
        #endregion        



        #region IM8000ErrorInsertion Members

        public IErrorInsertionScpiChannel ErrorInsertionChannel => m_ScpiChannel;

        #endregion

        #region IM8000InterferenceSource Members

        public IInterferenceSourceScpiChannel InterferenceSourceChannel => m_ScpiChannel;

        #endregion

        #region IM8000JitterSweep Members

        public IJitterSweepScpiChannel JitterSweepChannel => m_ScpiChannel;

        #endregion

        #endregion
        #region Constructor

        public M8041ADataOutChannel(M8000Module module, string identifier)
            : base(module, identifier)
        {
            m_ScpiChannel = new M8041AScpiChannel(System, identifier);
        }


        #endregion

        #region Functions

        #region Public functions

        public override void Connect()
        {
            base.Connect();
            // Reset after the base connect so the next de-emphasis call checks the amplifier again
            // on this connection.
            m_AmplifierRevQueried = false;
        }

        public override void Disconnect()
        {
            base.Disconnect();
            m_AmplifierRevQueried = false;
        }

        public override void Preset()
        {
            // Clears only the multiple-register flag; the cached amplifier revision is kept.
            m_MultipleRegistersInUse = false;
        }

        /// <summary>
        /// The amplifier counts as the older revision when transition-time adjustment is not
        /// available. The answer is queried once and then reused.
        /// </summary>
        private bool IsOutputAmplifierOldRev()
        {
            if(m_AmplifierRevQueried)
            {
                return m_AmplifierOldRev;
            }else
            {
                m_AmplifierOldRev = !this.IsTransitionAdjustmentAvailable();
                m_AmplifierRevQueried = true;
                return m_AmplifierOldRev;
            }
            
        }

        private string[] GetDeEmphasisCursorSignList()
        {
            // Signs used when disconnected: the two pre-cursor slots are positive and the five
            // post-cursor slots negative. The order is pre2, pre1, post1 to post5, matching the
            // preset register layout.
            string[] signList = "POS,POS,NEG,NEG,NEG,NEG,NEG".Split(',');
            if (Connected)
            {
                signList = m_ScpiChannel.DeEmphasisSignList.Get();
            }
            return signList;
        }

        /// <summary>
        /// Reads the current list and changes one slot. Pre-cursor n maps to index 2 - n (pre1 → 1,
        /// pre2 → 0), and post-cursor n maps to n + 1 (post1 → 2, post5 → 6). The other slots come
        /// back unchanged so the whole list can be written back.
        /// </summary>
        private string[] CreateDeEmphasisCursorSignList(int cursor, bool isPreCursor, M8000DeEmphasisSignE sign)
        {
            string[] signList = GetDeEmphasisCursorSignList();
            
            if (isPreCursor)
            {
                if (sign == M8000DeEmphasisSignE.pos)
                    signList[2 - cursor] = "POS";
                else
                    signList[2 - cursor] = "NEG";
            }
            else
            {
                if (sign == M8000DeEmphasisSignE.pos)
                    signList[cursor + 1] = "POS";
                else
                    signList[cursor + 1] = "NEG";
            }

            return signList;
        }
        #endregion

        #region Members of IM8000DeEmphasis
        public double GetDeEmphasisPreCursor(int preCursor)
        {
            double value;

            // Older amplifiers give only a magnitude, so the sign comes from the sign list.
            // Example: a read of 0.3 with slot 1 reading NEG returns -0.3 for pre-cursor 1.
            if (IsOutputAmplifierOldRev())
            {
                value = Math.Abs(this.GetPreCursor(preCursor).Get());

                string[] lt = GetDeEmphasisCursorSignList();
                int i = 2 - preCursor;
                if (lt[i].Contains("NEG") || lt[i].Contains("neg"))
                {
                    value = -value;
                }
            }
            else
            {
                return this.GetPreCursor(preCursor).Get();
            }
            return value;
        }

        public void SetDeEmphasisPreCursor(int preCursor, double value)
        {
            if(IsOutputAmplifierOldRev())
            {
                // The sign list has no register number, so it applies to all registers. With
                // several registers in use, a pre-cursor whose stored sign is NEG is written as 0.
                if (m_MultipleRegistersInUse)
                {
                    string[] lt = GetDeEmphasisCursorSignList();
                    int i = 2 - preCursor;
                    if (lt[i].Contains("NEG") || lt[i].Contains("neg"))
                    {
                        value = 0;
                    }
                }
                // Zero counts as positive here. Example: -0.1 sets the slot to NEG and writes
                // magnitude 0.1.
                M8000DeEmphasisSignE sign = (value < 0)?M8000DeEmphasisSignE.neg: M8000DeEmphasisSignE.pos;
                
                string[] signList = CreateDeEmphasisCursorSignList(preCursor, true, sign);

                // The sign list and the magnitude are queued in one SCPI transaction, and
                // ExecuteTransaction sends them together.
                m_ScpiChannel.BeginTransaction();

                m_ScpiChannel.DeEmphasisSignList.Set(signList);
                this.GetPreCursor(preCursor).Set(Math.Abs(value));

                m_ScpiChannel.ExecuteTransaction();

            }else
            {
                // Newer amplifiers take the signed value directly.
                this.GetPreCursor(preCursor).Set(value);
            }
            
        }

        private void SetDeEmphasisPreCursorSign(int preCursor, M8000DeEmphasisSignE sign)
        {
            // Only pre-cursors 1 and 2 have slots; any other number throws in the guard before the
            // list is read.
            GuardExtensions.OutOfRange(Guard.ThrowIf, preCursor, 1, 2, "preCursor", string.Format("SetDeEmphasisPreCursorSign, preCursor {0} out of range. Valid range is 1 - 2.", preCursor));

            string[] signList = CreateDeEmphasisCursorSignList(preCursor, true, sign);

            m_ScpiChannel.DeEmphasisSignList.Set(signList);
            
        }

        public double GetDeEmphasisPostCursor(int postCursor)
        {

            if (IsOutputAmplifierOldRev())
            {
                double value = Math.Abs(this.GetPostCursor(postCursor).Get());

                string[] lt = GetDeEmphasisCursorSignList();
                // Post-cursor n is stored at slot n + 1, after the two pre-cursor slots.
                int i = postCursor + 1;
                if (lt[i].Contains("NEG") || lt[i].Contains("neg"))
                {
                    value = -value;
                }
                return value;
            }
            else
            {
                return this.GetPostCursor(postCursor).Get();
            }
        }

        public void SetDeEmphasisPostCursor(int postCursor, double value)
        {
            if(IsOutputAmplifierOldRev())
            {
                // With several registers in use, a post-cursor whose stored sign is POS is written
                // as 0.
                if (m_MultipleRegistersInUse)
                {
                    string[] lt = GetDeEmphasisCursorSignList();
                    int i = postCursor + 1;
                    if (lt[i].Contains("POS") || lt[i].Contains("pos"))
                    {
                        value = 0;
                    }
                }
                // Unlike the pre-cursor setter, this treats zero as negative. Example: stored POS
                // with a request of 0.3 gives value 0 and sets the slot to NEG.
                M8000DeEmphasisSignE sign = (value > 0) ? M8000DeEmphasisSignE.pos : M8000DeEmphasisSignE.neg;
                string[] signList = CreateDeEmphasisCursorSignList(postCursor, false, sign);

                m_ScpiChannel.BeginTransaction();
                m_ScpiChannel.DeEmphasisSignList.Set(signList);
                this.GetPostCursor(postCursor).Set(Math.Abs(value));
                m_ScpiChannel.ExecuteTransaction();
            }else
            {
                this.GetPostCursor(postCursor).Set(value);
            }

            
        }

        private void SetDeEmphasisPostCursorSign(int postCursor, M8000DeEmphasisSignE sign)
        {
            // Post-cursors 1 to 5 map to slots 2 to 6.
            GuardExtensions.OutOfRange(Guard.ThrowIf, postCursor, 1, 5, "postCursor", string.Format("SetDeEmphasisPostCursorSign, postCursor {0} out of range. Valid range is 1 - 5.", postCursor));

            string[] signList = CreateDeEmphasisCursorSignList(postCursor, false, sign);

            m_ScpiChannel.DeEmphasisSignList.Set(signList);
            
        }

        /// <summary>
        /// Custom set eq function for E8000
        /// </summary>
        /// <param name="pre1">pre1</param>
        /// <param name="post1">post1</param>
        public void SetDeEmphasisCursorsOnAllPresetRegisters(double[] pre1, double[] post1)
        {
            // Writes registers 0 to 9 with only pre1 and post1, so both arrays need at least 10
            // elements. Writing registers 1 to 9 sets the multiple-register flag from the second
            // pass on.
            for (int i = 0; i < 10; i++)
            {
                SetDeEmphasisCursors(i, pre1[i], post1[i], 0, 0, 0, 0, 0);
            }

        }


        /// <summary>
        /// Custom set eq function for E8000
        /// </summary>
        /// <param name="registerNumber">registerNumber</param>
        /// <param name="pre1">pre1</param>
        /// <param name="post1">post1</param>
        /// <param name="pre2">pre2</param>
        /// <param name="post2">post2</param>
        /// <param name="post3">post3</param>
        /// <param name="post4">post4</param>
        /// <param name="post5">post5</param>
        public void SetDeEmphasisCursors(int registerNumber, double pre1, double post1, double pre2 = 0, double post2 = 0, double post3 = 0, double post4 = 0, double post5 = 0)
        {
            // The flag is sticky: one write to a non-zero register keeps it set until Preset.
            if (registerNumber != 0)
            {
                m_MultipleRegistersInUse = true;
            }
            if(IsOutputAmplifierOldRev())
            {
                if (m_MultipleRegistersInUse)
                {
                    string[] lt = GetDeEmphasisCursorSignList();
                    // Slot 1 holds the pre1 sign and slot 2 the post1 sign. A pre1 stored as NEG
                    // or a post1 stored as POS is zeroed.
                    if (lt[1].Contains("NEG") || lt[1].Contains("neg"))
                    {
                        pre1 = 0;
                    }
                    if (lt[2].Contains("POS") || lt[2].Contains("pos"))
                    {
                        post1 = 0;
                    }

                }
                // The register order is pre2, pre1, post1, post2 to post5; on older amplifiers
                // only magnitudes are stored.
                double[] values = new double[7] { Math.Abs(pre2), Math.Abs(pre1), Math.Abs(post1), Math.Abs(post2), Math.Abs(post3), Math.Abs(post4), Math.Abs(post5) };

                m_ScpiChannel.DeEmphasisPresetRegister.Set(registerNumber, values);

                // Only the pre1 and post1 signs are updated, each by its own sign-list write
                // outside a transaction. The signs of pre2 and post2 to post5 stay as they were. A
                // zero pre1 or post1 gets POS.
                if (pre1 < 0)
                {
                    SetDeEmphasisPreCursorSign(1, M8000DeEmphasisSignE.neg);
                }
                else
                {
                    SetDeEmphasisPreCursorSign(1, M8000DeEmphasisSignE.pos);

                }
                if (post1 < 0)
                {
                    SetDeEmphasisPostCursorSign(1, M8000DeEmphasisSignE.neg);
                }
                else
                {
                    SetDeEmphasisPostCursorSign(1, M8000DeEmphasisSignE.pos);
                }

            }else
            {
                // Newer amplifiers store the signed values in the same order.
                double[] values = new double[7] { pre2, pre1, post1, post2, post3, post4, post5 };

                m_ScpiChannel.DeEmphasisPresetRegister.Set(registerNumber, values);
            }
            

        }

        public double[,] GetEqValuesFromRegisters()
        {
            // One row for each register 0 to 30; column 0 gets pre1 and column 1 gets post1. When
            // disconnected, every entry stays 0.
            double[,] returnvalues = new double[31, 2];
            if (!Connected)
            {
                return returnvalues;
            }
            for (int i = 0; i < 31; i++)
            {

                double[] res = m_ScpiChannel.DeEmphasisPresetRegister.Get(i);

                if (IsOutputAmplifierOldRev())
                {
                    // The sign list is read again for each register and applied index by index,
                    // because its order matches the register layout.
                    string[] lt = GetDeEmphasisCursorSignList();
                    for (int k = 0; k < lt.Length; k++)
                    {
                        if (lt[k].Contains("NEG") || lt[k].Contains("neg"))
                        {
                            res[k] = -res[k];
                        }
                    }
                }
                // In the register layout, index 1 is pre1 and index 2 is post1.
                returnvalues[i, 0] = res[1];
                returnvalues[i, 1] = res[2];

            }
            return returnvalues;
        }
        #endregion

        #region Members of ITransaction

        /// <summary>
        /// The ISI interface's transaction calls and the ITransaction ones all go to the base
        /// channel's transaction handling.
        /// </summary>
        void IM8000IsiOutChannel.BeginTransaction()
        {
            base.BeginTransaction();
        }

        void IM8000IsiOutChannel.ExecuteTransaction()
        {
            base.ExecuteTransaction();
        }
        

        bool ITransaction.IsTransactionActive()
        {
            return base.IsTransactionActive();
        }

        void ITransaction.BeginTransaction()
        {
            base.BeginTransaction();
        }

        void ITransaction.ExecuteTransaction()
        {
            base.ExecuteTransaction();
        }

        void ITransaction.ClearTransaction()
        {
            base.ClearTransaction();
        }
        #endregion
        #endregion
    }
}
