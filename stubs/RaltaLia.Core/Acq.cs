// Stand-in for the maker's acquisition library (RaltaLia.Acq), written from the program's calls:
// the acquisition records, the provider the service hands out, and the client thread that polls it.
using System;
using System.Threading;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.Acq
{
    public enum LVAcqDataType
    {
        CHOP_DATA,
        LVChopperCTRLDataInfo,
        LVChopperCTRLDataInfo2,
    }

    /// <summary>One acquisition record: a type and its raw bytes.</summary>
    [Serializable]
    public abstract class LVAcqData : ICloneable
    {
        public byte[] mData;
        readonly LVAcqDataType dataType;

        protected LVAcqData(LVAcqDataType type, int nbBytes)
        {
            dataType = type;
            mData = new byte[nbBytes];
        }

        public LVAcqDataType DataType { get { return dataType; } }

        public abstract object Clone();
    }

    /// <summary>Fills one record of the given module instance; set by the service that hosts
    /// the providers.</summary>
    public delegate void LVAcqRecordFiller(LVAcqData record, int instance);

    /// <summary>Delivers records of the type given to InitDataReception.</summary>
    public class LVBasicAcqDataProvider : MarshalByRefObject, IAcqDataProvider
    {
        public static LVAcqRecordFiller Filler;

        Type recordType;
        int instance;
        int count = 1;

        public void InitDataReception(Type type, int instance, int count)
        {
            recordType = type;
            this.instance = instance;
            this.count = Math.Max(1, count);
        }

        public LVAcqData[] GetData()
        {
            if (recordType == null) return new LVAcqData[0];
            LVAcqData[] records = new LVAcqData[count];
            for (int i = 0; i < count; i++)
            {
                records[i] = (LVAcqData)Activator.CreateInstance(recordType, true);
                if (Filler != null) Filler(records[i], instance);
            }
            return records;
        }

        public override object InitializeLifetimeService() { return null; }
    }

    /// <summary>A thread that initializes its acquisition once, then polls the provider and
    /// hands each batch to UpdateData.</summary>
    public class LVAcqClient : IAcqClient
    {
        public static int PollInterval = 250;

        readonly InitializeAcq initialize;
        readonly UpdateData update;
        readonly Thread thread;
        volatile bool running;

        public LVAcqClient(InitializeAcq initialize, UpdateData update)
        {
            this.initialize = initialize;
            this.update = update;
            thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Name = "LVAcqClient";
        }

        public void ResumeThread()
        {
            running = true;
            thread.Start();
        }

        public void StopThread()
        {
            running = false;
        }

        void Run()
        {
            IAcqDataProvider provider = null;
            while (running)
            {
                try
                {
                    if (provider == null) provider = initialize();
                    update(provider.GetData());
                }
                catch (Exception e)
                {
                    System.Diagnostics.Trace.WriteLine("LVAcqClient: " + e.Message);
                }
                Thread.Sleep(PollInterval);
            }
        }
    }
}
