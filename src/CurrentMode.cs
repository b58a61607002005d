namespace RaltaLia.Instruments.LVChopperCTRL
{
    /**
     * Enumeration of chopper control current level.
     */
    public enum CurrentMode
    {
        /// <summary>
        /// AC is declared first, so it is value zero and the default.
        /// </summary>
        AC,
        DC
    }

    /**
     * Enumeration of chopper control current level selection modes.
     */
    public enum CurrentModeSel
    {
        AC,
        DC,
        ACAndDC
    }
}
