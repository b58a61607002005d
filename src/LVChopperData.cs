/*
 * Holds one acquisition packet of 20 bytes, read back as a single channel of five 4-byte floats.
 * GetAllChannels returns a list containing one float array.
 */
using System;
using System.Collections;
using RaltaLia.Acq;

namespace RaltaLia.Instruments.LVChopperCTRL
{
	[Serializable]
	class LVChopperData : LVAcqData
    {
        /// <summary>
        /// Five samples of 4 bytes for one channel.
        /// </summary>
        private const int NB_BYTES = 4 * 5;

        public LVChopperData()
            : base(LVAcqDataType.CHOP_DATA, NB_BYTES)
		{
		}

        public override object Clone()
        {
            LVChopperData clone = new LVChopperData();
            // Copies the bytes into the clone's own buffer.
            mData.CopyTo(clone.mData, 0);
            return clone;
        }

        // iteration for all channels
        public ArrayList GetAllChannels()
        {
            ArrayList list = new ArrayList();
            // The loop runs only for channel 0.
            for (int channelIt = 0; channelIt < 1; channelIt++)
            {
                list.Add(GetData(channelIt));
            }
            return list;
        }

        // Get Data for specified Channel
        private unsafe float[] GetData(int channel)
        {
            float temp = 0;
            short nbSample = 5;
            float[] data = new float[nbSample];
            // check channel
            if (channel < 1)
            {
                for (int sampleIt = 0; sampleIt < nbSample; sampleIt++)
                {
                    // For sample 3 of channel 0 the offset is 3*4 + 0 = 12.
                    int byteIndex = sampleIt * 4 + channel * nbSample * 4;
                    // The bytes are written into the float in buffer order, so their meaning
                    // follows the machine's byte order.
                    byte* tempByte = (byte*)&temp;
                    *tempByte = mData[byteIndex];
                    *(tempByte + 1) = mData[byteIndex + 1];
                    *(tempByte + 2) = mData[byteIndex + 2];
                    *(tempByte + 3) = mData[byteIndex + 3];
                    data.SetValue(temp, sampleIt);
                }
            }

            return data;
        }
    }
}
