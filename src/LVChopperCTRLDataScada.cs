using System;
using System.Collections.Generic;
using RaltaLia.Acq;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace RaltaLia.Instruments.LVChopperCTRL
{
    [Serializable]
    class LVChopperCTRLDataScada : LVAcqData
    {
        /// <summary>
        /// The buffer holds 16 channel blocks of 2048 four-byte samples (131072 bytes) plus 8
        /// trailing bytes. The module index is in the last 4 of those bytes.
        /// </summary>
        private const int NB_BYTES = 131080;

        public LVChopperCTRLDataScada()
            : base(LVAcqDataType.LVChopperCTRLDataInfo, NB_BYTES)
        {

        }

        public override object Clone()
        {
            LVChopperCTRLDataScada clone = new LVChopperCTRLDataScada();
            mData.CopyTo(clone.mData, 0);
            return clone;
        }

        /// <summary>
        /// Cette fonction permet entre autres de calculer les valeurs de V, I, P, Q et S du buffer d'une board part un module.
        /// </summary>
        /// <param name="moduleIndex">Index du module</param>
        /// <param name="sampleFrequency"></param>
        /// <returns></returns>
        public float[] GetAllData(int moduleIndex, float sampleFrequency)
        {
            float[] dataValues = new float[8];

            LVMeteringCalcul calculator = new LVMeteringCalcul(1);// 1 is always the harmonic order for V, I, P, Q and S

            dataValues[0] = GetModuleIndex();
            // Each signal property extracts a fresh 2048-sample array, so E1, I1, E2 and I2 are
            // each read twice here.
            dataValues[1] = (float)calculator.CalculPQS(0, E1, I1) + (float)calculator.CalculPQS(0, E2, I2);
            dataValues[2] = (float)calculator.CalculPQS(1, E1, I1) + (float)calculator.CalculPQS(1, E2, I2);
            dataValues[3] = (float)(calculator.CalculPQS(0, E3, I3));
            // Slot 4 is slot 1 minus slot 3 (for example, 120 - 115 = 5), so it must be computed
            // after both. Slots 5 to 7 stay zero.
            dataValues[4] = dataValues[1] - dataValues[3];

            return dataValues;
        }

        /// <summary>
        /// Retourne un tableau de 2048 samples correspondant au signal E1.
        /// </summary>
        public float[] E1
        {
            get
            {
                return GetInput(0);
            }
        }

        /// <summary>
        /// Retourne un tableau de 2048 samples correspondant au signal I1.
        /// </summary>
        public float[] I1
        {
            get
            {
                return GetInput(4);
            }
        }

        /// <summary>
        /// Retourne un tableau de 2048 samples correspondant au signal E2.
        /// </summary>
        public float[] E2
        {
            get
            {
                return GetInput(1);
            }
        }

        /// <summary>
        /// Retourne un tableau de 2048 samples correspondant au signal I2.
        /// </summary>
        public float[] I2
        {
            get
            {
                return GetInput(5);
            }
        }

        /// <summary>
        /// Retourne un tableau de 2048 samples correspondant au signal E3.
        /// </summary>
        public float[] E3
        {
            get
            {
                return GetInput(2);
            }
        }

        /// <summary>
        /// Retourne un tableau de 2048 samples correspondant au signal I3.
        /// </summary>
        public float[] I3
        {
            get
            {
                return GetInput(6);
            }
        }

        /// <summary>
        /// Retourne l'index du module associé aux données contenues dans cette classe.
        /// </summary>
        /// <returns></returns>
        public float GetModuleIndex()
        {
            float value = 0;
            unsafe
            {
                // The module index is the float at byte offset 131076, after all the sample
                // blocks.
                fixed (byte* pValue = &mData[mData.Length - 4])
                {
                    value = *(float*)pValue;
                }
            }
            return value;
        }

        private float[] GetInput(int input)
        {
            int SAMPLES_SIZE = 2048;
            int channelIndex;
            int dataPos;
            float[] dataArray = new float[SAMPLES_SIZE];
            float value = 0;

            // Padding de 2 samples auquel il faut rajouter 1 pour les données Ix par rapport au Ex
            if (input >= 0 && input <= 3)
            {
                // Voltage inputs 0 to 3 map to even channels 0, 2, 4 and 6. Each current input 4
                // to 7 maps to the odd channel right after its voltage, so E2 (input 1) is channel
                // 2 and I2 (input 5) is channel 3.
                channelIndex = input * 2;
            }
            else if (input >= 4 && input <= 7)
            {
                channelIndex = (input - 4) * 2 + 1;
            }
            else
            {
                // Any other input is used directly as a channel index. Only 0 to 15 stay inside
                // the buffer, and other values fail the array bounds check.
                channelIndex = input;
            }

            // Extraction des données
            for (int i = 0; i < SAMPLES_SIZE; i++)
            {
                // Channel blocks are 8192 bytes apart. For example, sample 10 of I1 (channel 1) is
                // at 4*(2048*1+10) = 8232.
                dataPos = 4 * (SAMPLES_SIZE * channelIndex + i);
                unsafe
                {
                    fixed (byte* pValue = &mData[dataPos])
                    {
                        value = *(float*)pValue;
                    }
                }
                dataArray[i] = value;
            }
            return dataArray;
        }
    }
}
