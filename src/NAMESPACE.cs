/*
 * Declares an empty public class with only a no-argument constructor.
 */
namespace RaltaLia.Instruments.LVChopperCTRL
{
    public class NAMESPACE
    {
        public NAMESPACE()
        { }
    }
}
