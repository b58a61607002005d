namespace RaltaLia.Instruments.LVChopperCTRL
{
    /**
     * Enumeration of chopper control voltage level.
     */
    public enum VoltageMode
    {
        AC,
        DC
    }

    /**
     * Enumeration of chopper control voltage level selection modes.
     */
    public enum VoltageModeSel
    {
        AC,
        DC,
        /// <summary>
        /// Allows either level to be chosen; VoltageMode itself has no combined value.
        /// </summary>
        ACAndDC
    }
}
