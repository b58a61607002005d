/*
 * Holds a fixed 28-byte acquisition record and unpacks it as seven floats. Clone copies the raw
 * bytes into a new instance. GetAllData reads each 4-byte slot in turn and reinterprets it in the
 * machine's native byte order.
 */
using System;
using System.Collections.Generic;
using RaltaLia.Acq;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVChopperCTRL
{
    [Serializable]
    class LVChopperCTRL8960DataScada : LVAcqData
    {
        /// <summary>
        /// 28 bytes is seven 4-byte floats, which matches valueCount in GetAllData.
        /// </summary>
        private const int NB_BYTES = 28;
        public LVChopperCTRL8960DataScada()
            : base(LVAcqDataType.LVChopperCTRLDataInfo2, NB_BYTES)
        {
        }

        public override object Clone()
        {
            LVChopperCTRL8960DataScada clone = new LVChopperCTRL8960DataScada();
            // Copies the bytes rather than the array reference.
            mData.CopyTo(clone.mData, 0);
            return clone;
        }

        public float[] GetAllData()
        {
            float value = 0;
            short valueCount = 7;
            float[] dataValues = new float[valueCount];

            unsafe
            {
                int i = 0, j = 0;
                for (j = 0; j < valueCount; j++)
                {
                    // Slot j starts at byte 4*j; for example, j = 6 gives i = 24, which reads
                    // bytes 24 to 27, the last four of the 28.
                    i = 4 * j;
                    fixed (byte* pValue = &mData[i])
                    {
                        // Reinterprets the four pinned bytes as a float without any conversion.
                        value = *(float*)pValue;
                    }
                    dataValues.SetValue(value, j);
                }
            }
            return dataValues;
        }
    }

}
