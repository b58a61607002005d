namespace RaltaLia.Instruments.LVChopperCTRL
{
    /**
     * Enumeration of chopper control duty cycle modes
     */
    public enum DutyCycleMode
    {
        /// <summary>
        /// Q1 is value zero, so it is the default duty cycle mode.
        /// </summary>
        Q1,    
        Q4
    }
}
