// Stand-in for the maker's chopper definitions (RaltaLia.LVDacEms.LVEmsCommon.LVEmsChopper),
// written from the program's calls: one name for each function. The functions the settings switch
// on by number keep those numbers (2 double chopper, 3 six-quadrant, 5 and 6 DC
// machine control, 10 single-phase and 11 three-phase inverter, 12 bilateral chopper, 27
// four-quadrant feedback control).
namespace RaltaLia.LVDacEms.LVEmsCommon
{
    public static class LVEmsChopper
    {
        public enum FunctionType
        {
            Unselected = 0,
            SingleChopper = 1,
            BuckBoost = 2,
            BuckChopperLS = 3,
            DoubleChopper4Q180 = 4,
            FeedbackBuckChopper = 5,
            FourQuadrantsChopperWithoutModulation = 6,
            TYPE_07 = 7,
            TYPE_08 = 8,
            DoubleChopper6Q180 = 9,
            SinglePhaseUnipolar = 10,
            ThreePhasePWM = 11,
            DCToDCConverter = 12,
            BuckChopperHS = 13,
            BoostChopper = 14,
            FourQuadrantsChopper = 15,
            FeedbackBoostChopper = 16,
            GateDrive = 17,
            ThreePhase180 = 18,
            ThreePhaseVF = 19,
            FourQuadrantsChopperFacade = 27,
            ACMotorControl = 100,
            Buck = 101,
            Buck2Rechopper4Q1RIo = 102,
            Chopper = 103,
            Chopper16kHz = 104,
            DCGenerator = 105,
            DCMotorControlModel21 = 106,
            DCMotorControlModel26 = 107,
            DCMotorControlP21 = 108,
            FD4Q_PS1_PWM2 = 109,
            FD4Q_PS2_PWM1 = 110,
            FD4Q_PS2_PWM2 = 111,
            FD4Q_PS3_PWM1 = 112,
            FD4Q_PS3_PWM2 = 113,
            MECHANICAL_FIXED_FOUR_QUADRANT = 114,
            REDUNDANT_DFIG_INDUCTION_GENERATOR = 115,
            SeparatelyExitedMotor = 116,
            Sinetriangulation = 117,
            ThreePhaseInverter = 118,
            Voltageandcurrentlimitation = 119
        }

        public enum DCBusEnum { Bus120, DCBUS, High, Unipolar, Bipolar, NoBus }
        public enum FeedbackEnum { E4 = 0, I4 = 1, Speed = 2, AI2 = 3, EI = 4 }
        public enum FeedbackRange { F6_7A, F4A }
        public enum ModulationTypeEnum { LVEmsChopperModulationSine, LVEmsChopperModulationSquare }
        public enum PulleyRatio { N505, r1Over1, Ratio3to1 }
        public enum QState { Off, On, PWM, LVEmsChopperQEmpty, LVEmsChopperQDiode, LVEmsChopperQDiodeTransistor, InverseCommand, DC }
        public enum ReferenceInputEnum { Percentage, Knob, Bus, Bipolar }
        public enum RotationEnum { Forward, Backward, ForwardBackward }
    }
}
